using System.Collections.Generic;
using System.Xml;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Uil;
using Cyretra.Comun.Brl.TablasGen;
using Cyretra.Comun.Ccl.TablasGen;

namespace Cyretra.Comun.Uil.TablasGen {
    /// <summary>
    /// Menu entry of the bancos. The tree holds no input window for them, so every action shows
    /// their list to pick from; the outside program picks through ChooseFromInterop.
    /// </summary>
    public class clsBancoMenu : ILibMenu {
        /// <summary>How the window opens: Interop (from the outside program) is modal.</summary>
        public enum eFormName {
            Normal = 0,
            Interop = 1
        }

        void ILibMenu.Ejecuta(eAccionSR valAction, int valUseInterop) {
            XmlDocument vRow = null;
            ChooseFromInterop(ref vRow, null, null);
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
