/*
 * Serves as the menu entry for the occupation table. Ejecuta picks the OCEPRE view model when the
 * country is Venezuela and the SUNAT view model otherwise, then either installs data from a file
 * or opens a search window. A separate static helper lets interop callers choose one record into
 * an XML document, with a title that depends on whether the country is Peru.
 */
using LibCyretra.Aos.Base;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.Uil;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Brl.TablasGob;
using System.Xml;
using System.Collections.Generic;
using Cyretra.Nomina.Uil.TablasGob.ViewModel;
using System.Windows;

namespace Cyretra.Nomina.Uil.TablasGob {
    public class clsTablaOcupacionOcepreMenu : ILibMenu {

        #region ILibMenu Members

        void ILibMenu.Ejecuta(eAccionSR valAction, int valUseInterop) {
            // Instalar and ReInstalar share one path and the view model gets the action. Every
            // other action opens the search screen.
            if ((valAction == eAccionSR.Instalar) || (valAction == eAccionSR.ReInstalar)) {
                // Any country other than Venezuela takes the SUNAT branch, not only Peru.
                if (LibDefGen.ProgramInfo.IsCountryVenezuela()) {
                    TablaOcupacionOcepreMngViewModel tablaOcupacionOcepreMngViewModel = new TablaOcupacionOcepreMngViewModel();
                    tablaOcupacionOcepreMngViewModel.InstallOrReInstallDataFromFile(valAction);
                } else {
                    TablaOcupacionSunatMngViewModel tablaOcupacionSunatMngViewModel = new TablaOcupacionSunatMngViewModel();
                    tablaOcupacionSunatMngViewModel.InstallOrReInstallDataFromFile(valAction);
                }
            } else {
                if (LibDefGen.ProgramInfo.IsCountryVenezuela()) {
                    TablaOcupacionOcepreMngViewModel tablaOcupacionOcepreMngViewModel = new TablaOcupacionOcepreMngViewModel();
                    // The search runs and the look and feel is set up before the view model is
                    // handed to the window, so the window opens with its data already loaded.
                    tablaOcupacionOcepreMngViewModel.ExecuteSearchAndInitLookAndFeel();
                    LibSearchView frmSearchView = new LibSearchView(tablaOcupacionOcepreMngViewModel);
                    // A value of 0 shows the window modelessly, owned by the application's main
                    // window. Any other value shows it modally, so this call blocks until the
                    // window closes.
                    if ((valUseInterop == 0)) {
                        frmSearchView.Owner = Application.Current.MainWindow;
                        frmSearchView.Show();
                    } else {
                        frmSearchView.ShowDialog();
                    }
                } else {
                    TablaOcupacionSunatMngViewModel tablaOcupacionSunatMngViewModel = new TablaOcupacionSunatMngViewModel();
                    tablaOcupacionSunatMngViewModel.ExecuteSearchAndInitLookAndFeel();
                    LibSearchView frmSearchView = new LibSearchView(tablaOcupacionSunatMngViewModel);
                    if ((valUseInterop == 0)) {
                        frmSearchView.Owner = Application.Current.MainWindow;
                        frmSearchView.Show();
                    } else {
                        frmSearchView.ShowDialog();
                    }
                }
            }
        }
        #endregion ILibMenu Members

        /// <summary>
        /// refXmlDocument is passed through by reference, so ChooseRecord may replace it. The bool
        /// result is whatever ChooseRecord returns.
        /// </summary>
        public static bool ChooseFromInterop(ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
            string title = "Ocupación OCEPRE";
            // Only Peru switches the title. Every other country keeps the OCEPRE title.
            if (LibDefGen.ProgramInfo.IsCountryPeru()) {
                title = "Ocupación SUNAT";
            }
            // The view model type and the navigator are always the OCEPRE classes. Only the title
            // varies by country.
            return LibFKRetrievalHelper.ChooseRecord<FkTablaOcupacionOcepreViewModel>(title, ref refXmlDocument, valSearchCriteria, valFixedCriteria, new clsTablaOcupacionOcepreNav());
        }
    }
}
