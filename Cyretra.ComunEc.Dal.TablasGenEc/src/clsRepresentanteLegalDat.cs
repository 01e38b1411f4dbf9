/*
 * Reads, validates and writes RepresentanteLegal records held in dbo.RepresentanteLegal, keyed by
 * company (ConsecutivoCompania) plus Consecutivo, through the generic data-component interfaces.
 * Insert, Update and Delete first check the caller's role, then take the first record of the list
 * and store it in CurrentRecord. They run Validate, which reads CurrentRecord, so the record must
 * be assigned before any check runs. If validation passes, they call the matching
 * RepresentanteLegalINS, RepresentanteLegalUPD or RepresentanteLegalDEL stored procedure with
 * parameters from the Parametros helpers; if it fails, they throw CyretraValidationException with
 * the collected messages. Reads go through GetData, QueryInfo and ConnectFk, which run stored
 * procedures or compute the next Consecutivo for a company.
 */
using System;
using System.Security.Permissions;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.Catching;

namespace Cyretra.ComunEc.Dal.TablasGenEc {
    public partial class clsRepresentanteLegalDat:LibData,ILibDataComponentWithSearch<IList<RepresentanteLegal>, IList<RepresentanteLegal>> {

        /// <summary>
        /// Shared working record: Insert, Update, Delete and ValidateAll assign it, and Validate
        /// and its field checks read it, so every call must assign it before Validate runs.
        /// </summary>
        private RepresentanteLegal _CurrentRecord = null;
        private RepresentanteLegal CurrentRecord { get { return _CurrentRecord; } set { _CurrentRecord = value; } }
        
        public clsRepresentanteLegalDat() {
            // ToSpName combines this schema with each bare stored procedure name used below, such
            // as RepresentanteLegalDEL.
            DbSchema = "dbo";
        }

