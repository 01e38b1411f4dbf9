/*
 * Connects a generic search list to document-support records (SustentoDelComprobante). Each entry
 * point first calls RegistraCliente to pick the remote or local business component. The two data
 * methods pass search requests to its GetDataFromModule. DoAction rereads the chosen row by its
 * Consecutivo through SustentoDelComprobanteGET, checks CanBeChoosen and opens
 * frmSustentoDelComprobanteInput, owned by the calling window. Missing or refused records end in
 * CyretraAlertException.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Uil;
using LibCyretra.Aos.UI.Wpf;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc;

namespace Cyretra.ComunEc.Uil.TablasGenEc {
    /// <summary>
    /// Search module for document support types: supplies search data and opens the input form for
    /// the chosen row.
    /// </summary>
    public sealed class clsSustentoDelComprobanteList : LibUic, ILibDbSearchModule, ILibDbSearch {
        /// <summary>
        /// Replaced by RegistraCliente at every entry point; it starts null and holds no component
        /// between calls.
        /// </summary>
        ILibBusinessComponentWithSearch<IList<SustentoDelComprobante>, IList<SustentoDelComprobante>> _Reglas = null;
        #region Constructores

        public clsSustentoDelComprobanteList() : base() {
        }
        #endregion //Constructores

        /// <summary>
        /// Called by every entry point: the remote business component when WorkWithRemoting is set,
        /// else the local one.
        /// </summary>
        private void RegistraCliente() {
            if (WorkWithRemoting) {
                // With as, a remote object of another type leaves _Reglas null instead of throwing
                // here, so the first call made on it then fails.
                _Reglas = RegisterType() as ILibBusinessComponentWithSearch<IList<SustentoDelComprobante>, IList<SustentoDelComprobante>>;
            } else {
                _Reglas = new clsSustentoDelComprobanteNav();
            }
        }

        /// <summary>
        /// Builds the key parameter for the read from the Consecutivo of the chosen row.
        /// </summary>
        private StringBuilder GetPkParams(XmlDocument valXmlRowDocument) {
            LibXmlDataParse xmlParse = new LibXmlDataParse(valXmlRowDocument);
            LibGpParams vParams = new LibGpParams();
            // The key is the Consecutivo column alone; other columns of the search row are
            // ignored.
            vParams.AddInInteger("Consecutivo", xmlParse.GetInt(0, "Consecutivo", 0));
            xmlParse = null;
            return vParams.Get();
        }

        void ILibDbSearch.DoAction(object refCallingForm, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            if (valAction == eAccionSR.Custom) {
                return;
            }
            RegistraCliente();
            // The record is read again by its key because it may have changed since the search.
            IList<SustentoDelComprobante> ListPorPK = _Reglas.GetData(eProcessMessageType.SpName, "SustentoDelComprobanteGET", GetPkParams(valXmlRow));
            // This check runs before CanBeChoosen, so a vanished record gives the changed-set
            // alert rather than the not-choosable one.
            if (ListPorPK == null || ListPorPK.Count <= 0) {
                throw new CyretraAlertException("El conjunto de registros seleccionados por usted en la búsqueda original ha sido modificado en la base de datos.\r\nPor favor, salga de la lista y vuelva a ejecutar la consulta para que se hagan visibles los cambios de los otros usuarios.");
            }
            if (_Reglas.CanBeChoosen(ListPorPK, valAction)) {
                // This Ipl takes no constructor arguments, just as the class itself calls a
                // parameterless LibUic base constructor.
                clsSustentoDelComprobanteIpl UiBrowser = new clsSustentoDelComprobanteIpl();
                UiBrowser.ListSustentoDelComprobante = ListPorPK;
                frmSustentoDelComprobanteInput MyFormInput = new frmSustentoDelComprobanteInput("SustentoDelComprobante", valAction, valExtendedAction);
                // On a false return the form is closed without being shown or given an owner.
                if (MyFormInput.InitLookAndFeelAndSetValues(UiBrowser.ListSustentoDelComprobante, UiBrowser)) {
                    LibApiAwp.SetOwnerToWindow(MyFormInput, refCallingForm);
                    MyFormInput.Show();
                } else {
                    MyFormInput.Close();
                }
            } else {
                throw new CyretraAlertException("No se puede escoger el registro.");
            }
        }

        bool ILibDbSearch.GetData(string valQuery, ref XmlDocument refResulset, StringBuilder valXmlParamsExpression) {
            bool Result = false;
            RegistraCliente();
            // valQuery is ignored; the module name is fixed to SustentoDelComprobante.
            Result = _Reglas.GetDataFromModule("SustentoDelComprobante", ref refResulset, valXmlParamsExpression);
            return Result;
        }

        LibCyretra.Aos.Base.Report.ILibReportInfo ILibDbSearch.GetDataRetrievesInstance() {
            // Returns a new report-info object on each call.
            return new Cyretra.ComunEc.Brl.TablasGenEc.Reportes.clsSustentoDelComprobanteRpt();
        }

        bool ILibDbSearchModule.GetDataFromModule(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool Result = false;
            RegistraCliente();
            // Passes the caller's module name through unchanged, unlike ILibDbSearch.GetData
            // above.
            Result = _Reglas.GetDataFromModule(valModule, ref refXmlDocument, valXmlParamsExpression);
            return Result;
        }
    } //End of class clsSustentoDelComprobanteList

} //End of namespace Cyretra.ComunEc.Uil.TablasGenEc
