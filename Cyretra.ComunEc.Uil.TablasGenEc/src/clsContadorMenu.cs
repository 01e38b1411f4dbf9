/*
 * Opens the Contador screens from a menu. Insertar opens an input form backed by a clsContadorIpl
 * model built from the global values. Every other action opens a search form limited to the
 * current company. When valUseInterop is 0, either form is shown modeless and owned by the main
 * window. Any other value shows it modally.
 */
using System.Collections.Generic;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Uil;
using System.Xml;

namespace Cyretra.ComunEc.Uil.TablasGenEc {
    public class clsContadorMenu : ILibMenuMultiFile {
        public clsContadorMenu() {
        }
        void ILibMenuMultiFile.Ejecuta(eAccionSR valAction, int valUseInterop, IDictionary<string, XmlDocument> refGlobalValues) {
            if (valAction == eAccionSR.Insertar) {
                // Both keys must be present in refGlobalValues and hold these types. Otherwise the
                // indexer or the cast throws.
                clsContadorIpl InstanceModel = new clsContadorIpl((LibXmlMemInfo)(refGlobalValues[LibGlobalValues.NameAppXmlInfo]), (LibXmlMFC)(refGlobalValues[LibGlobalValues.NameMFCInfo]));
                frmContadorInput frm= new frmContadorInput("Contador",eAccionSR.Insertar, "");
                frm.InitLookAndFeelAndSetValues(InstanceModel.ListContador, InstanceModel);
                if (valUseInterop == 0) {
                    frm.Owner = System.Windows.Application.Current.MainWindow;
                    frm.Show();
                } else {
                    frm.ShowDialog();
                }
            } else {
                List<LibSearchDefaultValues> FixedRecords = new List<LibSearchDefaultValues>();
                // Fixes the search to the company number read as "Compania" from the MFC values.
                // The number is passed as text and typed as int.
                FixedRecords.Add(new LibSearchDefaultValues("dbo.Gv_Contador_B1.ConsecutivoCompania", ((LibXmlMFC)(refGlobalValues[LibGlobalValues.NameMFCInfo])).GetInt("Compania").ToString(),false,typeof(int) ));

                LibFrmSearch frm = new LibFrmSearch("Contador", new Sch.GSContadorSch());
                frm.DbQuery = "dbo.Gp_ContadorSCH";
                // Keeps the search window open after a row is selected.
                frm.LeaveOpenOnSelect = true;
                frm.Entity = new clsContadorList((LibXmlMemInfo)(refGlobalValues[LibGlobalValues.NameAppXmlInfo]), (LibXmlMFC)(refGlobalValues[LibGlobalValues.NameMFCInfo]));
                frm.CurrentAction = valAction;
                frm.FixedCriteria = FixedRecords;
                if (valUseInterop == 0) {
                    frm.Owner = System.Windows.Application.Current.MainWindow;
                    frm.Show();
                } else {
                    frm.ShowDialog();
                }
            }
        }
    }
}
