using System.Collections.Generic;
using LibCyretra.Aos.Base.Report;

namespace Cyretra.Nomina.Brl.TablasGob.Reportes {
    /// <summary>
    /// Report information for the list of the TablaOcupacionOcepre table (occupations of the OCEPRE
    /// and SUNAT tables).
    /// </summary>
    public class clsTablaOcupacionOcepreRpt : ILibReportInfo {
        readonly Dictionary<string, Dictionary<string, string>> _PropertiesForReportList;

        Dictionary<string, Dictionary<string, string>> ILibReportInfo.PropertiesForReportList {
            get { return _PropertiesForReportList; }
        }

        public clsTablaOcupacionOcepreRpt() {
            _PropertiesForReportList = new Dictionary<string, Dictionary<string, string>>();
            // Keyed by the module names that clsTablaOcupacionOcepreNav.RetrieveListInfo serves.
            _PropertiesForReportList.Add("Ocupación OCEPRE", TablaOcupacionOcepreInfo());
            _PropertiesForReportList.Add("Ocupación SUNAT", TablaOcupacionOcepreInfo());
        }

        Dictionary<string, string> TablaOcupacionOcepreInfo() {
            return new Dictionary<string, string>() {
                {"SpSearchName", "Nomina.Gp_TablaOcupacionOcepreSCH"},
                {"ConfigKeyForDbService", string.Empty}
            };
        }
    }
}
