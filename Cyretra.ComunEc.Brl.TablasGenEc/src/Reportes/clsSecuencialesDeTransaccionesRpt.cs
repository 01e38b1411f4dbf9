/*
 * Supplies report metadata for the transaction-sequence module through ILibReportInfo. The
 * constructor builds the dictionary once, with a single entry keyed by
 * StaticSecuencialesDeTransacciones.ModuleName. That entry's value maps setting names to strings,
 * and callers reach it only through the explicitly implemented PropertiesForReportList.
 */
using System.Collections.Generic;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Report;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Dal.TablasGenEc;

namespace Cyretra.ComunEc.Brl.TablasGenEc.Reportes {
    public class clsSecuencialesDeTransaccionesRpt : ILibReportInfo{
        private Dictionary<string, Dictionary<string, string>> _PropertiesForReportList;

        Dictionary<string, Dictionary<string, string>> ILibReportInfo.PropertiesForReportList {
            get {
                return _PropertiesForReportList;
            }
        }

        public clsSecuencialesDeTransaccionesRpt() {
            _PropertiesForReportList = new Dictionary<string, Dictionary<string, string>>();
            _PropertiesForReportList.Add(StaticSecuencialesDeTransacciones.ModuleName, SecuencialesDeTransaccionesInfo());
        }
        /// <summary>
        /// Builds the search procedure name by joining SpPrefixName and SpSufixSCH, the same
        /// pattern the navigation classes use for their list searches. ConfigKeyForDbService is set
        /// to an empty string.
        /// </summary>
        private Dictionary<string, string> SecuencialesDeTransaccionesInfo() {
            return new Dictionary<string, string>{
                                {"SpSearchName", StaticSecuencialesDeTransacciones.SpPrefixName + StaticSecuencialesDeTransacciones.SpSufixSCH},
                                {"ConfigKeyForDbService", string.Empty },
                              };
        }
    }
}
