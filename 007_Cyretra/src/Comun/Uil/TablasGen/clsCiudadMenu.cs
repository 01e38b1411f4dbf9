using System.Collections.Generic;
using System.Xml;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Uil;
using Cyretra.Comun.Brl.TablasGen;
using Cyretra.Comun.Ccl.TablasGen;

namespace Cyretra.Comun.Uil.TablasGen {
    /// <summary>
    /// Menu entry of the ciudades. The tree holds no input window for them, so every action shows
    /// their list to pick from; the outside program picks through ChooseCiudadFromInterop.
    /// </summary>
    public class clsCiudadMenu : ILibMenu {
        /// <summary>How the window opens: Interop (from the outside program) is modal.</summary>
        public enum eFormName {
            Normal = 0,
            Interop = 1
        }

        void ILibMenu.Ejecuta(eAccionSR valAction, int valUseInterop) {
            XmlDocument vRow = null;
            ChooseCiudadFromInterop(ref vRow, null, null);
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
