/*
 * Registers one report entry for the ISLR withholding table. The constructor fills a single-key
 * map from the report name to its settings, and the report framework reads it through the
 * explicitly implemented ILibReportInfo property.
 */
using LibCyretra.Aos.Base.Report;
using System.Collections.Generic;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Dal.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc;
using LibCyretra.Aos.Base;

namespace Cyretra.ComunEc.Brl.TablasGenEc.Reportes {
    /// <summary>
    /// Report metadata for the ISLR withholding table, listed under the module name of its list.
    /// </summary>
    public  class clsTablaDeRetencionISLRRpt : ILibReportInfo {

        private Dictionary<string, Dictionary<string, string>> _PropertiesForReportList;
        Dictionary<string, Dictionary<string, string>> ILibReportInfo.PropertiesForReportList {
            get { return _PropertiesForReportList; }
        }

        public clsTablaDeRetencionISLRRpt() {
            _PropertiesForReportList = new Dictionary<string, Dictionary<string, string>>();
            // The key comes from the StaticTablaDeRetencionISLR.ModuleName constant rather than a
            // literal. Changing that constant therefore renames the report entry as well.
            _PropertiesForReportList.Add(StaticTablaDeRetencionISLR.ModuleName, TablaDeRetencionISLRInfo());
        }

        /// <summary>
        /// Supplies the search procedure ComunEc.Gp_TablaDeRetencionISLRSCH and an empty
        /// ConfigKeyForDbService.
        /// </summary>
        private Dictionary<string, string> TablaDeRetencionISLRInfo() {
            return new Dictionary<string, string>() {
                {"SpSearchName", "ComunEc.Gp_TablaDeRetencionISLRSCH"},
                {"ConfigKeyForDbService", string.Empty}
            };
        }
    }
}
