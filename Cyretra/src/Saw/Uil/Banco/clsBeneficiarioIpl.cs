/*
 * Holds payee (Beneficiario) records for an input form and carries out insert, update, delete and
 * lookup on them. Each write first runs ValidateAll, which collects messages from the IsValid
 * checks into the shared validation info. Only then does it call RegistraCliente to get a business
 * component, either a remote one from RegisterType or a local clsBeneficiarioNav. The record is
 * wrapped in a one-item list because the component's DoAction works on lists, and the write
 * returns that call's Success flag. The ILibView members cast the untyped record and forward it to
 * the typed methods.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using Cyretra.Saw.Brl.Banco;
using Cyretra.Saw.Ccl.Banco;

namespace Cyretra.Saw.Uil.Banco {
    public class clsBeneficiarioIpl : LibMROMF, ILibView, System.IDisposable {
        /// <summary>
        /// Null until RegistraCliente runs. Every method that uses it calls RegistraCliente first,
        /// so a component is chosen again for each operation.
        /// </summary>
        private ILibBusinessComponentWithSearch<IList<Beneficiario>, IList<Beneficiario>> _Reglas = null;

        private IList<Beneficiario> _ListBeneficiario;
        public IList<Beneficiario> ListBeneficiario {
            get { return _ListBeneficiario; }
            set { _ListBeneficiario = value; }
        }

        public clsBeneficiarioIpl(LibXmlMemInfo initAppMemoryInfo, LibXmlMFC initMfc)
            : base(initAppMemoryInfo, initMfc) {
            // A new instance starts with one empty record. The Insertar menu path hands this list
            // to the input form to bind.
            ListBeneficiario = new List<Beneficiario>();
            ListBeneficiario.Add(new Beneficiario());
        }
        internal void Clear(Beneficiario refRecord) {
            refRecord.Clear();
            // Restores the company key after Clear, so a reset record still belongs to the company
            // held in the MFC under Compania.
            refRecord.ConsecutivoCompania = Mfc.GetInt("Compania");           
        }

        private void RegistraCliente() {
            if (WorkWithRemoting) {
                // The object from RegisterType must implement this search interface, or the cast
                // throws an InvalidCastException.
                _Reglas = (ILibBusinessComponentWithSearch<IList<Beneficiario>, IList<Beneficiario>>)RegisterType();
            }
            else {
                _Reglas = new clsBeneficiarioNav();
            }
        }
        #region ILibView Members

        void ILibView.Clear(object refRecord) {
            Clear((Beneficiario)refRecord);
        }

        void System.IDisposable.Dispose() {
        }

        bool ILibView.InsertRecord(object refRecord, out string outErrorMsg) {
            return InsertRecord((Beneficiario)refRecord, out outErrorMsg);
        }

        string ILibView.MessageName {
            get { return "Beneficiario"; }
        }

        bool ILibView.UpdateRecord(object refRecord, eAccionSR valAction, out string outErrorMsg) {
            return UpdateRecord((Beneficiario)refRecord, valAction, out outErrorMsg);
        }

        bool ILibView.DeleteRecord(object refRecord) {
            return DeleteRecord((Beneficiario)refRecord);
        }

        object ILibView.NextSequential(string valSequentialName) {
            return null;
        }
        bool ILibView.SpecializedUpdateRecord(object refRecord, string valAction, out string outErrorMsg) {
            outErrorMsg = string.Empty;
            return false;
        }

        #endregion

        /// <summary>
        /// The PrincipalPermission demand throws a SecurityException before the body runs if the
        /// current principal lacks the role. Each write method demands its own role.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Beneficiario.Insertar")]
        internal bool InsertRecord(Beneficiario refRecord, out string outErrorMsg) {
            bool mResult = false;
            // If validation fails, the component is never called, the result stays false and
            // outErrorMsg holds the collected messages.
            if (ValidateAll(refRecord, eAccionSR.Insert, out outErrorMsg)) {
                RegistraCliente();
                List<Beneficiario> refListRecord = new List<Beneficiario>();
                refListRecord.Add(refRecord);
                mResult = _Reglas.DoAction(refListRecord, eAccionSR.Insertar, null).Success;
            }
            return mResult;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Beneficiario.Modificar")]
        internal bool UpdateRecord(Beneficiario refRecord, eAccionSR valAction, out string outErrorMessage) {
            bool mResult = false;
            if (ValidateAll(refRecord, valAction, out outErrorMessage)) {
                RegistraCliente();
                List<Beneficiario> refListRecord = new List<Beneficiario>();
                refListRecord.Add(refRecord);
                // valAction only steers validation here; the component is always asked to
                // Modificar.
                mResult = _Reglas.DoAction(refListRecord, eAccionSR.Modificar, null).Success;
            }
            return mResult;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Beneficiario.Eliminar")]
        internal bool DeleteRecord(Beneficiario refRecord) {
            bool mResult = false;
            // No validation runs here, and the IsValid checks would return true for Delete in any
            // case.
            RegistraCliente();
            List<Beneficiario> refListRecord = new List<Beneficiario>();
            refListRecord.Add(refRecord);
            mResult = _Reglas.DoAction(refListRecord, eAccionSR.Eliminar, null).Success;
            return mResult;
        }

        public void FindAndSetObject(int valConsecutivoCompania, int valConsecutivo) {
            RegistraCliente();
            LibGpParams mParams = new LibGpParams();
            mParams.AddInInteger("ConsecutivoCompania", valConsecutivoCompania);
            mParams.AddInInteger("Consecutivo", valConsecutivo);
            // Replaces the whole list with what the BeneficiarioGET procedure returns for this
            // company and Consecutivo pair.
            ListBeneficiario = _Reglas.GetData(eProcessMessageType.SpName, "BeneficiarioGET", mParams.Get());
        }

        public bool ValidateAll(Beneficiario refRecord, eAccionSR valAction, out string outErrorMessage) {
            bool mResult = true;
            // Clears once up front and calls each check with valCleanInfoBeforeStart false, so the
            // messages from all checks accumulate.
            ClearValidationInfo();
            mResult = IsValidCodigo(valAction, refRecord.Codigo, false);
            // Every check runs even after one fails, and the ternary keeps an earlier false.
            // Example: an empty Codigo and an empty NombreBeneficiario give false and two
            // required-field messages in outErrorMessage.
            mResult = IsValidNumeroRIF(valAction, refRecord.NumeroRIF, false) ? mResult : false;
            mResult = IsValidNombreBeneficiario(valAction, refRecord.NombreBeneficiario, false) ? mResult : false;
            mResult = IsValidTipoDeBeneficiario(valAction, refRecord.TipoDeBeneficiarioAsEnum, false) ? mResult : false;
            outErrorMessage = Information.ToString();
            return mResult;
        }

        public bool IsValidCodigo(eAccionSR valAction, string valCodigo, bool valCleanInfoBeforeStart) {
            bool mResult = true;
            // InsertForContinue and Delete pass without checking and without clearing the
            // validation info. The other IsValid methods follow the same pattern.
            if (valAction == eAccionSR.InsertForContinue || valAction == eAccionSR.Delete) {
                return true;
            }
            // Pass true when a single field is checked on its own, so its messages are not mixed
            // with older ones.
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            if (LibString.IsNullOrEmpty(valCodigo, true)) {
                BuildValidationInfo(MsgRequiredField("Codigo"));
                mResult = false;
            }
            return mResult;
        }

        public bool IsValidNumeroRIF(eAccionSR valAction, string valNumeroRIF, bool valCleanInfoBeforeStart) {
            bool mResult = true;
            if (valAction == eAccionSR.InsertForContinue || valAction == eAccionSR.Delete) {
                return true;
            }
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            if (LibString.IsNullOrEmpty(valNumeroRIF, true)) {
                BuildValidationInfo(MsgRequiredField("NumeroRIF"));
                mResult = false;
            }
            return mResult;
        }

        public bool IsValidNombreBeneficiario(eAccionSR valAction, string valNombreBeneficiario, bool valCleanInfoBeforeStart) {
            bool mResult = true;
            if (valAction == eAccionSR.InsertForContinue || valAction == eAccionSR.Delete) {
                return true;
            }
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            if (LibString.IsNullOrEmpty(valNombreBeneficiario, true)) {
                BuildValidationInfo(MsgRequiredField("NombreBeneficiario"));
                mResult = false;
            }
            return mResult;
        }

        public bool IsValidTipoDeBeneficiario(eAccionSR valAction, eTipoDeBeneficiario valTipoDeBeneficiario, bool valCleanInfoBeforeStart) {
            bool mResult = true;
            if (valAction == eAccionSR.InsertForContinue || valAction == eAccionSR.Delete) {
                return true;
            }
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            return mResult;
        }
    } // End of class clsBeneficiarioIpl

} // End of namespace Cyretra.Saw.Uil.Banco
