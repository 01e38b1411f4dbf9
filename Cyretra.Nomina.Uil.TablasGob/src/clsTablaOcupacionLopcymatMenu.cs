/*
 * A menu entry for the occupation table. Ejecuta sends Insertar to an input window, Importar and
 * Exportar to an import/export form over a tab-delimited text file, and every other action to a
 * search window. Both the input and search windows open modelessly, owned by the main window, when
 * valUseInterop is zero, and modally otherwise.
 */
using LibCyretra.Aos.Base;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Uil;
using Cyretra.Nomina.Brl.TablasGob;
using Cyretra.Nomina.Uil.TablasGob.Sch;
using System.IO;
using System.Windows;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.WpfControls;

namespace Cyretra.Nomina.Uil.TablasGob {
    public class clsTablaOcupacionLopcymatMenu : ILibMenu {
        #region Constructors
        public clsTablaOcupacionLopcymatMenu() {
        }
        #endregion //Constructors

        #region Base Properties and methods
        /// <summary>
        /// This is an explicit interface implementation, so it can only be called through an
        /// ILibMenu reference.
        /// </summary>
        void ILibMenu.Ejecuta(eAccionSR valAction, int valUseInterop) {
            if (valAction == eAccionSR.Insertar) {
                clsTablaOcupacionLopcymatIpl oIplTablaOcupacionLopcymat = new clsTablaOcupacionLopcymatIpl();
                frmTablaOcupacionLopcymatInput frmInput = new frmTablaOcupacionLopcymatInput("Ocupación", eAccionSR.Insertar, "");
                // A window whose set-up fails is closed unshown. A zero valUseInterop shows it
                // modelessly, owned by the main window, and returns at once; any other value
                // blocks in ShowDialog until the window closes.
                if (!frmInput.InitLookAndFeelAndSetValues(oIplTablaOcupacionLopcymat.ListTablaOcupacionLopcymat, oIplTablaOcupacionLopcymat)) {
                    frmInput.Close();
                } else if (valUseInterop == 0) {
                    frmInput.Owner = Application.Current.MainWindow;
                    frmInput.Show();
                } else {
                    frmInput.ShowDialog();
                }
            } else if((valAction == eAccionSR.Importar)||(valAction == eAccionSR.Exportar)){
                // Import and export use the same file, Ocupaciones.txt, in the tables folder for
                // the program's configured country.
                string TextPath = Path.Combine(LibWorkPaths.PathOfTablesForCountry(LibDefGen.ProgramInfo.Country), "Ocupaciones.txt");
                // The first flag is true for import. The later flag, valAction != Importar, is
                // true only for export. Columns are tab-delimited.
                LibFrmImportExport frmImportExport = new LibFrmImportExport(valAction == eAccionSR.Importar, TextPath, "Ocupación Lopcymat", "OcupacionLopcymat", new Cyretra.Nomina.Brl.TablasGob.clsTablaOcupacionLopcymatImpEx(), valAction != eAccionSR.Importar, LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.Tab));
                frmImportExport.StartInstallProcess();
            } else {    //Consulta, Cambio, Eliminar.
                LibFrmSearch frmSearch = new LibFrmSearch("Ocupación", new GSTablaOcupacionLopcymatSch());
                // The search reads rows through this stored procedure and uses
                // clsTablaOcupacionLopcymatList as its entity.
                frmSearch.DbQuery = "Nomina.Gp_TablaOcupacionLopcymatSCH";
                frmSearch.LeaveOpenOnSelect = true;
                frmSearch.Entity = new clsTablaOcupacionLopcymatList();
                // Passes the requested action on to the search form.
                frmSearch.CurrentAction = valAction;
                if (valUseInterop == 0) {
                    frmSearch.Owner = Application.Current.MainWindow;
                    frmSearch.Show();
                } else {
                    frmSearch.ShowDialog();
                }
            }
        }
        #endregion  //Base Properties and methods

    }
}
