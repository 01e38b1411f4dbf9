/*
 * Keeps the ParaisoFiscal records for one screen and passes inserts, updates, deletes and lookups
 * to a business component. When WorkWithRemoting is set, that component comes from RegisterType;
 * otherwise it is created locally as clsParaisoFiscalNav. Insert and update run ValidateAll first,
 * and delete does not. Each write then calls RegistraCliente so that _Reglas is set, wraps the
 * single record in a one-item list and returns the Success flag of DoAction. FindAndSetObject
 * replaces ListParaisoFiscal with the query result for a Codigo and CodigoPaisDIMM pair. The
 * explicit ILibView members cast the untyped record and forward it to the typed methods, while the
 * validators share the messages gathered through ClearValidationInfo, BuildValidationInfo and
 * Information.
 */
using System;
using System.Collections.Generic;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Report;
using LibCyretra.Aos.Cnf;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.RIA;
using LibCyretra.Aos.Uil;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.UI.WpfControls;
using System.Collections;
using System.Security.Permissions;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Uil.TablasGenEc;

namespace Cyretra.ComunEc.Uil.TablasGenEc
{
    public class clsParaisoFiscalIpl : LibMRO, ILibView
    {
        #region Constructores

        /// <summary>
        /// The default constructor leaves one blank record in the list, and the insert screen binds
        /// to that record.
        /// </summary>
        public clsParaisoFiscalIpl()
        {
            ListParaisoFiscal = new List<ParaisoFiscal>();
            ListParaisoFiscal.Add(new ParaisoFiscal());
        }
        /// <summary>
        /// The empty list made here is replaced at once by whatever GetData returns for the two
        /// keys.
        /// </summary>
        public clsParaisoFiscalIpl(String initCodigo, String initCodigoPaisDIMM)
        {
            ListParaisoFiscal = new List<ParaisoFiscal>();
            FindAndSetObject(initCodigo, initCodigoPaisDIMM);
        }
        #endregion //Constructores

        #region Atributos

        /// <summary>
        /// _Reglas stays null until RegistraCliente runs, and every method that uses it calls
        /// RegistraCliente first.
        /// </summary>
        private ILibBusinessComponentWithSearch<IList<ParaisoFiscal>, IList<ParaisoFiscal>> _Reglas = null;
        private IList<ParaisoFiscal> _ListParaisoFiscal = null;

        public IList<ParaisoFiscal> ListParaisoFiscal
        {
            get { return _ListParaisoFiscal ; }
            set { _ListParaisoFiscal = value; }
        }
        #endregion //Atributos

        #region Metodos Generados

        /// <summary>
        /// Only resets the record, and no key or number is filled in afterwards.
        /// </summary>
        internal void Clear(ParaisoFiscal refRecord)
        {
            refRecord.Clear();
         }

        #endregion //Metodos Generados

        #region Logica de Remoting

        /// <summary>
        /// _Reglas is reassigned on every call, so a change to WorkWithRemoting takes effect at the
        /// next operation.
        /// </summary>
        private void RegistraCliente() 
		{
            if (WorkWithRemoting)
            {
                _Reglas = (ILibBusinessComponentWithSearch<IList<ParaisoFiscal>, IList<ParaisoFiscal>>)RegisterType();
            }
            else
            {
                _Reglas = new Cyretra.ComunEc.Brl.TablasGenEc.clsParaisoFiscalNav();
            }
        }

       #endregion

        #region Eventos de  interface

        void ILibView.Clear(object refRecord)
        {
            Clear((ParaisoFiscal)refRecord);
        }

        /// <summary>
        /// Disposing through IDisposable always throws NotSupportedException.
        /// </summary>
        void IDisposable.Dispose()
        {
            throw new NotSupportedException();
        }
        
        bool ILibView.InsertRecord(object refRecord, out string outErrorMsg)
        {
           return InsertRecord((ParaisoFiscal)refRecord, out outErrorMsg);
        }

