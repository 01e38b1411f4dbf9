using System.Collections.Generic;
using System.Windows;
using System.Xml;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Uil;
using Cyretra.Comun.Brl.TablasGen;
using Cyretra.Comun.Ccl.TablasGen;

namespace Cyretra.Comun.Uil.TablasGen {
    /// <summary>
    /// Menu entry of the monedas locales. Insertar opens the input window on a new one; every other
    /// action opens their search, whose chosen row opens in the input window for that action. The
    /// outside program picks through ChooseFromInterop.
    /// </summary>
    public class clsMonedaLocalMenu : ILibMenu {
        /// <summary>How the window opens: Interop (from the outside program) is modal.</summary>
        public enum eFormName {
            Normal = 0,
            Interop = 1
        }

        void ILibMenu.Ejecuta(eAccionSR valAction, int valUseInterop) {
            Window vForm;
            if (valAction == eAccionSR.Insertar) {
                clsMonedaLocalIpl vIpl = new clsMonedaLocalIpl();
                frmMonedaLocalInput vInput = new frmMonedaLocalInput(StaticMonedaLocal.ModuleName, valAction, "");
                vInput.InitLookAndFeelAndSetValues(vIpl.ListMonedaLocal, vIpl);
                vForm = vInput;
            } else {
                LibFrmSearch vSearch = new LibFrmSearch(StaticMonedaLocal.ModuleName, new System.Windows.Controls.UserControl());
                vSearch.DbQuery = StaticMonedaLocal.SpPrefixName + StaticMonedaLocal.SpSufixSCH;
                vSearch.LeaveOpenOnSelect = true;
                vSearch.Entity = new clsMonedaLocalList();
                vSearch.CurrentAction = valAction;
                vForm = vSearch;
            }
            if (valUseInterop == (int)eFormName.Normal) {
                vForm.Owner = Application.Current.MainWindow;
                vForm.Show();
            } else {
                vForm.ShowDialog();
            }
        }

        /// <summary>
        /// Shows the list of StaticMonedaLocal.ModuleName (Moneda Local), with the search and fixed
        /// criteria given (an empty panel: GSMonedaSch's fields name the columns of the currencies, not
        /// Moneda Local's); true and the chosen row when one is picked.
        /// </summary>
        public static bool ChooseFromInterop(ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
            return LibFkRetrieval.ChooseRecord(null, new System.Windows.Controls.UserControl(), ref refXmlDocument, valSearchCriteria, valFixedCriteria, StaticMonedaLocal.ModuleName, new clsMonedaLocalNav());
        }
    }
}
