/*
 * Gives the report layer, through an explicit ILibReportInfo implementation, a map from list name
 * to that list's report settings. The constructor fills the map once, and the payee entry names
 * the same search procedure, Saw.Gp_BeneficiarioSCH, that the payee business class lists through.
 */
using System.Collections.Generic;
using LibCyretra.Aos.Base.Report;

namespace Cyretra.Saw.Brl.Banco.Reportes {
    /// <summary>
    /// Report information for the list of a company's payees.
    /// </summary>
    public class clsBeneficiarioRpt : ILibReportInfo {
        readonly Dictionary<string, Dictionary<string, string>> _PropertiesForReportList;

        Dictionary<string, Dictionary<string, string>> ILibReportInfo.PropertiesForReportList {
            get { return _PropertiesForReportList; }
        }

        public clsBeneficiarioRpt() {
            _PropertiesForReportList = new Dictionary<string, Dictionary<string, string>>();
            // Keyed by the module name that clsBeneficiarioNav.RetrieveListInfo serves.
            _PropertiesForReportList.Add("Beneficiario", BeneficiarioInfo());
        }

        /// <summary>
        /// Builds a new settings dictionary on each call. The constructor calls it once, so each
        /// report object holds one instance.
        /// </summary>
        Dictionary<string, string> BeneficiarioInfo() {
            return new Dictionary<string, string>() {
                {"SpSearchName", "Saw.Gp_BeneficiarioSCH"},
                {"ConfigKeyForDbService", string.Empty}
            };
        }
    }
}
