/*
 * Manages the searchable list of PaisDIMM records on top of LibMngViewModel. It supplies the
 * business component, the report source, the list report and one element view model per record,
 * ordered by Codigo. On the ribbon, a Reinstalar button replaces Insertar, Modificar and Eliminar.
 * Records come from a tab-delimited PaisDIMM.txt in the country's common-tables folder. The MEF
 * install contract loads that file with Instalar, while the ribbon command reloads it with
 * ReInstalar and then asks the list to refresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Cyretra.ComunEc.Brl.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc.Reportes;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using LibCyretra.Aos.ARRpt.Reports;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Report;
using LibCyretra.Aos.Brl.Contracts;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.UI.Mvvm.Command;
using LibCyretra.Aos.UI.Mvvm.Messaging;
using LibCyretra.Aos.UI.Mvvm.Ribbon;
using LibCyretra.Aos.UI.Wpf;


namespace Cyretra.ComunEc.Uil.TablasGenEc.ViewModel {
    /// <summary>
    /// The install-values metadata names this type, matching the ILibMefInstallValues
    /// implementation declared below.
    /// </summary>
    [LibMefInstallValuesMetadata(typeof(PaisDIMMMngViewModel))]
    public class PaisDIMMMngViewModel : LibCyretra.Aos.UI.Mvvm.LibMngViewModel<PaisDIMMViewModel, PaisDIMM>, LibCyretra.Aos.Brl.Contracts.ILibMefInstallValues {

        public override string ModuleName {
            get { return "País"; }
        }

        public RelayCommand ReinstallCommand { get; private set; }

        public PaisDIMMMngViewModel() {
            // Produces the window title "Buscar País" from ModuleName.
            Title = "Buscar " + ModuleName;
            OrderByMember = "Codigo";
        }

        protected override PaisDIMMViewModel CreateNewElement(PaisDIMM valModel, eAccionSR valAction) {
            PaisDIMM auxModel = valModel;
            // A null model is replaced by a new PaisDIMM, so the element view model always
            // receives an instance.
            if (auxModel == null) {
                auxModel = new PaisDIMM();
            }
            return new PaisDIMMViewModel(auxModel, valAction);
        }

        protected override LibCyretra.Aos.Base.ILibBusinessComponentWithSearch<IList<PaisDIMM>,IList<PaisDIMM>> GetBusinessComponent() {
            return new clsPaisDIMMNav();
        }

        protected override ILibReportInfo GetDataRetrievesInstance() {
            return new clsPaisDIMMRpt();
        }

        protected override ILibRpt GetReportForList(string valModuleName, ILibReportInfo valReportInfo, LibCollFieldFormatForGrid valFieldsFormat, LibGpParams valParams) {
            return new LibGenericList(valModuleName, valReportInfo, valFieldsFormat, valParams);
        }

        protected override void InitializeCommands() {
            base.InitializeCommands();
            // The ribbon button copies this property when it is built, so the button's command is
            // whatever ReinstallCommand holds at that moment.
            ReinstallCommand = new RelayCommand(ExecuteReinstallCommand, CanExecuteReinstallCommand);
        }

        protected override void InitializeRibbon() {
            base.InitializeRibbon();
            // Ribbon changes apply only when at least one tab exists: the Reinstalar button goes
            // into the first group of the first tab, and the three record-editing buttons are
            // removed from "Administrar".
            if (RibbonData.TabDataCollection != null && RibbonData.TabDataCollection.Count > 0) {
                RibbonData.TabDataCollection[0].GroupDataCollection[0].AddRibbonControlData(CreateReinstallRibbonButtonData());
                base.RibbonData.RemoveRibbonControl("Administrar", "Insertar");
                base.RibbonData.RemoveRibbonControl("Administrar", "Modificar");
                base.RibbonData.RemoveRibbonControl("Administrar", "Eliminar");
            }
        }

        private LibRibbonButtonData CreateReinstallRibbonButtonData() {
            LibRibbonButtonData result = new LibRibbonButtonData();
            result.Label = "Reinstalar";
            result.Command = ReinstallCommand;
            result.LargeImage = new System.Uri("/LibCyretra.Aos.UI.WpfRD;component/Images/add.png", System.UriKind.Relative);
            result.ToolTipDescription = "Reinstalar datos";
            result.ToolTipTitle = "Reinstalar";
            return result;
        }

        private bool CanExecuteReinstallCommand() {
            return HasAccessToModule();
        }

        protected override bool CanExecuteReadCommand() {
            // Reading requires the Tablas/Consultar permission and a selected item.
            return LibSecurityManager.CurrentUserHasAccessTo("Tablas", "Consultar") && CurrentItem != null;
        }

        /// <summary>
        /// Module access, which also gates the Reinstalar command, is the Tablas/Insertar
        /// permission.
        /// </summary>
        protected override bool HasAccessToModule() {
            bool result = false;
            result = LibSecurityManager.CurrentUserHasAccessTo("Tablas", "Insertar");
            return result;
        }

        private void ExecuteReinstallCommand() {
            try {
                InstallOrReInstallDataFromFile(eAccionSR.ReInstalar);
                // The refresh message goes out whenever reinstalling throws no exception, whatever
                // flag InstallOrReInstallDataFromFile returned.
                LibMessages.RefreshList.Send(ModuleName);
            } catch (System.AccessViolationException) {
                throw;
            } catch (Exception ex) {
                LibMessages.RaiseError.ShowError(ex);
            }
        }

        bool ILibMefInstallValues.InstallFromFile() {
            return InstallOrReInstallDataFromFile(eAccionSR.Instalar);
        }

        internal bool InstallOrReInstallDataFromFile(eAccionSR valAction) {
            bool result = false;
            // The path is the current country's common-tables folder joined with "PaisDIMM.txt".
            string fileFullPath = Path.Combine(LibWorkPaths.PathOfCommonTablesForCountry(LibDefGen.ProgramInfo.Country), "PaisDIMM.txt");
            // Only Instalar calls InstallData, and any other action, ReInstalar included, calls
            // ReInstallData. Both read the file tab-delimited through clsPaisDIMMImpExp under the
            // name "País".
            if (valAction == eAccionSR.Instalar) {
                result = LibImportExport.InstallData(fileFullPath, "País", new clsPaisDIMMImpExp(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.Tab));
            } else {
                result = LibImportExport.ReInstallData(fileFullPath, "País", new clsPaisDIMMImpExp(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.Tab));
            }
            return result;
        }
    }
}
