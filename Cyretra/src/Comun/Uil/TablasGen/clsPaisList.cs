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
    /// Entity of the country search: lists the countries through clsPaisNav's module search, and
    /// opens a chosen one, read again by its key, in the input window for the search's action.
    /// </summary>
    public sealed class clsPaisList : LibUic, ILibDbSearch {
        /// <summary>
        /// The country of the first row of a search, read again by its key.
        /// </summary>
        public IList<Pais> GetDataOfRow(XmlDocument valXmlRow) {
            LibGpParams vParams = new LibGpParams();
            vParams.AddInString("Codigo", new LibXmlDataParse(valXmlRow).GetString(0, "Codigo", ""), 3);
            return new clsPaisNav().GetData(eProcessMessageType.SpName, "PaisGET", vParams.Get());
        }

        void ILibDbSearch.DoAction(object refCallingForm, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            IList<Pais> vRecords = GetDataOfRow(valXmlRow);
            if (vRecords.Count == 0) {
                throw new CyretraAlertException("El conjunto de registros seleccionados por usted en la búsqueda original ha sido modificado en la base de datos.\r\nPor favor, salga de la lista y vuelva a ejecutar la consulta para que se hagan visibles los cambios de los otros usuarios.");
            }
            clsPaisIpl vIpl = new clsPaisIpl();
            vIpl.ListPais = vRecords;
            frmPaisInput vForm = new frmPaisInput(StaticPais.ModuleName, valAction, valExtendedAction);
            vForm.InitLookAndFeelAndSetValues(vIpl.ListPais, vIpl);
            LibApiAwp.SetOwnerToWindow(vForm, refCallingForm);
            vForm.Show();
        }

        /// <summary>
        /// valQuery is not used; the rows are those of the module StaticPais.ModuleName.
        /// </summary>
        bool ILibDbSearch.GetData(string valQuery, ref XmlDocument refResulset, StringBuilder valXmlParamsExpression) {
            return new clsPaisNav().GetDataFromModule(StaticPais.ModuleName, ref refResulset, valXmlParamsExpression);
        }

        ILibReportInfo ILibDbSearch.GetDataRetrievesInstance() {
            return new clsTablasGenRpt();
        }
    }
}
