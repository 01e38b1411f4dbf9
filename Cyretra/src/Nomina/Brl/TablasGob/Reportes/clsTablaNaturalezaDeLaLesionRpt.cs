/*
 * Gives the report list of the TablaNaturalezaDeLaLesion table a single entry, keyed by module
 * name, whose properties name the search procedure to run and leave the service config key empty.
 */
using System.Collections.Generic;
using LibCyretra.Aos.Base.Report;

namespace Cyretra.Nomina.Brl.TablasGob.Reportes {
    /// <summary>
    /// Report information for the list of the TablaNaturalezaDeLaLesion table (natures of
    /// injuries).
    /// </summary>
    public class clsTablaNaturalezaDeLaLesionRpt : ILibReportInfo {
        /// <summary>
        /// Filled once in the constructor and never reassigned; the interface getter returns this
        /// same dictionary.
        /// </summary>
        readonly Dictionary<string, Dictionary<string, string>> _PropertiesForReportList;

        /// <summary>
        /// Implemented explicitly, so callers reach it only through an ILibReportInfo reference.
        /// </summary>
        Dictionary<string, Dictionary<string, string>> ILibReportInfo.PropertiesForReportList {
            get { return _PropertiesForReportList; }
        }

        public clsTablaNaturalezaDeLaLesionRpt() {
            _PropertiesForReportList = new Dictionary<string, Dictionary<string, string>>();
            // Keyed by the module name that clsTablaNaturalezaDeLaLesionNav.RetrieveListInfo serves.
            _PropertiesForReportList.Add("Naturaleza de la lesión", TablaNaturalezaDeLaLesionInfo());
        }

        Dictionary<string, string> TablaNaturalezaDeLaLesionInfo() {
            return new Dictionary<string, string>() {
                {"SpSearchName", "Nomina.Gp_TablaNaturalezaDeLaLesionSCH"},
                {"ConfigKeyForDbService", string.Empty}
            };
        }
    }
}
