/*
 * Serves lists and foreign-key lookups for Contador records. LibBaseNav gets its data component
 * from GetDataInstance, and RetrieveListInfo routes a list request by module name to
 * GetDataForList. GetDataForList and GetFk each create a fresh clsContadorDat and call one named
 * stored procedure through it.
 */
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Dal.TablasGenEc;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Brl;
using System.Collections.Generic;
using System;
using System.Text;
using System.Xml;
using System.Security.Permissions;
using System.Xml.Linq;
namespace Cyretra.ComunEc.Brl.TablasGenEc {
    public class clsContadorNav : LibBaseNav<IList<Contador>, IList<Contador>>, ILibPdn {
        #region Constructores
        public clsContadorNav() {
        }
        #endregion //Constructores

        #region Miembros de LibBaseNav
        /// <summary>
        /// Returns a new data component on every call, so no connection state is kept between
        /// operations.
        /// </summary>
        protected override ILibDataComponentWithSearch<IList<Contador>, IList<Contador>> GetDataInstance(){
            return new clsContadorDat();
        }
        #endregion //Miembros de LibBaseNav

        #region ILibPdn Members
        /// <summary>
        /// Returns true for every caller, action and row, because the initial false is overwritten
        /// before returning.
        /// </summary>
        bool ILibPdn.CanBeChoosen(string valCallingModule, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            bool blResult = false;
                blResult = true;
                return blResult;
        }

        /// <summary>
        /// Fills refXmlDocument by calling dbo.Gp_ContadorSCH with the caller's XML parameters. The
        /// bool result comes straight from ConnectFk.
        /// </summary>
        bool ILibPdn.GetDataForList(string valCallingModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            ILibDataFKSearch conContador = new clsContadorDat();
            return conContador.ConnectFk(ref refXmlDocument, eProcessMessageType.SpName, "dbo.Gp_ContadorSCH", valXmlParamsExpression);
        }

        /// <summary>
        /// Resolves a single foreign key through dbo.Gp_ContadorGetFk and returns the XML that
        /// QueryInfo produces.
        /// </summary>
        XElement ILibPdn.GetFk(string valCallingModule, StringBuilder valParameters){
            ILibDataComponent<IList<Contador>, IList<Contador>> conContador = new clsContadorDat();
            return conContador.QueryInfo(eProcessMessageType.SpName, "dbo.Gp_ContadorGetFk", valParameters);
        }

        /// <summary>
        /// Only "Contador" is routed, and it goes to this class's own GetDataForList. Any other
        /// module name throws NotImplementedException, so callers must pass that exact name.
        /// </summary>
        protected override bool RetrieveListInfo(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool result=false;
            switch(valModule) {
                    case "Contador":
                    result=((ILibPdn)this).GetDataForList(valModule, ref refXmlDocument, valXmlParamsExpression); 
                    break;
                    default:
                    throw new NotImplementedException();
            };
            return result;
        }		
        #endregion // ILibPdn Members
    }
}
