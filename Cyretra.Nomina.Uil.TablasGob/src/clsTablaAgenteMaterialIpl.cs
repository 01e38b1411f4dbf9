/*
 * Maintains a list of TablaAgenteMaterial records and implements ILibView for it, so input forms
 * can insert, update and delete records through this class. Insert and update first run
 * ValidateAll, which collects messages in the inherited validation info. Every command and every
 * lookup rebuilds the business component in RegistraCliente, either remotely or as a local
 * clsTablaAgenteMaterialNav, wraps the record in a one-item list and passes it to DoAction or
 * GetData.
 */
using LibCyretra.Aos.Base;
using System;
using System.Collections.Generic;
using LibCyretra.Aos.UI.Wpf;
using System.Security.Permissions;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Brl.TablasGob;

namespace Cyretra.Nomina.Uil.TablasGob {
    /// <summary>
    /// Logica de Interaccion para clsTablaAgenteMaterialIpl
    /// </summary>
    public class clsTablaAgenteMaterialIpl : LibMRO, ILibView, IDisposable {
        ILibBusinessComponentWithSearch<System.Collections.Generic.IList<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial>, System.Collections.Generic.IList<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial>> _Reglas;
        System.Collections.Generic.IList<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial> _ListTablaAgenteMaterial;
        public System.Collections.Generic.IList<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial> ListTablaAgenteMaterial {
            get { return _ListTablaAgenteMaterial; }
            set { _ListTablaAgenteMaterial = value; }
        }
        #region Constructores
        /// <summary>
        /// The list starts with one blank record, which the menu passes to the input form as the
        /// record to fill in when inserting.
        /// </summary>
        public clsTablaAgenteMaterialIpl() {
            ListTablaAgenteMaterial = new System.Collections.Generic.List<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial>();
            ListTablaAgenteMaterial.Add(new TablaAgenteMaterial());
        }

        /// <summary>
        /// Loads matching records at once, so the list holds whatever the GET procedure returns for
        /// this code and not a blank record.
        /// </summary>
        public clsTablaAgenteMaterialIpl(string initCodigo) {
            ListTablaAgenteMaterial = new System.Collections.Generic.List<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial>();
            FindAndSetObject(initCodigo);
        }

        internal void Clear(TablaAgenteMaterial refRecord) {
            refRecord.Clear();
        }
        #endregion Constructores

        #region RegistraCliente
        /// <summary>
        /// Depends on the WorkWithRemoting flag and runs before each use of _Reglas, so a change to
        /// that flag takes effect on the next command.
        /// </summary>
        void RegistraCliente() {
            if (WorkWithRemoting) {
                _Reglas = (ILibBusinessComponentWithSearch<System.Collections.Generic.IList<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial>, System.Collections.Generic.IList<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial>>)(RegisterType());
            } else {
                _Reglas = new clsTablaAgenteMaterialNav();
            }
        }
        #endregion RegistraCliente

        #region ILibView members

        void ILibView.Clear(object refRecord) {
            Clear((TablaAgenteMaterial)refRecord);
        }

        void IDisposable.Dispose() {
        }

        bool ILibView.InsertRecord(object refRecord, out string outErrorMsg) {
            return InsertRecord((TablaAgenteMaterial)refRecord, out outErrorMsg);
        }

        string ILibView.MessageName {
            get { return "Agente Material"; }
        }

        bool ILibView.UpdateRecord(object refRecord, eAccionSR valAction, out string outErrorMsg) {
            return UpdateRecord((TablaAgenteMaterial)refRecord, valAction, out outErrorMsg);
        }

        bool ILibView.DeleteRecord(object refRecord) {
            return DeleteRecord((TablaAgenteMaterial)refRecord);
        }

        /// <summary>
        /// Both members throw NotSupportedException, so callers working through ILibView must not
        /// use sequentials or specialized updates for this table.
        /// </summary>
        object ILibView.NextSequential(string valSequentialName) {
            throw new NotSupportedException();
        }

        bool ILibView.SpecializedUpdateRecord(object refRecord, string valAction, out string outErrorMsg) {
            throw new NotSupportedException();
        }
        #endregion ILibView members

