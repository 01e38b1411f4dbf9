using System.Collections.Generic;
using LibCyretra.Aos.Base.Report;

namespace Cyretra.Nomina.Brl.TablasGob.Reportes {
    /// <summary>
    /// Report information for the list of the TablaAgenteMaterial table (material agents of work
    /// accidents).
    /// </summary>
    public class clsTablaAgenteMaterialRpt : ILibReportInfo {
        readonly Dictionary<string, Dictionary<string, string>> _PropertiesForReportList;

        Dictionary<string, Dictionary<string, string>> ILibReportInfo.PropertiesForReportList {
            get { return _PropertiesForReportList; }
        }

        public clsTablaAgenteMaterialRpt() {
            _PropertiesForReportList = new Dictionary<string, Dictionary<string, string>>();
            // Keyed by the module name that clsTablaAgenteMaterialNav.RetrieveListInfo serves.
            _PropertiesForReportList.Add("Agente Material", TablaAgenteMaterialInfo());
        }

        Dictionary<string, string> TablaAgenteMaterialInfo() {
            return new Dictionary<string, string>() {
                {"SpSearchName", "Nomina.Gp_TablaAgenteMaterialSCH"},
                {"ConfigKeyForDbService", string.Empty}
            };
        }
    }
}
