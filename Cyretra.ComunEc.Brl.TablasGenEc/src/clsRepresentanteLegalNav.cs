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
    /// <summary>
    /// Serves lists and foreign-key lookups for legal representatives. LibBaseNav obtains its data
    /// component from GetDataInstance, and RetrieveListInfo sends the one known module name to
    /// GetDataForList. GetDataForList and GetFk each create a fresh clsRepresentanteLegalDat and
    /// call one stored procedure through it.
    /// </summary>
    public class clsRepresentanteLegalNav : LibBaseNav<IList<RepresentanteLegal>, IList<RepresentanteLegal>>, ILibPdn {
        #region Constructores
        public clsRepresentanteLegalNav() {
        }
        #endregion //Constructores

        #region Miembros de LibBaseNav
        /// <summary>
        /// Creates a new clsRepresentanteLegalDat on each call, so no state is shared between
        /// operations.
        /// </summary>
        protected override ILibDataComponentWithSearch<IList<RepresentanteLegal>, IList<RepresentanteLegal>> GetDataInstance(){
            return new clsRepresentanteLegalDat();
        }
        #endregion //Miembros de LibBaseNav

        #region ILibPdn Members
        /// <summary>
        /// Returns true for every input, because the false assigned first is replaced before the
        /// return.
        /// </summary>
        bool ILibPdn.CanBeChoosen(string valCallingModule, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            bool blResult = false;
                blResult = true;
                return blResult;
        }

        /// <summary>
        /// Fills refXmlDocument from dbo.Gp_RepresentanteLegalSCH with the caller's XML parameters.
        /// This is the same procedure the matching report class names.
        /// </summary>
        bool ILibPdn.GetDataForList(string valCallingModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            ILibDataFKSearch conRepresentanteLegal = new clsRepresentanteLegalDat();
            return conRepresentanteLegal.ConnectFk(ref refXmlDocument, eProcessMessageType.SpName, "dbo.Gp_RepresentanteLegalSCH", valXmlParamsExpression);
        }

        /// <summary>
        /// Looks up one foreign key through dbo.Gp_RepresentanteLegalGetFk and returns QueryInfo's
        /// XML result unchanged.
        /// </summary>
        XElement ILibPdn.GetFk(string valCallingModule, StringBuilder valParameters){
            ILibDataComponent<IList<RepresentanteLegal>, IList<RepresentanteLegal>> conRepresentanteLegal = new clsRepresentanteLegalDat();
            return conRepresentanteLegal.QueryInfo(eProcessMessageType.SpName, "dbo.Gp_RepresentanteLegalGetFk", valParameters);
        }

        /// <summary>
        /// Only "Representante Legal" is handled, spelled with a space and capitals, exactly as the
        /// report key. Any other module name throws NotImplementedException.
        /// </summary>
        protected override bool RetrieveListInfo(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool result=false;
            switch(valModule) {
                    case "Representante Legal":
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