        /// <summary>
        /// The same text is the prefix of the role names demanded by the insert, update and delete
        /// methods.
        /// </summary>
        string ILibView.MessageName
        {
            get { return "Paraisos Fiscales"; }
        }

        bool ILibView.UpdateRecord(object refRecord, eAccionSR valAction, out string outErrorMsg)
        {
            return UpdateRecord((ParaisoFiscal)refRecord,valAction,out outErrorMsg);
        }

        bool ILibView.DeleteRecord(object refRecord)
        {
            return DeleteRecord((ParaisoFiscal)refRecord);
        }

        /// <summary>
        /// No sequence is produced here, because Codigo and CodigoPaisDIMM arrive on the record and
        /// are checked by the validators.
        /// </summary>
        object ILibView.NextSequential(string valSequentialName)
        {
            throw new NotSupportedException();
        }

        bool ILibView.SpecializedUpdateRecord(object refRecord, string valAction, out string outErrorMsg)
        {
            throw new NotSupportedException();
        }

        #endregion //Eventos de Interface

        #region Metodos Generados

        /// <summary>
        /// The role demand is checked before the body runs. Validation comes before
        /// RegistraCliente, so an invalid record never reaches _Reglas, and outErrorMsg is set by
        /// ValidateAll whether or not it passes.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Paraisos Fiscales.Insertar")]
        internal bool InsertRecord(ParaisoFiscal refRecord, out string outErrorMsg)
        {
            bool result = false;
            if (ValidateAll(refRecord, eAccionSR.Insertar, out outErrorMsg))
            {
                RegistraCliente();
                IList<ParaisoFiscal> records = new List<ParaisoFiscal>();
                records.Add(refRecord);
                result = _Reglas.DoAction(records, eAccionSR.Insertar).Success;
            }
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Paraisos Fiscales.Modificar")]
        internal bool UpdateRecord(ParaisoFiscal refRecord, eAccionSR valAction, out string outErrorMessage)
        {
            bool result = false;
            if (ValidateAll(refRecord, valAction, out outErrorMessage))
            {
                RegistraCliente();
                IList<ParaisoFiscal> records = new List<ParaisoFiscal>();
                records.Add(refRecord);
                result = _Reglas.DoAction(records, eAccionSR.Modificar).Success;
            }
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Paraisos Fiscales.Eliminar")]
        internal bool DeleteRecord(ParaisoFiscal refRecord)
        {
            bool result = false;
            RegistraCliente();
            IList<ParaisoFiscal> records = new List<ParaisoFiscal>();
            records.Add(refRecord);
            result = _Reglas.DoAction(records, eAccionSR.Eliminar).Success;
            return result;
        }

        /// <summary>
        /// Both keys are passed as input string parameters to the ParaisoFiscalGET query, run as
        /// SpNativeQueryST. The returned list replaces ListParaisoFiscal outright, so a reference
        /// kept to the old list does not see the new records.
        /// </summary>
        public void FindAndSetObject(String valCodigo, String valCodigoPaisDIMM)
        {
            RegistraCliente();
            LibGpParams myGpParams = new LibGpParams();
            
            myGpParams.AddInString("Codigo", valCodigo, 3);
            myGpParams.AddInString("CodigoPaisDIMM", valCodigoPaisDIMM, 3);
            
            ListParaisoFiscal = _Reglas.GetData(eProcessMessageType.SpNativeQueryST, "ParaisoFiscalGET", myGpParams.Get());
        }

        #endregion //Metodos Generados

        #region Validadores
        /// <summary>
        /// Every validator runs even after one fails, so all messages pile up in Information. Once
        /// result turns false, the "? result : false" form keeps it false. Each validator gets
        /// false for its clean flag, so none wipes the messages before it. For example, if Codigo
        /// and Nombre are both blank, the result is false and the message holds two required-field
        /// entries.
        /// </summary>
        public bool ValidateAll(ParaisoFiscal refRecord, eAccionSR valAction, out string outErrorMessage)
        {
            bool result = true;
            ClearValidationInfo();
            result = IsValidCodigo(valAction, refRecord.Codigo, false);
            result = IsValidCodigoPaisDIMM(valAction, refRecord.CodigoPaisDIMM, false) ? result : false;
            result = IsValidNombre(valAction, refRecord.Nombre, false) ? result : false;
            result = IsValidFechaInicio(valAction, refRecord.FechaInicio, false) ? result : false;
            result = IsValidFechaFin(valAction, refRecord.FechaFin, false) ? result : false;
            outErrorMessage = Information.ToString();
            return result;
        }

        /// <summary>
        /// For Eliminar and Consultar the check is skipped. Pass true for valCleanInfoBeforeStart
        /// when calling this alone, so that older messages do not mix into the result. A code that
        /// LibString.IsNullOrEmpty treats as empty, with its second argument true, adds a
        /// required-field message.
        /// </summary>
        public bool IsValidCodigo(eAccionSR valAction, String valCodigo, bool valCleanInfoBeforeStart) 
		{
            bool result = true;
            if (valAction == eAccionSR.Eliminar || valAction == eAccionSR.Consultar)
                return true;
            if (valCleanInfoBeforeStart)
                ClearValidationInfo();
            if (LibString.IsNullOrEmpty(valCodigo, true))
            {
                BuildValidationInfo(MsgRequiredField("Código"));
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Uses the same rule as Codigo, but its message names the field "Código Pais".
        /// </summary>
        public bool IsValidCodigoPaisDIMM(eAccionSR valAction, String valCodigoPaisDIMM, bool valCleanInfoBeforeStart) 
		{
            bool result = true;
            if (valAction == eAccionSR.Eliminar || valAction == eAccionSR.Consultar)
                return true;
            if (valCleanInfoBeforeStart)
                ClearValidationInfo();
            if (LibString.IsNullOrEmpty(valCodigoPaisDIMM, true))
            {
                BuildValidationInfo(MsgRequiredField("Código Pais"));
                result = false;
            }
            return result;
        }

        public bool IsValidNombre(eAccionSR valAction, String valNombre, bool valCleanInfoBeforeStart) 
		{
            bool result = true;
            if (valAction == eAccionSR.Eliminar || valAction == eAccionSR.Consultar)
                return true;
            if (valCleanInfoBeforeStart)
                ClearValidationInfo();
            if (LibString.IsNullOrEmpty(valNombre, true))
            {
                BuildValidationInfo(MsgRequiredField("Nombre"));
                result = false;
            }
            return result;
        }

        /// <summary>
        /// The only check compares the date with LibDefGen's limit for entered data, passing false
        /// and the action. When the date is past that limit, the message comes from
        /// MessageDateRestrictionDemoProgram.
        /// </summary>
        public bool IsValidFechaInicio(eAccionSR valAction, System.DateTime valFechaInicio, bool valCleanInfoBeforeStart) 
		{
            bool result = true;
            if (valAction == eAccionSR.Eliminar || valAction == eAccionSR.Consultar)
                return true;
            if (valCleanInfoBeforeStart)
                ClearValidationInfo();
            if ( LibDefGen.DateIsGreaterThanDateLimitForEnterData(valFechaInicio, false, valAction) )
            {
                BuildValidationInfo(LibDefGen.MessageDateRestrictionDemoProgram());
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Each date is checked against the limit on its own, and FechaFin is not compared with
        /// FechaInicio.
        /// </summary>
        public bool IsValidFechaFin(eAccionSR valAction, System.DateTime valFechaFin, bool valCleanInfoBeforeStart) 
		{
            bool result = true;
            if (valAction == eAccionSR.Eliminar || valAction == eAccionSR.Consultar)
                return true;
            if (valCleanInfoBeforeStart)
                ClearValidationInfo();
            if ( LibDefGen.DateIsGreaterThanDateLimitForEnterData(valFechaFin, false, valAction) )
            {
                BuildValidationInfo(LibDefGen.MessageDateRestrictionDemoProgram());
                result = false;
            }
            return result;
        }
        #endregion //Validadores
    }
}
