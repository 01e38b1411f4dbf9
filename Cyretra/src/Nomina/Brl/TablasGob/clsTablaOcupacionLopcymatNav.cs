using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Brl;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Dal.TablasGob;

namespace Cyretra.Nomina.Brl.TablasGob {
    /// <summary>
    /// Business class of the TablaOcupacionLopcymat table (occupations of the LOPCYMAT table):
    /// actions, reads, lists and look-ups go through clsTablaOcupacionLopcymatDat.
    /// </summary>
    public class clsTablaOcupacionLopcymatNav : LibBaseNav<IList<TablaOcupacionLopcymat>, IList<TablaOcupacionLopcymat>>, ILibPdn {
        #region Constructores
        public clsTablaOcupacionLopcymatNav() {
        }
        #endregion //Constructores

        #region Miembros de LibBaseNav
        protected override ILibDataComponentWithSearch<IList<TablaOcupacionLopcymat>, IList<TablaOcupacionLopcymat>> GetDataInstance() {
            return new clsTablaOcupacionLopcymatDat();
        }
        #endregion //Miembros de LibBaseNav

        #region ILibPdn Members
        /// <summary>
        /// Every row can be chosen, whatever the calling module, action or row.
        /// </summary>
        bool ILibPdn.CanBeChoosen(string valCallingModule, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            return true;
        }

        /// <summary>
        /// The rows of the search procedure Nomina.Gp_TablaOcupacionLopcymatSCH for the given
        /// criteria.
        /// </summary>
        bool ILibPdn.GetDataForList(string valCallingModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            ILibDataFKSearch vDat = new clsTablaOcupacionLopcymatDat();
            return vDat.ConnectFk(ref refXmlDocument, eProcessMessageType.SpName, "Nomina.Gp_TablaOcupacionLopcymatSCH", valXmlParamsExpression);
        }

        XElement ILibPdn.GetFk(string valCallingModule, StringBuilder valParameters) {
            ILibDataComponent<IList<TablaOcupacionLopcymat>, IList<TablaOcupacionLopcymat>> vDat = new clsTablaOcupacionLopcymatDat();
            return vDat.QueryInfo(eProcessMessageType.SpName, "Nomina.Gp_TablaOcupacionLopcymatGetFk", valParameters);
        }

        /// <summary>
        /// Serves the module name that the screens of the table use; any other name throws.
        /// </summary>
        protected override bool RetrieveListInfo(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            switch (valModule) {
                case "Ocupación":
                    vResult = ((ILibPdn)this).GetDataForList(valModule, ref refXmlDocument, valXmlParamsExpression);
                    break;
                default:
                    throw new NotImplementedException();
            }
            return vResult;
        }
        #endregion //ILibPdn Members
    }
}
