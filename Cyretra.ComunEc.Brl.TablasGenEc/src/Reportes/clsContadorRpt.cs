/*
 * Registers one report entry for Contador. The constructor builds a map that has a single key, the
 * report name, and whose value is that report's settings. The report framework reads the map
 * through the explicitly implemented ILibReportInfo property.
 */
using LibCyretra.Aos.Base.Report;
using System.Collections.Generic;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Dal.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc;
using LibCyretra.Aos.Base;

namespace Cyretra.ComunEc.Brl.TablasGenEc.Reportes {
    public  class clsContadorRpt : ILibReportInfo {

        private Dictionary<string, Dictionary<string, string>> _PropertiesForReportList;
        Dictionary<string, Dictionary<string, string>> ILibReportInfo.PropertiesForReportList {
            get { return _PropertiesForReportList; }
        }

        public clsContadorRpt() {
            _PropertiesForReportList = new Dictionary<string, Dictionary<string, string>>();
            // The key "Contador" matches the only module name that clsContadorNav.RetrieveListInfo
            // accepts.
            _PropertiesForReportList.Add("Contador", ContadorInfo());
        }

        /// <summary>
        /// Names the same search procedure, dbo.Gp_ContadorSCH, that clsContadorNav.GetDataForList
        /// runs. Each call returns a new settings map, and ConfigKeyForDbService is set to an empty
        /// string.
        /// </summary>
        private Dictionary<string, string> ContadorInfo() {
            return new Dictionary<string, string>() {
                {"SpSearchName", "dbo.Gp_ContadorSCH"},
                {"ConfigKeyForDbService", string.Empty}
            };
        }
    }
}
