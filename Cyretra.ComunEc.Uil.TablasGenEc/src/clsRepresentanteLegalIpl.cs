/*
 * Serves the RepresentanteLegal records of the company held in Mfc. Mfc and the app memory info
 * are handed to the base LibMROMF at construction. Writes follow the usual steps: validate, call
 * RegistraCliente to set _Reglas, wrap the record in a one-item list and return DoAction's
 * Success. Consecutivo numbers are generated: GenerarProximoConsecutivo asks the business
 * component for the company's next number, and both Clear and ILibView.NextSequential use it.
 * FindAndSetObject loads every record for one company number.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Security.Permissions;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.Cnf;

namespace Cyretra.ComunEc.Uil.TablasGenEc 
{
    public class clsRepresentanteLegalIpl : LibMROMF, ILibView
    {
        #region Constructores

        /// <summary>
        /// The base receives both arguments before the body runs. The one blank record added here
        /// is not passed through Clear, so its company and number keep their defaults.
        /// </summary>
        public clsRepresentanteLegalIpl(LibXmlMemInfo initAppMemoryInfo, LibXmlMFC initMfc)
            : base(initAppMemoryInfo, initMfc)
        {
            ListRepresentanteLegal = new List<RepresentanteLegal>();
            ListRepresentanteLegal.Add(new RepresentanteLegal());
        }

        #endregion //Constructores

        #region Atributos

        /// <summary>
        /// Stays null until RegistraCliente runs, and GenerarProximoConsecutivo also calls
        /// RegistraCliente, so Clear works before any write.
        /// </summary>
        private ILibBusinessComponentWithSearch<IList<RepresentanteLegal>, IList<RepresentanteLegal>> _Reglas = null;
        private IList<RepresentanteLegal> _ListRepresentanteLegal = null;

        public IList<RepresentanteLegal> ListRepresentanteLegal
        {
            get { return _ListRepresentanteLegal ; }
            set { _ListRepresentanteLegal = value; }
        }


        #endregion //Atributos

        #region Metodos Generados

        internal void Clear(RepresentanteLegal refRecord)
        {
            refRecord.Clear();
            // The record is reset first and then given the active company number from Mfc and the
            // company's next number, so a cleared record stays tied to that company.
            refRecord.ConsecutivoCompania = Mfc.GetInt("Compania");
            // Each Clear runs a fresh ProximoConsecutivo query.
            refRecord.Consecutivo = GenerarProximoConsecutivo();
         }

        #endregion //Metodos Generados

        #region Logica de Remoting

        private void RegistraCliente() 
		{
            if (WorkWithRemoting)
            {
                _Reglas = (ILibBusinessComponentWithSearch<IList<RepresentanteLegal>, IList<RepresentanteLegal>>)RegisterType();
            }
            else
            {
                _Reglas = new Cyretra.ComunEc.Brl.TablasGenEc.clsRepresentanteLegalNav();
            }
        }

       #endregion

        #region Eventos de  interface

        void ILibView.Clear(object refRecord)
        {
            Clear((RepresentanteLegal)refRecord);
        }

        void IDisposable.Dispose()
        {
            throw new NotSupportedException();
        }
        
        bool ILibView.InsertRecord(object refRecord, out string outErrorMsg)
        {
           return InsertRecord((RepresentanteLegal)refRecord, out outErrorMsg);
        }

        string ILibView.MessageName
        {
            get { return "Representante Legal"; }
        }

        bool ILibView.UpdateRecord(object refRecord, eAccionSR valAction, out string outErrorMsg)
        {
            return UpdateRecord((RepresentanteLegal)refRecord,valAction,out outErrorMsg);
        }

        bool ILibView.DeleteRecord(object refRecord)
        {
            return DeleteRecord((RepresentanteLegal)refRecord);
        }

        /// <summary>
        /// valSequentialName is ignored, and the result is always the current company's next
        /// Consecutivo as a boxed int.
        /// </summary>
        object ILibView.NextSequential(string valSequentialName)
        {
            return GenerarProximoConsecutivo();
        }

        bool ILibView.SpecializedUpdateRecord(object refRecord, string valAction, out string outErrorMsg)
        {
            throw new NotSupportedException();
        }

        #endregion //Eventos de Interface

        #region Metodos Generados

        [PrincipalPermission(SecurityAction.Demand, Role = "Representante Legal.Insertar")]
        internal bool InsertRecord(RepresentanteLegal refRecord, out string outErrorMsg)
        {
            bool result = false;
            if (ValidateAll(refRecord, eAccionSR.Insertar, out outErrorMsg))
            {
                RegistraCliente();
                IList<RepresentanteLegal> records = new List<RepresentanteLegal>();
                records.Add(refRecord);
                result = _Reglas.DoAction(records, eAccionSR.Insertar).Success;
            }
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Representante Legal.Modificar")]
        internal bool UpdateRecord(RepresentanteLegal refRecord, eAccionSR valAction, out string outErrorMessage)
        {
            bool result = false;
            if (ValidateAll(refRecord, valAction, out outErrorMessage))
            {
                RegistraCliente();
                IList<RepresentanteLegal> records = new List<RepresentanteLegal>();
                records.Add(refRecord);
                result = _Reglas.DoAction(records, eAccionSR.Modificar).Success;
            }
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Representante Legal.Eliminar")]
        internal bool DeleteRecord(RepresentanteLegal refRecord)
        {
            bool result = false;
            RegistraCliente();
            IList<RepresentanteLegal> records = new List<RepresentanteLegal>();
            records.Add(refRecord);
            result = _Reglas.DoAction(records, eAccionSR.Eliminar).Success;
            return result;
        }

        /// <summary>
        /// Loads by company number alone, using the SpName message type and the
        /// RepresentanteLegalGET name. The result replaces ListRepresentanteLegal.
        /// </summary>
        public void FindAndSetObject(int valConsecutivoCompania)
        {
            RegistraCliente();
            LibGpParams myGpParams = new LibGpParams();
           
            myGpParams.AddInInteger("ConsecutivoCompania",valConsecutivoCompania);
            
            ListRepresentanteLegal = _Reglas.GetData(eProcessMessageType.SpName, "RepresentanteLegalGET", myGpParams.Get());
        }

        /// <summary>
        /// Sends a Count-type ProximoConsecutivo query with the company from Mfc as its parameter.
        /// It reads the Consecutivo property of the returned XML as a string and turns it into an
        /// int with LibConvert.ToInt.
        /// </summary>
        private int GenerarProximoConsecutivo() 
		{
            RegistraCliente();
            String strConsecutivo;
            System.Xml.Linq.XElement xmlResult = _Reglas.QueryInfo(eProcessMessageType.Count, "ProximoConsecutivo", Mfc.GetIntAsParam("Compania"));
			strConsecutivo = LibXml.GetPropertyString(xmlResult, "Consecutivo");
            return LibConvert.ToInt(strConsecutivo);
        }
		
        #endregion //Metodos Generados

        #region Validadores
        /// <summary>
        /// Clears the validation info and returns true, so outErrorMessage holds the text of
        /// Information right after that clear.
        /// </summary>
        public bool ValidateAll(RepresentanteLegal refRecord, eAccionSR valAction, out string outErrorMessage)
        {
            bool result = true;
            ClearValidationInfo();
            
            
            outErrorMessage = Information.ToString();
            return result;
        }

        /// <summary>
        /// Zero, the default for int, counts as missing, while any other value passes. For example,
        /// 0 returns false and adds a required-field message, and 7 returns true.
        /// </summary>
        public bool IsValidConsecutivo(eAccionSR valAction, int valConsecutivo, bool valCleanInfoBeforeStart) 
		{
            bool result = true;
            if (valAction == eAccionSR.Eliminar || valAction == eAccionSR.Consultar)
                return true;
            if (valCleanInfoBeforeStart)
                ClearValidationInfo();
            if (valConsecutivo == default(int))
            {
                BuildValidationInfo(MsgRequiredField("Consecutivo"));
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Follows the same rule as the other Nombre checks: an empty name adds a required-field
        /// message unless the action is Eliminar or Consultar.
        /// </summary>
        public bool IsValidNombre(eAccionSR valAction, string valNombre, bool valCleanInfoBeforeStart) 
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
        #endregion //Validadores
    }
}
