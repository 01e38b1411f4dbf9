/*
 * Wraps insert, update, delete and lookup of TipoDeComprobanteFiscal records behind the ILibView
 * interface. Every data operation first calls RegistraCliente. That method picks the business
 * component, either a local clsTipoDeComprobanteFiscalNav or one obtained from RegisterType when
 * WorkWithRemoting is set, and stores it in _Reglas. Insert and update run ValidateAll first, and
 * its accumulated validation text comes back through the out message. Delete skips validation.
 * Each write wraps the single record in a one-element list and returns the Success flag of
 * DoAction. ListTipoDeComprobanteFiscal holds either one blank record or the result of a lookup,
 * depending on the constructor used.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Windows;
using LibCyretra.Aos.Base;
using Cyretra.ComunEc.Brl.TablasGenEc;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.ARRpt.Reports;
using LibCyretra.Aos.Base.Report;

namespace Cyretra.ComunEc.Uil.TablasGenEc {
    public class clsTipoDeComprobanteFiscalIpl : LibMRO, ILibView, IDisposable {

        #region Variables
        /// <summary>
        /// Stays null until RegistraCliente runs, and each operation reassigns it.
        /// </summary>
        ILibBusinessComponentWithSearch<IList<Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal>, IList<Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal>>  _Reglas  = null;
        IList<Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal> _ListTipoDeComprobanteFiscal;
        #endregion //Variables

        #region Propiedades

        public IList<Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal> ListTipoDeComprobanteFiscal {
            get { return _ListTipoDeComprobanteFiscal; }
            set { _ListTipoDeComprobanteFiscal = value; }
        }

        #endregion

        #region Constructores

        public clsTipoDeComprobanteFiscalIpl() {
            this.ListTipoDeComprobanteFiscal = new List<Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal>();
            // The default constructor seeds the list with one empty record, so consumers find an
            // item at index 0.
            this.ListTipoDeComprobanteFiscal.Add(new Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal());
        }

        public clsTipoDeComprobanteFiscalIpl(int initConsecutivoTipoComprobante) {
            this.ListTipoDeComprobanteFiscal = new List<Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal>();
            // Loads the list immediately, so this constructor performs a data call.
            this.FindAndSetObject(initConsecutivoTipoComprobante);
        }
        #endregion //Constructores

        #region Metodos Generados
        internal void Clear(Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal refRecord) {
            refRecord.Clear();
        }

        void RegistraCliente() {
            // When WorkWithRemoting is false, the navigation component is created locally.
            // Otherwise, RegisterType's result is cast to the same business-component interface.
            if (!WorkWithRemoting) {
                this._Reglas = new Cyretra.ComunEc.Brl.TablasGenEc.clsTipoDeComprobanteFiscalNav();
            } else {
                this._Reglas  = (ILibBusinessComponentWithSearch<IList<Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal>, IList<Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal>>)this.RegisterType();
            }
        }
        
        #region ILibView Members

        /// <summary>
        /// The explicit ILibView members cast the untyped record to TipoDeComprobanteFiscal and
        /// forward it to the typed internal methods. A record of another type throws
        /// InvalidCastException.
        /// </summary>
        void ILibView.Clear(object refRecord) {
            this.Clear((Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal)refRecord);
        }

        void IDisposable.Dispose() {
            throw new NotSupportedException();
        }

        bool ILibView.InsertRecord(object refRecord, out string outErrorMsg) {
            return this.InsertRecord((Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal)refRecord, out outErrorMsg);

        }

        string ILibView.MessageName {
            get { return "Tipo De Comprobante Fiscal"; }
        }

        bool ILibView.UpdateRecord(object refRecord, eAccionSR valAction, out string outErrorMsg) {
            return this.UpdateRecord((Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal)refRecord, valAction, out outErrorMsg);
        }

        bool ILibView.DeleteRecord(object refRecord) {
            return this.DeleteRecord((Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal)refRecord);
        }

        object ILibView.NextSequential(string valSequentialName) {
            throw new NotSupportedException();
        }

        bool ILibView.SpecializedUpdateRecord(object refRecord, string valAction, out string outErrorMsg) {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// The .NET PrincipalPermission check demands that the current principal be in this role
        /// before the method body runs; otherwise a SecurityException is thrown. The update and
        /// delete methods demand their own roles.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Tipo De Comprobante Fiscal.Insertar")]  
        internal bool InsertRecord(Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal refRecord, out string outErrorMsg) {
            bool result = false;
            // When validation fails, the business component is never called and the result stays
            // false.
            if (this.ValidateAll(refRecord, eAccionSR.Insertar, out outErrorMsg)) {
                this.RegistraCliente();
                IList<Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal> myNewTipoDeComprobanteFiscal = new List<Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal>();
                myNewTipoDeComprobanteFiscal.Add(refRecord);               
                result = _Reglas.DoAction(myNewTipoDeComprobanteFiscal, eAccionSR.Insertar, null).Success;
            }
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Tipo De Comprobante Fiscal.Modificar")]  
        internal bool UpdateRecord(Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal refRecord, eAccionSR valAction, out string outErrorMessage) {
            bool result = false;
            // valAction is used only for validation. The action actually sent to DoAction is
            // always Modificar.
            if (this.ValidateAll(refRecord, valAction, out outErrorMessage)) {
                this.RegistraCliente();
                IList<Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal> myNewTipoDeComprobanteFiscal = new List<Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal>();
                myNewTipoDeComprobanteFiscal.Add(refRecord);              
                result = _Reglas.DoAction(myNewTipoDeComprobanteFiscal, eAccionSR.Modificar, null).Success;
            }
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Tipo De Comprobante Fiscal.Eliminar")]  
        internal bool DeleteRecord(Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal refRecord) {
            bool result = false;
            this.RegistraCliente();
            IList<Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal> myTipoDeComprobanteFiscal = new List<Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal>();
            myTipoDeComprobanteFiscal.Add(refRecord);
            result = _Reglas.DoAction(myTipoDeComprobanteFiscal, eAccionSR.Eliminar, null).Success;
            return result;
        }
        #endregion //Metodos Generados


        public void FindAndSetObject(int valConsecutivoTipoComprobante) {
            RegistraCliente();
            LibGpParams myGp = new LibGpParams();
            // Lookup is by ConsecutivoTipoComprobante through the TipoDeComprobanteFiscalGET
            // procedure. The whole list is replaced with whatever rows come back.
            myGp.AddInInteger("ConsecutivoTipoComprobante", valConsecutivoTipoComprobante);
            this.ListTipoDeComprobanteFiscal = _Reglas.GetData(eProcessMessageType.SpName, "TipoDeComprobanteFiscalGET", myGp.Get());
        }
        public bool ValidateAll(Cyretra.ComunEc.Ccl.TablasGenEc.TipoDeComprobanteFiscal refRecord, eAccionSR valAction, out string outErrorMessage) {
             bool result = true;
             // The validation info is cleared once here, and both field checks below pass false so
             // their messages accumulate. Example: a blank Codigo sets result to false, and the
             // date check can only keep it false. With a valid Codigo and a date over the limit,
             // result goes true and is then forced to false. Either way, outErrorMessage carries
             // every message collected.
             base.ClearValidationInfo();
            result = IsValidCodigo(valAction, refRecord.Codigo, false);
            result = !IsValidFechaDeVigencia(valAction, refRecord.FechaDeVigencia, false) ? false : result;
            outErrorMessage = base.Information.ToString();
            return result;
        }

        public bool IsValidCodigo(eAccionSR valAction, string valCodigo, bool valCleanInfoBeforeStart) {
            bool result = true;
            // Consultar and Eliminar skip the check entirely and report valid.
            if (valAction != eAccionSR.Consultar && valAction != eAccionSR.Eliminar) {
                if (valCleanInfoBeforeStart) {
                    base.ClearValidationInfo();
                }
                // A blank Codigo, as tested by LibString.IsNullOrEmpty with its second flag set,
                // adds the required-field message and fails.
                if (LibString.IsNullOrEmpty(valCodigo, true)) {
                    base.BuildValidationInfo(MsgRequiredField("Tipo De Comprobante Fiscal"));
                    result = false;
                }
                return result;
            }
            return true;
        }

        public bool IsValidFechaDeVigencia(eAccionSR valAction, DateTime valFechaDeVigencia, bool valCleanInfoBeforeStart) {
            bool result = true;
            if (valAction != eAccionSR.Consultar && valAction != eAccionSR.Eliminar) {
                if (valCleanInfoBeforeStart) {
                    base.ClearValidationInfo();
                }
                // A date that LibDefGen reports as beyond its data-entry limit for this action
                // adds the date-restriction message and fails. Consultar and Eliminar skip the
                // check, as in IsValidCodigo.
                if (LibDefGen.DateIsGreaterThanDateLimitForEnterData(valFechaDeVigencia, false, valAction)) {
                    base.BuildValidationInfo(LibDefGen.MessageDateRestrictionDemoProgram());
                    result = false;
                }
                return result;
            }
            return true;
        }
    } //End of class clsTipoDeComprobanteFiscalIpl
} //End of namespace Cyretra.ComunEc.Uil.TablasGenEc
