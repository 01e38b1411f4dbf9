/*
 * Registers one report entry for legal representatives. The constructor maps the report name to
 * its settings, and the framework reads the map through the explicit ILibReportInfo property.
 */
using LibCyretra.Aos.Base.Report;
using System.Collections.Generic;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Dal.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc;
using LibCyretra.Aos.Base;

namespace Cyretra.ComunEc.Brl.TablasGenEc.Reportes {
    public  class clsRepresentanteLegalRpt : ILibReportInfo {

        private Dictionary<string, Dictionary<string, string>> _PropertiesForReportList;
        Dictionary<string, Dictionary<string, string>> ILibReportInfo.PropertiesForReportList {
            get { return _PropertiesForReportList; }
        }

        public clsRepresentanteLegalRpt() {
            _PropertiesForReportList = new Dictionary<string, Dictionary<string, string>>();
            // "Representante Legal" must match exactly the case label in
            // clsRepresentanteLegalNav.RetrieveListInfo, because that method throws for any other
            // name.
            _PropertiesForReportList.Add("Representante Legal", RepresentanteLegalInfo());
        }

        /// <summary>
        /// Uses the same dbo.Gp_RepresentanteLegalSCH procedure that
        /// clsRepresentanteLegalNav.GetDataForList calls.
        /// </summary>
        private Dictionary<string, string> RepresentanteLegalInfo() {
            return new Dictionary<string, string>() {
                {"SpSearchName", "dbo.Gp_RepresentanteLegalSCH"},
                {"ConfigKeyForDbService", string.Empty}
            };
        }
    }
}
