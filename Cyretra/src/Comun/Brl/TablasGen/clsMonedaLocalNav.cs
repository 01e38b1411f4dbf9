/*
 * Serves the local-currency table to the search windows and pickers. It is also the business
 * component that clsMonedaLocalActual asks for one country's rows, through GetData with
 * StaticMonedaLocal.SpGetPorPais. The list and foreign-key paths build a new clsMonedaLocalDat per
 * call. Each names its procedure from StaticMonedaLocal's prefix plus the search or foreign-key
 * suffix, and the search one matches the procedure that clsTablasGenRpt registers for this
 * module's report.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Brl;
using Cyretra.Comun.Ccl.TablasGen;
using Cyretra.Comun.Dal.TablasGen;

namespace Cyretra.Comun.Brl.TablasGen {
    /// <summary>
    /// Navigation class for the local currencies of the countries: lists them for the search
    /// windows and reads a country's rows for clsMonedaLocalActual, through clsMonedaLocalDat.
    /// </summary>
    public class clsMonedaLocalNav : LibBaseNav<IList<MonedaLocal>, IList<MonedaLocal>>, ILibPdn {
        public clsMonedaLocalNav() {
        }

        override protected ILibDataComponentWithSearch<IList<MonedaLocal>, IList<MonedaLocal>> GetDataInstance() {
            return new clsMonedaLocalDat();
        }

        /// <summary>
        /// No row is ever refused: any module, action or row may pick a currency.
        /// </summary>
        bool ILibPdn.CanBeChoosen(string valCallingModule, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            return true;
        }

        bool ILibPdn.GetDataForList(string valCallingModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            ILibDataFKSearch vLocDat = new clsMonedaLocalDat();
            return vLocDat.ConnectFk(ref refXmlDocument, eProcessMessageType.SpName, StaticMonedaLocal.SpPrefixName + StaticMonedaLocal.SpSufixSCH, valXmlParamsExpression);
        }

        XElement ILibPdn.GetFk(string valCallingModule, StringBuilder valParameters) {
            ILibDataComponent<IList<MonedaLocal>, IList<MonedaLocal>> vLocDat = new clsMonedaLocalDat();
            // Foreign-key lookups use the GetFk procedure, not the search one.
            return vLocDat.QueryInfo(eProcessMessageType.SpName, StaticMonedaLocal.SpPrefixName + StaticMonedaLocal.SpSufixGetFk, valParameters);
        }

        /// <summary>
        /// Only StaticMonedaLocal.ModuleName is served; any other module name throws
        /// NotImplementedException.
        /// </summary>
        protected override bool RetrieveListInfo(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            switch (valModule) {
                case StaticMonedaLocal.ModuleName:
                    // The ILibPdn cast is needed because GetDataForList is implemented explicitly,
                    // and a false result from ConnectFk passes straight back.
                    vResult = ((ILibPdn)this).GetDataForList(valModule, ref refXmlDocument, valXmlParamsExpression);
                    break;
                default:
                    throw new NotImplementedException();
            }
            return vResult;
        }
    }
}
