/*
 * Holds the city navigation logic for the common tables. The base class gets its data component
 * from GetDataInstance, while list, foreign-key and picker requests go through the explicit
 * ILibPdn members. Each of those builds its own clsCiudadDat and names a stored procedure from
 * StaticCiudad's prefix plus a suffix. Name lookup through ICiudadPdn instead uses the base
 * class's _Db with a custom query.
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
    /// Navigation class for cities: lists them for the search windows and pickers and looks one up
    /// by name, through clsCiudadDat.
    /// </summary>
    public class clsCiudadNav : LibBaseNav<IList<Ciudad>, IList<Ciudad>>, ICiudadPdn, ILibPdn {
        public clsCiudadNav() {
        }

        /// <summary>
        /// The ILibPdn members below do not use this instance; each creates its own clsCiudadDat.
        /// </summary>
        override protected ILibDataComponentWithSearch<IList<Ciudad>, IList<Ciudad>> GetDataInstance() {
            return new clsCiudadDat();
        }

        /// <summary>
        /// Every row can be picked, whatever the calling module, action or row content.
        /// </summary>
        bool ILibPdn.CanBeChoosen(string valCallingModule, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            return true;
        }

        bool ILibPdn.GetDataForList(string valCallingModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            ILibDataFKSearch vLocDat = new clsCiudadDat();
            // The search procedure is prefix plus SpSufixSCH, the same name clsTablasGenRpt
            // registers for the city report. Rows are written into refXmlDocument, and ConnectFk's
            // bool is returned unchanged.
            return vLocDat.ConnectFk(ref refXmlDocument, eProcessMessageType.SpName, StaticCiudad.SpPrefixName + StaticCiudad.SpSufixSCH, valXmlParamsExpression);
        }

        XElement ILibPdn.GetFk(string valCallingModule, StringBuilder valParameters) {
            ILibDataComponent<IList<Ciudad>, IList<Ciudad>> vLocDat = new clsCiudadDat();
            // Uses the same prefix with SpSufixGetFk and passes valParameters through as given.
            return vLocDat.QueryInfo(eProcessMessageType.SpName, StaticCiudad.SpPrefixName + StaticCiudad.SpSufixGetFk, valParameters);
        }

        /// <summary>
        /// Only StaticCiudad.ModuleName is served; any other module name throws
        /// NotImplementedException.
        /// </summary>
        protected override bool RetrieveListInfo(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            switch (valModule) {
                case StaticCiudad.ModuleName:
                    // GetDataForList is implemented explicitly, so it can only be reached through
                    // an ILibPdn cast.
                    vResult = ((ILibPdn)this).GetDataForList(valModule, ref refXmlDocument, valXmlParamsExpression);
                    break;
                default:
                    throw new NotImplementedException();
            }
            return vResult;
        }

        #region ICiudadPdn Members
        XElement ICiudadPdn.BuscaCiudad(string valNombre) {
            // RegisterClient runs before _Db is queried. The name is sent as NombreCiudad, a
            // parameter of length 100.
            RegisterClient();
            return _Db.QueryInfo(eProcessMessageType.CustomQuery, StaticCiudad.SpInfoBuscaCiudad, new LibGpParams().ToXmlParamStr("NombreCiudad", valNombre, 100));
        }
        #endregion //ICiudadPdn Members
    }
}
