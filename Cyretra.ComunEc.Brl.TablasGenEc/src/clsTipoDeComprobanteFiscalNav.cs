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
    /// Serves lists, foreign-key lookups and field validation for fiscal voucher types.
    /// GetDataForList and GetFk each create a fresh clsTipoDeComprobanteFiscalDat and call one
    /// stored procedure through it. ValidateAll reads the first record of an XML row and runs the
    /// three field checks, collecting every error message in one StringBuilder.
    /// </summary>
    public class clsTipoDeComprobanteFiscalNav : LibBaseNav<IList<TipoDeComprobanteFiscal>, IList<TipoDeComprobanteFiscal>>, ILibPdn {
        #region Constructores
        public clsTipoDeComprobanteFiscalNav() {
        }
        #endregion //Constructores

        #region Miembros de LibBaseNav
        /// <summary>
        /// Returns a new data component on each call for LibBaseNav.
        /// </summary>
        protected override ILibDataComponentWithSearch<IList<TipoDeComprobanteFiscal>, IList<TipoDeComprobanteFiscal>> GetDataInstance(){
            return new clsTipoDeComprobanteFiscalDat();
        }
        #endregion //Miembros de LibBaseNav

        #region ILibPdn Members
        /// <summary>
        /// Returns true for any caller, action or row.
        /// </summary>
        bool ILibPdn.CanBeChoosen(string valCallingModule, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            bool blResult = false;
                blResult = true;
                return blResult;
        }

        /// <summary>
        /// Fills refXmlDocument from ComunEc.Gp_TipoDeComprobanteFiscalSCH with the caller's
        /// parameters.
        /// </summary>
        bool ILibPdn.GetDataForList(string valCallingModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            ILibDataFKSearch conTipoDeComprobanteFiscal = new clsTipoDeComprobanteFiscalDat();
            return conTipoDeComprobanteFiscal.ConnectFk(ref refXmlDocument, eProcessMessageType.SpName, "ComunEc.Gp_TipoDeComprobanteFiscalSCH", valXmlParamsExpression);
        }

        /// <summary>
        /// Resolves a foreign key through ComunEc.Gp_TipoDeComprobanteFiscalGetFk.
        /// </summary>
        XElement ILibPdn.GetFk(string valCallingModule, StringBuilder valParameters){
            ILibDataComponent<IList<TipoDeComprobanteFiscal>, IList<TipoDeComprobanteFiscal>> conTipoDeComprobanteFiscal = new clsTipoDeComprobanteFiscalDat();
            return conTipoDeComprobanteFiscal.QueryInfo(eProcessMessageType.SpName, "ComunEc.Gp_TipoDeComprobanteFiscalGetFk", valParameters);
        }

        /// <summary>
        /// There is no default branch, so any module name other than "Tipo De Comprobante Fiscal"
        /// returns false without querying. This differs from the sibling classes, which throw.
        /// </summary>
        protected override bool RetrieveListInfo(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool result = false;
            switch (valModule) {
                    case "Tipo De Comprobante Fiscal":
                        result=((ILibPdn)this).GetDataForList(valModule, ref refXmlDocument, valXmlParamsExpression); 
                    break;
            };
            return result;
        }		
        #endregion // ILibPdn Members

        #region Validaciones
        /// <summary>
        /// Reads Codigo, Descripcion and FechaDeVigencia from record 0, with empty strings as
        /// defaults.
        /// </summary>
        public bool ValidateAll(XmlReader valRecord, eAccionSR eAccionSR, StringBuilder refErrorMessage) {
            bool result = true;
            LibXmlDataParse xmlDataBrowser = new LibXmlDataParse(valRecord);
            result = IsValidCodigo(eAccionSR, xmlDataBrowser.GetString(0, "Codigo", ""), refErrorMessage);
            // The validator call comes before "&& result", so every check runs even after an
            // earlier failure and all messages are collected. For example, an Insertar row with
            // empty Codigo and Descripcion adds two messages and returns false.
            result = IsValidDescripcion(eAccionSR, xmlDataBrowser.GetString(0, "Descripcion", ""), refErrorMessage) && result;
            result = IsValidFechaDeVigencia(eAccionSR, xmlDataBrowser.GetString(0, "FechaDeVigencia", ""), refErrorMessage) && result;
            return result;
        }
        /// <summary>
        /// Anular and Eliminar pass without any check. For other actions, the code is trimmed, and
        /// an empty value adds the required-field message for "Código" and returns false.
        /// </summary>
        private bool IsValidCodigo(eAccionSR valAction, string valCodigo, StringBuilder refErrorMessage) {
            bool result = true;
            if (valAction == eAccionSR.Anular || valAction == eAccionSR.Eliminar) {
                return true;
            } else {
                valCodigo = LibString.Trim(valCodigo);
                if (LibString.IsNullOrEmpty(valCodigo, true)) {
                    refErrorMessage.AppendLine(LibResText.InfoRequiredField("Código"));
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the same rule as IsValidCodigo: Anular and Eliminar pass, and any other action
        /// fails with a required-field message when the trimmed Descripcion is empty.
        /// </summary>
        private bool IsValidDescripcion(eAccionSR valAction, string valDescripcion, StringBuilder refErrorMessage) {
            bool result = true;
            if (valAction == eAccionSR.Anular || valAction == eAccionSR.Eliminar) {
                return true;
            } else {
                valDescripcion = LibString.Trim(valDescripcion);
                if (LibString.IsNullOrEmpty(valDescripcion, true)) {
                    refErrorMessage.AppendLine(LibResText.InfoRequiredField("Descripcion"));
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true for every action and every value and never adds a message. The trim only
        /// changes the local copy.
        /// </summary>
        private bool IsValidFechaDeVigencia(eAccionSR valAction, string valFechaDeVigencia, StringBuilder refErrorMessage) {
            bool result = true;
            if (valAction == eAccionSR.Anular || valAction == eAccionSR.Eliminar) {
                return true;
            } else {
                valFechaDeVigencia = LibString.Trim(valFechaDeVigencia);
            }
            return result;
        }
        #endregion Validaciones
    }
}
