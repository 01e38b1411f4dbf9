using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Brl;
using Cyretra.Saw.Ccl.Banco;
using Cyretra.Saw.Dal.Banco;

namespace Cyretra.Saw.Brl.Banco {
    /// <summary>
    /// Business class of the payees: actions, reads, the search list and look-ups go through
    /// clsBeneficiarioDat.
    /// </summary>
    public class clsBeneficiarioNav : LibBaseNav<IList<Beneficiario>, IList<Beneficiario>>, ILibPdn {
        #region Constructores
        public clsBeneficiarioNav() {
        }
        #endregion //Constructores

        #region Miembros de LibBaseNav
        protected override ILibDataComponentWithSearch<IList<Beneficiario>, IList<Beneficiario>> GetDataInstance() {
            return new clsBeneficiarioDat();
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
        /// The rows of the search procedure Saw.Gp_BeneficiarioSCH for the given criteria (the
        /// payee menu fixes the company).
        /// </summary>
        bool ILibPdn.GetDataForList(string valCallingModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            ILibDataFKSearch vDat = new clsBeneficiarioDat();
            return vDat.ConnectFk(ref refXmlDocument, eProcessMessageType.SpName, "Saw.Gp_BeneficiarioSCH", valXmlParamsExpression);
        }

        XElement ILibPdn.GetFk(string valCallingModule, StringBuilder valParameters) {
            ILibDataComponent<IList<Beneficiario>, IList<Beneficiario>> vDat = new clsBeneficiarioDat();
            return vDat.QueryInfo(eProcessMessageType.SpName, "Saw.Gp_BeneficiarioGetFk", valParameters);
        }

        /// <summary>
        /// Serves the module name that the payee screens use; any other name throws.
        /// </summary>
        protected override bool RetrieveListInfo(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            switch (valModule) {
                case "Beneficiario":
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
