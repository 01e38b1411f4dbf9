/*
 * Opens the payee screens from the menu: a blank input form for Insertar, or a search window that
 * is filtered to the current company for any other action. Both read the application memory info
 * and the MFC from refGlobalValues under their LibGlobalValues names, and a missing key makes the
 * dictionary indexer throw.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Uil;
using Cyretra.Saw.Ccl.Banco;
using Cyretra.Saw.Uil.Banco.Sch;

namespace Cyretra.Saw.Uil.Banco {

    /// <summary>
    /// Payee menu entry. Insertar opens a blank input form. Every other action opens the payee
    /// search.
    /// </summary>
    public class clsBeneficiarioMenu : ILibMenuMultiFile {

        void ILibMenuMultiFile.Ejecuta(eAccionSR valAction, int valUseInterop, IDictionary<string, XmlDocument> refGlobalValues) {
            if (valAction == eAccionSR.Insertar) {
                clsBeneficiarioIpl mIpl = new clsBeneficiarioIpl((LibXmlMemInfo)refGlobalValues[LibGlobalValues.NameAppXmlInfo], (LibXmlMFC)refGlobalValues[LibGlobalValues.NameMFCInfo]);
                frmBeneficiarioInput frm = new frmBeneficiarioInput("Beneficiario", eAccionSR.Insertar, "");
                frm.InitLookAndFeelAndSetValues(mIpl.ListBeneficiario, mIpl);
                // With valUseInterop 0 the window is modeless and owned by the WPF main window.
                // Any other value shows it modally without setting an owner.
                if (valUseInterop == 0) {
                    frm.Owner = System.Windows.Application.Current.MainWindow;
                    frm.Show();
                }
                else {
                    frm.ShowDialog();
                }
            }
            else {
                List<LibSearchDefaultValues> fixedCriteria = new List<LibSearchDefaultValues>();
                // This fixed criterion limits the search to the company read from the MFC under
                // Compania.
                fixedCriteria.Add(new LibSearchDefaultValues("Saw.Gv_Beneficiario_B1.ConsecutivoCompania", ((LibXmlMFC)refGlobalValues[LibGlobalValues.NameMFCInfo]).GetInt("Compania").ToString(), false, typeof(Int32)));
                LibFrmSearch frm = new LibFrmSearch("Beneficiario", new GSBeneficiarioSch());
                frm.DbQuery = "Saw.Gp_BeneficiarioSCH";
                frm.LeaveOpenOnSelect = true;
                frm.Entity = new clsBeneficiarioList((LibXmlMemInfo)refGlobalValues[LibGlobalValues.NameAppXmlInfo], (LibXmlMFC)refGlobalValues[LibGlobalValues.NameMFCInfo]);
                // The search window is told which menu action opened it, so one window serves
                // every action other than Insertar.
                frm.CurrentAction = valAction;
                frm.FixedCriteria = fixedCriteria;
                if (valUseInterop == 0) {
                    frm.Owner = System.Windows.Application.Current.MainWindow;
                    frm.Show();
                }
                else {
                    frm.ShowDialog();
                }
            }
        } 
    } // End of class clsBeneficiarioMenu
} // End of namespace Cyretra.Saw.Uil.Banco
