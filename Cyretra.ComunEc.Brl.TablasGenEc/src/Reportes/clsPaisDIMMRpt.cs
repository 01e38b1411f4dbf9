/*
 * Registers one report entry for the country table. The constructor maps the report name to a
 * settings dictionary, and the framework reads it through the explicit ILibReportInfo property.
 */
using LibCyretra.Aos.Base.Report;
using System.Collections.Generic;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Dal.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc;
using LibCyretra.Aos.Base;

namespace Cyretra.ComunEc.Brl.TablasGenEc.Reportes {
    public  class clsPaisDIMMRpt : ILibReportInfo {

        private Dictionary<string, Dictionary<string, string>> _PropertiesForReportList;
        Dictionary<string, Dictionary<string, string>> ILibReportInfo.PropertiesForReportList {
            get { return _PropertiesForReportList; }
        }

        public clsPaisDIMMRpt() {
            _PropertiesForReportList = new Dictionary<string, Dictionary<string, string>>();
            // "País" is also the module name that clsParaisoFiscalNav.RetrieveListInfo uses to
            // route a request to the country list. Dictionary keys compare exactly, so the accent
            // must stay.
            _PropertiesForReportList.Add("País", PaisDIMMInfo());
        }

        /// <summary>
        /// Points the report search at ComunEc.Gp_PaisDIMMSCH and leaves ConfigKeyForDbService as
        /// an empty string.
        /// </summary>
        private Dictionary<string, string> PaisDIMMInfo() {
            return new Dictionary<string, string>() {
                {"SpSearchName", "ComunEc.Gp_PaisDIMMSCH"},
                {"ConfigKeyForDbService", string.Empty}
            };
        }
    }
}
