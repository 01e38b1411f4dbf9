using System.Collections.Generic;
using LibCyretra.Aos.Base.Report;

namespace Cyretra.Nomina.Brl.TablasGob.Reportes {
    /// <summary>
    /// Report information for the list of the TablaTipoDeAccidente table (types of work accidents).
    /// </summary>
    public class clsTablaTipoDeAccidenteRpt : ILibReportInfo {
        readonly Dictionary<string, Dictionary<string, string>> _PropertiesForReportList;

        Dictionary<string, Dictionary<string, string>> ILibReportInfo.PropertiesForReportList {
            get { return _PropertiesForReportList; }
        }

        public clsTablaTipoDeAccidenteRpt() {
            _PropertiesForReportList = new Dictionary<string, Dictionary<string, string>>();
            // Keyed by the module name that clsTablaTipoDeAccidenteNav.RetrieveListInfo serves.
            _PropertiesForReportList.Add("Tipo de accidente", TablaTipoDeAccidenteInfo());
        }

        Dictionary<string, string> TablaTipoDeAccidenteInfo() {
            return new Dictionary<string, string>() {
                {"SpSearchName", "Nomina.Gp_TablaTipoDeAccidenteSCH"},
                {"ConfigKeyForDbService", string.Empty}
            };
        }
    }
}
