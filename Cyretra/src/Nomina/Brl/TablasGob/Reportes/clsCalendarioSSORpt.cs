using System.Collections.Generic;
using LibCyretra.Aos.Base.Report;

namespace Cyretra.Nomina.Brl.TablasGob.Reportes {
    /// <summary>
    /// Report information for the list of the CalendarioSSO table (periods of the social security
    /// calendar).
    /// </summary>
    public class clsCalendarioSSORpt : ILibReportInfo {
        readonly Dictionary<string, Dictionary<string, string>> _PropertiesForReportList;

        Dictionary<string, Dictionary<string, string>> ILibReportInfo.PropertiesForReportList {
            get { return _PropertiesForReportList; }
        }

        public clsCalendarioSSORpt() {
            _PropertiesForReportList = new Dictionary<string, Dictionary<string, string>>();
            // Keyed by the module name that clsCalendarioSSONav.RetrieveListInfo serves.
            _PropertiesForReportList.Add("Calendario SSO", CalendarioSSOInfo());
        }

        Dictionary<string, string> CalendarioSSOInfo() {
            return new Dictionary<string, string>() {
                {"SpSearchName", "Nomina.Gp_CalendarioSSOSCH"},
                {"ConfigKeyForDbService", string.Empty}
            };
        }
    }
}
