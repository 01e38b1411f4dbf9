/*
 * Connects the TablaDeRetencionISLR table to the LibBaseNav framework with the same search and
 * foreign-key pattern as the other navigation classes. clsTablaDeRetencionISLRDat is the data
 * component, and procedure names come from StaticTablaDeRetencionISLR's prefix and suffixes.
 * ValidateAll checks the code and both dates. The code check writes straight into refErrorMessage,
 * while the date checks write into the base class's validation info, which ValidateAll clears
 * first and appends at the end. The date checks are public, so each can also run alone and clear
 * that info when asked.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Brl;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Dal.TablasGenEc;
using LibCyretra.Aos.DefGen;

namespace Cyretra.ComunEc.Brl.TablasGenEc
{
    public class clsTablaDeRetencionISLRNav : LibBaseNav<IList<Cyretra.ComunEc.Ccl.TablasGenEc.TablaDeRetencionISLR>, IList<Cyretra.ComunEc.Ccl.TablasGenEc.TablaDeRetencionISLR>>, ILibPdn
    {
        public clsTablaDeRetencionISLRNav()
        {
        }
        override protected ILibDataComponentWithSearch<IList<Cyretra.ComunEc.Ccl.TablasGenEc.TablaDeRetencionISLR>, IList<Cyretra.ComunEc.Ccl.TablasGenEc.TablaDeRetencionISLR>> GetDataInstance()
        {
            return new clsTablaDeRetencionISLRDat();
        }
        /// <summary>
        /// Always returns true, so every row may be chosen.
        /// </summary>
        bool ILibPdn.CanBeChoosen(string valCallingModule, LibCyretra.Aos.Base.eAccionSR valAction, string valExtendedAction, System.Xml.XmlDocument valXmlRow)
        {
            bool result = false;
            result = true;
            return result;
        }
        /// <summary>
        /// Runs the search procedure (prefix plus SpSufixSCH) on a new data component and fills
        /// refXmlDocument with the result.
        /// </summary>
        bool ILibPdn.GetDataForList(string valCallingModule, ref System.Xml.XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression)
        {
            ILibDataFKSearch temp = new clsTablaDeRetencionISLRDat(); ;
            return temp.ConnectFk(ref refXmlDocument, eProcessMessageType.SpName, StaticTablaDeRetencionISLR.SpPrefixName + StaticTablaDeRetencionISLR.SpSufixSCH, valXmlParamsExpression);
        }
        /// <summary>
        /// Returns the XML from the procedure named by prefix plus SpSufixGetFk, used for
        /// foreign-key lookups.
        /// </summary>
        XElement ILibPdn.GetFk(string valCallingModule, StringBuilder valParameters)
        {
            ILibDataComponent<IList<Cyretra.ComunEc.Ccl.TablasGenEc.TablaDeRetencionISLR>, IList<Cyretra.ComunEc.Ccl.TablasGenEc.TablaDeRetencionISLR>> temp = new clsTablaDeRetencionISLRDat();
            return temp.QueryInfo(eProcessMessageType.SpName, StaticTablaDeRetencionISLR.SpPrefixName + StaticTablaDeRetencionISLR.SpSufixGetFk, valParameters);
        }
        /// <summary>
        /// Any module other than this table's ModuleName throws NotImplementedException.
        /// </summary>
        protected override bool RetrieveListInfo(string valModule, ref System.Xml.XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression)
        {
            bool result = false;
            switch (valModule)
            {
                case StaticTablaDeRetencionISLR.ModuleName:
                    result = ((ILibPdn)this).GetDataForList(valModule, ref refXmlDocument, valXmlParamsExpression);
                    break;
                default:
                    throw new NotImplementedException();
            }
            return result;
        }
        public bool ValidateAll(XmlReader valRecord, eAccionSR eAccionSR, StringBuilder refErrorMessage)
        {
            bool result = true;
            // Clears the validation info first, because Information is appended to refErrorMessage
            // at the end and would otherwise carry messages from an earlier call.
            ClearValidationInfo();
            LibXmlDataParse global = new LibXmlDataParse(valRecord);
            result = IsValidCodigo(eAccionSR, global.GetString(0, StaticTablaDeRetencionISLR.CodigoProperty.Name, string.Empty), refErrorMessage);
            // A missing date falls back to today. The date checks pass false, so the first one's
            // message is kept when the second one fails; both reach refErrorMessage.
            result = IsValidFechaDeInicio(eAccionSR, global.GetDateTime(0, StaticTablaDeRetencionISLR.FechaDeInicioProperty.Name, LibDate.Today()), false) ? result : false;
            result = IsValidFechaDeFinalizacion(eAccionSR, global.GetDateTime(0, StaticTablaDeRetencionISLR.FechaDeFinalizacionProperty.Name, LibDate.Today()), false) ? result : false;
            // Appended after any code message, so a code problem is listed before the date
            // problems.
            refErrorMessage.Append(Information.ToString());
            return result;
        }

        private bool IsValidCodigo(eAccionSR valAction, string valCodigo, StringBuilder refErrorMessage)
        {
            bool result = true;
            // View and Cancel skip validation and pass.
            if (valAction == eAccionSR.View || valAction == eAccionSR.Cancel)
            {
                return true;
            }
            // A code made only of spaces trims to empty and fails. The message comes from
            // InfoInvalidFieldValue, not from a required-field text.
            valCodigo = LibString.Trim(valCodigo);
            if (LibString.IsNullOrEmpty(valCodigo, true))
            {
                refErrorMessage.AppendLine(LibResText.InfoInvalidFieldValue("Codigo"));
                result = false;
            }
            return result;
        }


        public bool IsValidFechaDeInicio(eAccionSR valAction, DateTime valFechaDeInicio, bool valCleanInfoBeforeStart)
        {
            bool result = true;
            if (valAction == eAccionSR.View || valAction == eAccionSR.Cancel)
            {
                return true;
            }
            // Pass true when this check runs alone, so the validation info holds only its own
            // result.
            if (valCleanInfoBeforeStart)
            {
                ClearValidationInfo();
            }

            // Rejects a date past the limit LibDefGen allows for entering data; the message goes
            // to the validation info, which ValidateAll copies to refErrorMessage.
            if (LibDefGen.DateIsGreaterThanDateLimitForEnterData(valFechaDeInicio, false, valAction))
            {
                BuildValidationInfo(LibDefGen.MessageDateRestrictionDemoProgram());
                result = false;
            }
            return result;
        }

        public bool IsValidFechaDeFinalizacion(eAccionSR valAction, DateTime valFechaDeFinalizacion, bool valCleanInfoBeforeStart)
        {
            bool result = true;
            if (valAction == eAccionSR.View || valAction == eAccionSR.Cancel)
            {
                return true;
            }
            if (valCleanInfoBeforeStart)
            {
                ClearValidationInfo();
            }

            // Applies the same date-limit rule as IsValidFechaDeInicio, this time to the end date.
            if (LibDefGen.DateIsGreaterThanDateLimitForEnterData(valFechaDeFinalizacion, false, valAction))
            {
                BuildValidationInfo(LibDefGen.MessageDateRestrictionDemoProgram());
                result = false;
            }
            return result;
        }
    }
}
