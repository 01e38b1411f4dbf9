/*
 * Opens the Calendario SSO screen that matches a menu action: an input window for insert, an
 * import/export run for data transfer, and a search window for every other action. valUseInterop
 * decides how a window appears: zero shows it modeless, owned by the application's main window,
 * and any other value shows it modally.
 */
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Uil;
using LibCyretra.Aos.UI.Wpf;
using Cyretra.Nomina.Uil.TablasGob.Sch;
using System.Windows;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Brl.TablasGob;
using LibCyretra.Aos.Base.Brl;

namespace Cyretra.Nomina.Uil.TablasGob {
    public class clsCalendarioSSOMenu: LibCyretra.Aos.Base.ILibMenu {
        #region Constructors
        public clsCalendarioSSOMenu() {
        }
        #endregion //Constructors

        #region ILibMenu Members
        void LibCyretra.Aos.Base.ILibMenu.Ejecuta(LibCyretra.Aos.Base.eAccionSR valAction, int valUseInterop) {
            clsCalendarioSSOIpl RegLogic;
            frmCalendarioSSOInput dialogNavegador;
            // A fresh logic object supplies both the record list and the ILibView model to the
            // input window.
            if (valAction == eAccionSR.Insertar) {
                RegLogic = new clsCalendarioSSOIpl();
                dialogNavegador = new frmCalendarioSSOInput("Calendario SSO", eAccionSR.Insertar, "");
                // The list passed here holds the single blank record seeded by the parameterless
                // constructor; a window whose set-up fails is closed unshown.
                if (!dialogNavegador.InitLookAndFeelAndSetValues(RegLogic.ListCalendarioSSO, RegLogic)) {
                    dialogNavegador.Close();
                } else if (valUseInterop == 0) {
                    dialogNavegador.Owner = Application.Current.MainWindow;
                    dialogNavegador.Show();
                } else {
                    dialogNavegador.ShowDialog();
                }
            } else if(valAction == eAccionSR.ExportarDatos || valAction == eAccionSR.ImportarDatos) {
                string initFullFileNameAndPath;
                LibCyretra.Aos.UI.Wpf.LibFrmImportExport importExportControl;
                // The transfer file is CalendarioSSO.txt in the tables directory, for both import
                // and export.
                initFullFileNameAndPath = System.IO.Path.Combine(LibWorkPaths.TablesDir, "CalendarioSSO.txt");
                // The first flag is true only for an import and the sixth only for an export.
                // Fields are comma-delimited.
                importExportControl = new LibCyretra.Aos.UI.Wpf.LibFrmImportExport(valAction == eAccionSR.ImportarDatos, initFullFileNameAndPath, "Calendario SSO", "CalendarioSSO", new Cyretra.Nomina.Brl.TablasGob.clsCalendarioSSOImpEx(), valAction != eAccionSR.ImportarDatos, LibCyretra.Aos.Base.LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.Comma));
                importExportControl.StartInstallProcess();
            } else {
                // Every action other than insert, export and import reaches this branch, and that
                // action is handed to the search window.
                LibCyretra.Aos.Uil.LibFrmSearch dialogoSch = new LibCyretra.Aos.Uil.LibFrmSearch("Calendario SSO", new Cyretra.Nomina.Uil.TablasGob.Sch.GSCalendarioSSOSch());

                // The search window queries Nomina.Gp_CalendarioSSOSCH and stays open after a
                // record is selected.
                dialogoSch.DbQuery = "Nomina.Gp_CalendarioSSOSCH";
                dialogoSch.LeaveOpenOnSelect = true;
                dialogoSch.Entity = new clsCalendarioSSOList();
                dialogoSch.CurrentAction = valAction;
                if (valUseInterop == 0) {
                    dialogoSch.Owner = Application.Current.MainWindow;
                    dialogoSch.Show();
                } else {
                    dialogoSch.ShowDialog();
                }
            }
        }
        #endregion //ILibMenu Members
    }
}
