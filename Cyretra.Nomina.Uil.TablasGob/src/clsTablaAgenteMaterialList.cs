/*
 * Serves the search list for Agente Material records, passing every request to a business
 * component chosen just before use. That component is a remote one when WorkWithRemoting is set,
 * and a local clsTablaAgenteMaterialNav otherwise. Opening a row re-reads it by its Codigo key
 * with the TablaAgenteMaterialGET procedure and confirms it may be chosen for the action. Only
 * then does it show frmTablaAgenteMaterialInput holding the fetched list. The static
 * ChooseTablaAgenteMaterial lets other screens pick a record through the GSTablaAgenteMaterialSch
 * search control.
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
    public sealed class clsTablaAgenteMaterialList : LibCyretra.Aos.Base.LibUic, ILibDbSearchModule {
        /// <summary>
        /// Initialised to an empty TablaAgenteMaterial in the constructor.
        /// </summary>
        Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial _Record;
        public Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial Record {
            get { return _Record; }
            set { _Record = value; }
        }
        /// <summary>
        /// Stays null until RegistraCliente runs; CanBeChoosen, DoAction, GetData and
        /// GetDataFromModule each call it before using this field.
        /// </summary>
        ILibBusinessComponentWithSearch<IList<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial>, IList<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial>> _Reglas;
        public clsTablaAgenteMaterialList() {
            _Record = new Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial();
        }

        /// <summary>
        /// Runs before each use, so the component always matches the current WorkWithRemoting
        /// setting instead of being cached from the first call.
        /// </summary>
        void RegistraCliente() {
            if (WorkWithRemoting) {
                _Reglas = (ILibBusinessComponentWithSearch<IList<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial>, IList<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial>>)base.RegisterType();
            } else {
                _Reglas = new clsTablaAgenteMaterialNav();
            }
        }
        /// <summary>
        /// Creates the component, then lets it decide whether the given records may be used for
        /// valAction.
        /// </summary>
        public bool CanBeChoosen(IList<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial> valRecord, eAccionSR valAction) {
            bool result = false;
            RegistraCliente();
            result = _Reglas.CanBeChoosen(valRecord, valAction);
            return result;
        }

        /// <summary>
        /// Takes Codigo from row 0 of the selected XML, with an empty string when it is missing. It
        /// sends Codigo as a string parameter of length 10, the same key shape the GET procedure is
        /// called with.
        /// </summary>
        private System.Text.StringBuilder GetPkParams(System.Xml.XmlDocument valXmlRowDocument) {
            LibXmlDataParse prsXmlData = new LibXmlDataParse(valXmlRowDocument);
            LibGpParams prmPkParams = new LibGpParams();
            string fldCodigo = prsXmlData.GetString(0, "Codigo", "");
            prmPkParams.AddInString("Codigo", fldCodigo, 10);
            prsXmlData = null;
            return prmPkParams.Get();
        }

        void ILibDbSearch.DoAction(object refCallingForm, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            // Find is ignored; any other action works on a fresh copy of the row read back from
            // the store.
            if (!(valAction == eAccionSR.Find)) {

                IList<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial> ListTablaAgenteMaterial;
                clsTablaAgenteMaterialIpl IplTablaAgenteMaterial;
                frmTablaAgenteMaterialInput frmTablaAgenteMaterial;
                RegistraCliente();
                // The key comes from the grid row, but the data comes from the store, so changes
                // made by other users since the search are picked up.
                ListTablaAgenteMaterial = _Reglas.GetData(eProcessMessageType.SpName, "TablaAgenteMaterialGET", GetPkParams(valXmlRow));
                // If no row is returned, the record was changed or removed since the search, and
                // an alert asks the user to requery.
                if (ListTablaAgenteMaterial != null && ListTablaAgenteMaterial.Count > 0) {
                    // A record that the component rejects for this action raises an alert instead
                    // of opening the window.
                    if (_Reglas.CanBeChoosen(ListTablaAgenteMaterial, valAction)) {
                        IplTablaAgenteMaterial = new clsTablaAgenteMaterialIpl();
                        IplTablaAgenteMaterial.ListTablaAgenteMaterial = ListTablaAgenteMaterial;
                        frmTablaAgenteMaterial = new frmTablaAgenteMaterialInput("Agente Material", valAction, valExtendedAction);
                        // The window only opens when initialisation succeeds; on failure it is
                        // closed so no half-initialised window stays around.
                        if (frmTablaAgenteMaterial.InitLookAndFeelAndSetValues(IplTablaAgenteMaterial.ListTablaAgenteMaterial, IplTablaAgenteMaterial)) {
                            LibCyretra.Aos.UI.Wpf.LibApiAwp.SetOwnerToWindow(frmTablaAgenteMaterial, refCallingForm);
                            frmTablaAgenteMaterial.Show();
                        } else {
                            frmTablaAgenteMaterial.Close();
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
        /// Ignores valQuery and always queries the Agente Material module with the supplied
        /// parameter expression.
        /// </summary>
        bool ILibDbSearch.GetData(String valQuery, ref XmlDocument refResulset, System.Text.StringBuilder valXmlParamsExpression) {
            bool result = false;
            RegistraCliente();
            result = _Reglas.GetDataFromModule("Agente Material", ref refResulset, valXmlParamsExpression);
            return result;
        }

        LibCyretra.Aos.Base.Report.ILibReportInfo ILibDbSearch.GetDataRetrievesInstance() {
            return new Cyretra.Nomina.Brl.TablasGob.Reportes.clsTablaAgenteMaterialRpt();
        }

        /// <summary>
        /// Forwards the module name given by the caller unchanged, unlike ILibDbSearch.GetData.
        /// </summary>
        bool ILibDbSearchModule.GetDataFromModule(string valModule, ref XmlDocument refXmlDocument, System.Text.StringBuilder valXmlParamsExpression) {
            bool result = false;
            RegistraCliente();
            result = _Reglas.GetDataFromModule(valModule, ref refXmlDocument, valXmlParamsExpression);
            return result;
        }

        /// <summary>
        /// Static entry used for foreign-key lookups. It builds a new search control and list
        /// instance on each call and returns ChooseRecord's result.
        /// </summary>
        public static bool ChooseTablaAgenteMaterial(Window refOwner, ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
            bool result = false;
            result = LibFkRetrieval.ChooseRecord(refOwner, new GSTablaAgenteMaterialSch(), ref refXmlDocument, valSearchCriteria, valFixedCriteria, "Agente Material", new clsTablaAgenteMaterialList());
            return result;
        }
    }
}
