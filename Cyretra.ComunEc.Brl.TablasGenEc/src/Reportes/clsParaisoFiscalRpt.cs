/*
 * Describes one report for the reporting framework: a single entry keyed by its display title maps
 * to settings that name the search stored procedure and leave the database-service config key
 * empty.
 */
using System.Collections.Generic;
using LibCyretra.Aos.Base.Report;

namespace Cyretra.ComunEc.Brl.TablasGenEc.Reportes{
    public class clsParaisoFiscalRpt:ILibReportInfo{
        private Dictionary<string, Dictionary<string, string>> _PropertiesForReportList;
        
        Dictionary<string, Dictionary<string, string>> ILibReportInfo.PropertiesForReportList {
            get { return _PropertiesForReportList; }
        }
        public clsParaisoFiscalRpt(){
            _PropertiesForReportList = new Dictionary<string, Dictionary<string, string>>{
				{"Paraisos Fiscales", ParaisoFiscalInfo()}
            };
        }

		/// <summary>
		/// Built once per instance by the constructor; callers reach the result only through the
		/// explicit interface property.
		/// </summary>
		private Dictionary<string,string> ParaisoFiscalInfo() {
			return new Dictionary<string,string>{
				{"SpSearchName" , "ComunEc.Gp_ParaisoFiscalSCH" },
				{"ConfigKeyForDbService" , string.Empty }
			};
		}
	}
}
