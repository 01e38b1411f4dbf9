using System.Collections.Generic;
using LibCyretra.Aos.Base.Report;

namespace Cyretra.Nomina.Brl.TablasGob.Reportes {
    /// <summary>
    /// Report information for the list of the TablaOcupacionLopcymat table (occupations of the
    /// LOPCYMAT table).
    /// </summary>
    public class clsTablaOcupacionLopcymatRpt : ILibReportInfo {
        readonly Dictionary<string, Dictionary<string, string>> _PropertiesForReportList;

        Dictionary<string, Dictionary<string, string>> ILibReportInfo.PropertiesForReportList {
            get { return _PropertiesForReportList; }
        }

        public clsTablaOcupacionLopcymatRpt() {
            _PropertiesForReportList = new Dictionary<string, Dictionary<string, string>>();
            // Keyed by the module name that clsTablaOcupacionLopcymatNav.RetrieveListInfo serves.
            _PropertiesForReportList.Add("Ocupación", TablaOcupacionLopcymatInfo());
        }

        Dictionary<string, string> TablaOcupacionLopcymatInfo() {
            return new Dictionary<string, string>() {
                {"SpSearchName", "Nomina.Gp_TablaOcupacionLopcymatSCH"},
                {"ConfigKeyForDbService", string.Empty}
            };
        }
    }
}
