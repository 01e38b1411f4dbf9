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
    /// Business class of the CalendarioSSO table (periods of the social security calendar):
    /// actions, reads, lists and look-ups go through clsCalendarioSSODat.
    /// </summary>
    public class clsCalendarioSSONav : LibBaseNav<IList<CalendarioSSO>, IList<CalendarioSSO>>, ILibPdn {
        #region Constructores
        public clsCalendarioSSONav() {
        }
        #endregion //Constructores

        #region Miembros de LibBaseNav
        protected override ILibDataComponentWithSearch<IList<CalendarioSSO>, IList<CalendarioSSO>> GetDataInstance() {
            return new clsCalendarioSSODat();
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
        /// The rows of the search procedure Nomina.Gp_CalendarioSSOSCH for the given criteria.
        /// </summary>
        bool ILibPdn.GetDataForList(string valCallingModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            ILibDataFKSearch vDat = new clsCalendarioSSODat();
            return vDat.ConnectFk(ref refXmlDocument, eProcessMessageType.SpName, "Nomina.Gp_CalendarioSSOSCH", valXmlParamsExpression);
        }

        XElement ILibPdn.GetFk(string valCallingModule, StringBuilder valParameters) {
            ILibDataComponent<IList<CalendarioSSO>, IList<CalendarioSSO>> vDat = new clsCalendarioSSODat();
            return vDat.QueryInfo(eProcessMessageType.SpName, "Nomina.Gp_CalendarioSSOGetFk", valParameters);
        }

        /// <summary>
        /// Serves the module name that the screens of the table use; any other name throws.
        /// </summary>
        protected override bool RetrieveListInfo(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            switch (valModule) {
                case "Calendario SSO":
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
