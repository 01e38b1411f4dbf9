/*
 * Serves the bank table to the search windows, the pickers, and lookups by sequence number or by
 * name. List and foreign-key requests build a new clsBancoDat on each call. They name their stored
 * procedure from StaticBanco's prefix plus a suffix, and the list one is the same search procedure
 * that clsTablasGenRpt registers for the bank report. The two IBancoPdn lookups instead call
 * RegisterClient and then run a custom query through the inherited _Db.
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
    /// Navigation class for banks: lists them for the search windows and pickers and looks one up
    /// by sequence number or by name, through clsBancoDat.
    /// </summary>
    public class clsBancoNav : LibBaseNav<IList<Banco>, IList<Banco>>, IBancoPdn, ILibPdn {
        public clsBancoNav() {
        }

        /// <summary>
        /// Hands the base class a new clsBancoDat each time it asks for its data component.
        /// </summary>
        override protected ILibDataComponentWithSearch<IList<Banco>, IList<Banco>> GetDataInstance() {
            return new clsBancoDat();
        }

        /// <summary>
        /// Every bank can be picked, whatever module, action or row asks.
        /// </summary>
        bool ILibPdn.CanBeChoosen(string valCallingModule, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            return true;
        }

        bool ILibPdn.GetDataForList(string valCallingModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            ILibDataFKSearch vLocDat = new clsBancoDat();
            return vLocDat.ConnectFk(ref refXmlDocument, eProcessMessageType.SpName, StaticBanco.SpPrefixName + StaticBanco.SpSufixSCH, valXmlParamsExpression);
        }

        XElement ILibPdn.GetFk(string valCallingModule, StringBuilder valParameters) {
            ILibDataComponent<IList<Banco>, IList<Banco>> vLocDat = new clsBancoDat();
            // Foreign-key lookups go to the GetFk procedure rather than the search one used for
            // lists.
            return vLocDat.QueryInfo(eProcessMessageType.SpName, StaticBanco.SpPrefixName + StaticBanco.SpSufixGetFk, valParameters);
        }

        /// <summary>
        /// Only StaticBanco.ModuleName is served; any other module name throws
        /// NotImplementedException.
        /// </summary>
        protected override bool RetrieveListInfo(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            switch (valModule) {
                case StaticBanco.ModuleName:
                    // GetDataForList is an explicit interface member, so it is reached through the
                    // ILibPdn cast, and its result passes straight back.
                    vResult = ((ILibPdn)this).GetDataForList(valModule, ref refXmlDocument, valXmlParamsExpression);
                    break;
                default:
                    throw new NotImplementedException();
            }
            return vResult;
        }

        #region IBancoPdn Members
        /// <summary>
        /// Callers reach these explicit members only through an IBancoPdn reference; each one calls
        /// RegisterClient before it uses _Db.
        /// </summary>
        XElement IBancoPdn.BuscaPorConsecutivo(int valConsecutivo) {
            RegisterClient();
            LibGpParams vLocParams = new LibGpParams();
            vLocParams.AddInInteger("Consecutivo", valConsecutivo);
            return _Db.QueryInfo(eProcessMessageType.CustomQuery, StaticBanco.SpInfoBuscaPorConsecutivo, vLocParams.Get());
        }

        XElement IBancoPdn.BuscaPorNombre(string valNombre) {
            RegisterClient();
            // The name goes as an XML string parameter with length 40.
            return _Db.QueryInfo(eProcessMessageType.CustomQuery, StaticBanco.SpInfoBuscaPorNombre, new LibGpParams().ToXmlParamStr("Nombre", valNombre, 40));
        }
        #endregion //IBancoPdn Members
    }
}
