/*
 * Drives the search list for SUNAT occupations and lets the user reload the table from
 * OcupacionesSunat.txt. It mirrors the OCEPRE manager step for step: its element view model is
 * TablaOcupacionSunatViewModel, but the model, business component, report and importer are the
 * OCEPRE ones, so apart from the element view model only the module label and the source file
 * differ. InitializeRibbon replaces the editing buttons with a Reinstalar button bound to
 * ReinstallCommand, and the explicit InstallFromFile is a separate install entry point.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Cyretra.Nomina.Brl.TablasGob;
using Cyretra.Nomina.Brl.TablasGob.Reportes;
using Cyretra.Nomina.Ccl.TablasGob;
using LibCyretra.Aos.ARRpt.Reports;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Report;
using LibCyretra.Aos.Brl.Clases;
using LibCyretra.Aos.Brl.Contracts;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.Uil.SettingsAnswer;
using LibCyretra.Aos.UI.Mvvm;
using LibCyretra.Aos.UI.Mvvm.Command;
using LibCyretra.Aos.UI.Mvvm.Dialog;
using LibCyretra.Aos.UI.Mvvm.Helpers;
using LibCyretra.Aos.UI.Mvvm.Messaging;
using LibCyretra.Aos.UI.Mvvm.Ribbon;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Uil;

namespace Cyretra.Nomina.Uil.TablasGob.ViewModel{
    [LibMefInstallValuesMetadata(typeof(TablaOcupacionSunatMngViewModel))]
    public class TablaOcupacionSunatMngViewModel : LibMngViewModel<TablaOcupacionSunatViewModel, TablaOcupacionOcepre>, ILibMefInstallValues {
        #region Propiedades

        public override string ModuleName {
            get {
                return "Ocupación SUNAT";
            }
        }
        #endregion //Propiedades

        #region Constructores
        public TablaOcupacionSunatMngViewModel() {
            // The title reads "Buscar Ocupación SUNAT"; rows are sorted by Codigo.
            Title = "Buscar " + ModuleName;
            OrderByMember = "Codigo";
        }
        #endregion //Constructores
        #region Metodos Generados
        protected override TablaOcupacionSunatViewModel CreateNewElement(TablaOcupacionOcepre valModel, eAccionSR valAction) {
            // A null model is replaced by a fresh TablaOcupacionOcepre, the model type this list
            // shares with OCEPRE.
            return new TablaOcupacionSunatViewModel(valModel ?? new TablaOcupacionOcepre(), valAction);
        }

        protected override LibCyretra.Aos.Base.ILibBusinessComponentWithSearch<IList<TablaOcupacionOcepre>, IList<TablaOcupacionOcepre>> GetBusinessComponent() {
            // SUNAT rows are read through clsTablaOcupacionOcepreNav, and the report info below is
            // clsTablaOcupacionOcepreRpt.
            return new clsTablaOcupacionOcepreNav();
        }

        protected override ILibReportInfo GetDataRetrievesInstance() {
            return new clsTablaOcupacionOcepreRpt();
        }

        protected override ILibRpt GetReportForList(string valModuleName, ILibReportInfo valReportInfo, LibCollFieldFormatForGrid valFieldsFormat, LibGpParams valParams) {
            return new LibGenericList(valModuleName, valReportInfo, valFieldsFormat, valParams);
        }

        /// <summary>
        /// ReinstallCommand must be assigned before CreateReinstallRibbonButtonData runs, because
        /// the button copies the command reference at that moment.
        /// </summary>
        protected override void InitializeCommands() {
            base.InitializeCommands();
            ReinstallCommand = new RelayCommand(ExecuteReinstallCommand, CanExecuteReinstallCommand);
        }

        protected override void InitializeRibbon() {
            base.InitializeRibbon();
            // Without tabs the ribbon is left alone. Otherwise the Reinstalar button joins the
            // first group of the first tab, and the Insertar, Modificar and Eliminar buttons of
            // the Administrar group are removed.
            if (RibbonData.TabDataCollection != null && RibbonData.TabDataCollection.Count > 0) {
                RibbonData.TabDataCollection[0].GroupDataCollection[0].AddRibbonControlData(CreateReinstallRibbonButtonData());
                RibbonData.RemoveRibbonControl("Administrar", "Insertar");
                RibbonData.RemoveRibbonControl("Administrar", "Modificar");
                RibbonData.RemoveRibbonControl("Administrar", "Eliminar");
            }
        }

        private LibRibbonButtonData CreateReinstallRibbonButtonData() {
            LibRibbonButtonData myButton = new LibRibbonButtonData();
            myButton.Label = "Reinstalar";
            myButton.Command = ReinstallCommand;
            myButton.LargeImage = new Uri("/LibCyretra.Aos.UI.WpfRD;component/Images/add.png", UriKind.Relative);
            myButton.ToolTipDescription = "Reinstalar datos";
            myButton.ToolTipTitle = "Reinstalar";
            // The button is hidden when the database is read-only.
            myButton.IsVisible = !LibDefGen.DataBaseInfo.IsReadOnlyRMDB;
            return myButton;
        }

        #endregion //Metodos Generados

        #region Commands

        public LibCyretra.Aos.UI.Mvvm.Command.RelayCommand ReinstallCommand {
            get;
            private set;
        }

        /// <summary>
        /// Enabled only for users who hold the Tablas/Insertar permission.
        /// </summary>
        private bool CanExecuteReinstallCommand() {
            return HasAccessToModule();
        }

        /// <summary>
        /// Needs the Tablas/Consultar permission and a selected row in CurrentItem.
        /// </summary>
        protected override bool CanExecuteReadCommand() {
            return LibCyretra.Aos.Base.LibSecurityManager.CurrentUserHasAccessTo("Tablas", "Consultar")
                && (null != CurrentItem);
        }

        protected override bool HasAccessToModule() {
            return LibCyretra.Aos.Base.LibSecurityManager.CurrentUserHasAccessTo("Tablas", "Insertar");
        }

        /// <summary>
        /// The refresh is sent whenever the reinstall throws nothing, whatever boolean it returns.
        /// AccessViolationException propagates; every other exception is shown and swallowed, and
        /// then no refresh is sent.
        /// </summary>
        private void ExecuteReinstallCommand() {
            try {
                InstallOrReInstallDataFromFile(eAccionSR.ReInstalar);
                LibMessages.RefreshList.Send(ModuleName);
            }
            catch (AccessViolationException) {
                throw;
            }
            catch (Exception e) {
                LibMessages.RaiseError.ShowError(e);
            }
        }

        #endregion //Commands
        #region InstallFromFile

        /// <summary>
        /// Installs OcupacionesSunat.txt from the PathOfCommonTablesForCountry folder,
        /// tab-delimited, using the OCEPRE importer for the rows.
        /// </summary>
        bool ILibMefInstallValues.InstallFromFile() {
            return LibImportExport.InstallData(System.IO.Path.Combine(LibWorkPaths.PathOfCommonTablesForCountry(string.Empty), "OcupacionesSunat.txt"), "Ocupación SUNAT", new clsTablaOcupacionOcepreImpExp(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.Tab));
        }

        /// <summary>
        /// Reads OcupacionesSunat.txt from LibWorkPaths.TablesDir. eAccionSR.Instalar alone selects
        /// InstallData; ReInstalar or any other action selects ReInstallData, and the library's
        /// result is returned unchanged.
        /// </summary>
        internal bool InstallOrReInstallDataFromFile(eAccionSR valAction) {
            bool myResult = false;
            string filename = System.IO.Path.Combine(LibWorkPaths.TablesDir, "OcupacionesSunat.txt");
            if (valAction == eAccionSR.Instalar) {
                myResult = LibImportExport.InstallData(filename, "Ocupación SUNAT", new clsTablaOcupacionOcepreImpExp(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.Tab));
            }
            else {
                myResult = LibImportExport.ReInstallData(filename, "Ocupación SUNAT", new clsTablaOcupacionOcepreImpExp(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.Tab));
            }
            return myResult;
        }

        #endregion //InstallFromFile

    } //End of class TablaOcupacionSunatMngViewModel

} //End of namespace Cyretra.Nomina.Uil.TablasGob.ViewModel
