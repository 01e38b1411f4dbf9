using System.Collections.Generic;
using System.Windows;
using System.Xml;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Uil;
using Cyretra.Comun.Brl.TablasGen;
using Cyretra.Comun.Ccl.TablasGen;

namespace Cyretra.Comun.Uil.TablasGen {
    /// <summary>
    /// Menu entry of the ciudades. Insertar opens the input window on a new one; every other action
    /// opens their search, whose chosen row opens in the input window for that action. The outside
    /// program picks through ChooseCiudadFromInterop.
    /// </summary>
    public class clsCiudadMenu : ILibMenu {
        /// <summary>How the window opens: Interop (from the outside program) is modal.</summary>
        public enum eFormName {
            Normal = 0,
            Interop = 1
        }

        void ILibMenu.Ejecuta(eAccionSR valAction, int valUseInterop) {
            Window vForm;
            if (valAction == eAccionSR.Insertar) {
                clsCiudadIpl vIpl = new clsCiudadIpl();
                frmCiudadInput vInput = new frmCiudadInput(StaticCiudad.ModuleName, valAction, "");
                vInput.InitLookAndFeelAndSetValues(vIpl.ListCiudad, vIpl);
                vForm = vInput;
            } else {
                LibFrmSearch vSearch = new LibFrmSearch(StaticCiudad.ModuleName, new System.Windows.Controls.UserControl());
                vSearch.DbQuery = StaticCiudad.SpPrefixName + StaticCiudad.SpSufixSCH;
                vSearch.LeaveOpenOnSelect = true;
                vSearch.Entity = new clsCiudadList();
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
        /// Shows the list of StaticCiudad.ModuleName (Ciudad), with the search and fixed criteria given
        /// (there is no search panel for it); true and the chosen row when one is picked.
        /// </summary>
        public static bool ChooseCiudadFromInterop(ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
            return LibFkRetrieval.ChooseRecord(null, new System.Windows.Controls.UserControl(), ref refXmlDocument, valSearchCriteria, valFixedCriteria, StaticCiudad.ModuleName, new clsCiudadNav());
        }
    }
}
