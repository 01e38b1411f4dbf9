/*
 * Lets the generic search window list, open, pick and report withholding-table records. Each entry
 * point first calls RegistraCliente to bind _Reglas to either a remoting proxy or a local
 * navigation component, then hands the work to it. DoAction reads the chosen row again by its
 * Consecutivo key and checks that it may be chosen for the requested action. It then opens the
 * input window with the fresh list. The static chooser passes a new instance of this class, plus
 * the search schema, to the lookup helper.
 */
using LibCyretra.Aos.Base;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Cyretra.ComunEc.Brl.TablasGenEc;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using LibCyretra.Aos.Uil;
using System.Windows;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Wpf;
using Cyretra.ComunEc.Brl.TablasGenEc.Reportes;
using Cyretra.ComunEc.Uil.TablasGenEc.Sch;

namespace Cyretra.ComunEc.Uil.TablasGenEc {
    public sealed class clsTablaDeRetencionISLRList : LibUic, ILibDbSearchModule, ILibDbSearch {
        TablaDeRetencionISLR _Record;
        /// <summary>
        /// RegistraCliente sets this again before every use; it is null until the first call.
        /// </summary>
        ILibBusinessComponentWithSearch<IList<TablaDeRetencionISLR>,IList<TablaDeRetencionISLR>> _Reglas = null;
        public TablaDeRetencionISLR Record {
            get { return _Record; }
            set { _Record = value; }
        }

        public clsTablaDeRetencionISLRList() {
            _Record = new TablaDeRetencionISLR();
        }

        void RegistraCliente() {
            // WorkWithRemoting decides where the rules run: through a proxy obtained from
            // RegisterType, or in a local instance.
            if (base.WorkWithRemoting) {
                _Reglas = (ILibBusinessComponentWithSearch<IList<TablaDeRetencionISLR>,IList<TablaDeRetencionISLR>>) base.RegisterType();
            } else {
                _Reglas = new Brl.TablasGenEc.clsTablaDeRetencionISLRNav();
            }
        }

        public bool CanBeChoosen(IList<TablaDeRetencionISLR> valRecord, eAccionSR valAction) {
            bool result = false;
            RegistraCliente();
            result = _Reglas.CanBeChoosen(valRecord, valAction);
            
            return result;
        }

        /// <summary>
        /// Builds the key parameter for the GET procedure from the first row of the selected XML; a
        /// missing Consecutivo becomes 0.
        /// </summary>
        StringBuilder GetPkParams(XmlDocument valXmlRowDocument) {
            LibXmlDataParse xmlRowDocument = new LibXmlDataParse(valXmlRowDocument);
            LibGpParams conditions = new LibGpParams();
            int intConsecutivo = xmlRowDocument.GetInt(0, "Consecutivo", 0);
            conditions.AddInInteger("Consecutivo", intConsecutivo);
            xmlRowDocument = null;
            return conditions.Get();
        }

        void ILibDbSearch.DoAction(object refCallingForm, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            const eAccionSR actionReport = eAccionSR.ReportData;
            IList<TablaDeRetencionISLR> lista;
            // ReportData does nothing here; report data is supplied through
            // GetDataRetrievesInstance instead.
            if (valAction != actionReport) {
                RegistraCliente();
                lista = _Reglas.GetData(eProcessMessageType.SpName, "TablaDeRetencionISLRGET", GetPkParams(valXmlRow));
                // A null or empty result means the row was changed or removed after the search
                // ran, which is why the message asks the user to run the query again.
                if (lista != null && lista.Count > 0) {
                    if (_Reglas.CanBeChoosen(lista, valAction)) {
                        var ipl = new clsTablaDeRetencionISLRIpl();
                        ipl.ListTablaDeRetencionISLR= lista;
                        var frm = new frmTablaDeRetencionISLRInput("TablaDeRetencionISLR", valAction, valExtendedAction);
                        // The window is shown without blocking, owned by the calling form, only if
                        // initialization succeeds; otherwise it is closed without being shown.
                        if (frm.InitLookAndFeelAndSetValues(ipl.ListTablaDeRetencionISLR, ipl)) {
                            LibApiAwp.SetOwnerToWindow(frm, refCallingForm);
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
        /// valQuery is not used; the module name is fixed, so this returns the same data as
        /// GetDataFromModule called with "TablaDeRetencionISLR".
        /// </summary>
        bool ILibDbSearch.GetData(string valQuery, ref XmlDocument refResulset, StringBuilder valXmlParamsExpression) {
            bool result = false;
            RegistraCliente();
            result = _Reglas.GetDataFromModule("TablaDeRetencionISLR", ref refResulset, valXmlParamsExpression);
            return result;
        }

        bool ILibDbSearchModule.GetDataFromModule(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool result = false;
            RegistraCliente();
            result = _Reglas.GetDataFromModule(valModule, ref refXmlDocument, valXmlParamsExpression);
            return result;
        }

        public static bool ChooseTablaDeRetencionISLR(Window refOwner, ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
            bool result = false;
            // The result is whatever LibFkRetrieval.ChooseRecord reports; refXmlDocument is passed
            // by reference to that helper.
            result = LibFkRetrieval.ChooseRecord(refOwner, new GSTablaDeRetencionISLRSch(), ref refXmlDocument, valSearchCriteria, valFixedCriteria, "TablaDeRetencionISLR", new clsTablaDeRetencionISLRList());
            return result;
        }

         LibCyretra.Aos.Base.Report.ILibReportInfo ILibDbSearch.GetDataRetrievesInstance() {
            return new clsTablaDeRetencionISLRRpt();
        }
    }
}
