/*
 * Provides the menu entry point for the ISLR withholding table. Ejecuta sends install and
 * reinstall actions straight to the file-loading routine of TablaDeRetencionISLRMngViewModel
 * without showing any window. All other actions open the search screen, which is modal when called
 * through interop and modeless, owned by the main window, otherwise. ChooseFromInterop lets an
 * interop caller pick a record through the shared FK retrieval helper, which exchanges data
 * through the referenced XmlDocument.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using System.Windows;
using LibCyretra.Aos.Base;
using Cyretra.ComunEc.Brl.TablasGenEc;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Uil.TablasGenEc.ViewModel;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Uil;
using System.Xml;
using LibCyretra.Aos.Base.Report;
using LibCyretra.Aos.UI.Mvvm.Report;
using LibCyretra.Aos.DefGen;

namespace Cyretra.ComunEc.Uil.TablasGenEc {
    public class clsTablaDeRetencionISLRMenu : ILibMenu{

        void ILibMenu.Ejecuta(eAccionSR valAction, int valUseInterop) {
            if (valAction == eAccionSR.Instalar || valAction == eAccionSR.ReInstalar) {
                // The install result is discarded, and no view is created for these two actions.
                new TablaDeRetencionISLRMngViewModel().InstallOrReInstallDataFromFile(valAction);
            } else {
                TablaDeRetencionISLRMngViewModel viewModel = new TablaDeRetencionISLRMngViewModel();
                // The search runs and the look-and-feel is initialised before the view is
                // constructed, so the window opens already populated.
                viewModel.ExecuteSearchAndInitLookAndFeel();
                LibSearchView sv = new LibSearchView(viewModel);
                // Any nonzero valUseInterop shows a blocking dialog. Zero shows a non-blocking
                // window parented to the WPF application's main window.
                if (valUseInterop != 0) {
                    sv.ShowDialog();
                } else {
                    sv.Owner = Application.Current.MainWindow;
                    sv.Show();
                }
            }
        }

        #region FuncionesDeSistema
        public static bool ChooseFromInterop(ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
            // The search criteria and the fixed criteria are passed through unchanged to the
            // helper, along with a fresh clsTablaDeRetencionISLRNav for data access.
            return LibFKRetrievalHelper.ChooseRecord<FkTablaDeRetencionISLRViewModel>("TablaDeRetencionISLR", ref refXmlDocument, valSearchCriteria, valFixedCriteria, new clsTablaDeRetencionISLRNav());
        }
        #endregion //FuncionesDeSistema

    } //End of class clsTablaDeRetencionISLRMenu
}//End of Namespace Cyretra.ComunEc.Uil.TablasGenEc
