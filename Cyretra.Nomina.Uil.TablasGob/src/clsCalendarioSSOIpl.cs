/*
 * Gives UI code one place to validate, fetch and save CalendarioSSO records, either through
 * in-process business rules or through a remoting client. Every data call first runs
 * RegistraCliente to choose that rules object. It then either wraps the single record in a
 * one-item list for DoAction or reads a list back with GetData. Insert and update run ValidateAll
 * before anything is sent, and its messages collect in the inherited validation info that becomes
 * the error text; delete sends the record unvalidated. Explicit ILibView members let generic forms
 * drive the same methods with an untyped record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using LibCyretra.Aos.Base;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Brl.TablasGob;

namespace Cyretra.Nomina.Uil.TablasGob {
    public class clsCalendarioSSOIpl: LibCyretra.Aos.Base.LibMRO, LibCyretra.Aos.Base.ILibView, IDisposable {

        #region Variables
        /// <summary>
        /// Assigned anew by RegistraCliente before each use, and null until the first data call.
        /// </summary>
        ILibBusinessComponentWithSearch<IList<CalendarioSSO>, IList<CalendarioSSO>> _Reglas;
        private IList<CalendarioSSO> _ListCalendarioSSO;
        public IList<CalendarioSSO> ListCalendarioSSO {
            get {
                return _ListCalendarioSSO;
            }
            set {
                _ListCalendarioSSO = value;
            }
        }
        #endregion Variables

        /// <summary>
        /// Seeds the list with one blank record, so an insert form has a record to bind to.
        /// </summary>
        public clsCalendarioSSOIpl() {
            ListCalendarioSSO = new List<CalendarioSSO>();
            ListCalendarioSSO.Add(new CalendarioSSO());
        }

        /// <summary>
        /// The list is replaced by whatever the query returns for that date, which may be empty.
        /// </summary>
        public clsCalendarioSSOIpl(DateTime initPeriodoDesde) {
            ListCalendarioSSO = new List<CalendarioSSO>();
            FindAndSetObject(initPeriodoDesde);
        }

        internal void Clear(CalendarioSSO refRecord) {
            refRecord.Clear();
        }

        /// <summary>
        /// Picks the remote client when WorkWithRemoting is set, and the local clsCalendarioSSONav
        /// otherwise. It runs on every data call, so the choice follows the current setting.
        /// </summary>
        private void RegistraCliente() {
            if(this.WorkWithRemoting) {
                _Reglas = (ILibBusinessComponentWithSearch<IList<CalendarioSSO>, IList<CalendarioSSO>>)RegisterType();
            } else  {
                _Reglas = new clsCalendarioSSONav();
            }

        }

        #region ILibView Members
        /// <summary>
        /// These explicit members cast the untyped record to CalendarioSSO, so a record of any
        /// other type throws InvalidCastException.
        /// </summary>
        void LibCyretra.Aos.Base.ILibView.Clear(object refRecord) {
            this.Clear((CalendarioSSO)refRecord);
        }

        void System.IDisposable.Dispose() {
            throw new NotSupportedException();
        }

        bool LibCyretra.Aos.Base.ILibView.InsertRecord(object refRecord, out string outErrorMsg) {
            return this.InsertRecord((CalendarioSSO)refRecord, out outErrorMsg);
        }

        string LibCyretra.Aos.Base.ILibView.MessageName {
            get { return "Calendario SSO"; }
        }

        bool LibCyretra.Aos.Base.ILibView.UpdateRecord(object refRecord, eAccionSR valAction, out string outErrorMsg) {
            return this.UpdateRecord((CalendarioSSO)refRecord, valAction, out outErrorMsg);
        }

        bool LibCyretra.Aos.Base.ILibView.DeleteRecord(object refRecord) {
            return this.DeleteRecord((CalendarioSSO)refRecord);
        }

        object LibCyretra.Aos.Base.ILibView.NextSequential(string valSequentialName) {
            throw new NotSupportedException();
        }

        bool LibCyretra.Aos.Base.ILibView.SpecializedUpdateRecord(object refRecord, string valAction, out string outErrorMsg) {
            throw new NotSupportedException();
        }
        /// <summary>
        /// The role demand is checked before the body runs, and a caller without the role gets a
        /// SecurityException. If validation fails, false is returned without contacting the rules,
        /// and the messages stay in outErrorMsg.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Calendario SSO.Insertar")]
        internal bool InsertRecord(CalendarioSSO refRecord, out string outErrorMsg) {
            bool result = false;
            if(ValidateAll(refRecord, eAccionSR.Insertar, out outErrorMsg)) {
                RegistraCliente();
                IList<CalendarioSSO> RecordList = new List<CalendarioSSO>();
                RecordList.Add(refRecord);
                result = _Reglas.DoAction(RecordList, eAccionSR.Insertar, null).Success;
            }
            return result;
        }
        /// <summary>
        /// The caller's action drives validation, but the rules always receive Modificar.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Calendario SSO.Modificar")]
        internal bool UpdateRecord(CalendarioSSO refRecord, eAccionSR valAction, out string outErrorMessage) {
            bool result = false;
            if (ValidateAll(refRecord, valAction, out outErrorMessage)) {
                RegistraCliente();
                IList<CalendarioSSO> RecordList = new List<CalendarioSSO>();
                RecordList.Add(refRecord);
                result = _Reglas.DoAction(RecordList, eAccionSR.Modificar, null).Success;
            }
            return result;

        }
        /// <summary>
        /// Unlike insert and update, no validation runs here; the result is only DoAction's Success
        /// flag.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Calendario SSO.Eliminar")]
        internal bool DeleteRecord(CalendarioSSO refRecord) {
            bool result = false;
            RegistraCliente();
            IList<CalendarioSSO> RecordList = new List<CalendarioSSO>();
            RecordList.Add(refRecord);
            result =  _Reglas.DoAction(RecordList, eAccionSR.Eliminar, null).Success;
            return result;
        }

        /// <summary>
        /// PeriodoDesde is the only parameter sent to the stored procedure CalendarioSSOGET, and
        /// the returned list replaces ListCalendarioSSO.
        /// </summary>
        public void FindAndSetObject(DateTime valPeriodoDesde) {
            RegistraCliente();
            LibGpParams param = new LibGpParams();
            param.AddInDateTime("PeriodoDesde", valPeriodoDesde);
            ListCalendarioSSO = _Reglas.GetData(eProcessMessageType.SpName, "CalendarioSSOGET", param.Get());
        }
        #endregion

        #region Methods to Validate
        /// <summary>
        /// Runs all four checks without stopping at the first failure, so every problem is reported
        /// together. The ternaries keep AuxValid false once any check fails. Example: valid dates
        /// with a week count of 0 give false and one required-field message.
        /// </summary>
        public bool ValidateAll(CalendarioSSO refRecord, eAccionSR valAction, out string outErrorMessage) {
            outErrorMessage = "";
            bool AuxValid = true;
            // The info is cleared once here, which is why each check gets false and keeps the
            // messages of the checks before it.
            ClearValidationInfo();
            AuxValid = IsValidPeriodoDesde(valAction, refRecord.PeriodoDesde, false);
            AuxValid = IsValidPeriodoHasta(valAction, refRecord.PeriodoHasta, false) ? AuxValid : false;
            AuxValid = IsValidCantidadDesemanas(valAction, refRecord.CantidadDesemanas, false) ? AuxValid : false;
            AuxValid = IsValidMesQueCorresponde(valAction, refRecord.MesQueCorrespondeAsEnum, false) ? AuxValid : false;
            outErrorMessage = Information.ToString();
            return AuxValid;
        }
        /// <summary>
        /// A delete or a query skips the check. A date that the library reports as past the entry
        /// limit for this action adds the restriction message and fails.
        /// </summary>
        public bool IsValidPeriodoDesde(eAccionSR valAction, DateTime valPeriodoDesde, bool valCleanInfoBeforeStart) {
            bool IsValid = true;
            if (valAction == eAccionSR.Eliminar || valAction == eAccionSR.Consultar) {
                return true;
            }
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            if (LibCyretra.Aos.DefGen.LibDefGen.DateIsGreaterThanDateLimitForEnterData(valPeriodoDesde, false, valAction)) {
                BuildValidationInfo(LibCyretra.Aos.DefGen.LibDefGen.MessageDateRestrictionDemoProgram());
                IsValid = false;
            }
            return IsValid;
        }
        public bool IsValidPeriodoHasta(eAccionSR valAction, DateTime valPeriodoHasta, bool valCleanInfoBeforeStart) {
            bool IsValid = true;
            if (valAction == eAccionSR.Eliminar || valAction == eAccionSR.Consultar) {
                return true;
            }
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            if (LibCyretra.Aos.DefGen.LibDefGen.DateIsGreaterThanDateLimitForEnterData(valPeriodoHasta, false, valAction)) {
                BuildValidationInfo(LibCyretra.Aos.DefGen.LibDefGen.MessageDateRestrictionDemoProgram());
                IsValid = false;
            }
            return IsValid;
        }
        /// <summary>
        /// Zero is the only value rejected here, so negative counts pass.
        /// </summary>
        public bool IsValidCantidadDesemanas(eAccionSR valAction, int valCantidadDesemanas, bool valCleanInfoBeforeStart) {
            bool IsValid = true;
            if (valAction == eAccionSR.Eliminar || valAction == eAccionSR.Consultar) {
                return true;
            }
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            if (valCantidadDesemanas == 0)
            {
                BuildValidationInfo(MsgRequiredField("Cantidad de Semanas"));
                IsValid = false;
            }
            return IsValid;
        }
        /// <summary>
        /// No month value is rejected; only the skip for delete or query and the optional clear
        /// apply.
        /// </summary>
        public bool IsValidMesQueCorresponde(eAccionSR valAction, eMes valMesQueCorresponde, bool valCleanInfoBeforeStart) {
            bool IsValid = true;
            if (valAction == eAccionSR.Eliminar || valAction == eAccionSR.Consultar) {
                return true;
            }
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            return IsValid;
        }
        #endregion //Methods to Validate
    }
}
