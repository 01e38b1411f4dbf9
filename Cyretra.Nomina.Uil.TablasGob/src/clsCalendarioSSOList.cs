/*
 * Connects a search list of Calendario SSO records to the business component that reads them. Each
 * operation first calls RegistraCliente and then forwards the call to the component it picked.
 * RegistraCliente picks a remote component when remoting is on, and a local clsCalendarioSSONav
 * otherwise. DoAction reloads the selected row by its PeriodoDesde key, checks that it can be
 * chosen for the requested action, and opens an input window with the loaded list.
 * ChooseCalendarioSSO is the static entry point for picking a record, pairing the
 * GSCalendarioSSOSch search control with a new instance of this class.
 */
using System;
using System.Collections.Generic;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Uil;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.Base.Busqueda;
using LibCyretra.Aos.UI.Wpf;
using System.Windows;
using System.Xml;
using LibCyretra.Aos.Catching;
using Cyretra.Nomina.Brl.TablasGob;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Uil.TablasGob.Sch;
namespace Cyretra.Nomina.Uil.TablasGob {
    public sealed class clsCalendarioSSOList : LibCyretra.Aos.Base.LibUic, ILibDbSearchModule {
        /// <summary>
        /// The constructor sets this to an empty CalendarioSSO, so it is not null unless a caller
        /// replaces it.
        /// </summary>
        Cyretra.Nomina.Ccl.TablasGob.CalendarioSSO _Record;
        public Cyretra.Nomina.Ccl.TablasGob.CalendarioSSO Record {
            get { return _Record; }
            set { _Record = value; }
        }
        /// <summary>
        /// Null until RegistraCliente runs, which is why every member that touches it calls
        /// RegistraCliente first.
        /// </summary>
        ILibBusinessComponentWithSearch<IList<Cyretra.Nomina.Ccl.TablasGob.CalendarioSSO>, IList<Cyretra.Nomina.Ccl.TablasGob.CalendarioSSO>> _Reglas;
        public clsCalendarioSSOList() {
            _Record = new Cyretra.Nomina.Ccl.TablasGob.CalendarioSSO();
        }

        /// <summary>
        /// Reassigns _Reglas on every call, so a change in WorkWithRemoting between calls takes
        /// effect. The remote branch casts whatever RegisterType returns to the search component
        /// type.
        /// </summary>
        void RegistraCliente() {
            if (WorkWithRemoting) {
                _Reglas = (ILibBusinessComponentWithSearch<IList<Cyretra.Nomina.Ccl.TablasGob.CalendarioSSO>, IList<Cyretra.Nomina.Ccl.TablasGob.CalendarioSSO>>)base.RegisterType();
            } else {
                _Reglas = new clsCalendarioSSONav();
            }
        }
        public bool CanBeChoosen(IList<Cyretra.Nomina.Ccl.TablasGob.CalendarioSSO> valRecord, eAccionSR valAction) {
            bool result = false;
            RegistraCliente();
            result = _Reglas.CanBeChoosen(valRecord, valAction);
            return result;
        }

        /// <summary>
        /// Builds the key for the GET call from the first row of the selected XML. A missing
        /// PeriodoDesde falls back to LibDate.Today(), so the lookup then targets that date.
        /// </summary>
        private System.Text.StringBuilder GetPkParams(System.Xml.XmlDocument valXmlRowDocument) {
            LibXmlDataParse prsXmlData = new LibXmlDataParse(valXmlRowDocument);
            LibGpParams prmPkParams = new LibGpParams();
            DateTime fldPeriodoDesde = prsXmlData.GetDateTime(0, "PeriodoDesde", LibDate.Today());
            prmPkParams.AddInDateTime("PeriodoDesde", fldPeriodoDesde);
            prsXmlData = null;
            return prmPkParams.Get();
        }

        void ILibDbSearch.DoAction(object refCallingForm, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            // A Find action does nothing here. Every other action reloads the row from the store
            // instead of using the grid's copy.
            if (!(valAction == eAccionSR.Find)) {

                IList<Cyretra.Nomina.Ccl.TablasGob.CalendarioSSO> ListCalendarioSSO;
                clsCalendarioSSOIpl IplCalendarioSSO;
                frmCalendarioSSOInput frmCalendarioSSO;
                RegistraCliente();
                ListCalendarioSSO = _Reglas.GetData(eProcessMessageType.SpName, "CalendarioSSOGET", GetPkParams(valXmlRow));
                // A null or empty result means the selected row is gone, so the user is told to
                // leave the list and rerun the search.
                if (ListCalendarioSSO != null && ListCalendarioSSO.Count > 0) {
                    if (_Reglas.CanBeChoosen(ListCalendarioSSO, valAction)) {
                        IplCalendarioSSO = new clsCalendarioSSOIpl();
                        IplCalendarioSSO.ListCalendarioSSO = ListCalendarioSSO;
                        frmCalendarioSSO = new frmCalendarioSSOInput("Calendario SSO", valAction, valExtendedAction);
                        // If the window fails to initialise with the values, it is closed without
                        // being shown. Otherwise it gets the calling form as owner before Show.
                        if (frmCalendarioSSO.InitLookAndFeelAndSetValues(IplCalendarioSSO.ListCalendarioSSO, IplCalendarioSSO)) {
                            LibCyretra.Aos.UI.Wpf.LibApiAwp.SetOwnerToWindow(frmCalendarioSSO, refCallingForm);
                            frmCalendarioSSO.Show();
                        } else {
                            frmCalendarioSSO.Close();
                        }
                    } else {
                        throw new CyretraAlertException("No se puede escoger el registro.");
                    }
                } else {
                    throw new CyretraAlertException("El conjunto de registros seleccionados por usted en la búsqueda original ha sido modificado en la base de datos." + Environment.NewLine + "Por favor, salga de la lista y vuelva a ejecutar la consulta para que se hagan visibles los cambios de los otros usuarios.");
                }

            }
        }

        /// <summary>
        /// valQuery is not used: the module name is fixed, so this always reads the Calendario SSO
        /// module with the given parameter expression.
        /// </summary>
        bool ILibDbSearch.GetData(String valQuery, ref XmlDocument refResulset, System.Text.StringBuilder valXmlParamsExpression) {
            bool result = false;
            RegistraCliente();
            result = _Reglas.GetDataFromModule("Calendario SSO", ref refResulset, valXmlParamsExpression);
            return result;
        }

        /// <summary>
        /// Returns a new report descriptor on each call.
        /// </summary>
        LibCyretra.Aos.Base.Report.ILibReportInfo ILibDbSearch.GetDataRetrievesInstance() {
            return new Cyretra.Nomina.Brl.TablasGob.Reportes.clsCalendarioSSORpt();
        }

        bool ILibDbSearchModule.GetDataFromModule(string valModule, ref XmlDocument refXmlDocument, System.Text.StringBuilder valXmlParamsExpression) {
            bool result = false;
            RegistraCliente();
            result = _Reglas.GetDataFromModule(valModule, ref refXmlDocument, valXmlParamsExpression);
            return result;
        }

        /// <summary>
        /// Opens the record picker and returns the bool that LibFkRetrieval.ChooseRecord reports.
        /// </summary>
        public static bool ChooseCalendarioSSO(Window refOwner, ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
            bool result = false;
            result = LibFkRetrieval.ChooseRecord(refOwner, new GSCalendarioSSOSch(), ref refXmlDocument, valSearchCriteria, valFixedCriteria, "Calendario SSO", new clsCalendarioSSOList());
            return result;
        }
    }
}
