using System.Collections.Generic;
using LibCyretra.Aos.Base.Report;

namespace Cyretra.Saw.Brl.Banco.Reportes {
    /// <summary>
    /// Report information for the list of a company's bank accounts.
    /// </summary>
    public class clsCuentaBancariaRpt : ILibReportInfo {
        readonly Dictionary<string, Dictionary<string, string>> _PropertiesForReportList;

        Dictionary<string, Dictionary<string, string>> ILibReportInfo.PropertiesForReportList {
            get { return _PropertiesForReportList; }
        }

        public clsCuentaBancariaRpt() {
            _PropertiesForReportList = new Dictionary<string, Dictionary<string, string>>();
            // Keyed by the module name of the account list (clsCuentaBancariaNav.RetrieveListInfo).
            _PropertiesForReportList.Add("Cuenta Bancaria", CuentaBancariaInfo());
        }

        Dictionary<string, string> CuentaBancariaInfo() {
            return new Dictionary<string, string>() {
                {"SpSearchName", "Saw.Gp_CuentaBancariaSCH"},
                {"ConfigKeyForDbService", string.Empty}
            };
        }
    }
}
