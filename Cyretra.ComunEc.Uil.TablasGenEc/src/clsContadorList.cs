/*
 * Connects a generic search list to accountant records. Every entry point first calls
 * RegistraCliente to choose a remote or local business component, then delegates to it. Both data
 * methods return search rows through GetDataFromModule. DoAction rereads the chosen row by its
 * company and accountant keys through ContadorGET and asks the component whether the record can be
 * chosen. It then opens frmContadorInput, owned by the calling window. Failures in DoAction
 * surface as CyretraAlertException for the caller to show.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Uil;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Catching;

namespace Cyretra.ComunEc.Uil.TablasGenEc {
    /// <summary>
    /// Search module for accountants: supplies search data and opens the input form for the chosen
    /// row.
    /// </summary>
    public sealed class clsContadorList : LibUicMF, ILibDbSearchModule, ILibDbSearch {

        /// <summary>
        /// Reassigned by RegistraCliente at the start of every entry point, so no component is kept
        /// between calls; it is null before the first call.
        /// </summary>
        private ILibBusinessComponentWithSearch<IList<Contador>, IList<Contador>> _Reglas;

        public clsContadorList(LibXmlMemInfo initAppMemoryInfo, LibXmlMFC initMFC)
            : base(initAppMemoryInfo, initMFC) {
        }

        #region Funciones Auxiliares
        /// <summary>
        /// Runs before each use of _Reglas: remote via RegisterType or the local navigator.
        /// </summary>
        private void RegistraCliente() {
            // The direct cast throws here if the remote object is not the expected business
            // component.
            if (WorkWithRemoting)
                _Reglas = (ILibBusinessComponentWithSearch<IList<Contador>, IList<Contador>>)RegisterType();
            else
                _Reglas = new Cyretra.ComunEc.Brl.TablasGenEc.clsContadorNav();
        }

        /// <summary>
        /// Builds the primary key (company and accountant number) from the chosen row.
        /// </summary>
        private StringBuilder GetPkParams(XmlDocument valXmlRowDocument) {
            // Only the two key columns are sent to the read; any other columns of the search row
            // are ignored.
            LibXmlDataParse xmlDataParse = new LibXmlDataParse(valXmlRowDocument);
            LibGpParams Params = new LibGpParams();

            Params.AddInInteger("ConsecutivoCompania", xmlDataParse.GetInt(0, "ConsecutivoCompania", 0));
            Params.AddInInteger("ConsecutivoContador", xmlDataParse.GetInt(0, "ConsecutivoContador", 0));

            xmlDataParse = null;
            return Params.Get();
        }
        #endregion Funciones Auxiliares

        void ILibDbSearch.DoAction(object refCallingForm, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            IList<Contador> _Detail;
            clsContadorIpl _Ipl;
            frmContadorInput _frmInput;

            // Custom actions do nothing here: no read and no form.
            if (valAction == eAccionSR.Custom) {
                return;
            }
            RegistraCliente();
            // Re-reads the record by its key instead of trusting the search row.
            _Detail = _Reglas.GetData(eProcessMessageType.SpName, "ContadorGET", GetPkParams(valXmlRow));
            // A null or empty result means no record matches the key any more, which is reported
            // as a changed record set.
            if (_Detail != null && _Detail.Count > 0) {
                // The business component decides whether the record may be used for this action; a
                // refusal becomes the alert in the else branch.
                if (_Reglas.CanBeChoosen(_Detail, valAction)) {
                    // The Ipl gets this module's AppMemoryInfo and Mfc together with the reread
                    // list, and the form is given that list to edit.
                    _Ipl = new clsContadorIpl(base.AppMemoryInfo, base.Mfc);
                    _Ipl.ListContador = _Detail;
                    _frmInput = new frmContadorInput("Contador", valAction, valExtendedAction);
                    // If the form refuses its initial values, it is closed without ever being
                    // shown or given an owner.
                    if (_frmInput.InitLookAndFeelAndSetValues(_Ipl.ListContador, _Ipl)) {
                        LibApiAwp.SetOwnerToWindow(_frmInput, refCallingForm);
                        _frmInput.Show();
                    } else {
                        _frmInput.Close();
                    }
                } else {
                    throw new CyretraAlertException("No se puede escoger el registro.");
                }
            } else {
                throw new CyretraAlertException("El conjunto de registros seleccionados por usted en la búsqueda original ha sido modificado en la base de datos."
                                           + "\r\nPor favor, salga de la lista y vuelva a ejecutar la consulta para que se hagan visibles los cambios de los otros usuarios.");
            }
        }

        bool ILibDbSearch.GetData(string valQuery, ref XmlDocument refResulset, StringBuilder valXmlParamsExpression) {
            bool result = false;

            RegistraCliente();
            // valQuery is not used; the module name is fixed to Contador.
            result = _Reglas.GetDataFromModule("Contador", ref refResulset, valXmlParamsExpression);
            return result;
        }

        LibCyretra.Aos.Base.Report.ILibReportInfo ILibDbSearch.GetDataRetrievesInstance() {
            // Returns a new report-info object on each call.
            return new Cyretra.ComunEc.Brl.TablasGenEc.Reportes.clsContadorRpt();
        }

        bool ILibDbSearchModule.GetDataFromModule(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool result = false;

            RegistraCliente();
            // Passes the caller's module name through unchanged, unlike ILibDbSearch.GetData
            // above.
            result = _Reglas.GetDataFromModule(valModule, ref refXmlDocument, valXmlParamsExpression);
            return result;
        }
    }
}
