/*
 * Gives the shared navigation base a data component for transaction sequence numbers and
 * implements the picker interface on top of it. List requests for this module's name go through
 * RetrieveListInfo to GetDataForList, which fills the caller's XML document from the search
 * procedure. GetFk returns one row as an XElement from the get-foreign-key procedure. Both
 * procedure names join the same prefix to a different suffix.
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
    /// <summary>
    /// Navigation class for transaction sequence numbers; it has no field validation of its own.
    /// </summary>
    public class clsSecuencialesDeTransaccionesNav: LibBaseNav<IList<Cyretra.ComunEc.Ccl.TablasGenEc.SecuencialesDeTransacciones>,IList<Cyretra.ComunEc.Ccl.TablasGenEc.SecuencialesDeTransacciones>>,ILibPdn
    {
        public clsSecuencialesDeTransaccionesNav(){
        }
        /// <summary>
        /// Each call returns a new data object, so no data component is shared between calls.
        /// </summary>
        override protected ILibDataComponentWithSearch<IList<Cyretra.ComunEc.Ccl.TablasGenEc.SecuencialesDeTransacciones>,IList<Cyretra.ComunEc.Ccl.TablasGenEc.SecuencialesDeTransacciones>> GetDataInstance(){
            return new clsSecuencialesDeTransaccionesDat();
        }
        /// <summary>
        /// Every row can be picked, whatever the action or row content.
        /// </summary>
        bool ILibPdn.CanBeChoosen(string valCallingModule, LibCyretra.Aos.Base.eAccionSR valAction, string valExtendedAction, System.Xml.XmlDocument valXmlRow) {
            bool result = false;
            result = true;
            return result;
        }
        bool ILibPdn.GetDataForList(string valCallingModule, ref System.Xml.XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression){
            // The new data object is used through its foreign-key search interface; prefix plus
            // search suffix is also the procedure name the report metadata lists.
            ILibDataFKSearch temp = new clsSecuencialesDeTransaccionesDat();;
            return temp.ConnectFk(ref refXmlDocument,eProcessMessageType.SpName, StaticSecuencialesDeTransacciones.SpPrefixName + StaticSecuencialesDeTransacciones.SpSufixSCH, valXmlParamsExpression);
        }
        XElement ILibPdn.GetFk(string valCallingModule, StringBuilder valParameters){
            // The get-foreign-key suffix is used here instead of the search one, so this returns a
            // single XElement for the given parameters rather than filling a list document.
            ILibDataComponent<IList<Cyretra.ComunEc.Ccl.TablasGenEc.SecuencialesDeTransacciones>,IList<Cyretra.ComunEc.Ccl.TablasGenEc.SecuencialesDeTransacciones>> temp = new clsSecuencialesDeTransaccionesDat();
            return temp.QueryInfo(eProcessMessageType.SpName, StaticSecuencialesDeTransacciones.SpPrefixName + StaticSecuencialesDeTransacciones.SpSufixGetFk, valParameters);
        }
        /// <summary>
        /// Only StaticSecuencialesDeTransacciones.ModuleName is served; any other module name
        /// throws.
        /// </summary>
        protected override bool RetrieveListInfo(string valModule, ref System.Xml.XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression){
            bool result = false;
            switch (valModule){
                case StaticSecuencialesDeTransacciones.ModuleName:
                    // The cast is needed to reach the explicitly implemented GetDataForList;
                    // refXmlDocument is passed on by ref, so the caller gets the document the data
                    // layer fills.
                    result = ((ILibPdn)this).GetDataForList(valModule, ref refXmlDocument, valXmlParamsExpression);
                    break;
                default:
                    throw new NotImplementedException();
            }
            return result; 
        }
    }
}
