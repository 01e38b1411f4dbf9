/*
 * Acts as the model behind the bank account screen: it validates a CuentaBancaria and forwards
 * insert, update, delete and lookup requests to a business component. The insert and update paths
 * first run ValidateAll, which gathers every failed rule into one message; delete skips
 * validation. Each path then calls RegistraCliente to pick a remote or local business component,
 * wraps the single record in a list and reports DoAction's Success flag. The ILibView members let
 * generic forms drive it with plain objects by casting them to CuentaBancaria.
 */
using System;
using System.Collections.Generic;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.DefGen;
using Cyretra.Saw.Ccl.Banco;
using Cyretra.Saw.Brl.Banco;
using System.Security.Permissions;

namespace Cyretra.Saw.Uil.Banco {
    public class clsCuentaBancariaIpl: LibMROMF, ILibView, IDisposable {
        #region Variables

        /// <summary>
        /// Business component that receives the actions; it stays null until RegistraCliente runs,
        /// and it is reassigned before every data call.
        /// </summary>
        ILibBusinessComponentWithSearch<IList<CuentaBancaria>, IList<CuentaBancaria>> _Reglas = null;
        private IList<CuentaBancaria> _ListCuentaBancaria = null;

        public IList<CuentaBancaria> ListCuentaBancaria {
            get { return _ListCuentaBancaria; }
            set { _ListCuentaBancaria = value; }
        }

        #endregion // Variables

        #region Constructores

        public clsCuentaBancariaIpl(LibXmlMemInfo initAppMemoryInfo, LibXmlMFC initMfc)
            : base(initAppMemoryInfo, initMfc) {
            // Seeding one empty record guarantees index 0 exists, which the input form reads and
            // writes directly when inserting.
            ListCuentaBancaria = new List<CuentaBancaria>();
            ListCuentaBancaria.Add(new CuentaBancaria());
        }

        #endregion // Constructores

        #region Métodos Generados

        /// <summary>
        /// Besides resetting the fields, stamps the record with the current company from the Mfc
        /// value "Compania", so a cleared record is ready to insert for that company.
        /// </summary>
        internal void Clear(CuentaBancaria refRecord) {
            refRecord.Clear();
            refRecord.ConsecutivoCompania = Mfc.GetInt("Compania");
        }

        /// <summary>
        /// When WorkWithRemoting is set, the component comes from RegisterType and is cast to the
        /// search-capable interface; otherwise a local clsCuentaBancariaNav is created in-process.
        /// </summary>
        private void RegistraCliente() {
            if(WorkWithRemoting) {
                _Reglas = (ILibBusinessComponentWithSearch<IList<CuentaBancaria>, IList<CuentaBancaria>>)RegisterType();
            } else {
                _Reglas = new clsCuentaBancariaNav();
            }
        }

        void ILibView.Clear(object refRecord) {
            Clear((CuentaBancaria)refRecord);
        }

        void IDisposable.Dispose() {
            throw new NotSupportedException();
        }

        bool ILibView.InsertRecord(object refRecord, out string outErrorMsg) {
            return InsertRecord((CuentaBancaria)refRecord, out outErrorMsg);
        }

        /// <summary>
        /// Used by the input form as the caption of validation error notices.
        /// </summary>
        string ILibView.MessageName {
            get {
                return "Cuenta Bancaria";
            }
        }

        bool ILibView.UpdateRecord(object refRecord, eAccionSR valAction, out string outErrorMsg) {
            return UpdateRecord((CuentaBancaria)refRecord, valAction, out outErrorMsg);
        }

        bool ILibView.DeleteRecord(object refRecord) {
            return DeleteRecord((CuentaBancaria)refRecord);
        }

        /// <summary>
        /// Neither sequential numbering nor specialized updates are offered by this view; calls
        /// through ILibView end in NotSupportedException.
        /// </summary>
        object ILibView.NextSequential(string valSequentialName) {
            throw new NotSupportedException();
        }

        bool ILibView.SpecializedUpdateRecord(object refRecord, string valAction, out string outErrorMsg) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The role demand is checked before the body runs; a caller without the role gets a
        /// SecurityException instead of a false result.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Cuenta Bancaria.Insertar")]
        internal bool InsertRecord(CuentaBancaria refRecord, out string outErrorMsg) {
            bool insResult = false;
            if(ValidateAll(refRecord, eAccionSR.Insertar, out outErrorMsg)) {                
                RegistraCliente();
                // The business component works on lists, so the single record is wrapped in a
                // one-element list.
                IList<CuentaBancaria> insList = new List<CuentaBancaria>();
                insList.Add(refRecord);
                insResult = _Reglas.DoAction(insList, eAccionSR.Insertar).Success;

            }
            return insResult;
        }

