/*
 * Links a search list of occupation table records to the business-rules layer and to an input
 * window. Each entry point first calls RegistraCliente to pick the rules component, either a
 * remoting proxy or a local navigation object, and then delegates to it. DoAction reloads the
 * chosen row by its Codigo key, checks that the row may be chosen for the action, and opens the
 * input form owned by the calling window. The static ChooseTablaOcupacionLopcymat runs a
 * foreign-key lookup that uses a new instance of this class as its search source.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Xml;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Report;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Uil;
using Cyretra.Nomina.Uil.TablasGob.Sch;
using Cyretra.Nomina.Brl.TablasGob;
using Cyretra.Nomina.Ccl.TablasGob;

namespace Cyretra.Nomina.Uil.TablasGob {
    public sealed class clsTablaOcupacionLopcymatList: LibUic, ILibDbSearchModule, ILibDbSearch {
        #region Variables
        /// <summary>
        /// Starts as an empty record created by the constructor; no other method shown here reads
        /// it.
        /// </summary>
        TablaOcupacionLopcymat _Record;
        /// <summary>
        /// Assigned only by RegistraCliente, so it stays null until one of the entry points has
        /// called it.
        /// </summary>
        ILibBusinessComponentWithSearch<IList<TablaOcupacionLopcymat>, IList<TablaOcupacionLopcymat>> _Reglas;
        #endregion //Variables
        #region Propiedades
        public Cyretra.Nomina.Ccl.TablasGob.TablaOcupacionLopcymat Record {
            get { return _Record; }
            set { _Record = value; }
        }
        #endregion
        #region Constructores
        public clsTablaOcupacionLopcymatList() {
            _Record = new TablaOcupacionLopcymat();
        }
        #endregion // Constructores

        #region Funciones Privadas

        /// <summary>
        /// Rebuilds _Reglas on every call, so each call sees the current WorkWithRemoting value;
        /// the cast requires the registered type to implement the search interface, or it throws
        /// InvalidCastException.
        /// </summary>
        private void RegistraCliente() {
            if (WorkWithRemoting) {
                _Reglas = (ILibBusinessComponentWithSearch<IList<TablaOcupacionLopcymat>, IList<TablaOcupacionLopcymat>>)this.RegisterType();
            } else {
                _Reglas = new clsTablaOcupacionLopcymatNav();
            }
        }

        public bool CanBeChoosen(IList<Cyretra.Nomina.Ccl.TablasGob.TablaOcupacionLopcymat> valRecord, eAccionSR valAction) {
            bool result = false;

            RegistraCliente();
            result = _Reglas.CanBeChoosen(valRecord, valAction);

            return result;
        }


        /// <summary>
        /// Reads Codigo from row 0 of the XML, with an empty string if it is absent, and passes it
        /// as a string parameter of length 10 to the GET stored procedure.
        /// </summary>
        System.Text.StringBuilder GetPkParams(XmlDocument valXmlRowDocument) {
            LibXmlDataParse oData = new LibXmlDataParse(valXmlRowDocument);
            LibGpParams oParams = new LibGpParams();
            string vlCodigo = oData.GetString(0, "Codigo", "");
            //Parametros de la busqueda
            oParams.AddInString("Codigo", vlCodigo, 10);
            oData = null;
            return oParams.Get();
        }
        #endregion //Funciones Privadas

        #region ILibDbSearch Members

        void ILibDbSearch.DoAction(object refCallingForm, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            IList<Cyretra.Nomina.Ccl.TablasGob.TablaOcupacionLopcymat> ListTablaOcupacionLopcymat;
            clsTablaOcupacionLopcymatIpl moTablaOcupacionLopcymatCls;
            frmTablaOcupacionLopcymatInput wOcupacionLopcymatInput;
            // Anular ends here, before any rules component is registered or any data is read.
            if (valAction == eAccionSR.Anular) {
                return;
            }
            RegistraCliente();
            // Reloads the row from the database instead of trusting the search row, so a record
            // that was deleted after the search gives an empty list and the alert below.
            ListTablaOcupacionLopcymat = _Reglas.GetData(eProcessMessageType.SpName, "TablaOcupacionLopcymatGET", GetPkParams(valXmlRow));
            if (ListTablaOcupacionLopcymat != null && ListTablaOcupacionLopcymat.Count > 0) {
                // The rules component decides whether the reloaded rows may be used for this
                // action; a refusal raises an alert instead of opening the form.
                if (_Reglas.CanBeChoosen(ListTablaOcupacionLopcymat, valAction)) {
                    moTablaOcupacionLopcymatCls = new clsTablaOcupacionLopcymatIpl();
                    moTablaOcupacionLopcymatCls.ListTablaOcupacionLopcymat = ListTablaOcupacionLopcymat;
                    //Proceso para la ejecucion de las opciones del UPM (como son: agregar, modificar, eliminar, copiar, guardar, ...
                    wOcupacionLopcymatInput = new frmTablaOcupacionLopcymatInput("Ocupación", valAction, valExtendedAction);
                    // If the form reports that its setup failed, it is closed without ever being
                    // shown.
                    if (wOcupacionLopcymatInput.InitLookAndFeelAndSetValues(moTablaOcupacionLopcymatCls.ListTablaOcupacionLopcymat, moTablaOcupacionLopcymatCls)) {
                        LibApiAwp.SetOwnerToWindow(wOcupacionLopcymatInput, refCallingForm);
                        wOcupacionLopcymatInput.Show();
                    } else {
                        wOcupacionLopcymatInput.Close();
                    }
                } else {
                    throw new CyretraAlertException("No se puede escoger el registro.");
                }
            } else {
                throw new CyretraAlertException("El conjunto de registros seleccionados por usted en la búsqueda original ha sido modificado en la base de datos.\r\nPor favor, salga de la lista y vuelva a ejecutar la consulta para que se hagan visibles los cambios de los otros usuarios.");
            }
        }

        /// <summary>
        /// valQuery is not used; the module name is fixed to the same title that the form and the
        /// lookup use.
        /// </summary>
        bool ILibDbSearch.GetData(string valQuery, ref XmlDocument refResulset, System.Text.StringBuilder valXmlParamsExpression) {
            bool result = false;
            RegistraCliente();
            result = _Reglas.GetDataFromModule("Ocupación", ref refResulset, valXmlParamsExpression);
            return result;
        }

        /// <summary>
        /// Returns a new report-info object on each call.
        /// </summary>
        ILibReportInfo ILibDbSearch.GetDataRetrievesInstance() {
            return new Cyretra.Nomina.Brl.TablasGob.Reportes.clsTablaOcupacionLopcymatRpt();
        }

        #endregion

        #region ILibDbSearchModule Members

        /// <summary>
        /// Unlike GetData, this passes the caller's module name through to the rules component
        /// unchanged.
        /// </summary>
        bool ILibDbSearchModule.GetDataFromModule(string valModule, ref XmlDocument refXmlDocument, System.Text.StringBuilder valXmlParamsExpression) {
            bool result = false;
            
            RegistraCliente();
            result = _Reglas.GetDataFromModule(valModule, ref refXmlDocument, valXmlParamsExpression);
            
            return result;
        }

        #endregion //ILibDbSearchModule Members
        
        #region Metodos Estaticos

        public static bool ChooseTablaOcupacionLopcymat(Window refOwner, ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
            bool result = false;
            
            // The result is the lookup's return value, and the chosen row comes back through
            // refXmlDocument.
            result = LibFkRetrieval.ChooseRecord(refOwner, new GSTablaOcupacionLopcymatSch(), ref refXmlDocument, valSearchCriteria, valFixedCriteria, "Ocupación", new clsTablaOcupacionLopcymatList());
            return result;
        }
        #endregion //Metodos Estaticos        
    }
}