        #region Comandos
        /// <summary>
        /// With SecurityAction.Demand, the current principal must be in the role Tablas.Insertar,
        /// or a SecurityException is raised before the body runs. The same holds for the roles on
        /// update and delete.
        /// </summary>
        [PrincipalPermissionAttribute(SecurityAction.Demand, Role = "Tablas.Insertar")]
        internal bool InsertRecord(TablaAgenteMaterial refRecord, out string outErrorMsg) {
            bool result = false;
            if (ValidateAll(refRecord, eAccionSR.Insertar, out outErrorMsg)) {
                RegistraCliente();
                System.Collections.Generic.IList<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial> xRecord = new System.Collections.Generic.List<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial>();
                xRecord.Add(refRecord);
                // The result is false either when validation fails, leaving outErrorMsg filled, or
                // when DoAction reports no success.
                result = _Reglas.DoAction(xRecord, eAccionSR.Insertar, null).Success;
            }
            return result;
        }
        [PrincipalPermissionAttribute(SecurityAction.Demand, Role = "Tablas.Modificar")]
        internal bool UpdateRecord(TablaAgenteMaterial refRecord, eAccionSR valAction, out string outErrorMessage) {
            bool result = false;
            // Validation runs with the caller's action, but the component always receives
            // Modificar. For Anular and Eliminar, both validators return true at once.
            if (ValidateAll(refRecord, valAction, out outErrorMessage)) {
                RegistraCliente();
                System.Collections.Generic.IList<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial> xRecord = new System.Collections.Generic.List<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial>();
                xRecord.Add(refRecord);
                result = _Reglas.DoAction(xRecord, eAccionSR.Modificar, null).Success;
            }
            return result;
        }
        [PrincipalPermissionAttribute(SecurityAction.Demand, Role = "Tablas.Eliminar")]
        internal bool DeleteRecord(TablaAgenteMaterial refRecord) {
            bool result = false;
            RegistraCliente();
            System.Collections.Generic.IList<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial> xRecord = new System.Collections.Generic.List<Cyretra.Nomina.Ccl.TablasGob.TablaAgenteMaterial>();
            xRecord.Add(refRecord);
            result = _Reglas.DoAction(xRecord, eAccionSR.Eliminar, null).Success;
            return result;
        }
        public void FindAndSetObject(string valCodigo) {
            RegistraCliente();
            LibGpParams xParams = new LibGpParams();
            // The code is passed as an input string parameter with length 10 to the procedure
            // TablaAgenteMaterialGET, and the returned list replaces the current one.
            xParams.AddInString("Codigo", valCodigo, 10);
            ListTablaAgenteMaterial = _Reglas.GetData(eProcessMessageType.SpName, "TablaAgenteMaterialGET", xParams.Get());
        }
        #endregion Comandos

        #region Validaciones
        public bool ValidateAll(TablaAgenteMaterial refRecord, eAccionSR valAction, out string outErrorMessage) {
            bool result = true;
            // The info is cleared once here, and both validators receive false, so the messages
            // from both fields build up together in Information.
            ClearValidationInfo();
            result = IsValidCodigo(valAction, refRecord.Codigo, false);
            // IsValidDescripcion is called before "&& result" so that it runs even when the code
            // already failed. An empty code and an empty description therefore both report a
            // message.
            result = IsValidDescripcion(valAction, refRecord.Descripcion, false) && result;
            outErrorMessage = this.Information.ToString();
            return result;
        }// bool ValidateAll()

        public bool IsValidCodigo(eAccionSR valAction, string valCodigo, bool valCleanInfoBeforeStart) {
            bool result = true;
            if (valAction == eAccionSR.Anular || valAction == eAccionSR.Eliminar) {
                return true;
            }
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            // The true argument to LibString.IsNullOrEmpty is passed the same way in both
            // validators. On failure, a required-field message naming the field is added.
            if (LibString.IsNullOrEmpty(valCodigo, true)) {
                BuildValidationInfo(MsgRequiredField("Código"));
                result = false;
            }
            return result;
        }
        public bool IsValidDescripcion(eAccionSR valAction, string valDescripcion, bool valCleanInfoBeforeStart) {
            bool result = true;
            if (valAction == eAccionSR.Anular || valAction == eAccionSR.Eliminar) {
                return true;
            }
            if (valCleanInfoBeforeStart) {
                ClearValidationInfo();
            }
            if (LibString.IsNullOrEmpty(valDescripcion, true)) {
                BuildValidationInfo(MsgRequiredField("Descripción del agente"));
                result = false;
            }
            return result;
        }
        #endregion Validaciones

    }
}