        /// <summary>
        /// Validation runs under the caller's valAction, so passing Consultar or Eliminar skips
        /// every check, while the business call itself is always sent as Modificar.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Cuenta Bancaria.Modificar")]
        internal bool UpdateRecord(CuentaBancaria refRecord, eAccionSR valAction, out string outErrorMessage) {
            bool insResult = false;
            if(ValidateAll(refRecord, valAction, out outErrorMessage)) {                
                RegistraCliente();
                IList<CuentaBancaria> insList = new List<CuentaBancaria>();
                insList.Add(refRecord);
                insResult = _Reglas.DoAction(insList, eAccionSR.Modificar).Success;
            }
            return insResult;
        }

        /// <summary>
        /// Deletes without calling ValidateAll, so no validation message is produced on this path.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Cuenta Bancaria.Eliminar")]
        internal bool DeleteRecord(CuentaBancaria refRecord) {
            bool insResult = false;            
            RegistraCliente();
            IList<CuentaBancaria> insList = new List<CuentaBancaria>();
            insList.Add(refRecord);
            insResult = _Reglas.DoAction(insList, eAccionSR.Eliminar).Success;
            return insResult;
        }

        #endregion // Métodos Generados

        #region Metodos Generados y Modificados

        /// <summary>
        /// Replaces ListCuentaBancaria with whatever the stored procedure CuentaBancariaGET returns
        /// for the company and code, discarding the seeded or earlier list.
        /// </summary>
        public void FindAndSetObject(int valConsecutivoCompania, string valCodigo) {

            RegistraCliente();
            LibGpParams insParam = new LibGpParams();  
            insParam.AddInInteger("ConsecutivoCompania", valConsecutivoCompania);
            // The code parameter is declared with length 5.
            insParam.AddInString("Codigo", valCodigo, 5);
            ListCuentaBancaria = _Reglas.GetData(eProcessMessageType.SpName, "CuentaBancariaGET", insParam.Get());

        }

        #region ValidateAll



        /// <summary>
        /// Clears the collected validation info once, then calls each validator with
        /// valCleanInfoBeforeStart false so their messages accumulate; outErrorMessage carries them
        /// all.
        /// </summary>
        public bool ValidateAll(CuentaBancaria refRecord, eAccionSR valAction, out string outErrorMessage) {
            bool insResult = true;
            ClearValidationInfo();
            // Only this first result is assigned directly; each later line keeps the running
            // result unless its own check fails. Example: an empty Codigo gives false, a valid
            // bank code then leaves it false, and both rules still run.
            insResult = IsValidCodigo(valAction, refRecord.Codigo, false);
            insResult = this.IsValidCodigoBanco(valAction, refRecord.CodigoBanco, false) ? insResult : false;
            insResult = this.IsValidNombreBanco(valAction, refRecord.NombreBanco, false) ? insResult : false;
            insResult = this.IsValidNombreDeLaMoneda(valAction, refRecord.NombreDeLaMoneda
                                                              , refRecord.CodigoMoneda, false) ? insResult : false;
            // The accounting account is required only when the global flag
            // AccesoCaracteristicaDeContabilidadActiva converts to true; otherwise CuentaContable
            // is not checked at all.
            if (LibConvert.SNToBool(AppMemoryInfo.GlobalValuesGetString("RecordName", "AccesoCaracteristicaDeContabilidadActiva"))){
                insResult = this.IsValidCuentaContable(valAction, refRecord.CuentaContable, false) ? insResult : false;
            }
            insResult = this.IsValidCodigoMoneda(valAction, refRecord.CodigoMoneda, false) ? insResult : false;

            outErrorMessage = Information.ToString(); 
            return insResult;
        }
        
        #endregion //ValidateAll

        #region OnRequestValidar

        /// <summary>
        /// Each IsValid method follows the same pattern: Consultar and Eliminar always pass,
        /// valCleanInfoBeforeStart lets a single-field check clear earlier messages, and a failure
        /// adds a message and returns false.
        /// </summary>
        public bool IsValidCodigo( eAccionSR valAction,  string valCodigo, bool valCleanInfoBeforeStart) {
            bool insResult = true;

            if(valAction == eAccionSR.Consultar ||
               valAction == eAccionSR.Eliminar) return true;
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            // The second argument to IsNullOrEmpty is true; with it, this and the other
            // required-field checks reject an empty or null value.
            if (LibString.IsNullOrEmpty(valCodigo, true)) {
                BuildValidationInfo(MsgRequiredField("Código Cuenta Bancaria"));
                insResult = false;
            }

            return insResult;
        }

