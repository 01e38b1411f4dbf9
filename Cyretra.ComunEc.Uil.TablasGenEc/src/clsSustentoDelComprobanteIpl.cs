/*
 * clsSustentoDelComprobanteIpl is the ILibView model for SustentoDelComprobante records and
 * follows the same component, list-wrapping and role-demand pattern as the other models. Its
 * LibMRO base is built with no memory info or Mfc, so nothing here is scoped to a company. The
 * next Consecutivo comes from a "ProximoConsecutivo" query with no parameters. There are two
 * constructors: the parameterless one seeds a blank item, while the int one loads data at
 * construction. ValidateAll runs the Codigo check, so insert and update stop when Codigo is empty.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Text;
using System.Xml.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc;

namespace Cyretra.ComunEc.Uil.TablasGenEc {
    public class clsSustentoDelComprobanteIpl : LibMRO, ILibView, IDisposable {
        /// <summary>
        /// This field is reassigned by every RegistraCliente call, which each data method runs
        /// before using it.
        /// </summary>
        private ILibBusinessComponentWithSearch<IList<SustentoDelComprobante>, IList<SustentoDelComprobante>> _Reglas;
        private IList<SustentoDelComprobante> _ListSustentoDelComprobante;
        public IList<SustentoDelComprobante> ListSustentoDelComprobante {
            get { return _ListSustentoDelComprobante; }
            set { _ListSustentoDelComprobante = value; }
        }

        public clsSustentoDelComprobanteIpl():base() {
            ListSustentoDelComprobante = new List<SustentoDelComprobante>();
            // The single blank item gives consumers something to bind to before any load.
            ListSustentoDelComprobante.Add(new SustentoDelComprobante());
        }

        /// <summary>
        /// Construction performs a data call. The list ends up holding whatever
        /// "SustentoDelComprobanteGET" returns for initConsecutivo, and it is never seeded with a
        /// blank item.
        /// </summary>
        public clsSustentoDelComprobanteIpl(int initConsecutivo):base() {
            ListSustentoDelComprobante = new List<SustentoDelComprobante>();
            FindAndSetObject(initConsecutivo);
        }

        /// <summary>
        /// Resetting alone leaves no key. The record also gets the next Consecutivo, which costs a
        /// query through the business component on each clear.
        /// </summary>
        internal void Clear(SustentoDelComprobante refRecord) {
            refRecord.Clear();
            refRecord.Consecutivo = GenerarProximoConsecutivo();
        }

        private void RegistraCliente() {
            if (WorkWithRemoting) {
                _Reglas = (ILibBusinessComponentWithSearch<IList<SustentoDelComprobante>, IList<SustentoDelComprobante>>)this.RegisterType();
            } else {
                _Reglas = new clsSustentoDelComprobanteNav();
            }
        }

        #region ILibView Members

        /// <summary>
        /// The cast throws InvalidCastException for any object other than a SustentoDelComprobante.
        /// The other ILibView members below cast in the same way.
        /// </summary>
        void ILibView.Clear(object refRecord) {
            Clear((SustentoDelComprobante)refRecord);
        }

        void IDisposable.Dispose() {
            throw new NotSupportedException();
        }

        bool ILibView.InsertRecord(object refRecord, out string outErrorMsg) {
            return InsertRecord((SustentoDelComprobante)refRecord, out outErrorMsg);
        }

        string ILibView.MessageName {
            get { return "SustentoDelComprobante"; }
        }

        bool ILibView.UpdateRecord(object refRecord, eAccionSR valAction, out string outErrorMsg) {
            return UpdateRecord((SustentoDelComprobante)refRecord, valAction, out outErrorMsg);
        }

        bool ILibView.DeleteRecord(object refRecord) {
            return DeleteRecord((SustentoDelComprobante)refRecord);
        }

        /// <summary>
        /// The sequential name is ignored, and each call queries the next Consecutivo.
        /// </summary>
        object ILibView.NextSequential(string valSequentialName) {
            return GenerarProximoConsecutivo();
        }

        bool ILibView.SpecializedUpdateRecord(object refRecord, string valAction, out string outErrorMsg) {
            throw new NotSupportedException();
        }

        #endregion ILibView Members

        #region ActionsMethods
        /// <summary>
        /// The current principal must hold role "SustentoDelComprobante.Insertar", otherwise a
        /// SecurityException is thrown before validation.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "SustentoDelComprobante.Insertar")]
        internal bool InsertRecord(SustentoDelComprobante refRecord, out string outErrorMsg) {
            bool result = false;
            // Example: a record with a null Codigo makes ValidateAll return false and put the
            // Codigo required message in outErrorMsg. The method then returns false and DoAction
            // is never called.
            if (ValidateAll(refRecord, eAccionSR.Insertar, out outErrorMsg)) {
                RegistraCliente();
                IList<SustentoDelComprobante> auxList = new List<SustentoDelComprobante>();
                auxList.Add(refRecord);
                result = _Reglas.DoAction(auxList, eAccionSR.Insertar, null).Success;
            }
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "SustentoDelComprobante.Modificar")]
        internal bool UpdateRecord(SustentoDelComprobante refRecord, eAccionSR valAction, out string outErrorMessage) {
            bool result = false;
            if (ValidateAll(refRecord, valAction, out outErrorMessage)) {

                RegistraCliente();
                IList<SustentoDelComprobante> auxList = new List<SustentoDelComprobante>();
                auxList.Add(refRecord);
                result = _Reglas.DoAction(auxList, eAccionSR.Modificar, null).Success;
            }
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "SustentoDelComprobante.Eliminar")]
        internal bool DeleteRecord(SustentoDelComprobante refRecord) {
            bool result = false;
            RegistraCliente();
            IList<SustentoDelComprobante> auxList = new List<SustentoDelComprobante>();
            auxList.Add(refRecord);
            result = _Reglas.DoAction(auxList, eAccionSR.Eliminar, null).Success;
            return result;
        }

        public void FindAndSetObject(int valConsecutivo) {
            RegistraCliente();
            LibGpParams gp = new LibGpParams();
            gp.AddInInteger("Consecutivo", valConsecutivo);
            // The stored procedure's result replaces the whole list.
            ListSustentoDelComprobante = _Reglas.GetData(eProcessMessageType.SpName, "SustentoDelComprobanteGET", gp.Get());
        }

        private int GenerarProximoConsecutivo() {
            int result = 0;
            RegistraCliente();
            // Unlike the record calls, this query uses the Message type with null parameters. The
            // result is read from the XML property "Consecutivo" and converted to int.
            XElement data = _Reglas.QueryInfo(eProcessMessageType.Message, "ProximoConsecutivo", null);
            result = LibConvert.ToInt(LibXml.GetPropertyString(data, "Consecutivo"));
            return result;
        }
        #endregion ActionsMethods

        /// <summary>
        /// Validation info is cleared once here, then IsValidCodigo is called with false so it does
        /// not clear again. The result reflects Codigo alone, and the collected messages go out
        /// through outErrorMessage.
        /// </summary>
        public bool ValidateAll(SustentoDelComprobante refRecord, eAccionSR valAction, out string outErrorMessage) {
            bool result = true;
            base.ClearValidationInfo();
            result = IsValidCodigo(valAction,refRecord.Codigo,false);
            outErrorMessage = base.Information.ToString();
            return result;
        }

#region fieldValidations
        /// <summary>
        /// ValidateAll does not call this check. When it is called, zero is the only rejected
        /// value, and Consultar or Eliminar bypass it.
        /// </summary>
        public bool IsValidConsecutivo(eAccionSR valAction, int valConsecutivo, bool valCleanInfoBeforeStart) {
            bool result = true;
            if (valAction != eAccionSR.Consultar && valAction != eAccionSR.Eliminar) {
                if (valCleanInfoBeforeStart) {
                    ClearValidationInfo();
                }
                if (valConsecutivo == 0) {
                    BuildValidationInfo(MsgRequiredField("Consecutivo"));
                    result = false;
                }
                return result;
            } else {
                return true;
            }
        }

        /// <summary>
        /// For Consultar and Eliminar the method returns true without touching the validation info.
        /// Otherwise a value that LibString.IsNullOrEmpty flags adds a "Codigo" required message
        /// and returns false.
        /// </summary>
        public bool IsValidCodigo(eAccionSR valAction, string valCodigo, bool valCleanInfoBeforeStart) {
            bool result = true;
            if (valAction != eAccionSR.Consultar && valAction != eAccionSR.Eliminar) {
                if (valCleanInfoBeforeStart) {
                    ClearValidationInfo();
                }
                if (LibString.IsNullOrEmpty(valCodigo, true)) {
                    BuildValidationInfo(MsgRequiredField("Codigo"));
                    result = false;
                }
                return result;
            } else {
                return true;
            }
        }
#endregion
    } //End of class clsSustentoDelComprobanteIpl
} //End of namespace Cyretra.ComunEc.Uil.TablasGenEc
