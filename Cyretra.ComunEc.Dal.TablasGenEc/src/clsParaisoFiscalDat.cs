/*
 * Moves ParaisoFiscal records between callers and the ComunEc database schema: insert, update,
 * delete, queries, foreign-key lookups and bulk import from XML. Insert, Update, Delete and
 * ValidateAll place each record in CurrentRecord before calling Validate, which reads that field
 * and collects messages through the base class's validation info. Writes call the
 * ParaisoFiscalINS, ParaisoFiscalUPD or ParaisoFiscalDEL stored procedures with parameter lists
 * built by ParametrosActualizacion or ParametrosClave. Import parses the XML with
 * ParseToListEntity and calls the insert procedure directly, without validation.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.Dal;
using Cyretra.ComunEc.Ccl.TablasGenEc;

namespace Cyretra.ComunEc.Dal.TablasGenEc {
    public class clsParaisoFiscalDat : LibData, ILibDataComponentWithSearch<IList<ParaisoFiscal>, IList<ParaisoFiscal>>, ILibDataFKSearch, ILibDataImport {
        #region Variables

        /// <summary>
        /// Record being processed; Validate and the IsValid helpers read it, so it must be set
        /// before every Validate call.
        /// </summary>
        private ParaisoFiscal _CurrentRecord;
        #endregion //Variables

        #region Propiedades
        private ParaisoFiscal CurrentRecord {
            get { return _CurrentRecord; }
            set { _CurrentRecord = value; }
        }
        #endregion //Propiedades
        #region Constructores
        public clsParaisoFiscalDat()
            : base() {
            // The schema is used to resolve procedure names through ToSpName and forms the table
            // name "ComunEc.ParaisoFiscal" in KeyExists.
            base.DbSchema = "ComunEc";
        }
        #endregion Constructores

        #region Funciones Generadoras de SQLString

        /// <summary>
        /// Builds the parameter list for both the insert and update procedures: a return slot, the
        /// date format, the record fields with their maximum lengths (3, 3 and 80 characters), the
        /// operator and the modification date.
        /// </summary>
        private StringBuilder ParametrosActualizacion(ParaisoFiscal valRecord,eAccionSR valAction) {
            StringBuilder vResult = new StringBuilder();
            LibGpParams param = new LibGpParams();
            param.AddReturn();
            param.AddInDateFormat("DateFormat");
                    param.AddInString("Codigo", valRecord.Codigo, 3);
		            param.AddInString("CodigoPaisDIMM", valRecord.CodigoPaisDIMM, 3);
		            param.AddInString("Nombre", valRecord.Nombre, 80);
		            param.AddInDateTime("FechaInicio", valRecord.FechaInicio);
		            param.AddInDateTime("FechaFin", valRecord.FechaFin);
                    // The operator login comes from the current thread's principal; a cast
                    // exception is raised when that identity is not a CustomIdentity.
                    param.AddInString("NombreOperador", ((CustomIdentity)Thread.CurrentPrincipal.Identity).Login, 10);
		            // The modification date is always today's date, not a value taken from the
		            // record.
		            param.AddInDateTime("FechaUltimaModificacion", LibDate.Today());
                    // Only the update procedure receives the record's timestamp; the insert
                    // parameter list ends at FechaUltimaModificacion.
                    if (valAction==eAccionSR.Update) {
		                param.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
                    }
                    vResult= param.Get();
            return vResult;
        }

        /// <summary>
        /// Builds the key parameters (Codigo and CodigoPaisDIMM). Delete passes true, true to add
        /// the return slot and timestamp; KeyExists passes false, false so only the two key fields
        /// are sent.
        /// </summary>
        private StringBuilder ParametrosClave(ParaisoFiscal valRecord, bool valIncludeTimestamp,bool valAddReturnParameter) {
            StringBuilder vResult = new StringBuilder();
            LibGpParams param = new LibGpParams();
            if(valAddReturnParameter){
                param.AddReturn();
            }
            param.AddInString("Codigo", valRecord.Codigo, 3);
            param.AddInString("CodigoPaisDIMM", valRecord.CodigoPaisDIMM, 3);
            if (valIncludeTimestamp==true) {
                param.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            vResult= param.Get();
            return vResult;
        }


        #endregion //Funciones Generadoras de SQLString

        #region Metodos Generados
        /// <summary>
        /// With Delete, the result depends on vSqlList, which gets no entries in this method, so
        /// Success is set to true; every other action also succeeds. Only a false Success leads to
        /// the alert exception that lists vSqlList.
        /// </summary>
        LibResponse ILibDataComponent<IList<ParaisoFiscal>, IList<ParaisoFiscal>>.CanBeChoosen(IList<ParaisoFiscal> refRecord, eAccionSR valAction) {
            LibResponse vResult = new LibResponse();
            ParaisoFiscal vRecord = refRecord[0];
            StringBuilder vSqlList = new StringBuilder();
            string vErrorMessage = "";
            LibDatabase myData = new LibDatabase();
            if (valAction == eAccionSR.Delete) {
                if (vSqlList.Length == 0) {
                    vResult.Success = true;
                }
            }else {
                vResult.Success = true;
            }
            myData.Dispose();
            if (!vResult.Success) {
                vErrorMessage = LibResMsg.InfoForeignKeyCanNotBeDeleted(vSqlList.ToString());
                throw new CyretraAlertException(vErrorMessage);
            }
            return vResult;
       }
        /// <summary>
        /// The caller must hold the role named in the attribute. Only refRecord[0] is deleted; any
        /// further elements are ignored.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "Paraisos Fiscales.Eliminar")]
        LibResponse ILibDataComponent<IList<ParaisoFiscal>, IList<ParaisoFiscal>>.Delete(IList<ParaisoFiscal> refRecord) {
            LibResponse vResult = new LibResponse();
            string vValidateMessage = "";
            CurrentRecord = refRecord[0];
            // Validate returns true for Delete because every IsValid helper returns early for that
            // action.
            if (Validate(eAccionSR.Delete, out vValidateMessage)) {
                LibDatabase myData = new LibDatabase();
                try {
                    // The key and the record's timestamp are passed to the delete procedure,
                    // together with a return slot.
                    vResult.Success = myData.ExecSpNonQueryNonTransaction(myData.ToSpName(DbSchema, "ParaisoFiscalDEL"), ParametrosClave(CurrentRecord, true, true));
                } finally {
                    myData.Dispose();
                }
            } else {
                throw new CyretraValidationException(vValidateMessage);
            }
            return vResult;
        }

        /// <summary>
        /// Loads a typed record list, either from a stored procedure or from a query text; any
        /// other message type raises ProgrammerMissingCodeException.
        /// </summary>
        IList<ParaisoFiscal> ILibDataComponent<IList<ParaisoFiscal>, IList<ParaisoFiscal>>.GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            List<ParaisoFiscal> vResultSet = new List<ParaisoFiscal>();
            LibDatabase myData = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpNativeQueryST:
                    // Only the stored-procedure case maps the name into the ComunEc schema; a
                    // QueryST text is run as given.
                    valProcessMessage = myData.ToSpName(DbSchema, valProcessMessage);
                    vResultSet = myData.LoadFromSp<ParaisoFiscal>(valProcessMessage, valParameters,CmdTimeOut);
                    break;
                case eProcessMessageType.QueryST:
                    vResultSet = myData.LoadData<ParaisoFiscal>(valProcessMessage, CmdTimeOut, valParameters);
                    break;
                default:
                    throw new ProgrammerMissingCodeException();
            }
            myData.Dispose();
            return vResultSet;
        }

       
        /// <summary>
        /// Inserts every element in order, each through its own procedure call. A validation
        /// failure throws partway through, after the earlier records have already been sent.
        /// Success reflects only the last insert that ran.
        /// </summary>
        LibResponse ILibDataComponent<IList<ParaisoFiscal>, IList<ParaisoFiscal>>.Insert(IList<ParaisoFiscal> refRecord) {
            LibResponse vResult = new LibResponse();
            string vValidateMessage = "";
            foreach (var vR in refRecord) {
                CurrentRecord = vR;
                // When the before-insert hook returns false, the record is skipped without
                // validation, insert or message.
                if (ExecuteProcessBeforeInsert()) {
                    if (Validate(eAccionSR.Insert, out vValidateMessage)) {
                        LibDatabase myData = new LibDatabase();
                        try {
                            vResult.Success = myData.ExecSpNonQueryNonTransaction(myData.ToSpName(DbSchema, "ParaisoFiscalINS"), ParametrosActualizacion(CurrentRecord, eAccionSR.Insert));
                        } finally {
                            myData.Dispose();
                        }
                    } else {
                        throw new CyretraValidationException(vValidateMessage);
                    }
                }
            }
            return vResult;
        }

        /// <summary>
        /// Same dispatch as GetData, but it returns the rows as an XElement and passes
        /// valProcessMessage to LoadFromSp without ToSpName.
        /// </summary>
        XElement ILibDataComponent<IList<ParaisoFiscal>, IList<ParaisoFiscal>>.QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            XElement vResultSet = null;
            LibDatabase myData = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpNativeQueryST:
                    vResultSet = LibXml.ToXElement(myData.LoadFromSp(valProcessMessage, valParameters, CmdTimeOut));
                    break;
                case eProcessMessageType.QueryST:
                    vResultSet = LibXml.ToXElement(myData.LoadData(valProcessMessage, CmdTimeOut, valParameters));
                    break;
                default:
                    throw new ProgrammerMissingCodeException();
            }
            myData.Dispose();
            return vResultSet;
        }

        /// <summary>
        /// The caller must hold the role named in the attribute. Only refRecord[0] is updated. If
        /// ExecuteProcessBeforeUpdate returns false, the response is returned without calling the
        /// procedure.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Role = "Paraisos Fiscales.Modificar")]
        LibResponse ILibDataComponent<IList<ParaisoFiscal>, IList<ParaisoFiscal>>.Update(IList<ParaisoFiscal> refRecord) {
            LibResponse vResult = new LibResponse();
            string vValidateMessage = "";
            CurrentRecord = refRecord[0];
            if (ExecuteProcessBeforeUpdate()) {
                if (Validate(eAccionSR.Update, out vValidateMessage)) {
                    LibDatabase myData = new LibDatabase();
                    try {
                        vResult.Success = myData.ExecSpNonQueryNonTransaction(myData.ToSpName(DbSchema, "ParaisoFiscalUPD"), ParametrosActualizacion(CurrentRecord, eAccionSR.Update));
                    } finally {
                        myData.Dispose();
                    }
                } else {
                    throw new CyretraValidationException(vValidateMessage);
                }
            }
            return vResult;
        }
        /// <summary>
        /// Validates every record and adds each non-empty message as a line of refErrorMessage; the
        /// result is false if any record failed.
        /// </summary>
        bool ILibDataComponent<IList<ParaisoFiscal>, IList<ParaisoFiscal>>.ValidateAll(IList<ParaisoFiscal> refRecords, eAccionSR valAction, StringBuilder refErrorMessage) {
            bool result = true;           
            string infoValidacionLinea = "";
            foreach(ParaisoFiscal vRecTmp in refRecords){
                this.CurrentRecord = vRecTmp;
                // Validate is placed before && so it still runs for every record after an earlier
                // failure; result && Validate(...) would skip the rest.
                result = this.Validate(valAction, out infoValidacionLinea) && result;
                if (!LibString.IsNullOrEmpty(infoValidacionLinea, true) ) {
                    refErrorMessage.AppendLine(infoValidacionLinea);
                }
            }
            return result;
        }
        LibResponse ILibDataComponent<IList<ParaisoFiscal>, IList<ParaisoFiscal>>.SpecializedUpdate(IList<ParaisoFiscal> refRecord, string valSpecializedAction) {
            throw new ProgrammerMissingCodeException();
        }
        #endregion //Metodos Generados

        #region Validaciones


        /// <summary>
        /// Runs all five checks even after one fails, so the message holds every problem at once.
        /// For example, an empty Codigo and an empty Nombre give two messages and false.
        /// </summary>
        protected override bool Validate(eAccionSR valAction, out string outErrorMessage) {
            bool result= true;
            // Clearing first keeps messages from a previous record out of this one; ValidateAll
            // depends on this when it loops.
            this.ClearValidationInfo();
            result=IsValidCodigo(valAction,this.CurrentRecord.Codigo,this.CurrentRecord.CodigoPaisDIMM);
			result=!IsValidCodigoPaisDIMM(valAction,this.CurrentRecord.Codigo,this.CurrentRecord.CodigoPaisDIMM)? false: result;
            result = !IsValidNombre(valAction, CurrentRecord.Nombre) ? false : result;
            result = !IsValidFechaInicio(valAction, CurrentRecord.FechaInicio) ? false : result;
            result = !IsValidFechaFin(valAction, CurrentRecord.FechaFin) ? false : result;
            // Information holds the text gathered by BuildValidationInfo during these checks.
            outErrorMessage = Information.ToString();
            return result;
        }
 
        /// <summary>
        /// Cancel and Delete skip validation. The trimmed code must not be empty. On Insert, the
        /// pair (Codigo, CodigoPaisDIMM) must not already exist.
        /// </summary>
        private bool IsValidCodigo(eAccionSR valAction, string valCodigo, string valCodigoPaisDIMM) {
            bool result = true;
            if (valAction == eAccionSR.Cancel || valAction == eAccionSR.Delete)
            {
                return true;
            }
            valCodigo = LibString.Trim(valCodigo);                                          
            if (LibString.IsNullOrEmpty(valCodigo, true)) {
                this.BuildValidationInfo(MsgRequiredField("Código"));
                result = false;
            } else if (valAction == eAccionSR.Insert) {
	            // IsValidCodigoPaisDIMM runs the same pair lookup, so a duplicate key on Insert
	            // produces two messages and two database queries.
	            if(KeyExists(valCodigo,valCodigoPaisDIMM)) {
		            this.BuildValidationInfo(MsgFieldValueAlreadyExist("Código",valCodigo));
		            result=false;
	            }
            }
            return result;
        }

        /// <summary>
        /// Same rules as IsValidCodigo, applied to CodigoPaisDIMM; the uniqueness check still uses
        /// the full two-field key.
        /// </summary>
        private bool IsValidCodigoPaisDIMM(eAccionSR valAction, string valCodigo, string valCodigoPaisDIMM) {
            bool result = true;
            if (valAction == eAccionSR.Cancel || valAction == eAccionSR.Delete)
            {
                return true;
            }
            valCodigoPaisDIMM = LibString.Trim(valCodigoPaisDIMM);                                          
            if (LibString.IsNullOrEmpty(valCodigoPaisDIMM, true)) {
                this.BuildValidationInfo(MsgRequiredField("Código Pais"));
                result = false;
            } else if (valAction == eAccionSR.Insert) {
	            if(KeyExists(valCodigo,valCodigoPaisDIMM)) {
		            this.BuildValidationInfo(MsgFieldValueAlreadyExist("Código Pais",valCodigoPaisDIMM));
		            result=false;
	            }
            }
            return result;
        }
        private bool IsValidNombre(eAccionSR valAction, string valNombre) {
            bool result = true;
            if (valAction == eAccionSR.Cancel || valAction == eAccionSR.Delete)
            {
                return true;
            }
            valNombre = LibString.Trim(valNombre);                                          
            if (LibString.IsNullOrEmpty(valNombre, true)) {
                this.BuildValidationInfo(MsgRequiredField("Nombre"));
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Rejects a start date later than the limit that LibDefGen allows for entering data, and
        /// reports the limit message that LibDefGen provides.
        /// </summary>
        private bool IsValidFechaInicio(eAccionSR valAction, DateTime valFechaInicio) {
            bool result = true;
            if (valAction == eAccionSR.Cancel || valAction == eAccionSR.Delete)
            {
                return true;
            }
            if (LibDefGen.DateIsGreaterThanDateLimitForEnterData(valFechaInicio, false, valAction)) {
                this.BuildValidationInfo(LibDefGen.MessageDateRestrictionDemoProgram());
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Applies the same date-limit rule to the end date; nothing here compares FechaFin with
        /// FechaInicio.
        /// </summary>
        private bool IsValidFechaFin(eAccionSR valAction, DateTime valFechaFin) {
            bool result = true;
            if (valAction == eAccionSR.Cancel || valAction == eAccionSR.Delete)
            {
                return true;
            }
            if (LibDefGen.DateIsGreaterThanDateLimitForEnterData(valFechaFin, false, valAction)) {
                this.BuildValidationInfo(LibDefGen.MessageDateRestrictionDemoProgram());
                result = false;
            }
            return result;
        }

  	    /// <summary>
  	    /// Builds a temporary record holding only the key fields, so that ParametrosClave can
  	    /// produce the two key parameters for ExistsRecord on the ParaisoFiscal table.
  	    /// </summary>
  	    private bool KeyExists(string valCodigo, string valCodigoPaisDIMM) {
		    bool vResult = false;
            ParaisoFiscal rec= new ParaisoFiscal();
            rec.Codigo = valCodigo;
            rec.CodigoPaisDIMM = valCodigoPaisDIMM;
            LibDatabase myData = new LibDatabase();
            vResult = myData.ExistsRecord(DbSchema + ".ParaisoFiscal", "Codigo", ParametrosClave(rec, false, false));
            myData.Dispose();
            return vResult;
        }
        #endregion //Validaciones


        #region ILibDataFKSearch Members

        /// <summary>
        /// Runs the lookup through LoadForConnect and returns the document through refResulset.
        /// </summary>
        bool ILibDataFKSearch.ConnectFk(ref XmlDocument refResulset, eProcessMessageType valType, string valProcessMessage, StringBuilder valXmlParamsExpression) {
            bool result = false;
            LibDatabase myData = new LibDatabase();
            refResulset = myData.LoadForConnect(valProcessMessage, valXmlParamsExpression, CmdTimeOut);
            // Returns true only when the document exists, has a root element and that root has at
            // least one child node; an empty result gives false.
            if (refResulset != null && refResulset.DocumentElement != null && refResulset.DocumentElement.HasChildNodes) {
                result = true;
            }
            myData.Dispose();
            return result;
        }

        #endregion
        #region ILibDataImport Members
        /// <summary>
        /// Inserts the parsed records one by one without Validate or the before-insert hook. A
        /// duplicate key is recorded as an error detail under its Codigo and the loop goes on; any
        /// other SQL error stops the import.
        /// </summary>
        LibXmlResult ILibDataImport.Import(XmlReader refRecord, LibProgressManager valManager, bool valShowMessage) {
            try {
                string vMsg = "";
                int vI = 0;
                LibXmlResult vReturn = new LibXmlResult();
                vReturn.AddTitle("Importación Paraisos Fiscales");
                List<ParaisoFiscal> vEntityList = ParseToListEntity(refRecord);
                LibDatabase myData = new LibDatabase();
                int vMax = vEntityList.Count();
                try {
                    foreach (ParaisoFiscal vItem in vEntityList) {
                        try {
                            // The text is built before vI is incremented. With three items, the
                            // first report carries "Insertando 0 de 3" with progress value 1.
                            vMsg = String.Format("Insertando {0:n0} de {1:n0}", vI, vMax);
                            myData.ExecSpNonQueryNonTransaction(myData.ToSpName(DbSchema, "ParaisoFiscalINS"), ParametrosActualizacion(vItem, eAccionSR.Insert));
                        } catch (SqlException sqlException) {
                            if (LibExceptionMng.IsPrimaryKeyViolation(sqlException)) {
                                vReturn.AddDetailWithAttribute(vItem.Codigo, "Ya existe", eXmlResultType.Error);
                            } else {
                                throw;
                            }
                        }
                        // Cancellation is checked after the current record has been inserted, and
                        // the loop stops before that record's progress report.
                        if (valManager.CancellationPending) {
                            break;
                        }
                        vI++;                    
                        // valShowMessage is passed only on the last report, when vI reaches vMax;
                        // earlier reports pass false.
                        valManager.ReportProgress(vI, "Ejecutando por favor espere...", vMsg,vI >= vMax ? valShowMessage : false);
                    }
                } finally {
                    myData.Dispose();
                }
                return vReturn;
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Makes one record for every GpResult element at any depth of the document. A missing
        /// child element leaves that field at the value set by Clear.
        /// </summary>
        private List<ParaisoFiscal> ParseToListEntity(XmlReader valXmlEntity) {
            List<ParaisoFiscal> list = new List<ParaisoFiscal>();
            XDocument document = XDocument.Load(valXmlEntity);
            IEnumerable<XElement> select = from vRecord in document.Descendants("GpResult")
                                           select vRecord;

            ParaisoFiscal vReturn;
            foreach (XElement vItem in select) {
                vReturn = new ParaisoFiscal();
                vReturn.Clear();
                if (vItem.Element("Codigo") != null) {
                    vReturn.Codigo = vItem.Element("Codigo").Value;
                }
            if (vItem.Element("CodigoPaisDIMM") != null) {
                    vReturn.CodigoPaisDIMM = vItem.Element("CodigoPaisDIMM").Value;
                }
            if (vItem.Element("Nombre") != null) {
                    vReturn.Nombre = vItem.Element("Nombre").Value;
                }
            if (vItem.Element("FechaInicio") != null) {
                    // The date is converted from the element itself by LibConvert.ToDate, not from
                    // its string Value as the text fields are.
                    vReturn.FechaInicio = LibConvert.ToDate(vItem.Element("FechaInicio"));
                }
            if (vItem.Element("FechaFin") != null) {
                    vReturn.FechaFin = LibConvert.ToDate(vItem.Element("FechaFin"));
                }
                list.Add(vReturn);
            }
            return list;
        }
  #endregion //ILibDataImport Members
    }
}
