/*
 * Adapts the untyped ILibView calls of an input window to TablaTipoDeAccidente records: each
 * explicit interface member casts its object argument and forwards it to the matching internal
 * method. Insert and update first run ValidateAll, which resets the shared validation info and
 * adds one message per empty required field; delete skips validation. A command that goes ahead
 * calls RegistraCliente to set _Reglas, wraps the record in a new one-item list and returns only
 * the Success flag of DoAction. The public list starts with one blank record.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using LibCyretra.Aos.Base;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Brl.TablasGob;

namespace Cyretra.Nomina.Uil.TablasGob {
    /// <summary>
    /// Logica de Interaccion para clsTablaTipoDeAccidenteIpl: validates the accident-type records
    /// of the input form and passes each one, wrapped in a one-item list, to the business
    /// component.
    /// </summary>
    public class clsTablaTipoDeAccidenteIpl : LibMRO, ILibView, IDisposable {
        #region Variables
        /// <summary>
        /// Null until the first command calls RegistraCliente, and replaced by a new component on
        /// every command after that.
        /// </summary>
        ILibBusinessComponentWithSearch<IList<TablaTipoDeAccidente>, IList<TablaTipoDeAccidente>> _Reglas;
        IList<TablaTipoDeAccidente> _ListTablaTipoDeAccidente;
        /// <summary>
        /// Read-write, so a caller may swap the whole list; the constructor leaves it holding one
        /// blank record.
        /// </summary>
        public IList<TablaTipoDeAccidente> ListTablaTipoDeAccidente {
            get { return _ListTablaTipoDeAccidente; }
            set { _ListTablaTipoDeAccidente = value; }
        }
        #endregion //Variables

        #region Constructores
        /// <summary>
        /// Seeding one blank record means element 0 exists from the start, so code that reads index
        /// 0 of this list does not throw on a fresh instance.
        /// </summary>
        public clsTablaTipoDeAccidenteIpl() {
            ListTablaTipoDeAccidente = new List<TablaTipoDeAccidente>();
            ListTablaTipoDeAccidente.Add(new TablaTipoDeAccidente());
        }

        /// <summary>
        /// The record clears itself; a null record throws NullReferenceException here.
        /// </summary>
        internal void Clear(TablaTipoDeAccidente refRecord) {
            refRecord.Clear();
        }
        #endregion //Constructores

        #region RegistraCliente
        /// <summary>
        /// A remote business component when WorkWithRemoting is set, otherwise a local
        /// clsTablaTipoDeAccidenteNav. Every data method calls this first.
        /// </summary>
        void RegistraCliente() {
            if (WorkWithRemoting) {
                // RegisterType returns an object, so an instance of any other type throws
                // InvalidCastException at this cast.
                _Reglas = (ILibBusinessComponentWithSearch<IList<TablaTipoDeAccidente>, IList<TablaTipoDeAccidente>>)RegisterType();
            } else {
                _Reglas = new clsTablaTipoDeAccidenteNav();
            }
        }
        #endregion //RegistraCliente

        #region ILibView members
        /// <summary>
        /// This and the other explicit members cast the object argument, so anything other than a
        /// TablaTipoDeAccidente throws InvalidCastException before validation or any call to the
        /// business component.
        /// </summary>
        void ILibView.Clear(object refRecord) {
            Clear((TablaTipoDeAccidente)refRecord);
        }

        void IDisposable.Dispose() {
        }

        bool ILibView.InsertRecord(object refRecord, out string outErrorMsg) {
            return InsertRecord((TablaTipoDeAccidente)refRecord, out outErrorMsg);
        }

        string ILibView.MessageName {
            // The input windows pass this fixed name to LibNotifier.ValidationError together with
            // the failure message.
            get { return "Tipo de accidente"; }
        }

        bool ILibView.UpdateRecord(object refRecord, eAccionSR valAction, out string outErrorMsg) {
            return UpdateRecord((TablaTipoDeAccidente)refRecord, valAction, out outErrorMsg);
        }

        bool ILibView.DeleteRecord(object refRecord) {
            return DeleteRecord((TablaTipoDeAccidente)refRecord);
        }

        /// <summary>
        /// Sequence numbers and specialized updates are not handled by this class; both members
        /// throw NotSupportedException.
        /// </summary>
        object ILibView.NextSequential(string valSequentialName) {
            throw new NotSupportedException();
        }

        bool ILibView.SpecializedUpdateRecord(object refRecord, string valAction, out string outErrorMsg) {
            throw new NotSupportedException();
        }
        #endregion //ILibView members

        #region Comandos
        /// <summary>
        /// The current principal must be in the role Tablas.Insertar. An invalid record returns
        /// false with the message, and nothing is sent.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Tablas.Insertar")]
        internal bool InsertRecord(TablaTipoDeAccidente refRecord, out string outErrorMsg) {
            bool result = false;
            // ValidateAll assigns outErrorMsg on every path, so the out parameter is set even when
            // no insert is sent.
            if (ValidateAll(refRecord, eAccionSR.Insertar, out outErrorMsg)) {
                RegistraCliente();
                // The business component works on lists, so the single record goes into a new list
                // built for this call alone.
                IList<TablaTipoDeAccidente> xRecord = new List<TablaTipoDeAccidente>();
                xRecord.Add(refRecord);
                // Only Success is returned; any other content of the DoAction result does not
                // reach the caller.
                result = _Reglas.DoAction(xRecord, eAccionSR.Insertar, null).Success;
            }
            return result;
        }

        /// <summary>
        /// Validation uses the given action; the business component always receives Modificar.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Tablas.Modificar")]
        internal bool UpdateRecord(TablaTipoDeAccidente refRecord, eAccionSR valAction, out string outErrorMessage) {
            bool result = false;
            // With Consultar or Eliminar as valAction both field checks return true at once, so
            // the record reaches DoAction unchecked.
            if (ValidateAll(refRecord, valAction, out outErrorMessage)) {
                RegistraCliente();
                IList<TablaTipoDeAccidente> xRecord = new List<TablaTipoDeAccidente>();
                xRecord.Add(refRecord);
                result = _Reglas.DoAction(xRecord, eAccionSR.Modificar, null).Success;
            }
            return result;
        }

        /// <summary>
        /// No validation runs before the delete, so the record is sent as given and the result is
        /// the Success flag alone.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Tablas.Eliminar")]
        internal bool DeleteRecord(TablaTipoDeAccidente refRecord) {
            bool result = false;
            RegistraCliente();
            IList<TablaTipoDeAccidente> xRecord = new List<TablaTipoDeAccidente>();
            xRecord.Add(refRecord);
            result = _Reglas.DoAction(xRecord, eAccionSR.Eliminar, null).Success;
            return result;
        }
        #endregion //Comandos

        #region Validaciones
        /// <summary>
        /// Both checks always run and the info is cleared once, so the message lists every failure.
        /// </summary>
        public bool ValidateAll(TablaTipoDeAccidente refRecord, eAccionSR valAction, out string outErrorMessage) {
            bool result = true;
            ClearValidationInfo();
            result = IsValidCodigo(valAction, refRecord.Codigo, false);
            // The second check comes before && result so it still runs after a failed Codigo; an
            // empty Codigo and an empty Descripcion give false and two required-field messages.
            result = IsValidDescripcion(valAction, refRecord.Descripcion, false) && result;
            // Read after both checks, so the text carries the message of every failed field.
            outErrorMessage = this.Information.ToString();
            return result;
        }

        /// <summary>
        /// Always valid for Consultar and Eliminar. Pass true to clear earlier info when checking
        /// this field alone.
        /// </summary>
        public bool IsValidCodigo(eAccionSR valAction, string valCodigo, bool valCleanInfoBeforeStart) {
            bool result = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            // Clearing happens after the action test, so a Consultar or Eliminar call keeps
            // earlier info even when true is passed.
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            if (LibString.IsNullOrEmpty(valCodigo, true)) {
                BuildValidationInfo(MsgRequiredField("Código"));
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Same rules as IsValidCodigo, applied to the description with its own required-field
        /// message.
        /// </summary>
        public bool IsValidDescripcion(eAccionSR valAction, string valDescripcion, bool valCleanInfoBeforeStart) {
            bool result = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            if (LibString.IsNullOrEmpty(valDescripcion, true)) {
                BuildValidationInfo(MsgRequiredField("Descripción del accidente"));
                result = false;
            }
            return result;
        }
        #endregion //Validaciones
    }
}
