/*
 * Connects the PaisDIMM table to the LibBaseNav framework. GetDataInstance supplies the
 * clsPaisDIMMDat component the base class works with, and the ILibPdn members run list searches
 * and foreign-key lookups through procedures named from StaticPaisDIMM's prefix and suffixes.
 * ValidateAll checks that Codigo and Nombre are not blank and adds one message for each field that
 * fails. The two IPaisDIMMPdn methods call RegisterClient and then query by name or by code
 * through the base class's _Db.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Brl;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Dal.TablasGenEc;

namespace Cyretra.ComunEc.Brl.TablasGenEc{
    public class clsPaisDIMMNav: LibBaseNav<IList<Cyretra.ComunEc.Ccl.TablasGenEc.PaisDIMM>,IList<Cyretra.ComunEc.Ccl.TablasGenEc.PaisDIMM>>,IPaisDIMMPdn,ILibPdn
    {
        public clsPaisDIMMNav(){
        }
        override protected ILibDataComponentWithSearch<IList<Cyretra.ComunEc.Ccl.TablasGenEc.PaisDIMM>,IList<Cyretra.ComunEc.Ccl.TablasGenEc.PaisDIMM>> GetDataInstance(){
            return new clsPaisDIMMDat();
        }
        /// <summary>
        /// Any row can be chosen whatever the module, action or row content; the result is always
        /// true.
        /// </summary>
        bool ILibPdn.CanBeChoosen(string valCallingModule, LibCyretra.Aos.Base.eAccionSR valAction, string valExtendedAction, System.Xml.XmlDocument valXmlRow) {
            bool result = false;
            result = true;
            return result;
        }
        /// <summary>
        /// Creates a new data component on each call and fills refXmlDocument from the search
        /// procedure (prefix plus SpSufixSCH). The caller's XML parameter expression is passed
        /// through as given.
        /// </summary>
        bool ILibPdn.GetDataForList(string valCallingModule, ref System.Xml.XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression){
            ILibDataFKSearch temp = new clsPaisDIMMDat();;
            return temp.ConnectFk(ref refXmlDocument,eProcessMessageType.SpName, StaticPaisDIMM.SpPrefixName + StaticPaisDIMM.SpSufixSCH, valXmlParamsExpression);
        }
        /// <summary>
        /// Returns the XML from the procedure named by prefix plus SpSufixGetFk, used to look up
        /// one record for a foreign-key field.
        /// </summary>
        XElement ILibPdn.GetFk(string valCallingModule, StringBuilder valParameters){
            ILibDataComponent<IList<Cyretra.ComunEc.Ccl.TablasGenEc.PaisDIMM>,IList<Cyretra.ComunEc.Ccl.TablasGenEc.PaisDIMM>> temp = new clsPaisDIMMDat();
            return temp.QueryInfo(eProcessMessageType.SpName, StaticPaisDIMM.SpPrefixName + StaticPaisDIMM.SpSufixGetFk, valParameters);
        }
        /// <summary>
        /// Only this class's own ModuleName is served; any other module name throws
        /// NotImplementedException instead of returning false.
        /// </summary>
        protected override bool RetrieveListInfo(string valModule, ref System.Xml.XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression){
            bool result = false;
            switch (valModule){
                case StaticPaisDIMM.ModuleName:
                    result = ((ILibPdn)this).GetDataForList(valModule, ref refXmlDocument, valXmlParamsExpression);
                    break;
                default:
                    throw new NotImplementedException();
            }
            return result;
        }
        public bool ValidateAll(XmlReader valRecord, eAccionSR eAccionSR, StringBuilder refErrorMessage){
            bool result = true;
            LibXmlDataParse global = new LibXmlDataParse(valRecord);
            result = IsValidCodigo(eAccionSR, global.GetString(0 ,StaticPaisDIMM.CodigoProperty.Name ,string.Empty),refErrorMessage);
            // The second check runs even after the first one fails, so messages for both fields
            // are collected, and the ternary keeps any earlier false. Example: a blank Codigo with
            // a valid Nombre gives false and one message.
            result = IsValidNombre(eAccionSR, global.GetString(0 , StaticPaisDIMM.NombreProperty.Name , string.Empty) , refErrorMessage) ? result : false;
            return result;
        }

        private bool IsValidCodigo(eAccionSR valAction,string valCodigo,StringBuilder refErrorMessage){
            bool result = true;
            // Viewing or cancelling skips validation and passes with no message.
            if(valAction == eAccionSR.View || valAction == eAccionSR.Cancel){
                return true;
            }
            // Trimming first means a code made only of spaces counts as empty.
            valCodigo = LibString.Trim(valCodigo);
            if(LibString.IsNullOrEmpty(valCodigo,true)){
                refErrorMessage.AppendLine(LibResText.InfoRequiredField("Código")); 
                result = false;
            }
            return result;
        }

        private bool IsValidNombre(eAccionSR valAction, string valNombre, StringBuilder refErrorMessage)
        {
            bool result = true;
            if (valAction == eAccionSR.View || valAction == eAccionSR.Cancel)
            {
                return true;
            }
            valNombre = LibString.Trim(valNombre);
            if (LibString.IsNullOrEmpty(valNombre, true))
            {
                refErrorMessage.AppendLine(LibResText.InfoRequiredField("Nombre"));
                result = false;
            }
            return result;
        }
        #region PaisDIMMPdn Members

        XElement IPaisDIMMPdn.BuscaPorNombre(string valNombre)
        {
            // RegisterClient runs on each call before _Db is used.
            RegisterClient();
            // Sends the name as parameter Nombre, with 80 as the length argument, and returns the
            // custom query's XML.
            XElement result = _Db.QueryInfo(eProcessMessageType.CustomQuery, StaticPaisDIMM.SpInfoBuscaPorNombre, new LibGpParams().ToXmlParamStr("Nombre", valNombre, 80));

            return result;
        }

        XElement IPaisDIMMPdn.BuscaPorCodigo(string valCodigo)
        {
            RegisterClient();
            // Works like BuscaPorNombre but searches on Codigo, with 4 as the length argument.
            XElement result = _Db.QueryInfo(eProcessMessageType.CustomQuery, StaticPaisDIMM.SpInfoBuscaPorCodigo, new LibGpParams().ToXmlParamStr("Codigo", valCodigo, 4));

            return result;
        }

        #endregion
    }
}
