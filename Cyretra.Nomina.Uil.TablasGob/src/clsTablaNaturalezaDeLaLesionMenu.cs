/*
 * A menu entry that turns an action on the injury-nature table into a window. Insertar opens an
 * input form on a new business object. Importar and Exportar move NaturalezaDeLaLesion.txt in the
 * tables directory as a tab-delimited file. Every other action opens a search list filled by a
 * stored query. Input and search windows are modeless and owned by the main window when
 * valUseInterop is 0, otherwise modal.
 */
using LibCyretra.Aos.UI.Wpf;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Brl.TablasGob;
using Cyretra.Nomina.Uil.TablasGob.Sch;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Dll;
using LibCyretra.Aos.Inf.Generico;
using LibCyretra.Aos.Uil;
using LibCyretra.Aos.UI.WpfControls;

namespace Cyretra.Nomina.Uil.TablasGob {
    public class clsTablaNaturalezaDeLaLesionMenu : ILibMenu {       
        public clsTablaNaturalezaDeLaLesionMenu() { }
       
        /// <summary>
        /// Being an explicit interface implementation, this is reachable only through an ILibMenu
        /// reference.
        /// </summary>
        void ILibMenu.Ejecuta(LibCyretra.Aos.Base.eAccionSR valAction, int valUseInterop) {
            clsTablaNaturalezaDeLaLesionIpl insTablaNaturalezaDeLaLesion;
            frmTablaNaturalezaDeLaLesionInput winObj;
            string FilePath;
            LibFrmImportExport winImport;            
            LibFrmSearch winSearch;
            if (valAction == eAccionSR.Insertar) {
                // The same business object supplies the record list and serves as the form's view
                // model.
                insTablaNaturalezaDeLaLesion = new clsTablaNaturalezaDeLaLesionIpl();
                winObj = new frmTablaNaturalezaDeLaLesionInput("Naturaleza de la lesión", eAccionSR.Insertar, string.Empty);
                // A window whose set-up fails is closed unshown. valUseInterop 0 shows a modeless
                // window owned by the main window. Any other value shows it modally.
                if (!winObj.InitLookAndFeelAndSetValues(insTablaNaturalezaDeLaLesion.ListTablaNaturalezaDeLaLesion, insTablaNaturalezaDeLaLesion)) {
                    winObj.Close();
                } else if (valUseInterop == 0) {
                    winObj.Owner = System.Windows.Application.Current.MainWindow;
                    winObj.Show();
                } else {
                    winObj.ShowDialog();
                }
            } else if (valAction == eAccionSR.Importar || valAction == eAccionSR.Exportar) {
                FilePath = System.IO.Path.Combine(LibWorkPaths.TablesDir, "NaturalezaDeLaLesion.txt");
                // The first flag is true for import; the sixth is its inverse, true only for
                // export. Fields are tab-delimited.
                winImport = new LibFrmImportExport(valAction == eAccionSR.Importar, FilePath, "Naturaleza de la Lesión", "NaturalezaDeLaLesion", new clsTablaNaturalezaDeLaLesionImpEx(), valAction != eAccionSR.Importar, LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.Tab));
                winImport.StartInstallProcess();
            } else {//Procesar
                winSearch = new LibFrmSearch("Naturaleza de la lesión", new GSTablaNaturalezaDeLaLesionSch());
                winSearch.DbQuery = "Nomina.Gp_TablaNaturalezaDeLaLesionSCH";
                // The search window stays open after a row is chosen.
                winSearch.LeaveOpenOnSelect = true;
                winSearch.Entity = new clsTablaNaturalezaDeLaLesionList();
                // The requested action is handed on to the search window.
                winSearch.CurrentAction = valAction;
                if (valUseInterop == 0) {
                    winSearch.Owner = System.Windows.Application.Current.MainWindow;
                    winSearch.Show();
                } else {
                    winSearch.ShowDialog();
                }
            }
        }
    }
}
