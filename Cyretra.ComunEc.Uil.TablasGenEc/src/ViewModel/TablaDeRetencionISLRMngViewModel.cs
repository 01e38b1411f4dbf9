/*
 * Provides the search-and-manage screen for the ISLR withholding table. The data in this table is
 * not edited by hand but loaded from a tab-delimited text file. The ribbon drops the Insertar,
 * Modificar and Eliminar buttons and adds a Reinstalar button bound to ReinstallCommand. That
 * command reinstalls from the file and then asks open lists to refresh. InstallFromFile, the
 * ILibMefInstallValues entry, performs the first-time install through the same file routine. Read
 * access and module access are each gated by the security manager on the "Retención ISLR"
 * permission.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Threading;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Report;
using LibCyretra.Aos.UI.Mvvm.Messaging;
using LibCyretra.Aos.UI.Mvvm;
using LibCyretra.Aos.UI.Mvvm.Command;
using LibCyretra.Aos.UI.Mvvm.Helpers;
using LibCyretra.Aos.UI.Mvvm.Report;
using LibCyretra.Aos.UI.Mvvm.Ribbon;
using Cyretra.ComunEc.Brl.TablasGenEc;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc.Reportes;
using LibCyretra.Aos.Brl;
using LibCyretra.Aos.Brl.Contracts;
using LibCyretra.Aos.ARRpt.Reports;

namespace Cyretra.ComunEc.Uil.TablasGenEc.ViewModel {
    [LibMefInstallValuesMetadata(typeof(TablaDeRetencionISLRMngViewModel))]
    public class TablaDeRetencionISLRMngViewModel : LibMngViewModel<TablaDeRetencionISLRViewModel, TablaDeRetencionISLR>, ILibMefInstallValues {

        #region Constructores
        /// <summary>
        /// The title is built from ModuleName, and the list is sorted by Consecutivo.
        /// </summary>
        public TablaDeRetencionISLRMngViewModel() {
            Title = "Buscar " + ModuleName;
            OrderByMember = "Consecutivo";
        }
        #endregion //Constructores

        #region Propiedades

        public override string ModuleName {
            get { return "TablaDeRetencionISLR"; }
        }
        #endregion //Propiedades

        #region Metodos Genericos

        protected override TablaDeRetencionISLRViewModel CreateNewElement(TablaDeRetencionISLR valModel, eAccionSR valAction) {
            TablaDeRetencionISLR valModelForAction = valModel;
            // A null model (the default for a reference type) is replaced with a new empty
            // TablaDeRetencionISLR, so the child view model never receives null.
            if (valModelForAction == default(TablaDeRetencionISLR)) {
                valModelForAction = new TablaDeRetencionISLR();

            }
            return new TablaDeRetencionISLRViewModel(valModelForAction, valAction);
        }

        protected override LibCyretra.Aos.Base.ILibBusinessComponentWithSearch<IList<TablaDeRetencionISLR>, IList<TablaDeRetencionISLR>> GetBusinessComponent() {
            return new Cyretra.ComunEc.Brl.TablasGenEc.clsTablaDeRetencionISLRNav();
        }

        protected override ILibReportInfo GetDataRetrievesInstance() {
            return new Cyretra.ComunEc.Brl.TablasGenEc.Reportes.clsTablaDeRetencionISLRRpt();
        }

        protected override ILibRpt GetReportForList(string valModuleName, ILibReportInfo valReportInfo, LibCollFieldFormatForGrid valFieldsFormat, LibGpParams valParams) {
            return new LibCyretra.Aos.ARRpt.Reports.LibGenericList(valModuleName,valReportInfo, valFieldsFormat,valParams);
        }
        #endregion //Metodos Genericos

        #region Comandos

        RelayCommand _reinstallCommand;

        public RelayCommand ReinstallCommand {
            get { return _reinstallCommand; }
            private set { _reinstallCommand = value; }
        }

        /// <summary>
        /// The base commands are created first. ReinstallCommand must exist before InitializeRibbon
        /// builds the button that binds to it.
        /// </summary>
        protected override void InitializeCommands() {
            base.InitializeCommands();
            ReinstallCommand = new RelayCommand(ExecuteReinstallCommand, CanExecuteReinstallCommand);
        }
        #endregion // Comandos

        #region Metodos de Ribbon
        protected override void InitializeRibbon() {
            base.InitializeRibbon();
            // The ribbon is changed only if the base produced at least one tab. The Reinstalar
            // button goes into the first group of the first tab, and the three editing buttons are
            // removed from the "Administrar" group.
            if (base.RibbonData.TabDataCollection != null && base.RibbonData.TabDataCollection.Count > 0) {
                base.RibbonData.TabDataCollection[0].GroupDataCollection[0].AddRibbonControlData(CreateReinstallRibbonButtonData());
                base.RibbonData.RemoveRibbonControl("Administrar", "Insertar");
                base.RibbonData.RemoveRibbonControl("Administrar", "Modificar");
                base.RibbonData.RemoveRibbonControl("Administrar", "Eliminar");
            }
        }

#region Métodos Generados

        private LibRibbonButtonData CreateReinstallRibbonButtonData() {
            LibRibbonButtonData result = new LibRibbonButtonData();
            result.Label = "Reinstalar";
            result.Command = ReinstallCommand;
            result.LargeImage = new System.Uri("/LibCyretra.Aos.UI.WpfRD;component/Images/add.png", System.UriKind.Relative);
            result.ToolTipDescription = "Reinstalar datos";
            result.ToolTipTitle = "Reinstalar";
            return result;
        }
        #endregion

        #endregion // Metodos de Ribbon

        #region Metodos Logica de Negocio

        private void ExecuteReinstallCommand() {
            try {
                InstallOrReInstallDataFromFile(eAccionSR.ReInstalar);
                // The refresh message is sent only after the reinstall returns without throwing.
                // The boolean result of the reinstall is not checked here.
                LibMessages.RefreshList.Send(ModuleName);
            } catch (AccessViolationException) {
                throw;
            } catch (Exception exc) {
                LibMessages.RaiseError.ShowError(exc);
            }
        }

        internal bool InstallOrReInstallDataFromFile(eAccionSR valAction) {
            bool result = false;
            // The file is looked up as TablaDeRetencionISLR.txt under the country common-tables
            // path returned for an empty argument.
            string myFile = System.IO.Path.Combine((LibWorkPaths.PathOfCommonTablesForCountry("")), "TablaDeRetencionISLR.txt");
            // Instalar selects InstallData. Every other action, including ReInstalar, falls to
            // ReInstallData. Both use clsTablaRetencionImpEx with the TabReturns delimiter.
            if (valAction == eAccionSR.Instalar) {
                result = LibCyretra.Aos.UI.Wpf.LibImportExport.InstallData(myFile, "Tabla de Retención ISLR", new Cyretra.ComunEc.Brl.TablasGenEc.clsTablaRetencionImpEx(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.TabReturns));
            } else {
                result = LibCyretra.Aos.UI.Wpf.LibImportExport.ReInstallData(myFile, "Tabla de Retención ISLR", new Cyretra.ComunEc.Brl.TablasGenEc.clsTablaRetencionImpEx(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.TabReturns));
            }
            return result;
        }

        private bool CanExecuteReinstallCommand() {
            // Reinstalar is enabled only while LibDefGen reports ProgramIsInAdvancedWay.
            return  LibCyretra.Aos.DefGen.LibDefGen.ProgramIsInAdvancedWay;
        }
        #endregion //Metodos Logica de Negocio

        #region Miembros de LibMngViewModelBase

        protected override bool CanExecuteReadCommand() {
            // Reading requires both the "Consultar" permission and a selected row.
            return LibSecurityManager.CurrentUserHasAccessTo("Retención ISLR", "Consultar") && CurrentItem != default(TablaDeRetencionISLRViewModel);
        }

        protected override bool HasAccessToModule() {
            bool result = false;
            // Access to the module is decided by the "Insertar" permission on "Retención ISLR".
            result = LibSecurityManager.CurrentUserHasAccessTo("Retención ISLR", "Insertar");
            return result;
        }
        #endregion //Miembros de LibMngViewModelBase

        #region Miembros de ILibMefInstallValues

        public bool InstallFromFile() {
            return InstallOrReInstallDataFromFile(eAccionSR.Instalar);
        }
        #endregion //Miembros de ILibMefInstallValues
    }
}
