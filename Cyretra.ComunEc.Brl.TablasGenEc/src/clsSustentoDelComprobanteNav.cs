/*
 * Navigation and lookup logic for supporting-document records. The base navigator gets its data
 * layer from GetDataInstance, while the ILibPdn members serve pick lists and foreign-key lookups
 * through named stored procedures on fresh data objects. RetrieveListInfo routes list requests to
 * GetDataForList by module name. ValidateAll checks three required fields and adds one message per
 * missing field to the caller's StringBuilder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Xml;
using System.Xml.Linq;
using LibCyretra.Aos.Base.Report;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Dal;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Dal.TablasGenEc;
using System.Security.Permissions;

namespace Cyretra.ComunEc.Brl.TablasGenEc {
    public class clsSustentoDelComprobanteNav : LibCyretra.Aos.Brl.LibBaseNav<IList<SustentoDelComprobante>, IList<SustentoDelComprobante>>, LibCyretra.Aos.Base.ILibPdn {

        #region Constructores
        #endregion //Constructores

        #region Funciones Privadas
        protected override ILibDataComponentWithSearch<IList<SustentoDelComprobante>, IList<SustentoDelComprobante>> GetDataInstance() {
            return new clsSustentoDelComprobanteDat();
        }
        #endregion //Funciones Privadas
        #region ILibPdn Members
        /// <summary>
        /// Accepts every row for every caller and action; none of the arguments are inspected.
        /// </summary>
        bool ILibPdn.CanBeChoosen(string valCallingModule, LibCyretra.Aos.Base.eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            bool result = false;
            result = true;
            return result;
        }
        /// <summary>
        /// Fills refXmlDocument with the rows returned by the search procedure, filtered by the
        /// parameter expression; the boolean comes straight from ConnectFk.
        /// </summary>
        bool ILibPdn.GetDataForList(string valCallingModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            ILibDataFKSearch myDalObj = new clsSustentoDelComprobanteDat();
            return myDalObj.ConnectFk(ref refXmlDocument, LibCyretra.Aos.Base.eProcessMessageType.SpName, "ComunEc.Gp_SustentoDelComprobanteSCH", valXmlParamsExpression);
        }
        /// <summary>
        /// Looks up a foreign-key row through the GetFk procedure with the given parameters and
        /// returns the data layer's XElement as it comes.
        /// </summary>
        XElement ILibPdn.GetFk(string valCallingModule, StringBuilder valParameters) {
            ILibDataComponent<IList<SustentoDelComprobante>, IList<SustentoDelComprobante>> myDalObj = new clsSustentoDelComprobanteDat();
            return myDalObj.QueryInfo(LibCyretra.Aos.Base.eProcessMessageType.SpName, "ComunEc.Gp_SustentoDelComprobanteGetFk", valParameters);
        }
        /// <summary>
        /// Serves only the module name SustentoDelComprobante; any other name leaves the document
        /// untouched and returns false.
        /// </summary>
        protected override bool RetrieveListInfo(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool result = false;
            switch (valModule) {
                case "SustentoDelComprobante":
                    result = ((ILibPdn)this).GetDataForList(valModule, ref refXmlDocument, valXmlParamsExpression);
                    break;
            }
            return result;
        }
        #endregion //ILibPdn Members
        #region Funciones Validate
        public bool ValidateAll(XmlReader valRecord, LibCyretra.Aos.Base.eAccionSR eAccionSR, StringBuilder refErrorMessage) {
            bool result = true;
            LibXmlDataParse myData = new LibXmlDataParse(valRecord);
            // Each check runs even after an earlier one fails, because the call comes before &&
            // result; e.g. with an action other than Insertar or Eliminar and both Codigo and
            // TipoDeSustento blank, two messages are appended and the result is false.
            result = IsValidCodigo(eAccionSR, myData.GetString(0, "Codigo", ""), refErrorMessage);
            result = IsValidTipoDeSustento(eAccionSR, myData.GetString(0, "TipoDeSustento", ""), refErrorMessage) && result;
            result = IsValidSustentaCreditoTributario(eAccionSR, myData.GetString(0, "SustentaCreditoTributario", ""), refErrorMessage) && result;
            return result;
        }

        private bool IsValidCodigo(LibCyretra.Aos.Base.eAccionSR valAction, string valCodigo, StringBuilder refErrorMessage) {
            bool result = true;
            // Insertar and Eliminar skip the check and count as valid, so the required field is
            // enforced only for other actions, such as Importar.
            if (valAction == LibCyretra.Aos.Base.eAccionSR.Insertar || valAction == LibCyretra.Aos.Base.eAccionSR.Eliminar) {
                return true;
            }
            // Trimming first means a value of only spaces counts as missing, e.g. "   " produces
            // the required-field message for Código.
            valCodigo = LibString.Trim(valCodigo);
            if (LibString.IsNullOrEmpty(valCodigo, true)) {
                refErrorMessage.AppendLine(LibResText.InfoRequiredField("Código"));
                result = false;
            }
            return result;
        }
        private bool IsValidTipoDeSustento(LibCyretra.Aos.Base.eAccionSR valAction, string valTipoDeSustento, StringBuilder refErrorMessage) {
            bool result = true;
            // Uses the same action filter and trim-then-empty rule as IsValidCodigo; the message
            // names the field TipoDeSustento.
            if (valAction == LibCyretra.Aos.Base.eAccionSR.Insertar || valAction == LibCyretra.Aos.Base.eAccionSR.Eliminar) {
                return true;
            }
            valTipoDeSustento = LibString.Trim(valTipoDeSustento);
            if (LibString.IsNullOrEmpty(valTipoDeSustento, true)) {
                refErrorMessage.AppendLine(LibResText.InfoRequiredField("TipoDeSustento"));
                result = false;
            }
            return result;
        }
        private bool IsValidSustentaCreditoTributario(LibCyretra.Aos.Base.eAccionSR valAction, string valSustentaCreditoTributario, StringBuilder refErrorMessage) {
            bool result = true;
            // Applies the same rule to SustentaCreditoTributario; the value is checked only for
            // presence, not for any particular content.
            if (valAction == LibCyretra.Aos.Base.eAccionSR.Insertar || valAction == LibCyretra.Aos.Base.eAccionSR.Eliminar) {
                return true;
            }
            valSustentaCreditoTributario = LibString.Trim(valSustentaCreditoTributario);
            if (LibString.IsNullOrEmpty(valSustentaCreditoTributario, true)) {
                refErrorMessage.AppendLine(LibResText.InfoRequiredField("SustentaCreditoTributario"));
                result = false;
            }
            return result;
        }

        #endregion //Funciones Validate

    }
}
