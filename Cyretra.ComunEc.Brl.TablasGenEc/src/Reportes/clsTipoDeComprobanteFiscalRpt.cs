/*
 * Registers one report entry for fiscal voucher types. The constructor maps the report name to its
 * settings, and the framework reads the map through the explicit ILibReportInfo property.
 */
using LibCyretra.Aos.Base.Report;
using System.Collections.Generic;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Dal.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc;
using LibCyretra.Aos.Base;

namespace Cyretra.ComunEc.Brl.TablasGenEc.Reportes {
    public  class clsTipoDeComprobanteFiscalRpt : ILibReportInfo {

        private Dictionary<string, Dictionary<string, string>> _PropertiesForReportList;
        Dictionary<string, Dictionary<string, string>> ILibReportInfo.PropertiesForReportList {
            get { return _PropertiesForReportList; }
        }

        public clsTipoDeComprobanteFiscalRpt() {
            _PropertiesForReportList = new Dictionary<string, Dictionary<string, string>>();
            // Matches the only case label in clsTipoDeComprobanteFiscalNav.RetrieveListInfo. Any
            // other name makes that method return false.
            _PropertiesForReportList.Add("Tipo De Comprobante Fiscal", TipoDeComprobanteFiscalInfo());
        }

        /// <summary>
        /// Uses the same ComunEc.Gp_TipoDeComprobanteFiscalSCH procedure that the navigation class
        /// runs for its list.
        /// </summary>
        private Dictionary<string, string> TipoDeComprobanteFiscalInfo() {
            return new Dictionary<string, string>() {
                {"SpSearchName", "ComunEc.Gp_TipoDeComprobanteFiscalSCH"},
                {"ConfigKeyForDbService", string.Empty}
            };
        }
    }
}
