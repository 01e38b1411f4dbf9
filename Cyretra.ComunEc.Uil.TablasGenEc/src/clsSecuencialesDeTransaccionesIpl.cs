/*
 * Holds and edits transaction sequential records for a view, sending each read and write through a
 * business component. Every operation first calls RegistraCliente, which picks a remote component
 * when WorkWithRemoting is set and a local clsSecuencialesDeTransaccionesNav otherwise. It then
 * wraps the single record in a new list and passes it with an action to DoAction, or asks GetData
 * or QueryInfo. Insert and update run ValidateAll first and reach the component only if it passes;
 * delete skips validation. The ILibView members cast the untyped record and forward to the typed
 * methods.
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
using Cyretra.ComunEc.Brl.TablasGenEc.Reportes;
namespace Cyretra.ComunEc.Uil.TablasGenEc {
public class clsSecuencialesDeTransaccionesIpl : LibMRO, LibCyretra.Aos.Base.ILibView, IDisposable {
 #region Variables
/// <summary>
/// Reassigned by RegistraCliente at the start of every method that uses it, so no method depends on
/// an earlier call having set it.
/// </summary>
private ILibBusinessComponentWithSearch<IList<SecuencialesDeTransacciones>,IList<SecuencialesDeTransacciones>> _Reglas;
private IList<SecuencialesDeTransacciones> _ListSecuencialesDeTransacciones;

public IList<SecuencialesDeTransacciones> ListSecuencialesDeTransacciones { 
  get {
    return _ListSecuencialesDeTransacciones;
  } set {
    _ListSecuencialesDeTransacciones = value;
    }
} //End of ListSecuencialesDeTransacciones
#endregion //Variables
 #region Constructores

 /// <summary>
 /// Starts with one blank record so an input form has a record to bind to.
 /// </summary>
 public clsSecuencialesDeTransaccionesIpl() 
{
    ListSecuencialesDeTransacciones = new List<SecuencialesDeTransacciones>();
    ListSecuencialesDeTransacciones.Add(new SecuencialesDeTransacciones());
} //clsSecuencialesDeTransaccionesIpl

 /// <summary>
 /// Loads the record whose Consecutivo matches, replacing the empty list with whatever GetData
 /// returns.
 /// </summary>
 public clsSecuencialesDeTransaccionesIpl(int initConsecutivo) 
{
    ListSecuencialesDeTransacciones= new List<SecuencialesDeTransacciones>();
    FindAndSetObject(initConsecutivo);
} //clsSecuencialesDeTransaccionesIpl
 #endregion //Constructores

 /// <summary>
 /// Resets the record and gives it the next number from the business component, so a cleared record
 /// is ready for a new insert.
 /// </summary>
 internal void Clear(SecuencialesDeTransacciones refRecord)
  {
    refRecord.Clear();
    refRecord.Consecutivo = GenerarProximoConsecutivo();
  } // Clear

        #region Métodos Generados
        private void RegistraCliente()
        {
            if (WorkWithRemoting)
            {
                _Reglas = (ILibBusinessComponentWithSearch<IList<SecuencialesDeTransacciones>,IList<SecuencialesDeTransacciones>>) RegisterType();
            }
            else
            {
                _Reglas = new clsSecuencialesDeTransaccionesNav();
            }
        }
        void LibCyretra.Aos.Base.ILibView.Clear(object refRecord)
        {
         Clear((SecuencialesDeTransacciones)refRecord);
        }

        void IDisposable.Dispose()
        {
        }

        bool LibCyretra.Aos.Base.ILibView.InsertRecord(object refRecord, out string outErrorMsg)
        {
            return InsertRecord((SecuencialesDeTransacciones)refRecord, out outErrorMsg);
        }

        string LibCyretra.Aos.Base.ILibView.MessageName
        {
            get
            {
                return "SecuencialesDeTransacciones";
            }
        }

        bool LibCyretra.Aos.Base.ILibView.UpdateRecord(object refRecord, LibCyretra.Aos.Base.eAccionSR valAction, out string outErrorMsg)
        {
            return UpdateRecord((SecuencialesDeTransacciones)refRecord,valAction,out outErrorMsg);
        }

         bool LibCyretra.Aos.Base.ILibView.DeleteRecord(object refRecord)
         {
             return DeleteRecord((SecuencialesDeTransacciones)refRecord);
         }

        /// <summary>
        /// The sequence name is ignored; the result is always the int from
        /// GenerarProximoConsecutivo, boxed as object.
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
         [PrincipalPermission(SecurityAction.Demand, Role = "SecuencialesDeTransacciones.Insertar")]
         internal bool InsertRecord(SecuencialesDeTransacciones refRecord, out string outErrorMsg)
         {
            bool result = false;
            if (ValidateAll(refRecord, eAccionSR.Insertar, out outErrorMsg))
            {
                RegistraCliente();
                IList<SecuencialesDeTransacciones> theEntity = new List<SecuencialesDeTransacciones>();
                theEntity.Add(refRecord);
                result = _Reglas.DoAction(theEntity, eAccionSR.Insertar, null).Success;
            }
            return result;
         } //InsertRecord

         [PrincipalPermission(SecurityAction.Demand, Role = "SecuencialesDeTransacciones.Modificar")]
         internal bool UpdateRecord(SecuencialesDeTransacciones refRecord, LibCyretra.Aos.Base.eAccionSR valAction, out string outErrorMessage)
         {
            bool result = false;
            // Validation uses the caller's action, so Consultar or Eliminar make the Codigo check
            // pass at once, but the component is always sent Modificar.
            if (ValidateAll(refRecord, valAction, out outErrorMessage))
            {
                RegistraCliente();
                IList<SecuencialesDeTransacciones> theEntity = new List<SecuencialesDeTransacciones>();
                theEntity.Add(refRecord);
                result = _Reglas.DoAction(theEntity, eAccionSR.Modificar, null).Success;
            }
            return result;
         } //UpdateRecord

        [PrincipalPermission(SecurityAction.Demand, Role = "SecuencialesDeTransacciones.Eliminar")]
        internal bool DeleteRecord(SecuencialesDeTransacciones refRecord)
         {
          // No validation runs here; the result is only the Success flag of the Eliminar call.
          bool result = false;
          RegistraCliente();
          IList<SecuencialesDeTransacciones> theEntity = new List<SecuencialesDeTransacciones>();
          theEntity.Add(refRecord);
          result = _Reglas.DoAction(theEntity, eAccionSR.Eliminar, null).Success;
          return result;
         } //DeleteRecord

     public void FindAndSetObject(int valConsecutivo)
     {
        RegistraCliente();
        LibGpParams paramsList = new LibGpParams();
        paramsList.AddInInteger("Consecutivo", valConsecutivo);
        ListSecuencialesDeTransacciones = _Reglas.GetData(eProcessMessageType.SpName, "SecuencialesDeTransaccionesGET", paramsList.Get());
     } //FindAndSetObject

     /// <summary>
     /// Asks the component for the next Consecutivo and reads that property from the returned XML;
     /// LibConvert.ToInt turns the text into the int, so "12" gives 12.
     /// </summary>
     private int GenerarProximoConsecutivo()
     {

        int result=0;
        RegistraCliente();
        XElement theXMLOutput = _Reglas.QueryInfo(eProcessMessageType.Consecutive, "ProximoConsecutivo", null);
        result = LibConvert.ToInt(LibXml.GetPropertyString(theXMLOutput, "Consecutivo"));

        return result;
     } //GenerarProximoConsecutivo

/// <summary>
/// Clears earlier messages once, then runs each field check with valCleanInfoBeforeStart false so
/// their messages add up in Information, whose text becomes outErrorMessage; only Codigo is
/// checked.
/// </summary>
public bool ValidateAll(SecuencialesDeTransacciones refRecord, LibCyretra.Aos.Base.eAccionSR valAction, out string outErrorMessage)  {
            bool result = true;
            ClearValidationInfo();
   // The check comes before && result so it always runs and records its message even when result
   // is already false.
   result = IsValidCodigo(valAction, refRecord.Codigo, false) && result;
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

public bool IsValidCodigo(LibCyretra.Aos.Base.eAccionSR valAction, string valCodigo, bool valCleanInfoBeforeStart) { 
bool result=true;        
if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) 
return true;
if(valCleanInfoBeforeStart)
 ClearValidationInfo();
// Text that LibString.IsNullOrEmpty reports as empty, with true as its second argument, counts as
// a missing Codigo and fails with a required-field message.
if(LibString.IsNullOrEmpty(valCodigo,true)) {
    BuildValidationInfo(MsgRequiredField("Codigo")); 
result=false; 
}//ennof
 return result;
} //IsValidCodigo

#endregion //Métodos Generados
}//End of class clsSecuencialesDeTransaccionesIpl

} //End of namespace Cyretra.ComunEc.Uil.TablasGenEc
