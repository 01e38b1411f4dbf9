/*
 * Registers one report entry for SustentoDelComprobante. The constructor maps the report name to a
 * settings dictionary, which the framework reads through the explicit ILibReportInfo property.
 */
using LibCyretra.Aos.Base.Report;
using System.Collections.Generic;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Dal.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc;
using LibCyretra.Aos.Base;

namespace Cyretra.ComunEc.Brl.TablasGenEc.Reportes {
    public  class clsSustentoDelComprobanteRpt : ILibReportInfo {

        private Dictionary<string, Dictionary<string, string>> _PropertiesForReportList;
        Dictionary<string, Dictionary<string, string>> ILibReportInfo.PropertiesForReportList {
            get { return _PropertiesForReportList; }
        }

        public clsSustentoDelComprobanteRpt() {
            _PropertiesForReportList = new Dictionary<string, Dictionary<string, string>>();
            // This key is written without spaces, unlike the other report names. Lookups on the
            // dictionary are exact, so callers must use this spelling.
            _PropertiesForReportList.Add("SustentoDelComprobante", SustentoDelComprobanteInfo());
        }

        /// <summary>
        /// Points the search at ComunEc.Gp_SustentoDelComprobanteSCH and sets ConfigKeyForDbService
        /// to an empty string.
        /// </summary>
        private Dictionary<string, string> SustentoDelComprobanteInfo() {
            return new Dictionary<string, string>() {
                {"SpSearchName", "ComunEc.Gp_SustentoDelComprobanteSCH"},
                {"ConfigKeyForDbService", string.Empty}
            };
        }
    }
}
