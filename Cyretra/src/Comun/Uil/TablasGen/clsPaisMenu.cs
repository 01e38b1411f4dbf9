using System.Collections.Generic;
using System.Windows;
using System.Xml;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Uil;
using Cyretra.Comun.Brl.TablasGen;
using Cyretra.Comun.Ccl.TablasGen;

namespace Cyretra.Comun.Uil.TablasGen {
    /// <summary>
    /// Menu entry of the países. Insertar opens the input window on a new one; every other action
    /// opens their search, whose chosen row opens in the input window for that action. The outside
    /// program picks through ChoosePaisFromInterop.
    /// </summary>
    public class clsPaisMenu : ILibMenu {
        /// <summary>How the window opens: Interop (from the outside program) is modal.</summary>
        public enum eFormName {
            Normal = 0,
            Interop = 1
        }

        void ILibMenu.Ejecuta(eAccionSR valAction, int valUseInterop) {
            Window vForm;
            if (valAction == eAccionSR.Insertar) {
                clsPaisIpl vIpl = new clsPaisIpl();
                frmPaisInput vInput = new frmPaisInput(StaticPais.ModuleName, valAction, "");
                vInput.InitLookAndFeelAndSetValues(vIpl.ListPais, vIpl);
                vForm = vInput;
            } else {
                LibFrmSearch vSearch = new LibFrmSearch(StaticPais.ModuleName, new System.Windows.Controls.UserControl());
                vSearch.DbQuery = StaticPais.SpPrefixName + StaticPais.SpSufixSCH;
                vSearch.LeaveOpenOnSelect = true;
                vSearch.Entity = new clsPaisList();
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
        /// Shows the list of StaticPais.ModuleName (País), with the search and fixed criteria given
        /// (there is no search panel for it); true and the chosen row when one is picked.
        /// </summary>
        public static bool ChoosePaisFromInterop(ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
            return LibFkRetrieval.ChooseRecord(null, new System.Windows.Controls.UserControl(), ref refXmlDocument, valSearchCriteria, valFixedCriteria, StaticPais.ModuleName, new clsPaisNav());
        }
    }
}
