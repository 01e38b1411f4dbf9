/*
 * Serves the country table to the search windows, the pickers, and lookups by name or by code. As
 * with the bank and currency navigators, list and foreign-key requests build a new clsPaisDat per
 * call. They take the procedure name from StaticPais's prefix and a suffix, and the search one is
 * what clsTablasGenRpt registers for the country report. The IPaisPdn lookups call RegisterClient
 * and then run a custom query through the inherited _Db.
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
    /// Navigation class for countries: lists them for the search windows and pickers and looks one
    /// up by name or by code, through clsPaisDat.
    /// </summary>
    public class clsPaisNav : LibBaseNav<IList<Pais>, IList<Pais>>, IPaisPdn, ILibPdn {
        public clsPaisNav() {
        }

        /// <summary>
        /// Supplies the base class with a fresh clsPaisDat on each request.
        /// </summary>
        override protected ILibDataComponentWithSearch<IList<Pais>, IList<Pais>> GetDataInstance() {
            return new clsPaisDat();
        }

        /// <summary>
        /// Every country is selectable regardless of caller, action or row.
        /// </summary>
        bool ILibPdn.CanBeChoosen(string valCallingModule, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            return true;
        }

        bool ILibPdn.GetDataForList(string valCallingModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            ILibDataFKSearch vLocDat = new clsPaisDat();
            return vLocDat.ConnectFk(ref refXmlDocument, eProcessMessageType.SpName, StaticPais.SpPrefixName + StaticPais.SpSufixSCH, valXmlParamsExpression);
        }

        XElement ILibPdn.GetFk(string valCallingModule, StringBuilder valParameters) {
            ILibDataComponent<IList<Pais>, IList<Pais>> vLocDat = new clsPaisDat();
            return vLocDat.QueryInfo(eProcessMessageType.SpName, StaticPais.SpPrefixName + StaticPais.SpSufixGetFk, valParameters);
        }

        /// <summary>
        /// Only StaticPais.ModuleName is served; any other module name throws
        /// NotImplementedException.
        /// </summary>
        protected override bool RetrieveListInfo(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            switch (valModule) {
                case StaticPais.ModuleName:
                    // The cast is needed because GetDataForList is an explicit ILibPdn member.
                    vResult = ((ILibPdn)this).GetDataForList(valModule, ref refXmlDocument, valXmlParamsExpression);
                    break;
                default:
                    throw new NotImplementedException();
            }
            return vResult;
        }

        #region IPaisPdn Members
        /// <summary>
        /// The name is sent as an XML string parameter of length 80 to the
        /// StaticPais.SpInfoBuscaPorNombre query.
        /// </summary>
        XElement IPaisPdn.BuscaPorNombre(string valNombre) {
            RegisterClient();
            return _Db.QueryInfo(eProcessMessageType.CustomQuery, StaticPais.SpInfoBuscaPorNombre, new LibGpParams().ToXmlParamStr("Nombre", valNombre, 80));
        }

        XElement IPaisPdn.BuscaPorCodigo(string valCodigo) {
            RegisterClient();
            // The code is sent with length 3, the same length clsMonedaLocalActual gives
            // CodigoPais when it loads a country's currencies.
            return _Db.QueryInfo(eProcessMessageType.CustomQuery, StaticPais.SpInfoBuscaPorCodigo, new LibGpParams().ToXmlParamStr("Codigo", valCodigo, 3));
        }
        #endregion //IPaisPdn Members
    }
}
