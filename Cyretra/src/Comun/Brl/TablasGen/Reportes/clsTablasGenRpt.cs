using System.Collections.Generic;
using LibCyretra.Aos.Base.Report;
using Cyretra.Comun.Ccl.TablasGen;

namespace Cyretra.Comun.Brl.TablasGen.Reportes {
    /// <summary>
    /// Report information for the lists of the bancos, ciudades, países and monedas locales: each
    /// keyed by the module name its Nav serves, printed from the table's search procedure.
    /// </summary>
    public class clsTablasGenRpt : ILibReportInfo {
        readonly Dictionary<string, Dictionary<string, string>> _PropertiesForReportList = new Dictionary<string, Dictionary<string, string>>();

        Dictionary<string, Dictionary<string, string>> ILibReportInfo.PropertiesForReportList {
            get { return _PropertiesForReportList; }
        }

        public clsTablasGenRpt() {
            Add(StaticBanco.ModuleName, StaticBanco.SpPrefixName + StaticBanco.SpSufixSCH);
            Add(StaticCiudad.ModuleName, StaticCiudad.SpPrefixName + StaticCiudad.SpSufixSCH);
            Add(StaticPais.ModuleName, StaticPais.SpPrefixName + StaticPais.SpSufixSCH);
            Add(StaticMonedaLocal.ModuleName, StaticMonedaLocal.SpPrefixName + StaticMonedaLocal.SpSufixSCH);
        }

        void Add(string valModule, string valSpSearchName) {
            _PropertiesForReportList.Add(valModule, new Dictionary<string, string>() {
                {"SpSearchName", valSpSearchName},
                {"ConfigKeyForDbService", string.Empty}
            });
        }
    }
}
