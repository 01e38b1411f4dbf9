using System.Collections.Generic;
using System.Windows;
using System.Xml;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Uil;
using Cyretra.Comun.Brl.TablasGen;
using Cyretra.Comun.Ccl.TablasGen;

namespace Cyretra.Comun.Uil.TablasGen {
    /// <summary>
    /// Menu entry of the bancos. Insertar opens the input window on a new bank; every other action
    /// opens their search, whose chosen bank opens in the input window for that action. The outside
    /// program picks through ChooseFromInterop.
    /// </summary>
    public class clsBancoMenu : ILibMenu {
        /// <summary>How the window opens: Interop (from the outside program) is modal.</summary>
        public enum eFormName {
            Normal = 0,
            Interop = 1
        }

        void ILibMenu.Ejecuta(eAccionSR valAction, int valUseInterop) {
            Window vForm;
            if (valAction == eAccionSR.Insertar) {
                clsBancoIpl vIpl = new clsBancoIpl();
                frmBancoInput vInput = new frmBancoInput(StaticBanco.ModuleName, valAction, "");
                vInput.InitLookAndFeelAndSetValues(vIpl.ListBanco, vIpl);
                vForm = vInput;
            } else {
                LibFrmSearch vSearch = new LibFrmSearch(StaticBanco.ModuleName, new Sch.GSBancoSch());
                vSearch.DbQuery = StaticBanco.SpPrefixName + StaticBanco.SpSufixSCH;
                vSearch.LeaveOpenOnSelect = true;
                vSearch.Entity = new clsBancoList();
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
        /// Shows the list of StaticBanco.ModuleName (Banco) over its search panel, with the search
        /// and fixed criteria given; true and the chosen row when one is picked.
        /// </summary>
        public static bool ChooseFromInterop(ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
            return LibFkRetrieval.ChooseRecord(null, new Sch.GSBancoSch(), ref refXmlDocument, valSearchCriteria, valFixedCriteria, StaticBanco.ModuleName, new clsBancoNav());
        }
    }
}
