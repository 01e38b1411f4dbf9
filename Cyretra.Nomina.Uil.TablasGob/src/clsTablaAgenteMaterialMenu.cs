/*
 * Opens the Agente Material screens for a menu action: an input form for Insertar, the import form
 * for the two import actions, and a search form for any other action.
 */
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Uil;
using System.Windows;

namespace Cyretra.Nomina.Uil.TablasGob {
    public class clsTablaAgenteMaterialMenu : ILibMenu {
        public clsTablaAgenteMaterialMenu() {
        }

        /// <summary>
        /// valUseInterop selects how each form is shown. With 0 the form is modeless and owned by
        /// the application's main window, and with any other value it is shown modally through
        /// ShowDialog.
        /// </summary>
        void ILibMenu.Ejecuta(eAccionSR valAction, int valUseInterop) {
            if (valAction == eAccionSR.Insertar) {
                clsTablaAgenteMaterialIpl mClsIpl = new clsTablaAgenteMaterialIpl();
                frmTablaAgenteMaterialInput mfrmInput = new frmTablaAgenteMaterialInput("Agente Material", eAccionSR.Insertar, "");
                // The input form gets the single blank record of the Ipl and that Ipl as its view;
                // a form whose set-up fails is closed unshown.
                if (!mfrmInput.InitLookAndFeelAndSetValues(mClsIpl.ListTablaAgenteMaterial, mClsIpl)) {
                    mfrmInput.Close();
                } else if (valUseInterop == 0) {
                    mfrmInput.Owner = System.Windows.Application.Current.MainWindow;
                    mfrmInput.Show();
                } else {
                    mfrmInput.ShowDialog();
                }
            } else {
                // Both import actions read AgenteMaterial.txt from the tables folder,
                // pipe-delimited, so both pass the import flags.
                if (valAction == eAccionSR.Importar || valAction == eAccionSR.IniciarImportaciones) {
                    string xFileName = System.IO.Path.Combine(LibWorkPaths.TablesDir, "AgenteMaterial.txt");
                    LibFrmImportExport xFrm = new LibFrmImportExport(true, xFileName, "Agente Material", "AgenteMaterial",
                        new Cyretra.Nomina.Brl.TablasGob.clsTablaAgenteMaterialImpEx(), false,
                        LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.Pipe));
                    xFrm.StartInstallProcess();
                } else {
                    LibFrmSearch xSchFrm;
                    xSchFrm = new LibFrmSearch("Agente Material", new Cyretra.Nomina.Uil.TablasGob.Sch.GSTablaAgenteMaterialSch());
                    // The search form runs the procedure Nomina.Gp_TablaAgenteMaterialSCH, fills
                    // clsTablaAgenteMaterialList with the results and stays open after a
                    // selection. It receives the menu action so the chosen record is handled for
                    // that action.
                    xSchFrm.DbQuery = "Nomina.Gp_TablaAgenteMaterialSCH";
                    xSchFrm.LeaveOpenOnSelect = true;
                    xSchFrm.Entity = new clsTablaAgenteMaterialList();
                    xSchFrm.CurrentAction = valAction;
                    if (valUseInterop == 0) {
                        xSchFrm.Owner = System.Windows.Application.Current.MainWindow;
                        xSchFrm.Show();
                    } else {
                        xSchFrm.ShowDialog();
                    }
                }
            }
        }

    }
}
