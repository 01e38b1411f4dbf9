/*
 * Runs the menu entry for "Tipo de accidente" and branches on the action. Insertar opens a blank
 * input form. Importar and Exportar run the import/export window on a comma-delimited
 * TipoDeAccidente.txt in the tables folder. Every other action opens the search list backed by
 * clsTablaTipoDeAccidenteList. valUseInterop decides the window style: 0 shows the window
 * modelessly, owned by the main window, and any other value shows it as a modal dialog.
 */
using LibCyretra.Aos.Base;
using Cyretra.Nomina.Brl.TablasGob;

namespace Cyretra.Nomina.Uil.TablasGob {
	public class clsTablaTipoDeAccidenteMenu : ILibMenu {

		public clsTablaTipoDeAccidenteMenu() {
		}
		void ILibMenu.Ejecuta(eAccionSR valAction, int valUseInterop) {
			if (valAction == eAccionSR.Insertar) {
				clsTablaTipoDeAccidenteIpl tempModel = new clsTablaTipoDeAccidenteIpl();
				frmTablaTipoDeAccidenteInput tempForm = new frmTablaTipoDeAccidenteInput("Tipo de accidente", eAccionSR.Insertar, "");
				// On failed initialization the form is closed and never shown.
				if (!tempForm.InitLookAndFeelAndSetValues(tempModel.ListTablaTipoDeAccidente,tempModel)) {
					tempForm.Close();
				} else if (valUseInterop == 0) {
					tempForm.Owner = System.Windows.Application.Current.MainWindow;
					tempForm.Show();
				} else {
					tempForm.ShowDialog();
				}
			} else if (valAction == eAccionSR.Importar || valAction == eAccionSR.Exportar) {
				string FullPath = System.IO.Path.Combine(LibCyretra.Aos.Base.LibWorkPaths.TablesDir, "TipoDeAccidente.txt");
			// The first boolean is true only for Importar and the sixth only for Exportar. The
			// file path comes from LibWorkPaths.TablesDir.
			LibCyretra.Aos.UI.Wpf.LibFrmImportExport frmImportExport = new LibCyretra.Aos.UI.Wpf.LibFrmImportExport(valAction == eAccionSR.Importar,FullPath, "Tipo de accidente", "TipoDeAccidente", new Cyretra.Nomina.Brl.TablasGob.clsTablaTipoDeAccidenteImpEx(), valAction != eAccionSR.Importar, LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.Comma));
				frmImportExport.StartInstallProcess();
			} else {
				LibCyretra.Aos.Uil.LibFrmSearch tempSearch = new LibCyretra.Aos.Uil.LibFrmSearch("Tipo de accidente", new Cyretra.Nomina.Uil.TablasGob.Sch.GSTablaTipoDeAccidenteSch());
				tempSearch.DbQuery = "Nomina.Gp_TablaTipoDeAccidenteSCH";
				// The search list stays open after a row is selected. A form opened from it can
				// then refresh it on closing.
				tempSearch.LeaveOpenOnSelect = true;
				tempSearch.Entity = new clsTablaTipoDeAccidenteList();
				tempSearch.CurrentAction = valAction;
				if (valUseInterop == 0) {
					tempSearch.Owner = System.Windows.Application.Current.MainWindow;
					tempSearch.Show();
				} else {
					tempSearch.ShowDialog();
				}
			}
		}
	} // End of class clsTablaTipoDeAccidenteMenu
} // End of namespace Cyretra.Nomina.Uil.TablasGob
