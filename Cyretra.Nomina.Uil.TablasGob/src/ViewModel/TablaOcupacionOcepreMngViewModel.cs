/*
 * Drives the search list for OCEPRE occupations and lets the user reload that table from a
 * tab-delimited text file. The constructor sets the title and sort column, and the overrides give
 * the base list its element view model, business component and report. InitializeRibbon swaps the
 * insert, modify and delete buttons for a single Reinstalar button bound to ReinstallCommand,
 * whose handler reinstalls OcupacionesOCEPRE.txt from the tables directory and then sends a
 * RefreshList message carrying the module name. The explicit ILibMefInstallValues.InstallFromFile
 * is a separate entry point that installs the same file name from the country common-tables path.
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
    [LibMefInstallValuesMetadata(typeof(TablaOcupacionOcepreMngViewModel))]
    public class TablaOcupacionOcepreMngViewModel : LibMngViewModel<TablaOcupacionOcepreViewModel, TablaOcupacionOcepre>, ILibMefInstallValues {
        #region Propiedades

        public override string ModuleName {
            get {
                return "Ocupación OCEPRE";
            }
        }
        #endregion //Propiedades

        #region Constructores
        public TablaOcupacionOcepreMngViewModel() {
            // With the module name above, the title reads "Buscar Ocupación OCEPRE"; rows are
            // ordered by Codigo.
            Title = "Buscar " + ModuleName;
            OrderByMember = "Codigo";
        }
        #endregion //Constructores
        #region Metodos Generados
        protected override TablaOcupacionOcepreViewModel CreateNewElement(TablaOcupacionOcepre valModel, eAccionSR valAction) {
            // A null model is replaced by a fresh TablaOcupacionOcepre, so the child view model
            // never receives null.
            return new TablaOcupacionOcepreViewModel(valModel ?? new TablaOcupacionOcepre(), valAction);
        }

        protected override LibCyretra.Aos.Base.ILibBusinessComponentWithSearch<IList<TablaOcupacionOcepre>, IList<TablaOcupacionOcepre>> GetBusinessComponent() {
            return new clsTablaOcupacionOcepreNav();
        }

        protected override ILibReportInfo GetDataRetrievesInstance() {
            return new clsTablaOcupacionOcepreRpt();
        }

        protected override ILibRpt GetReportForList(string valModuleName, ILibReportInfo valReportInfo, LibCollFieldFormatForGrid valFieldsFormat, LibGpParams valParams) {
            return new LibGenericList(valModuleName, valReportInfo, valFieldsFormat, valParams);
        }

        /// <summary>
        /// ReinstallCommand has to be assigned before CreateReinstallRibbonButtonData runs, because
        /// the button copies whatever command reference the property holds at that moment.
        /// </summary>
        protected override void InitializeCommands() {
            base.InitializeCommands();
            ReinstallCommand = new RelayCommand(ExecuteReinstallCommand, CanExecuteReinstallCommand);
        }

        protected override void InitializeRibbon() {
            base.InitializeRibbon();
            // Nothing changes when the base ribbon has no tabs. Otherwise the Reinstalar button
            // goes into the first group of the first tab, and the Insertar, Modificar and Eliminar
            // buttons of the Administrar group are removed, so the ribbon offers no per-record
            // editing on this list.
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
        /// Reinstall is enabled for users who hold the Tablas/Insertar permission that
        /// HasAccessToModule checks.
        /// </summary>
        private bool CanExecuteReinstallCommand() {
            return HasAccessToModule();
        }

        /// <summary>
        /// Reading needs the Tablas/Consultar permission and a selected row; with no CurrentItem it
        /// stays disabled even for a permitted user.
        /// </summary>
        protected override bool CanExecuteReadCommand() {
            return LibCyretra.Aos.Base.LibSecurityManager.CurrentUserHasAccessTo("Tablas", "Consultar")
                && (null != CurrentItem);
        }

        protected override bool HasAccessToModule() {
            return LibCyretra.Aos.Base.LibSecurityManager.CurrentUserHasAccessTo("Tablas", "Insertar");
        }

        /// <summary>
        /// The boolean returned by InstallOrReInstallDataFromFile is not inspected, so the refresh
        /// message goes out whenever no exception is thrown. AccessViolationException is rethrown
        /// unchanged; any other exception is shown to the user and swallowed, and in that case no
        /// refresh is sent.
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
        /// Installs, never reinstalls, OcupacionesOCEPRE.txt from the folder given by
        /// PathOfCommonTablesForCountry, tab-delimited, with clsTablaOcupacionOcepreImpExp handling
        /// the rows.
        /// </summary>
        bool ILibMefInstallValues.InstallFromFile() {
            return LibImportExport.InstallData(System.IO.Path.Combine(LibWorkPaths.PathOfCommonTablesForCountry(string.Empty), "OcupacionesOCEPRE.txt"), "Ocupación OCEPRE", new clsTablaOcupacionOcepreImpExp(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.Tab));
        }

        /// <summary>
        /// The file is read from LibWorkPaths.TablesDir. Only eAccionSR.Instalar selects
        /// InstallData; every other action, including the ReInstalar passed by the command, selects
        /// ReInstallData. Both calls use the same module label, importer and tab delimiter, and the
        /// library's result is returned as is.
        /// </summary>
        internal bool InstallOrReInstallDataFromFile(eAccionSR valAction) {
            bool myResult = false;
            string filename = System.IO.Path.Combine(LibWorkPaths.TablesDir, "OcupacionesOCEPRE.txt");
            if (valAction == eAccionSR.Instalar) {
                myResult = LibImportExport.InstallData(filename, "Ocupación OCEPRE", new clsTablaOcupacionOcepreImpExp(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.Tab));
            }
            else {
                myResult = LibImportExport.ReInstallData(filename, "Ocupación OCEPRE", new clsTablaOcupacionOcepreImpExp(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.Tab));
            }
            return myResult;
        }

        #endregion //InstallFromFile

    } //End of class TablaOcupacionOcepreMngViewModel

} //End of namespace Cyretra.Nomina.Uil.TablasGob.ViewModel
