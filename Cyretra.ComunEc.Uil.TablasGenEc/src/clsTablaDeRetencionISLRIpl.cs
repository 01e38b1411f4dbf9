/*
 * Holds and edits ISLR withholding table records for a view, sending each read and write through a
 * business component. Every operation first calls RegistraCliente, which picks a remote component
 * when WorkWithRemoting is set and a local clsTablaDeRetencionISLRNav otherwise. It then wraps the
 * single record in a new list and sends it with an action to DoAction, or asks GetData or
 * QueryInfo. Insert and update run ValidateAll first and reach the component only if it passes;
 * delete skips validation. The ILibView members cast the untyped record and forward to the typed
 * methods, and permission roles guard the three writes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Uil;
using LibCyretra.Aos.Uil.Generic;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.UI.Mvvm;
using LibCyretra.Aos.Brl;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.Base.Report;
using System.Security.Permissions;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc;
namespace Cyretra.ComunEc.Uil.TablasGenEc {
public class clsTablaDeRetencionISLRIpl : LibMRO, LibCyretra.Aos.Base.ILibView, IDisposable {
 #region Variables
/// <summary>
/// Reassigned by RegistraCliente at the start of every method that uses it, so no method depends on
/// an earlier call having set it.
/// </summary>
private ILibBusinessComponentWithSearch<IList<TablaDeRetencionISLR>,IList<TablaDeRetencionISLR>> _Reglas;
private IList<TablaDeRetencionISLR> _ListTablaDeRetencionISLR;

public IList<TablaDeRetencionISLR> ListTablaDeRetencionISLR { 
  get {
    return _ListTablaDeRetencionISLR;
  } set {
    _ListTablaDeRetencionISLR = value;
    }
} //End of ListTablaDeRetencionISLR
#endregion //Variables
 #region Constructores

 /// <summary>
 /// Starts with one blank record so an input form has a record to bind to.
 /// </summary>
 public clsTablaDeRetencionISLRIpl() 
{
    ListTablaDeRetencionISLR = new List<TablaDeRetencionISLR>();
    ListTablaDeRetencionISLR.Add(new TablaDeRetencionISLR());
} //clsTablaDeRetencionISLRIpl

 /// <summary>
 /// Loads the record whose Consecutivo matches, replacing the empty list with whatever GetData
 /// returns.
 /// </summary>
 public clsTablaDeRetencionISLRIpl(int initConsecutivo) 
{
    ListTablaDeRetencionISLR= new List<TablaDeRetencionISLR>();
    FindAndSetObject(initConsecutivo);
} //clsTablaDeRetencionISLRIpl
 #endregion //Constructores

 /// <summary>
 /// Only resets the record's own fields; no next number is fetched or assigned here.
 /// </summary>
 internal void Clear(TablaDeRetencionISLR refRecord)
  {
    refRecord.Clear();
  } // Clear

        #region Métodos Generados
        private void RegistraCliente()
        {
            if (WorkWithRemoting)
            {
                _Reglas = (ILibBusinessComponentWithSearch<IList<TablaDeRetencionISLR>,IList<TablaDeRetencionISLR>>) RegisterType();
            }
            else
            {
                _Reglas = new clsTablaDeRetencionISLRNav();
            }
        }
        void LibCyretra.Aos.Base.ILibView.Clear(object refRecord)
        {
         Clear((TablaDeRetencionISLR)refRecord);
        }

        void IDisposable.Dispose()
        {
        }

        bool LibCyretra.Aos.Base.ILibView.InsertRecord(object refRecord, out string outErrorMsg)
        {
            return InsertRecord((TablaDeRetencionISLR)refRecord, out outErrorMsg);
        }

        string LibCyretra.Aos.Base.ILibView.MessageName
        {
            get
            {
                return "TablaDeRetencionISLR";
            }
        }

        bool LibCyretra.Aos.Base.ILibView.UpdateRecord(object refRecord, LibCyretra.Aos.Base.eAccionSR valAction, out string outErrorMsg)
        {
            return UpdateRecord((TablaDeRetencionISLR)refRecord,valAction,out outErrorMsg);
        }

         bool LibCyretra.Aos.Base.ILibView.DeleteRecord(object refRecord)
         {
             return DeleteRecord((TablaDeRetencionISLR)refRecord);
         }

        /// <summary>
        /// The sequence name is ignored; the result is the Consecutivo text from
        /// GenerarProximoConsecutivo, returned as a string rather than a number.
        /// </summary>
        object LibCyretra.Aos.Base.ILibView.NextSequential(string valSequentialName)
        {
          return GenerarProximoConsecutivo();
        }

        /// <summary>
        /// Reports failure with an empty message for every record and action string.
        /// </summary>
        bool LibCyretra.Aos.Base.ILibView.SpecializedUpdateRecord(object refRecord, string valAction, out string outErrorMsg)
        {
            outErrorMsg = string.Empty;
            return false;
        }

         /// <summary>
         /// PrincipalPermission checks the current thread principal for the named role before the
         /// body runs and throws a SecurityException if the role is missing.
         /// </summary>
         [PrincipalPermission(SecurityAction.Demand, Role = "Retención ISLR.Insertar")]
         internal bool InsertRecord(TablaDeRetencionISLR refRecord, out string outErrorMsg)
         {
            bool result = false;
            if (ValidateAll(refRecord, eAccionSR.Insertar, out outErrorMsg))
            {
                RegistraCliente();
                IList<TablaDeRetencionISLR> theEntity = new List<TablaDeRetencionISLR>();
                theEntity.Add(refRecord);
                result = _Reglas.DoAction(theEntity, eAccionSR.Insertar, null).Success;
            }
            return result;
         } //InsertRecord

         [PrincipalPermission(SecurityAction.Demand, Role = "Retención ISLR.Modificar")]
         internal bool UpdateRecord(TablaDeRetencionISLR refRecord, LibCyretra.Aos.Base.eAccionSR valAction, out string outErrorMessage)
         {
            bool result = false;
            // Validation uses the caller's action, so Consultar or Eliminar make both date checks
            // pass at once, but the component is always sent Modificar.
            if (ValidateAll(refRecord, valAction, out outErrorMessage))
            {
                RegistraCliente();
                IList<TablaDeRetencionISLR> theEntity = new List<TablaDeRetencionISLR>();
                theEntity.Add(refRecord);
                result = _Reglas.DoAction(theEntity, eAccionSR.Modificar, null).Success;
            }
            return result;
         } //UpdateRecord

        [PrincipalPermission(SecurityAction.Demand, Role = "Retención ISLR.Eliminar")]
        internal bool DeleteRecord(TablaDeRetencionISLR refRecord)
         {
          // No validation runs here; the result is only the Success flag of the Eliminar call.
          bool result = false;
          RegistraCliente();
          IList<TablaDeRetencionISLR> theEntity = new List<TablaDeRetencionISLR>();
          theEntity.Add(refRecord);
          result = _Reglas.DoAction(theEntity, eAccionSR.Eliminar, null).Success;
          return result;
         } //DeleteRecord

     public void FindAndSetObject(int valConsecutivo)
     {
        RegistraCliente();
        LibGpParams paramsList = new LibGpParams();
        paramsList.AddInInteger("Consecutivo", valConsecutivo);
        ListTablaDeRetencionISLR = _Reglas.GetData(eProcessMessageType.SpName, "TablaDeRetencionISLRGET", paramsList.Get());
     } //FindAndSetObject

     /// <summary>
     /// Queries with the QueryInfo message type and returns the Consecutivo property exactly as
     /// text, with no conversion to a number.
     /// </summary>
     private string GenerarProximoConsecutivo()
     {
        RegistraCliente();
        XElement theXMLOutput = _Reglas.QueryInfo(eProcessMessageType.QueryInfo, "ProximoConsecutivo", null);

        string result;
        result= LibXml.GetPropertyString(theXMLOutput, "Consecutivo");

        return result;
     } //GenerarProximoConsecutivo

/// <summary>
/// Clears earlier messages once, then runs both date checks with valCleanInfoBeforeStart false so
/// their messages add up in Information, whose text becomes outErrorMessage. If both dates fail,
/// the result is false and the output holds two date-restriction messages.
/// </summary>
public bool ValidateAll(TablaDeRetencionISLR refRecord, LibCyretra.Aos.Base.eAccionSR valAction, out string outErrorMessage)  {
            bool result = true;
            ClearValidationInfo();
   // Each check comes before && result so it always runs; a failing start date does not stop the
   // end-date check from adding its own message.
   result = IsValidFechaDeInicio(valAction, refRecord.FechaDeInicio, false) && result;
   result = IsValidFechaDeFinalizacion(valAction, refRecord.FechaDeFinalizacion, false) && result;
   outErrorMessage = Information.ToString();
   return result;
  } //ValidateAll 

       
/// <summary>
/// Consultar and Eliminar pass without touching the messages; otherwise 0 counts as missing, so
/// Insertar with 0 adds a required-field message and returns false.
/// </summary>
public bool IsValidConsecutivo(LibCyretra.Aos.Base.eAccionSR valAction, int valConsecutivo, bool valCleanInfoBeforeStart) { 
bool result=true;        
if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) 
return true;
if(valCleanInfoBeforeStart)
 ClearValidationInfo();
if(valConsecutivo==0) {
    BuildValidationInfo(MsgRequiredField("Consecutivo")); 
result=false; 
}//ennof
 return result;
} //IsValidConsecutivo

/// <summary>
/// Consultar and Eliminar pass at once. Otherwise, when LibDefGen reports the date past its
/// data-entry limit for this action, the message from MessageDateRestrictionDemoProgram is added
/// and the check fails.
/// </summary>
public bool IsValidFechaDeInicio(LibCyretra.Aos.Base.eAccionSR valAction, System.DateTime valFechaDeInicio, bool valCleanInfoBeforeStart) { 
bool result=true;        
if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) 
return true;
if(valCleanInfoBeforeStart)
 ClearValidationInfo();
if(LibDefGen.DateIsGreaterThanDateLimitForEnterData(valFechaDeInicio, false, valAction)) {
    BuildValidationInfo(LibDefGen.MessageDateRestrictionDemoProgram()); 
result=false; 
}//ennof
 return result;
} //IsValidFechaDeInicio

/// <summary>
/// Same rule as the start date, applied to the end date on its own; nothing here compares the two
/// dates with each other.
/// </summary>
public bool IsValidFechaDeFinalizacion(LibCyretra.Aos.Base.eAccionSR valAction, System.DateTime valFechaDeFinalizacion, bool valCleanInfoBeforeStart) { 
bool result=true;        
if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) 
return true;
if(valCleanInfoBeforeStart)
 ClearValidationInfo();
if(LibDefGen.DateIsGreaterThanDateLimitForEnterData(valFechaDeFinalizacion, false, valAction)) {
    BuildValidationInfo(LibDefGen.MessageDateRestrictionDemoProgram()); 
result=false; 
}//ennof
 return result;
} //IsValidFechaDeFinalizacion

#endregion //Métodos Generados
}//End of class clsTablaDeRetencionISLRIpl

} //End of namespace Cyretra.ComunEc.Uil.TablasGenEc
