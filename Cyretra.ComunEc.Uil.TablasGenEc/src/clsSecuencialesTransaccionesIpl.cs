/*
 * Checks that a transaction-sequence record has nonzero values for its two consecutive fields, and
 * collects the messages in the inherited validation info. ValidateAll clears that info once, runs
 * both field checks without clearing again, and returns the combined text through outErrorMessage.
 * Each field check can also be called alone, with a flag that clears the info first.
 */
using System.Data.Common;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using Cyretra.ComunEc.Ccl.TablasGenEc;

namespace Cyretra.ComunEc.Uil.TablasGenEc {
    internal class clsSecuencialesTransaccionesIpl: LibMRO {
        public clsSecuencialesTransaccionesIpl() {
        }
        #region Validaciones
        public bool ValidateAll(SecuencialesTransacciones refRecord,  eAccionSR valAction, out string outErrorMessage) {
            bool result = true;
            ClearValidationInfo();
            result = IsValidConsecutivoTipoComprobante(valAction, refRecord.ConsecutivoTipoComprobante, false);
            // This check runs even when the first one fails, so both messages are gathered; the
            // ternary keeps result false once it has been set.
            result = IsValidConsecutivoDeTransacciones(valAction, refRecord.ConsecutivoDeTransacciones, false)?result:false;            
            outErrorMessage = Information.ToString();
            return result;
        }

        public bool IsValidConsecutivoTipoComprobante(eAccionSR valAction, int valConsecutivoTipoComprobante, bool valCleanInfoBeforeStart) {
            bool result = true;
            // Query and delete skip validation, so zero values pass for those actions.
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) return true;
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            // A value of zero counts as a missing required field.
            if (valConsecutivoTipoComprobante == 0) {
                BuildValidationInfo(MsgRequiredField("Consecutivo Tipo Comprobante"));
                result = false;
            }
            return result;
        }
        
        public bool IsValidConsecutivoDeTransacciones(eAccionSR valAction, int valConsecutivoDeTransacciones, bool valCleanInfoBeforeStart) {
            bool result = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) return true;
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            if (valConsecutivoDeTransacciones == 0) {
                BuildValidationInfo(MsgRequiredField("Consecutivo"));
                result = false;
            }
            return result;
        }
        #endregion //Validaciones
    }
}
