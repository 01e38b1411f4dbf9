using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Brl;
using LibCyretra.Aos.DefGen;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Dal.TablasGob;

namespace Cyretra.Nomina.Brl.TablasGob {
    /// <summary>
    /// Business class of the TablaOcupacionOcepre table (occupations of the OCEPRE and SUNAT
    /// tables): actions, reads, lists and look-ups go through clsTablaOcupacionOcepreDat.
    /// </summary>
    public class clsTablaOcupacionOcepreNav : LibBaseNav<IList<TablaOcupacionOcepre>, IList<TablaOcupacionOcepre>>, ILibPdn, ITablaOcupacionOceprePdn {
        #region Constructores
        public clsTablaOcupacionOcepreNav() {
        }
        #endregion //Constructores

        #region Miembros de LibBaseNav
        protected override ILibDataComponentWithSearch<IList<TablaOcupacionOcepre>, IList<TablaOcupacionOcepre>> GetDataInstance() {
            return new clsTablaOcupacionOcepreDat();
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
        /// The rows of the search procedure Nomina.Gp_TablaOcupacionOcepreSCH for the given
        /// criteria.
        /// </summary>
        bool ILibPdn.GetDataForList(string valCallingModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            ILibDataFKSearch vDat = new clsTablaOcupacionOcepreDat();
            return vDat.ConnectFk(ref refXmlDocument, eProcessMessageType.SpName, "Nomina.Gp_TablaOcupacionOcepreSCH", valXmlParamsExpression);
        }

        XElement ILibPdn.GetFk(string valCallingModule, StringBuilder valParameters) {
            ILibDataComponent<IList<TablaOcupacionOcepre>, IList<TablaOcupacionOcepre>> vDat = new clsTablaOcupacionOcepreDat();
            return vDat.QueryInfo(eProcessMessageType.SpName, "Nomina.Gp_TablaOcupacionOcepreGetFk", valParameters);
        }

        /// <summary>
        /// Serves the module names that the screens of the table use; any other name throws.
        /// </summary>
        protected override bool RetrieveListInfo(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            switch (valModule) {
                case "Ocupación OCEPRE":
                case "Ocupación SUNAT":
                    vResult = ((ILibPdn)this).GetDataForList(valModule, ref refXmlDocument, valXmlParamsExpression);
                    break;
                default:
                    throw new NotImplementedException();
            }
            return vResult;
        }
        #endregion //ILibPdn Members

        #region ITablaOcupacionOceprePdn Members
        /// <summary>
        /// The sector fields belong to the SUNAT table, which every country but Venezuela works
        /// with (the menu opens the OCEPRE screens only in Venezuela).
        /// </summary>
        bool ITablaOcupacionOceprePdn.ElCampoEsVisibleSegunPais() {
            return !LibDefGen.ProgramInfo.IsCountryVenezuela();
        }
        #endregion //ITablaOcupacionOceprePdn Members
    }
}
