/*
 * Serves as the search and list module for legal representative records: it answers search-grid
 * queries, opens a chosen row in an input form, and offers a static chooser for foreign-key
 * lookups. Each entry point that reaches the business layer first calls RegistraCliente, which
 * sets _Reglas again on every call instead of keeping the earlier instance. DoAction reads the
 * row's key fields from its XML, fetches the full record through a stored procedure, checks
 * whether it can be chosen for the action, and then shows the input form owned by the calling
 * window.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Uil;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.UI.WpfControls; 
using LibCyretra.Aos.Catching;

namespace Cyretra.ComunEc.Uil.TablasGenEc {
    public sealed class clsRepresentanteLegalList : LibUicMF, ILibDbSearchModule, ILibDbSearch {

        private RepresentanteLegal _Record;

        public RepresentanteLegal Record { get { return _Record; } set { _Record = value; } }

        /// <summary>
        /// Business component behind every query and check; it stays null until RegistraCliente
        /// runs.
        /// </summary>
        private ILibBusinessComponentWithSearch<IList<RepresentanteLegal>, IList<RepresentanteLegal>> _Reglas;

        public clsRepresentanteLegalList(LibXmlMemInfo initAppMemoryInfo, LibXmlMFC initMFC)
            : base(initAppMemoryInfo, initMFC) {
            _Record = new RepresentanteLegal();
        }

        #region Funciones Auxiliares
        /// <summary>
        /// With WorkWithRemoting the component comes from RegisterType and is cast to the search
        /// interface, so an object of another type makes the cast throw; otherwise a local
        /// clsRepresentanteLegalNav is created.
        /// </summary>
        private void RegistraCliente() {
            if (WorkWithRemoting)
                _Reglas = (ILibBusinessComponentWithSearch<IList<RepresentanteLegal>, IList<RepresentanteLegal>>)RegisterType();
            else
                _Reglas = new Cyretra.ComunEc.Brl.TablasGenEc.clsRepresentanteLegalNav();
        }

        public bool CanBeChoosen(IList<RepresentanteLegal> valRecord, eAccionSR valAction) {
            bool result = false;

            RegistraCliente();
            result = _Reglas.CanBeChoosen(valRecord, valAction);

            return result;
        }

        /// <summary>
        /// Reads ConsecutivoCompania and Consecutivo from the first row (index 0) of the row XML,
        /// each defaulting to 0 when absent. For example, a row with 3 and 12 yields two integer
        /// parameters, 3 and 12, for the GET procedure.
        /// </summary>
        private StringBuilder GetPkParams(XmlDocument valXmlRowDocument) {
            LibXmlDataParse xmlDataParse = new LibXmlDataParse(valXmlRowDocument);
            LibGpParams Params = new LibGpParams();

            Params.AddInInteger("ConsecutivoCompania", xmlDataParse.GetInt(0, "ConsecutivoCompania", 0));
            Params.AddInInteger("Consecutivo", xmlDataParse.GetInt(0, "Consecutivo", 0));

            xmlDataParse = null;
            return Params.Get();
        }
        #endregion Funciones Auxiliares

        void ILibDbSearch.DoAction(object refCallingForm, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            IList<RepresentanteLegal> _Detail ;
            clsRepresentanteLegalIpl _Ipl; 
            frmRepresentanteLegalInput _frmInput;

            // Every action but Custom opens the record, as in the sibling lists.
            if (valAction != eAccionSR.Custom) {
                RegistraCliente();
                // The record is fetched again by key rather than taken from the grid, so a row
                // deleted since the search returns an empty or null list and leads to the second
                // alert below.
                _Detail = _Reglas.GetData(eProcessMessageType.SpName, "RepresentanteLegalGET", GetPkParams(valXmlRow));
                if (_Detail != null && _Detail.Count > 0) {
                    // The business rules decide per action; a refusal raises an alert instead of
                    // opening the form.
                    if (_Reglas.CanBeChoosen(_Detail, valAction)) {
                        _Ipl = new clsRepresentanteLegalIpl(base.AppMemoryInfo, base.Mfc);
                        _Ipl.ListRepresentanteLegal = _Detail;
                        _frmInput = new frmRepresentanteLegalInput("Representante Legal", valAction, valExtendedAction);
                        // When the form cannot load the values, it is closed without ever being
                        // shown.
                        if (_frmInput.InitLookAndFeelAndSetValues(_Ipl.ListRepresentanteLegal, _Ipl)) {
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
        }



        /// <summary>
        /// valQuery is not passed on; the module name is fixed, so this follows the same path as
        /// GetDataFromModule.
        /// </summary>
        bool ILibDbSearch.GetData(string valQuery, ref XmlDocument refResulset, StringBuilder valXmlParamsExpression) {
            bool result = false;

            RegistraCliente();
            result = _Reglas.GetDataFromModule("Representante Legal", ref refResulset, valXmlParamsExpression);
            return result;
        }

        LibCyretra.Aos.Base.Report.ILibReportInfo ILibDbSearch.GetDataRetrievesInstance() {
            return new Cyretra.ComunEc.Brl.TablasGenEc.Reportes.clsRepresentanteLegalRpt();
        }

        bool ILibDbSearchModule.GetDataFromModule(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool result = false;

            RegistraCliente();
            result = _Reglas.GetDataFromModule(valModule, ref refXmlDocument, valXmlParamsExpression);
            return result;
        }

        /// <summary>
        /// Passes a new list instance built with null memory info and MFC to the lookup helper,
        /// which uses it as the search source; the chosen row is returned through refXmlDocument.
        /// </summary>
        public static bool ChooseRepresentanteLegal(System.Windows.Window refOwner, ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
            bool result = false;

            result = LibFkRetrieval.ChooseRecord(refOwner,
                                        new Cyretra.ComunEc.Uil.TablasGenEc.Sch.GSRepresentanteLegalSch(),
                                        ref refXmlDocument, valSearchCriteria, valFixedCriteria,
                                        "Representante Legal",
                                        new clsRepresentanteLegalList(null, null));
            return result;
        }
    }
}