        #endregion //OnRequestValidar

        #region OnRequestValidating

        public bool IsValidCodigoBanco(eAccionSR valAction, int valCodigoBanco, bool valCleanInfoBeforeStart) {
            bool insResult = true;

            if(valAction == eAccionSR.Consultar ||
               valAction == eAccionSR.Eliminar) return true;
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            // The bank's consecutive starts at 1, so 0 (no bank chosen) is rejected too.
            if (valCodigoBanco <= 0) {
                BuildValidationInfo(MsgRequiredField("Código del Banco"));
                insResult = false;
            }

            return insResult;
        }


        public bool IsValidNombreBanco(eAccionSR valAction, string valNombreBanco, bool valCleanInfoBeforeStart) {
            bool insResult = true;

            if(valAction == eAccionSR.Consultar ||
               valAction == eAccionSR.Eliminar) return true;
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            if (LibString.IsNullOrEmpty(valNombreBanco, true)) {
                BuildValidationInfo(MsgRequiredField("Nombre del Banco"));
                insResult = false;
            }

            return insResult;
        }
        #endregion //OnRequestValidating

        public bool IsValidNombreDeLaMoneda(eAccionSR valAction
                                    , string valNombreDeLaMoneda
                                    , string valCodigoMoneda
                                    , bool valCleanInfoBeforeStart) {
            bool insResult = true;

            // The global values are read before the early return, so they are fetched even for
            // Consultar and Eliminar.
            string insCodigoPais = AppMemoryInfo.GlobalValuesGetString("RecordName", "CodigoPais");
            string insCodigoMonedaLocal = AppMemoryInfo.GlobalValuesGetString("RecordName", "CodigoMonedaLocal");
            string insHoyCodigoMoneda = AppMemoryInfo.GlobalValuesGetString("RecordName", "HoyCodigoMoneda");
            

            if (valAction == eAccionSR.Consultar ||
                valAction == eAccionSR.Eliminar) return true;
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            if (LibString.IsNullOrEmpty(valNombreDeLaMoneda, true)) {
                BuildValidationInfo(MsgRequiredField("Nombre de la Moneda"));
                insResult = false;
            }else if (valCodigoMoneda != insCodigoMonedaLocal) {
                switch (insCodigoPais) {
                    case "VE":
                        // Within VE, the currency pair is checked against HoyCodigoMoneda.
                        // Example: with HoyCodigoMoneda "VEB", local currency "VEB" and
                        // valCodigoMoneda "VEF", the codes differ, the first branch matches and
                        // the record is rejected. Other countries have no case here, so they
                        // always pass this step.
                        if (insHoyCodigoMoneda == "VEB" && valCodigoMoneda == "VEF") {
                            BuildValidationInfo("La moneda ==> BOLIVAR FUERTE <== que desea asignar a la cuenta bancaria, no se encuentra en vigencia por lo tanto no puede ser asignada. Por favor cambie la moneda. Moneda Inválida");
                            insResult = false;
                        } else if (insHoyCodigoMoneda == "VEF" && valCodigoMoneda == "VEB") {
                            BuildValidationInfo("La moneda ==> BOLIVAR <== que desea asignar a la cuenta bancaria, no se encuentra en vigencia por lo tanto no puede ser asignada. Por favor cambie la moneda. Moneda Inválida");
                            insResult = false;
                        }
                        break;
                }
            }            
            return insResult;
        }                    


        /// <summary>
        /// Called by ValidateAll only when the accounting flag is on.
        /// </summary>
        public bool IsValidCuentaContable(eAccionSR valAction, string valCuentaContable, bool valCleanInfoBeforeStart) {
            bool insResult = true;

            if (valAction == eAccionSR.Consultar ||
               valAction == eAccionSR.Eliminar) return true;
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            if (LibString.IsNullOrEmpty(valCuentaContable, true)) {
                BuildValidationInfo(MsgRequiredField("Cuenta Contable"));
                insResult = false;
            }

            return insResult;
        }
        /// <summary>
        /// Called last in ValidateAll, after the name check that compares this same code with the
        /// local currency.
        /// </summary>
        public bool IsValidCodigoMoneda(eAccionSR valAction, string valCodigoMoneda, bool valCleanInfoBeforeStart) {
            bool insResult = true;

            if(valAction == eAccionSR.Consultar ||
               valAction == eAccionSR.Eliminar) return true;
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            if (LibString.IsNullOrEmpty(valCodigoMoneda, true)) {
                BuildValidationInfo(MsgRequiredField("Código"));
                insResult = false;
            }

            return insResult;
        }
        #endregion //Metodos Generados y Modificados
    }
}
