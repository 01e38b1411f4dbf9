using System.Collections.Generic;
using System.Text;
using System.Xml;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Report;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Uil;
using Cyretra.Comun.Brl.TablasGen;
using Cyretra.Comun.Brl.TablasGen.Reportes;
using Cyretra.Comun.Ccl.TablasGen;

namespace Cyretra.Comun.Uil.TablasGen {
    /// <summary>
    /// Entity of the local currency search: lists the local currencies through clsMonedaLocalNav's
    /// module search, and opens a chosen one, read again by its key, in the input window for the
    /// search's action.
    /// </summary>
    public sealed class clsMonedaLocalList : LibUic, ILibDbSearch {
        /// <summary>
        /// The local currency of the first row of a search, read again by its key.
        /// </summary>
        public IList<MonedaLocal> GetDataOfRow(XmlDocument valXmlRow) {
            LibGpParams vParams = new LibGpParams();
            LibXmlDataParse vRow = new LibXmlDataParse(valXmlRow);
            vParams.AddInString("CodigoPais", vRow.GetString(0, "CodigoPais", ""), 3);
            vParams.AddInDateTime("FechaDeVigencia", vRow.GetDateTime(0, "FechaDeVigencia", LibDate.EmptyDate()));
            return new clsMonedaLocalNav().GetData(eProcessMessageType.SpName, "MonedaLocalGET", vParams.Get());
        }

        void ILibDbSearch.DoAction(object refCallingForm, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            IList<MonedaLocal> vRecords = GetDataOfRow(valXmlRow);
            if (vRecords.Count == 0) {
                throw new CyretraAlertException("El conjunto de registros seleccionados por usted en la búsqueda original ha sido modificado en la base de datos.\r\nPor favor, salga de la lista y vuelva a ejecutar la consulta para que se hagan visibles los cambios de los otros usuarios.");
            }
            clsMonedaLocalIpl vIpl = new clsMonedaLocalIpl();
            vIpl.ListMonedaLocal = vRecords;
            frmMonedaLocalInput vForm = new frmMonedaLocalInput(StaticMonedaLocal.ModuleName, valAction, valExtendedAction);
            vForm.InitLookAndFeelAndSetValues(vIpl.ListMonedaLocal, vIpl);
            LibApiAwp.SetOwnerToWindow(vForm, refCallingForm);
            vForm.Show();
        }

        /// <summary>
        /// valQuery is not used; the rows are those of the module StaticMonedaLocal.ModuleName.
        /// </summary>
        bool ILibDbSearch.GetData(string valQuery, ref XmlDocument refResulset, StringBuilder valXmlParamsExpression) {
            return new clsMonedaLocalNav().GetDataFromModule(StaticMonedaLocal.ModuleName, ref refResulset, valXmlParamsExpression);
        }

        ILibReportInfo ILibDbSearch.GetDataRetrievesInstance() {
            return new clsTablasGenRpt();
        }
    }
}
