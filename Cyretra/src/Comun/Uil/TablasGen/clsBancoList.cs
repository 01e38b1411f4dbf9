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
    /// Entity of the bank search: lists the banks through clsBancoNav's module search, and opens a
    /// chosen one, read again by its key, in the input window for the search's action.
    /// </summary>
    public sealed class clsBancoList : LibUic, ILibDbSearch {
        /// <summary>
        /// The bank of the first row of a search, read again by its key.
        /// </summary>
        public IList<Banco> GetDataOfRow(XmlDocument valXmlRow) {
            LibGpParams vParams = new LibGpParams();
            vParams.AddInInteger("Consecutivo", new LibXmlDataParse(valXmlRow).GetInt(0, "Consecutivo", 0));
            return new clsBancoNav().GetData(eProcessMessageType.SpName, "BancoGET", vParams.Get());
        }

        void ILibDbSearch.DoAction(object refCallingForm, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            IList<Banco> vRecords = GetDataOfRow(valXmlRow);
            if (vRecords.Count == 0) {
                throw new CyretraAlertException("El conjunto de registros seleccionados por usted en la búsqueda original ha sido modificado en la base de datos.\r\nPor favor, salga de la lista y vuelva a ejecutar la consulta para que se hagan visibles los cambios de los otros usuarios.");
            }
            clsBancoIpl vIpl = new clsBancoIpl();
            vIpl.ListBanco = vRecords;
            frmBancoInput vForm = new frmBancoInput(StaticBanco.ModuleName, valAction, valExtendedAction);
            vForm.InitLookAndFeelAndSetValues(vIpl.ListBanco, vIpl);
            LibApiAwp.SetOwnerToWindow(vForm, refCallingForm);
            vForm.Show();
        }

        /// <summary>
        /// valQuery is not used; the rows are those of the module StaticBanco.ModuleName.
        /// </summary>
        bool ILibDbSearch.GetData(string valQuery, ref XmlDocument refResulset, StringBuilder valXmlParamsExpression) {
            return new clsBancoNav().GetDataFromModule(StaticBanco.ModuleName, ref refResulset, valXmlParamsExpression);
        }

        ILibReportInfo ILibDbSearch.GetDataRetrievesInstance() {
            return new clsTablasGenRpt();
        }
    }
}
