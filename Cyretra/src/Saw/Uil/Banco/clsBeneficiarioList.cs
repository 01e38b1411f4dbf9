/*
 * Backs a search list of Beneficiario records: it supplies search data, opens the input window for
 * a chosen row, and offers a static record picker. Most members first call RegistraCliente to bind
 * _Reglas to either a remoted component or a local clsBeneficiarioNav, then forward the work to
 * it. DoAction reloads the selected row by its two-part key from the database, checks that the
 * action is allowed, and only then shows the input form owned by the calling window.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Documents;

using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Report;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Uil;
using LibCyretra.Aos.Catching;
using Cyretra.Saw.Ccl.Banco;
using Cyretra.Saw.Brl.Banco;
using Cyretra.Saw.Uil.Banco.Sch;
using Cyretra.Saw.Brl.Banco.Reportes;

namespace Cyretra.Saw.Uil.Banco {
    public sealed class clsBeneficiarioList: LibUicMF,  ILibDbSearchModule, ILibDbSearch {

        #region Atributos
        /// <summary>
        /// Set to an empty Beneficiario by the constructor, so Record is not null unless a caller
        /// assigns null.
        /// </summary>
        Beneficiario _Record;
        public Beneficiario Record { get { return _Record; } set { _Record = value; } }
        /// <summary>
        /// Null until RegistraCliente runs; it is reassigned on every call rather than cached.
        /// </summary>
        ILibBusinessComponentWithSearch<IList<Beneficiario>, IList<Beneficiario>> _Reglas;
        #endregion
        #region Constructores
        public clsBeneficiarioList(LibXmlMemInfo initAppMemoryInfo, LibXmlMFC initMFC)
            : base(initAppMemoryInfo, initMFC) {
            _Record = new Beneficiario();

        }
        #endregion

        #region Metodos Generados
        /// <summary>
        /// WorkWithRemoting selects the registered remote type, cast to the search interface; the
        /// cast throws InvalidCastException if that type does not implement it. Otherwise a fresh
        /// local clsBeneficiarioNav is used.
        /// </summary>
        private void RegistraCliente() {
            if (WorkWithRemoting) {
            _Reglas = (ILibBusinessComponentWithSearch<IList<Beneficiario>, IList<Beneficiario>>)RegisterType(); }
            else {
                _Reglas = new clsBeneficiarioNav();
            }
        }
        public Boolean CanBeChoosen(IList<Beneficiario> valRecord, eAccionSR valAction) {
            Boolean result = false;
            RegistraCliente();
            result = _Reglas.CanBeChoosen(valRecord, valAction);
            return result;
        }
        /// <summary>
        /// Builds the primary-key parameters from row 0 of the row XML, passing 0 as the fallback
        /// argument for both ConsecutivoCompania and Consecutivo.
        /// </summary>
        private StringBuilder GetPkParams(XmlDocument valXmlRowDocument) {
           LibXmlDataParse dp = new LibXmlDataParse(valXmlRowDocument);
           LibGpParams paramsp = new LibGpParams();
           int valConsecutivoCompania = dp.GetInt(0, "ConsecutivoCompania", 0);
           paramsp.AddInInteger("ConsecutivoCompania", valConsecutivoCompania);
           int valConsecutivo = dp.GetInt(0, "Consecutivo", 0);
           paramsp.AddInInteger("Consecutivo", valConsecutivo);
            dp = null;
           return paramsp.Get();
        }

        void ILibDbSearch.DoAction(object refCallingForm, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            // Choose opens nothing here; every other action goes through the reload and the
            // checks below.
            if (valAction != eAccionSR.Choose) {
                RegistraCliente();
                // The row is fetched again through BeneficiarioGET instead of using the grid's
                // copy, so an empty or null result means the record changed or disappeared since
                // the search ran, which leads to the message below.
                IList<Beneficiario> ListInfoBeneficiario = _Reglas.GetData(eProcessMessageType.SpName, "BeneficiarioGET", GetPkParams(valXmlRow));
                if (ListInfoBeneficiario != null && ListInfoBeneficiario.Count > 0) {
                    if (_Reglas.CanBeChoosen(ListInfoBeneficiario, valAction)) {
                        clsBeneficiarioIpl _Ipl = new clsBeneficiarioIpl(this.AppMemoryInfo, this.Mfc);
                        _Ipl.ListBeneficiario = ListInfoBeneficiario;
                        frmBeneficiarioInput frm = new frmBeneficiarioInput("Beneficiario", valAction, valExtendedAction);

                        // If the form cannot initialize its controls and values, it is closed
                        // without ever being shown.
                        if (frm.InitLookAndFeelAndSetValues(_Ipl.ListBeneficiario, _Ipl)) {
                            // The owner is set before Show so the input window is tied to the
                            // calling form.
                            LibCyretra.Aos.UI.Wpf.LibApiAwp.SetOwnerToWindow(frm, refCallingForm);
                            frm.Show();
                        } else {
                            frm.Close();
                        }
                    } else {
                        throw new CyretraAlertException("No se puede escoger el registro.");
                    }
                } else {
                    throw new CyretraAlertException("El conjunto de registros seleccionados por usted en la búsqueda original ha sido modificado en la base de datos.\r\nPor favor, salga de la lista y vuelva a ejecutar la consulta para que se hagan visibles los cambios de los otros usuarios.");
                }
            }
        }
        /// <summary>
        /// valQuery is not used; the data always come from the Beneficiario module through the
        /// business component.
        /// </summary>
        Boolean ILibDbSearch.GetData(string valQuery, ref XmlDocument refResulset, StringBuilder valXmlParamsExpression) {
            Boolean result = false;
            RegistraCliente();
            result = _Reglas.GetDataFromModule("Beneficiario", ref refResulset, valXmlParamsExpression);
            return result;

        }
        /// <summary>
        /// Returns a new report object for the list results on each call, without touching _Reglas.
        /// </summary>
        ILibReportInfo ILibDbSearch.GetDataRetrievesInstance(){
            return new clsBeneficiarioRpt();
        }


        bool ILibDbSearchModule.GetDataFromModule(string valModule, ref System.Xml.XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool result = false;
            RegistraCliente();
            result = _Reglas.GetDataFromModule(valModule, ref refXmlDocument, valXmlParamsExpression);
            return result;
        }
        #endregion Metodos Generados

        #region Métodos Estáticos
        /// <summary>
        /// Runs the generic picker with a new search screen and a list instance built with null
        /// memory info and MFC, returning whatever LibFkRetrieval.ChooseRecord returns;
        /// refXmlDocument is handed through by reference.
        /// </summary>
        public static Boolean ChooseBeneficiario(Window refOwner, ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
            Boolean result = false;
            result = LibFkRetrieval.ChooseRecord(refOwner, new GSBeneficiarioSch(), ref refXmlDocument,
            valSearchCriteria, valFixedCriteria, "Beneficiario", new clsBeneficiarioList(null, null));

            return result;
        }
        #endregion Métodos Estáticos
    }//End of class clsBeneficiarioList

} //End of namespace Cyretra.Saw.Uil.Banco