        /// <summary>
        /// Builds the full parameter set for the insert and update procedures. A return parameter
        /// comes first, then the record's fields with their maximum string lengths (30, 10, 30,
        /// 40).
        /// </summary>
        private StringBuilder ParametrosActualizacion(RepresentanteLegal valRecord, eAccionSR valAction) {
            StringBuilder param = new StringBuilder();
            LibGpParams GpParams = new LibGpParams();
            GpParams.AddReturn();
            GpParams.AddInInteger("ConsecutivoCompania", valRecord.ConsecutivoCompania);
            GpParams.AddInInteger("Consecutivo", valRecord.Consecutivo);
            GpParams.AddInString("Nombre", valRecord.Nombre, 30);
            GpParams.AddInString("NoDeIdentificacion", valRecord.NoDeIdentificacion, 10);
            GpParams.AddInString("Lugar", valRecord.Lugar, 30);
            GpParams.AddInString("CorreoElectronico", valRecord.CorreoElectronico, 40);
            GpParams.AddInEnum("TipoIdentificacionDeRepLeg", valRecord.TipoIdentificacionDeRepLegAsDB);
            // The operator is taken from the current thread's principal, not from the record. The
            // cast throws InvalidCastException when that identity is not a CustomIdentity.
            GpParams.AddInString("NombreOperador", ((CustomIdentity)System.Threading.Thread.CurrentPrincipal.Identity).Login, 10);
            // The modification date is always today's date from LibDate, whatever the record
            // carries.
            GpParams.AddInDateTime("FechaUltimaModificacion", LibDate.Today());
            // Only updates send the record's stored timestamp, so the UPD procedure receives the
            // version that was read, while INS gets none.
            if (valAction== eAccionSR.Modificar) {
                GpParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            param = GpParams.Get();
            return param;
        }


        /// <summary>
        /// Builds the key-only parameters (company and Consecutivo). The two flags let Delete add
        /// the timestamp and return parameter, while existence lookups can omit both.
        /// </summary>
        private StringBuilder ParametrosClave(RepresentanteLegal valRecord, bool valIncludeTimestamp, bool valAddReturnParameter) {
            StringBuilder param = new StringBuilder();
            LibGpParams GpParams = new LibGpParams();
            if (valAddReturnParameter ) {
            	GpParams.AddReturn();
            }
            GpParams.AddInInteger("ConsecutivoCompania", valRecord.ConsecutivoCompania);
            GpParams.AddInInteger("Consecutivo", valRecord.Consecutivo);
            if (valIncludeTimestamp) {
                GpParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            param = GpParams.Get();
            return param;
        }
        /// <summary>
        /// Parameter set holding only the company, the scope within which Consecutivo values are
        /// numbered.
        /// </summary>
        private StringBuilder ParametrosProximoConsecutivo(RepresentanteLegal valRecord) {
            StringBuilder param = new StringBuilder();
            LibGpParams GpParams = new LibGpParams();
            GpParams.AddInInteger("ConsecutivoCompania", valRecord.ConsecutivoCompania);
            param = GpParams.Get();
            return param;
        }
		//--------------------------------------------------------------
        LibResponse ILibDataComponent<IList<RepresentanteLegal>, IList<RepresentanteLegal>>.CanBeChoosen(IList<RepresentanteLegal> refRecord, eAccionSR valAction) {
            // Decides whether a record may be chosen for an action. For Borrar, success depends on
            // relatedTables staying empty; any other action succeeds directly.
            LibResponse result = new LibResponse();
            RepresentanteLegal currentRecord = refRecord.ElementAt(0);
            StringBuilder relatedTables = new StringBuilder();
            string message = "";
            
            LibDatabase myData = new LibDatabase();
            if (valAction == eAccionSR.Borrar) {
                if (relatedTables.Length == 0) {
                    result.Success = true;
                }
            } else {
                result.Success = true;
            }
            myData.Dispose();
            // When the check fails, the related table names are turned into a foreign-key message
            // and raised as an alert rather than returned.
            if (!result.Success) {
                message = LibResMsg.InfoForeignKeyCanNotBeDeleted(relatedTables.ToString());
                throw new CyretraAlertException(message);
            }
            return result;
        }//ILibDataComponent<IList<RepresentanteLegal>, IList<RepresentanteLegal>>.CanBeChoosen
        //--------------------------------------------------------------
        [PrincipalPermission(SecurityAction.Demand, Role = "Representante Legal.Eliminar")]
        LibResponse ILibDataComponent<IList<RepresentanteLegal>, IList<RepresentanteLegal>>.Delete(IList<RepresentanteLegal> refRecord) {
            LibResponse result = new LibResponse();
            string strValidateMessage = "";
            // Only the first record of the list is processed; ElementAt(0) throws on an empty
            // list.
            CurrentRecord = refRecord.ElementAt(0);
            // For Borrar every field check returns true without recording a message, so the delete
            // normally reaches the stored procedure.
            if (Validate(eAccionSR.Borrar, out strValidateMessage)) {
                LibDatabase myData = new LibDatabase();
                try {
                    // The key and timestamp are sent with a return parameter, and Success is
                    // whatever ExecSpNonQueryNonTransaction reports.
                    result.Success = myData.ExecSpNonQueryNonTransaction(myData.ToSpName(DbSchema, "RepresentanteLegalDEL"), ParametrosClave(CurrentRecord, true /*valIncludeTimestamp*/, true /*valAddReturnParameter*/));
                } finally {
                    // Dispose sits in finally so the database object is released even when the
                    // stored procedure call throws.
                    myData.Dispose();
                }
            } else {
                throw new CyretraValidationException(strValidateMessage);

            }
            return result;
        }//ILibDataComponent<IList<RepresentanteLegal>, IList<RepresentanteLegal>>.Delete
        //--------------------------------------------------------------
        IList<RepresentanteLegal> ILibDataComponent<IList<RepresentanteLegal>, IList<RepresentanteLegal>>.GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            List<RepresentanteLegal> result = new List <RepresentanteLegal>();
            LibDatabase myData = new LibDatabase();
            // Only stored-procedure requests are supported; the name is prefixed with DbSchema
            // before execution, and any other message type throws NotImplementedException.
            switch (valType) {
                case eProcessMessageType.SpName:
                    valProcessMessage = myData.ToSpName(DbSchema, valProcessMessage);
                    result = myData.LoadFromSp<RepresentanteLegal>(valProcessMessage, valParameters, base.CmdTimeOut);
                    break;
                default:
                    throw new System.NotImplementedException();
            }
            myData.Dispose();
            return result;
        }//ILibDataComponent<IList<RepresentanteLegal>, IList<RepresentanteLegal>>.GetData
        //--------------------------------------------------------------
        [PrincipalPermission(SecurityAction.Demand, Role = "Representante Legal.Insertar")]
        LibResponse ILibDataComponent<IList<RepresentanteLegal>, IList<RepresentanteLegal>>.Insert(IList<RepresentanteLegal> refRecord) {
            LibResponse result = new LibResponse();
            string strValidateMessage = "";
            CurrentRecord = refRecord.ElementAt(0);
            // If the pre-insert hook returns false, the method returns the fresh LibResponse
            // untouched, with no validation and no database call.
            if (ExecuteProcessBeforeInsert()) {
                // Insertar runs all three field checks, including the duplicate lookups for
                // Consecutivo and Nombre within the company.
                if (Validate(eAccionSR.Insertar, out strValidateMessage)) {
                    LibDatabase myData = new LibDatabase();
                    try {
                        result.Success = myData.ExecSpNonQueryNonTransaction(myData.ToSpName(DbSchema, "RepresentanteLegalINS"), ParametrosActualizacion(CurrentRecord, eAccionSR.Insertar));
                    } finally {
                        myData.Dispose();
                    }
                } else {
                    throw new CyretraValidationException(strValidateMessage);
                }
            }
            return result;
        }//ILibDataComponent<IList<RepresentanteLegal>, IList<RepresentanteLegal>>.Insert
        //--------------------------------------------------------------
        XElement ILibDataComponent<IList<RepresentanteLegal>, IList<RepresentanteLegal>>.QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            XElement result = null;
            LibDatabase myData = new LibDatabase();
            switch (valType) {
                // A Count request answers only "ProximoConsecutivo": the next Consecutivo in
                // dbo.RepresentanteLegal for the filter in valParameters, wrapped in an element
                // named Consecutivo. Any other Count message leaves result null.
                case eProcessMessageType.Count:
                    if (valProcessMessage.Equals("ProximoConsecutivo")) {
                    	result = LibXml.ValueToXElement(myData.NextLngConsecutive("dbo.RepresentanteLegal", "Consecutivo", valParameters), "Consecutivo");
                    }
                    break;
                case eProcessMessageType.SpName:
                    // Unlike GetData, the procedure name is used as given, without the DbSchema
                    // prefix, and the rows come back converted to an XElement.
                    result = LibXml.ToXElement(myData.LoadFromSp(valProcessMessage, valParameters, base.CmdTimeOut));
                    break;
                default:
                    throw new System.NotImplementedException();
            }
            myData.Dispose();
            return result;
        }//ILibDataComponent<IList<RepresentanteLegal>, IList<RepresentanteLegal>>.QueryInfo
        //--------------------------------------------------------------
        [PrincipalPermission(SecurityAction.Demand, Role = "Representante Legal.Modificar")]
        LibResponse ILibDataComponent<IList<RepresentanteLegal>, IList<RepresentanteLegal>>.Update(IList<RepresentanteLegal> refRecord) {
            LibResponse result = new LibResponse();
            string strValidateMessage = "";
            CurrentRecord = refRecord.ElementAt(0);
            // As with Insert, a false pre-update hook skips validation and the write, and the
            // LibResponse is returned unchanged.
            if (ExecuteProcessBeforeUpdate()) {
                // Modificar requires a positive company, a nonzero Consecutivo and a non-empty
                // Nombre, but does not run the duplicate lookups, so the record's own values don't
                // count as duplicates.
                if (Validate(eAccionSR.Modificar, out strValidateMessage)) {
                    LibDatabase myData = new LibDatabase();
                    try {
                        result.Success = myData.ExecSpNonQueryNonTransaction(myData.ToSpName(DbSchema, "RepresentanteLegalUPD"), ParametrosActualizacion(CurrentRecord, eAccionSR.Modificar));
                    } finally {
                        myData.Dispose();
                    }
                } else {
                    throw new CyretraValidationException(strValidateMessage);
                }
            }
            return result;
        }//ILibDataComponent<IList<RepresentanteLegal>, IList<RepresentanteLegal>>.Update
        //--------------------------------------------------------------
        bool ILibDataComponent<IList<RepresentanteLegal>, IList<RepresentanteLegal>>.ValidateAll(IList<RepresentanteLegal> refRecords, eAccionSR valAction, StringBuilder refErrorMessage) {
            bool result = true;
            string strValidateMessage = "";
            // Every record is validated even after one fails, because Validate is called before
            // "&& result". Each non-blank message becomes its own line in refErrorMessage.
            foreach (RepresentanteLegal currentRecord in refRecords) {
                CurrentRecord = currentRecord;
                // Example: three records where only the second fails give false, with one message
                // line appended for the second record.
                result = Validate(valAction, out strValidateMessage) && result;
                if (!LibString.IsNullOrEmpty(strValidateMessage, true)) refErrorMessage.AppendLine(strValidateMessage);
            }
            return result;
        }//ILibDataComponent<IList<RepresentanteLegal>, IList<RepresentanteLegal>>.ValidateAll
        //--------------------------------------------------------------
        LibResponse ILibDataComponent<IList<RepresentanteLegal>, IList<RepresentanteLegal>>.SpecializedUpdate(IList<RepresentanteLegal> refRecord, string valSpecializedAction) {
            throw new System.NotImplementedException();
        }//ILibDataComponent<IList<RepresentanteLegal>, IList<RepresentanteLegal>>.SpecializedUpdate
        //--------------------------------------------------------------
        protected override bool Validate(eAccionSR valAction, out string outErrorMessage) {
            // Each check is written as "check && result", so all three run and add their messages
            // even when an earlier one has already failed.
            bool result = true;
            // The collected information is cleared first so that outErrorMessage reflects only the
            // checks for the current record.
            ClearValidationInfo();
            
            result = IsValidConsecutivoCompania(valAction, CurrentRecord.ConsecutivoCompania) && result;
            result = IsValidConsecutivo(valAction, CurrentRecord.ConsecutivoCompania, CurrentRecord.Consecutivo) && result;
            result = IsValidNombre(valAction, CurrentRecord.ConsecutivoCompania, CurrentRecord.Nombre) && result;

            outErrorMessage = Information.ToString();
            return result;
        }//Validate
        //--------------------------------------------------------------
        private bool IsValidConsecutivoCompania(eAccionSR valAction, int valConsecutivoCompania) {
            bool result = true;
            // Search and delete skip this check entirely and never add a message.
            if (valAction == eAccionSR.Buscar || valAction == eAccionSR.Borrar) 
                return true;

            // The company must be strictly positive; for example, 0 or -1 records a required-field
            // message.
            if (!(valConsecutivoCompania > 0)) {
            	BuildValidationInfo(MsgRequiredField("Consecutivo Compania"));
            	result = false;
            }
            return result;
        }//IsValidConsecutivoCompania
        //--------------------------------------------------------------
        private bool IsValidConsecutivo(eAccionSR valAction, int valConsecutivoCompania, int valConsecutivo) {
            bool result = true;
            if (valAction == eAccionSR.Buscar || valAction == eAccionSR.Borrar) 
                return true;
            // Only zero is treated as missing here. For any other value, a uniqueness lookup runs,
            // but only on insert.
            if (valConsecutivo==0) {
            	BuildValidationInfo(MsgRequiredField("Consecutivo"));
            	result = false;
            } else if (valAction == eAccionSR.Insertar) {
            	// The probe record carries only Consecutivo, so KeyExists filters by company and
            	// number alone.
            	RepresentanteLegal RepresentanteLegalBuscado = new RepresentanteLegal();
            	RepresentanteLegalBuscado.Consecutivo = valConsecutivo;
                if(KeyExists(valConsecutivoCompania, RepresentanteLegalBuscado)) {
                	BuildValidationInfo(MsgFieldValueAlreadyExist("Consecutivo", valConsecutivo));
                    result = false;
                }
            }
            return result;
        }//IsValidConsecutivo
        //--------------------------------------------------------------
        private bool IsValidNombre(eAccionSR valAction, int valConsecutivoCompania, string valNombre) {
            bool result = true;
            if (valAction == eAccionSR.Buscar || valAction == eAccionSR.Borrar) 
                return true;
            // The name is trimmed before the checks, so a value made only of spaces counts as
            // missing. The duplicate lookup also uses the trimmed text, so "ABC " is checked as
            // "ABC".
            valNombre = LibString.Trim(valNombre);
            if (LibString.IsNullOrEmpty(valNombre,true)) {
                BuildValidationInfo(MsgRequiredField("Nombre"));
                result = false;
            } else if (valAction == eAccionSR.Insertar) {
                // The probe carries only Nombre (Consecutivo stays 0), so the lookup matches by
                // company and name, not by number.
                RepresentanteLegal RepresentanteLegalBuscado = new RepresentanteLegal();
                RepresentanteLegalBuscado.Nombre = valNombre;
                if (KeyExists(valConsecutivoCompania, RepresentanteLegalBuscado)) { 
                	BuildValidationInfo(MsgFieldValueAlreadyExist("Nombre", valNombre));
                	result = false;
                }
            }
            return result;
        }//IsValidNombre
        //--------------------------------------------------------------
        private bool KeyExists() {
            // Probes with a fresh RepresentanteLegal, so the key parameters come from that new
            // instance's default company and Consecutivo, with no timestamp and no return
            // parameter.
            bool result = false;
            RepresentanteLegal tempRecord = new RepresentanteLegal();
            LibDatabase myData = new LibDatabase();
            result = myData.ExistsRecord("dbo.RepresentanteLegal", "ConsecutivoCompania", this.ParametrosClave(tempRecord, false, false));
            myData.Dispose();
            return result;
        }//KeyExists
        //--------------------------------------------------------------
        private bool KeyExists(int valConsecutivoCompania, RepresentanteLegal valRecordBusqueda) {
            // The filter always includes the company and adds each probe field that is set. For
            // example, company 3 with Consecutivo 7 sends ConsecutivoCompania=3 and Consecutivo=7.
            // A name-only probe sends ConsecutivoCompania=3 and Nombre.
            bool result = false;
            // The lookup is scoped to the company and filtered by the number or name being checked.
            LibGpParams GpParams = new LibGpParams();
            GpParams.AddInInteger("ConsecutivoCompania", valConsecutivoCompania);
            if (valRecordBusqueda.Consecutivo != 0) {
                GpParams.AddInInteger("Consecutivo", valRecordBusqueda.Consecutivo);
            }
            if (!LibString.IsNullOrEmpty(valRecordBusqueda.Nombre)) {
                GpParams.AddInString("Nombre", valRecordBusqueda.Nombre, 30);
            }
            LibDatabase myData = new LibDatabase();
            result = myData.ExistsRecord("dbo.RepresentanteLegal", "ConsecutivoCompania", GpParams.Get());
            myData.Dispose();
            return result;
        }//KeyExists
        //--------------------------------------------------------------

        bool ILibDataFKSearch.ConnectFk(ref XmlDocument refResulset, eProcessMessageType valType, string valProcessMessage, StringBuilder valXmlParamsExpression) {
            // Loads the lookup result into refResulset and reports true only when it has a root
            // element with at least one child node; a null document or an empty root gives false.
            bool result = false;
            LibDatabase myData = new LibDatabase();
            refResulset = myData.LoadForConnect(valProcessMessage, valXmlParamsExpression, base.CmdTimeOut);
            if ((refResulset != null) && (refResulset.DocumentElement != null) && refResulset.DocumentElement.HasChildNodes) {
                result = true;
            }
            myData.Dispose();
            return result;
        }//ConnectFk
    }//clsRepresentanteLegalDat
}//namespace Cyretra.ComunEc.Dal.TablasGenEc
