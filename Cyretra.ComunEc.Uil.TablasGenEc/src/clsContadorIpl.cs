/*
 * clsContadorIpl is the ILibView model for Contador records. The ILibView members cast object to
 * Contador and forward the call to the typed methods. Every data call first runs RegistraCliente
 * to pick a business component, which is remote through RegisterType when WorkWithRemoting is set
 * and a local clsContadorNav otherwise. A single record is then wrapped in a one-item list for
 * DoAction. Insert and update run ValidateAll first, while delete does not. Reads use the
 * "ContadorGET" stored procedure filtered by company, and new numbers come from a
 * "ProximoConsecutivoContador" query keyed on the Mfc company.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Xml.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc;


namespace Cyretra.ComunEc.Uil.TablasGenEc{
    /// <summary>
    /// The base needs both memory info and Mfc. Mfc supplies the "Compania" value used by Clear and
    /// by numbering.
    /// </summary>
    public class clsContadorIpl : LibMROMF, ILibView, IDisposable {
        /// <summary>
        /// This field is reassigned by every RegistraCliente call, so each operation works on a
        /// newly obtained component.
        /// </summary>
        private ILibBusinessComponentWithSearch<IList<Contador>, IList<Contador>> _Reglas;
        private IList<Contador> _ListContador;
        public IList<Contador> ListContador {
            get { return _ListContador; }
            set { _ListContador = value; }
        }

        public clsContadorIpl(LibXmlMemInfo initAppMemoryInfo, LibXmlMFC initMfc):base(initAppMemoryInfo,initMfc) {
            // The list starts with one blank Contador, so consumers see an item before
            // FindAndSetObject replaces the list.
            ListContador = new List<Contador>();
            ListContador.Add(new Contador());
        }

        

        internal void Clear(Contador refRecord) {
            refRecord.Clear();
            // Reset values are not enough for a new record. Clear stamps the current company and
            // its next accountant number onto it, so an insert made after clearing belongs to the
            // company in Mfc.
            refRecord.ConsecutivoCompania = this.Mfc.GetInt("Compania");
            refRecord.ConsecutivoContador = GenerarProximoConsecutivoContador();
        }

        /// <summary>
        /// Runs before each use of _Reglas. Leaving it out would use whatever component an earlier
        /// call left behind, or null on the first call.
        /// </summary>
        private void RegistraCliente() {
            if (WorkWithRemoting) {
                _Reglas = (ILibBusinessComponentWithSearch<IList<Contador>, IList<Contador>>)this.RegisterType();
            } else {
                _Reglas = new clsContadorNav();
            }
        }

        #region ILibView Members

        void ILibView.Clear(object refRecord) {
            Clear((Contador)refRecord);
        }

        void IDisposable.Dispose() {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each ILibView entry point casts its object argument. Passing anything other than a
        /// Contador throws InvalidCastException.
        /// </summary>
        bool ILibView.InsertRecord(object refRecord, out string outErrorMsg) {
            return InsertRecord((Contador)refRecord, out outErrorMsg);
        }

        string ILibView.MessageName {
            get { return "Contador"; }
        }

        bool ILibView.UpdateRecord(object refRecord, eAccionSR valAction, out string outErrorMsg) {
            return UpdateRecord((Contador)refRecord, valAction, out outErrorMsg);
        }

        bool ILibView.DeleteRecord(object refRecord) {
            return DeleteRecord((Contador)refRecord);
        }

        /// <summary>
        /// The sequential name is ignored. Every call returns the next accountant number for the
        /// company in Mfc.
        /// </summary>
        object ILibView.NextSequential(string valSequentialName) {
            return GenerarProximoConsecutivoContador();
        }

        bool ILibView.SpecializedUpdateRecord(object refRecord, string valAction, out string outErrorMsg) {
            throw new NotSupportedException();
        }

        #endregion ILibView Members

#region ActionsMethods
        /// <summary>
        /// Before the body runs, the current thread principal must be in role "Contador.Insertar",
        /// otherwise a SecurityException is thrown. The update and delete methods demand their own
        /// roles in the same way.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Contador.Insertar")]
        internal bool InsertRecord(Contador refRecord, out string outErrorMsg) {
            bool result = false;
            // On failed validation the method returns false without contacting the business
            // component. outErrorMsg is assigned by ValidateAll on both paths.
            if (ValidateAll(refRecord, eAccionSR.Insertar, out outErrorMsg)) {
                RegistraCliente();
                IList<Contador> auxList = new List<Contador>();
                auxList.Add(refRecord);
                // Only the Success flag of the action result is returned. Any other detail in that
                // result is dropped.
                result = _Reglas.DoAction(auxList, eAccionSR.Insertar, null).Success;
            }
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Contador.Modificar")]
        internal bool UpdateRecord(Contador refRecord, eAccionSR valAction, out string outErrorMessage) {
            bool result = false;
            if (ValidateAll(refRecord, valAction, out outErrorMessage)) {
               
                RegistraCliente();
                IList<Contador> auxList = new List<Contador>();
                auxList.Add(refRecord);
                result = _Reglas.DoAction(auxList, eAccionSR.Modificar, null).Success;
            }
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Contador.Eliminar")]
        internal bool DeleteRecord(Contador refRecord) {
            bool result = false;
            RegistraCliente();
            IList<Contador> auxList = new List<Contador>();
            auxList.Add(refRecord);
            result = _Reglas.DoAction(auxList, eAccionSR.Eliminar, null).Success;
            return result;
        }

        /// <summary>
        /// The stored procedure's result replaces ListContador as a whole, including the blank item
        /// added by the constructor.
        /// </summary>
        public void FindAndSetObject(int valConsecutivoCompania) {
			RegistraCliente();
			LibGpParams gp = new LibGpParams();
            gp.AddInInteger("ConsecutivoCompania", valConsecutivoCompania);
            ListContador = _Reglas.GetData(eProcessMessageType.SpName, "ContadorGET", gp.Get());
        }

        /// <summary>
        /// The number is read from the "ConsecutivoContador" property of the returned XML and
        /// converted with LibConvert.ToInt. For example, a property value of "12" returns 12.
        /// </summary>
        private int GenerarProximoConsecutivoContador() {
			RegistraCliente();
			string strResult = "";
			XElement data = _Reglas.QueryInfo(eProcessMessageType.QueryInfo, "ProximoConsecutivoContador"
                , this.Mfc.GetIntAsParam("Compania"));
			strResult = LibXml.GetPropertyString(data, "ConsecutivoContador");
			return LibConvert.ToInt(strResult);
        }
#endregion ActionsMethods


        /// <summary>
        /// Clears the shared validation info, returns its text through outErrorMessage and returns
        /// true. No field check runs here, so InsertRecord and UpdateRecord go on to the business
        /// component.
        /// </summary>
        public bool ValidateAll(Contador refRecord, eAccionSR valAction, out string outErrorMessage) {
            bool result = true;
            base.ClearValidationInfo();
            outErrorMessage = base.Information.ToString();
            return result;
        }

#region fieldValidations
        /// <summary>
        /// For Consultar and Eliminar the method returns true without touching the validation info.
        /// Otherwise zero is the only rejected value, so a negative number passes.
        /// </summary>
        public bool IsValidConsecutivoContador(eAccionSR valAction, int valConsecutivoContador, bool valCleanInfoBeforeStart) {
            bool result = true;
            if (valAction != eAccionSR.Consultar && valAction != eAccionSR.Eliminar) {
                // When the flag is false, this check's message is added to those of earlier
                // checks, so several checks can report together.
                if (valCleanInfoBeforeStart) {
                    ClearValidationInfo();
                }
                if (valConsecutivoContador == 0) {
                    BuildValidationInfo(MsgRequiredField("Consecutivo Contador"));
                    result = false;
                }
                return result;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Follows the same pattern as IsValidConsecutivoContador, except that the test is
        /// LibString.IsNullOrEmpty and the message names "Número RUC".
        /// </summary>
        public bool IsValidNumeroRUC(eAccionSR valAction, string valNumeroRUC, bool valCleanInfoBeforeStart) {
            bool result = true;
            if (valAction != eAccionSR.Consultar && valAction != eAccionSR.Eliminar) {
                if (valCleanInfoBeforeStart) {
                    ClearValidationInfo();
                }
                if (LibString.IsNullOrEmpty(valNumeroRUC, true)) {
                    BuildValidationInfo(MsgRequiredField("Número RUC"));
                    result = false;
                }
                return result;
            } else {
                return true;
            }
        }

        public bool IsValidNombre(eAccionSR valAction, string valNombre, bool valCleanInfoBeforeStart) {
            bool result = true;
            if (valAction != eAccionSR.Consultar && valAction != eAccionSR.Eliminar) {
                if (valCleanInfoBeforeStart) {
                    ClearValidationInfo();
                }
                // A failure adds a required-field message labelled "Nombre Contador", which
                // callers read from Information.
                if (LibString.IsNullOrEmpty(valNombre, true)) {
                    BuildValidationInfo(MsgRequiredField("Nombre Contador"));
                    result = false;
                }
                return result;
            } else {
                return true;
            }
        }
#endregion
    } //End of class clsContadorIpl
} //End of namespace Cyretra.ComunEc.Uil.TablasGenEc
