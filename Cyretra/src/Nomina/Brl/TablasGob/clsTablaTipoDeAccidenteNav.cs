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
    /// Business class of the TablaTipoDeAccidente table (types of work accidents): actions, reads,
    /// lists and look-ups go through clsTablaTipoDeAccidenteDat.
    /// </summary>
    public class clsTablaTipoDeAccidenteNav : LibBaseNav<IList<TablaTipoDeAccidente>, IList<TablaTipoDeAccidente>>, ILibPdn {
        #region Constructores
        public clsTablaTipoDeAccidenteNav() {
        }
        #endregion //Constructores

        #region Miembros de LibBaseNav
        protected override ILibDataComponentWithSearch<IList<TablaTipoDeAccidente>, IList<TablaTipoDeAccidente>> GetDataInstance() {
            return new clsTablaTipoDeAccidenteDat();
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
        /// The rows of the search procedure Nomina.Gp_TablaTipoDeAccidenteSCH for the given
        /// criteria.
        /// </summary>
        bool ILibPdn.GetDataForList(string valCallingModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            ILibDataFKSearch vDat = new clsTablaTipoDeAccidenteDat();
            return vDat.ConnectFk(ref refXmlDocument, eProcessMessageType.SpName, "Nomina.Gp_TablaTipoDeAccidenteSCH", valXmlParamsExpression);
        }

        XElement ILibPdn.GetFk(string valCallingModule, StringBuilder valParameters) {
            ILibDataComponent<IList<TablaTipoDeAccidente>, IList<TablaTipoDeAccidente>> vDat = new clsTablaTipoDeAccidenteDat();
            return vDat.QueryInfo(eProcessMessageType.SpName, "Nomina.Gp_TablaTipoDeAccidenteGetFk", valParameters);
        }

        /// <summary>
        /// Serves the module name that the screens of the table use; any other name throws.
        /// </summary>
        protected override bool RetrieveListInfo(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            switch (valModule) {
                case "Tipo de accidente":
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
