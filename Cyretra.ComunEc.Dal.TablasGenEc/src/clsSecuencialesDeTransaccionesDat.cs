/*
 * Data access for SecuencialesDeTransacciones records in the ComunEc schema. Insert, Update and
 * Delete validate the record held in CurrentRecord and then call the stored procedures ending in
 * INS, UPD and DEL. Reads go through stored procedures or a next-consecutive lookup. Import
 * replaces the whole table from an XML document. Every entry point that validates first stores the
 * record in CurrentRecord, because Validate and its field checks read it from there. Messages
 * collect through the base class's ClearValidationInfo, BuildValidationInfo and Information.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Transactions;
using System.Xml;
using System.Xml.Linq;
using System.Security.Permissions;
using System.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.DefGen;
using Cyretra.ComunEc.Ccl.TablasGenEc;

namespace Cyretra.ComunEc.Dal.TablasGenEc {
    /// <summary>
    /// Implements the framework's CRUD, foreign-key connect and import interfaces explicitly, so
    /// these members are reachable only through the interface types and not through a class
    /// reference.
    /// </summary>
    public class clsSecuencialesDeTransaccionesDat : LibData, ILibDataComponentWithSearch<IList<SecuencialesDeTransacciones>, IList<SecuencialesDeTransacciones>>, ILibDataFKSearch, ILibDataImport {
        /// <summary>
        /// Backing store for the one record the current call works on; Insert, Update, Delete and
        /// ValidateAll overwrite it before each Validate call.
        /// </summary>
        private SecuencialesDeTransacciones _CurrentRecord;
        private SecuencialesDeTransacciones CurrentRecord {
            get { return _CurrentRecord; }
            set { _CurrentRecord = value; }
        }

        /// <summary>
        /// DbSchema prefixes the stored procedure names through ToSpName and the table names passed
        /// to ExistsRecord and NextLngConsecutive; the bulk delete in sEliminaDatosSiExisten writes
        /// its schema as a literal instead.
        /// </summary>
        public clsSecuencialesDeTransaccionesDat() {
            DbSchema = "ComunEc";
        }

        /// <summary>
        /// Builds the parameter list shared by the INS and UPD procedures and by Import: a return
        /// slot, the key, the three codes with declared lengths 2, 1 and 1, the login of the
        /// current thread's principal, and today's date.
        /// </summary>
        private StringBuilder ParametrosActualizacion(SecuencialesDeTransacciones valRecord, eAccionSR valAction) {
            StringBuilder vResult = new StringBuilder();
            LibGpParams vParams = new LibGpParams();
            vParams.AddReturn();
            vParams.AddInInteger("Consecutivo", valRecord.Consecutivo);
            vParams.AddInString("Codigo", valRecord.Codigo, 2);
            vParams.AddInString("CodigoTipoTransaccion", valRecord.CodigoTipoTransaccion, 1);
            vParams.AddInString("CodigoDeIdentificacion", valRecord.CodigoDeIdentificacion, 1);
            // The identity is cast to CustomIdentity, so a principal whose identity is another
            // type throws InvalidCastException here before any database call.
            vParams.AddInString("NombreOperador", ((CustomIdentity)Thread.CurrentPrincipal.Identity).Login, 10);
            vParams.AddInDateTime("FechaUltimaModificacion", LibDate.Today());
            // Only updates add the record's timestamp; insert parameters carry none, so the INS
            // procedure receives one parameter fewer than UPD.
            if (valAction == eAccionSR.Modificar) {
                vParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            vResult = vParams.Get();
            return vResult;
        } //ParametrosActualizacion

        /// <summary>
        /// Builds key-only parameters: Delete asks for the timestamp and the return slot, while
        /// both KeyExists overloads ask for neither, so ExistsRecord gets just Consecutivo.
        /// </summary>
        private StringBuilder ParametrosClave(SecuencialesDeTransacciones valRecord, bool valIncludeTimestamp, bool valAddReturnParameter) {
            StringBuilder vResult = new StringBuilder();
            LibGpParams vParams = new LibGpParams();
            if (valAddReturnParameter) {
                vParams.AddReturn();
            }
            vParams.AddInInteger("Consecutivo", valRecord.Consecutivo);
            if (valIncludeTimestamp) {
                vParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            vResult = vParams.Get();
            return vResult;
        } //ParametrosClave

        #region Implementacion de ILibDataComponent<IList<SecuencialesDeTransacciones>> 

        /// <summary>
        /// Checks whether the first record in the list may be used for the action, and for every
        /// action except Eliminar it returns success at once. The method never returns a failed
        /// response: when the check fails it throws CyretraAlertException.
        /// </summary>
        LibResponse ILibDataComponent<IList<SecuencialesDeTransacciones>, IList<SecuencialesDeTransacciones>>.CanBeChoosen(IList<SecuencialesDeTransacciones> refRecord, eAccionSR valAction) {
            LibResponse vResult = new LibResponse();
            SecuencialesDeTransacciones vRecord = refRecord[0];
            StringBuilder vSql = new StringBuilder();
            string vResultMessage = "";
            LibDatabase vDb = new LibDatabase();
            if (valAction == eAccionSR.Eliminar) {
                // For example, deleting the record with Consecutivo 3 while a
                // SecuencialesTransacciones row has ConsecutivoDeTransacciones 3 appends that
                // table's label, leaves Success false, and leads to the throw below.
                if (vDb.ExistsValue("ComunEc.SecuencialesTransacciones", "ConsecutivoDeTransacciones", vDb.InsSql.ToSqlValue(vRecord.Consecutivo),true)) {
                    vSql.AppendLine("Secuenciales Transacciones");
                }
                if (vSql.Length == 0) {
                    vResult.Success = true;
                }
            } else {
                vResult.Success = true;
            }
            vDb.Dispose();
            if (!vResult.Success) {
                // The collected table names go into the standard "cannot delete, referenced by"
                // message before it is raised as an alert.
                vResultMessage = LibResMsg.InfoForeignKeyCanNotBeDeleted(vSql.ToString());
                throw new CyretraAlertException(vResultMessage);
            }
            return vResult;
        }

        /// <summary>
        /// The role demand is checked before the body runs. Validate for Eliminar skips both field
        /// checks, so the delete call is reached with only the first record's key and timestamp.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "SecuencialesDeTransacciones.Eliminar")]
        LibResponse ILibDataComponent<IList<SecuencialesDeTransacciones>, IList<SecuencialesDeTransacciones>>.Delete(IList<SecuencialesDeTransacciones> refRecord) {
            LibResponse vResult = new LibResponse();
            string vResultMessage = "";
            CurrentRecord = refRecord[0];
            if (Validate(eAccionSR.Eliminar, out vResultMessage)) {
                LibDatabase vDb = new LibDatabase();
                try {
                    vResult.Success = vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema, "SecuencialesDeTransaccionesDEL"),
                       ParametrosClave(CurrentRecord, true, true));
                } finally {
                    vDb.Dispose();
                }
            } else {
                throw new CyretraValidationException(vResultMessage);
            }
            return vResult;
        } //Delete

        /// <summary>
        /// Only SpName is supported: the given procedure name is qualified with DbSchema, and rows
        /// are mapped to SecuencialesDeTransacciones using the base class's CmdTimeOut. Every other
        /// message type throws NotImplementedException.
        /// </summary>
        IList<SecuencialesDeTransacciones> ILibDataComponent<IList<SecuencialesDeTransacciones>, IList<SecuencialesDeTransacciones>>.GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            List<SecuencialesDeTransacciones> vResult = new List<SecuencialesDeTransacciones>();
            LibDatabase vDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    valProcessMessage = vDb.ToSpName(DbSchema, valProcessMessage);
                    vResult = vDb.LoadFromSp<SecuencialesDeTransacciones>(valProcessMessage, valParameters, CmdTimeOut);
                    break;
                default:
                    throw new NotImplementedException();
            }
            vDb.Dispose();
            return vResult;
        } //GetData

        /// <summary>
        /// Requires the Insertar role; only refRecord[0] is written, and any further records in the
        /// list are ignored.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "SecuencialesDeTransacciones.Insertar")]
        LibResponse ILibDataComponent<IList<SecuencialesDeTransacciones>, IList<SecuencialesDeTransacciones>>.Insert(IList<SecuencialesDeTransacciones> refRecord) {
            LibResponse vResult = new LibResponse();
            string vResultMessage = "";
            CurrentRecord = refRecord[0];
            // When the base pre-insert hook returns false, nothing is validated or written, and
            // the response goes back as it was constructed.
            if (ExecuteProcessBeforeInsert()) {
                if (Validate(eAccionSR.Insertar, out vResultMessage)) {
                    LibDatabase vDb = new LibDatabase();
                    try {
                        // Runs outside any transaction of its own; the returned flag becomes
                        // Success, and the connection wrapper is disposed even if the call throws.
                        vResult.Success = vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema, "SecuencialesDeTransaccionesINS"),
                            ParametrosActualizacion(CurrentRecord, eAccionSR.Insertar));
                    } finally {
                        vDb.Dispose();
                    }
                } else {
                    throw new CyretraValidationException(vResultMessage);
                }
            }
            return vResult;
        } //Insert

        /// <summary>
        /// Returns XML for a query. Under Consecutive, only the message "ProximoConsecutivo"
        /// produces a value, wrapped in an element named Consecutivo; any other text returns null.
        /// Under SpName, the name is used as given, without the DbSchema qualification that GetData
        /// adds.
        /// </summary>
        XElement ILibDataComponent<IList<SecuencialesDeTransacciones>, IList<SecuencialesDeTransacciones>>.QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            XElement vResult = null;
            LibDatabase vDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.Consecutive:
                    if (valProcessMessage.Equals("ProximoConsecutivo")) {
                        vResult = LibXml.ValueToXElement(vDb.NextLngConsecutive(DbSchema + ".SecuencialesDeTransacciones", "Consecutivo", valParameters), "Consecutivo");
                    }
                    break;
                case eProcessMessageType.SpName:
                    vResult = LibXml.ToXElement(vDb.LoadFromSp(valProcessMessage, valParameters, CmdTimeOut));
                    break;
                default:
                    throw new NotImplementedException();
            }
            vDb.Dispose();
            return vResult;
        } //QueryInfo

        /// <summary>
        /// Requires the Modificar role. Validation here rejects a zero Consecutivo or a blank
        /// Codigo but does not look up the key, and the timestamp travels in the parameters.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "SecuencialesDeTransacciones.Modificar")]
        LibResponse ILibDataComponent<IList<SecuencialesDeTransacciones>, IList<SecuencialesDeTransacciones>>.Update(IList<SecuencialesDeTransacciones> refRecord) {
            LibResponse vResult = new LibResponse();
            string vResultMessage = "";
            CurrentRecord = refRecord[0];
            if (ExecuteProcessBeforeUpdate()) {
                if (Validate(eAccionSR.Modificar, out vResultMessage)) {
                    LibDatabase vDb = new LibDatabase();
                    try {
                        vResult.Success = vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema, "SecuencialesDeTransaccionesUPD"),
                            ParametrosActualizacion(CurrentRecord, eAccionSR.Modificar));
                    } finally {
                        vDb.Dispose();
                    }
                } else {
                    throw new CyretraValidationException(vResultMessage);
                }
            }
            return vResult;
        } //Update

        /// <summary>
        /// Validates every record, not just the first. Results are combined with AND, so one
        /// failure makes the result false while later records are still checked and their messages
        /// appended. An empty list returns true.
        /// </summary>
        bool ILibDataComponent<IList<SecuencialesDeTransacciones>, IList<SecuencialesDeTransacciones>>.ValidateAll(IList<SecuencialesDeTransacciones> refRecords, eAccionSR valAction, StringBuilder refErrorMessage) {
            bool vResult = true;
            string vErrorList = "";
            foreach (SecuencialesDeTransacciones iRecord in refRecords) {
                this.CurrentRecord = iRecord;
                vResult &= Validate(valAction, out vErrorList);
                if (!LibString.IsNullOrEmpty(vErrorList, true)) {
                    refErrorMessage.AppendLine(vErrorList);
                }
            }
            return vResult;
        } //ValidateAll

        LibResponse ILibDataComponent<IList<SecuencialesDeTransacciones>, IList<SecuencialesDeTransacciones>>.SpecializedUpdate(IList<SecuencialesDeTransacciones> refRecord, string valSpecializedAction) {
            throw new NotImplementedException();
        }
        #endregion Implementacion de ILibDataComponent<IList<SecuencialesDeTransacciones>> 

        #region Validaciones

        /// <summary>
        /// Each check runs even after an earlier one fails, so a record with Consecutivo 0 and a
        /// blank Codigo reports both messages at once. ClearValidationInfo first drops messages
        /// left from the previous record.
        /// </summary>
        protected override bool Validate(eAccionSR valAction, out string outErrorMessage) {
            bool vResult = true;
            base.ClearValidationInfo();
            vResult = IsValidConsecutivo(valAction, CurrentRecord.Consecutivo) ? vResult : false;
            vResult = IsValidCodigo(valAction, CurrentRecord.Codigo) ? vResult : false;
            outErrorMessage = Information.ToString();
            return vResult;
        }//Validate

        /// <summary>
        /// Zero counts as missing. On insert only, a non-zero value is also looked up in the table
        /// and rejected if present. On update, any non-zero value passes, including negative ones.
        /// </summary>
        private bool IsValidConsecutivo(eAccionSR valAction, int valConsecutivo) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            if (valConsecutivo == 0) {
                BuildValidationInfo(MsgRequiredField("Consecutivo"));
                vResult = false;
            } else if (valAction == eAccionSR.Insertar) {
                // This costs one database round trip per inserted record, including each record
                // passed to ValidateAll with Insertar.
                if (KeyExists(valConsecutivo)) {
                    BuildValidationInfo(MsgFieldValueAlreadyExist("Consecutivo", valConsecutivo));
                    vResult = false;
                }
            } 
            return vResult;
        }//IsValidConsecutivo

        /// <summary>
        /// The value is trimmed before the check, so a Codigo of only spaces is treated as empty
        /// and reported as required.
        /// </summary>
        private bool IsValidCodigo(eAccionSR valAction, string valCodigo) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            valCodigo = LibString.Trim(valCodigo);
            if (LibString.IsNullOrEmpty(valCodigo, true)) {
                BuildValidationInfo(MsgRequiredField("Codigo"));
                vResult = false;
            }
            return vResult;
        }//IsValidCodigo
        #endregion //Validaciones

        #region Funciones Especiales
        /// <summary>
        /// Wraps the number in a temporary record so that ParametrosClave can build the same key
        /// parameters the procedures use.
        /// </summary>
        private bool KeyExists(int valConsecutivo) {
            bool vResult = false;
            SecuencialesDeTransacciones vRecord = new SecuencialesDeTransacciones();
            vRecord.Consecutivo = valConsecutivo;
            LibDatabase vDb = new LibDatabase();
            vResult = vDb.ExistsRecord(DbSchema + ".SecuencialesDeTransacciones", "Consecutivo", ParametrosClave(vRecord, false, false));
            vDb.Dispose();
            return vResult;
        } //KeyExists

        /// <summary>
        /// Same lookup as the integer overload, but it uses the Consecutivo of a record the caller
        /// has already built.
        /// </summary>
        private bool KeyExists(SecuencialesDeTransacciones valRecordBusqueda) {
            bool vResult = false;
            LibDatabase vDb = new LibDatabase();
            vResult = vDb.ExistsRecord(DbSchema + ".SecuencialesDeTransacciones", "Consecutivo", ParametrosClave(valRecordBusqueda, false, false));
            vDb.Dispose();
            return vResult;
        } //KeyExists
        #endregion //Funciones Especiales

        #region Implementacion de ILibDataFKSearch
        /// <summary>
        /// Loads the rows for a foreign-key connect into refResulset and returns true only when the
        /// document has a root element with at least one child. A null result or an empty root
        /// returns false.
        /// </summary>
        bool ILibDataFKSearch.ConnectFk(ref XmlDocument refResulset, eProcessMessageType valType, string valProcessMessage, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            LibDatabase vDb = new LibDatabase();            
            refResulset = vDb.LoadForConnect(valProcessMessage, valXmlParamsExpression, CmdTimeOut);
            if (refResulset != null && refResulset.DocumentElement != null && refResulset.DocumentElement.HasChildNodes) {
                vResult = true;
            }
            vDb.Dispose();
            return vResult;
        }

        #endregion Implementacion de ILibDataFKSearch

        #region Implementacion de ILibDataImport

        /// <summary>
        /// Replaces every row of the table with the records parsed from refRecord. Key clashes are
        /// reported as information lines and do not stop the import; the result lists them under
        /// the DIMM import title.
        /// </summary>
        LibXmlResult ILibDataImport.Import(XmlReader refRecord, LibProgressManager valManager, bool valShowMessage) {
            try {
                String vMessage = "";
                int vi = 0;
                LibXmlResult vResult = new LibXmlResult();
                vResult.AddTitle("Importación Datos para el DIMM");
                List<SecuencialesDeTransacciones> vRecordList = ParseToListEntity(refRecord, eAccionSR.Insertar);
                // The table is emptied only once the whole document is parsed, and the emptying and
                // the inserts share one transaction: an SQL error other than a key clash, or a
                // cancel, puts the old rows back.
                TransactionScope vScope = new TransactionScope();
                // This wrapper and the one inside sEliminaDatosSiExisten are both created while
                // the scope is ambient, which is what lets the delete and the inserts roll back
                // together.
                LibDatabase Odb = new LibDatabase();
                int vnTotal = vRecordList.Count();
                try {
                    sEliminaDatosSiExisten();
                    foreach (SecuencialesDeTransacciones vRecord in vRecordList) {
                        try {
                            // Each imported row is stamped with the importing user's login and
                            // today's date through ParametrosActualizacion, exactly as a single
                            // insert would be.
                            Odb.ExecSpNonQueryNonTransaction(Odb.ToSpName(DbSchema, "SecuencialesDeTransaccionesINS"), ParametrosActualizacion(vRecord, eAccionSR.Insertar));
                        } catch (SqlException e) {
                            if (LibExceptionMng.IsPrimaryKeyViolation(e)) {
                                // The clash is reported by the row's Codigo, not its Consecutivo,
                                // since the Consecutivo values are produced by the parse.
                                vResult.AddDetailWithAttribute(vRecord.Codigo, "Ya existe", eXmlResultType.Information);
                            } else {
                                throw;
                            }
                        } 
                        // Cancellation is checked after each insert; the loop stops and the
                        // transaction is not completed.
                        if (valManager.CancellationPending) {
                            break;
                        }
                        vi++;
                        // The message counts the record just inserted: "Insertando 1 de 5" for the
                        // first of 5 records and "Insertando 5 de 5" for the last.
                        vMessage = string.Format("Insertando {0:n0} de {1:n0}", vi, vnTotal);
                        // The final flag is passed as valShowMessage only when vi reaches the total.
                        // Earlier reports always pass false.
                        valManager.ReportProgress(vi, "Ejecutando por favor espere...", vMessage, vi >= vnTotal ? valShowMessage : false);
                    }
                    // An exception from the delete or the inserts skips this call, and disposing
                    // an uncompleted TransactionScope rolls back the work done inside it.
                    if (!valManager.CancellationPending) {
                        vScope.Complete();
                    }
                } finally {
                    Odb.Dispose();
                    vScope.Dispose();
                }
                return vResult;
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Reads the whole document into memory before anything is written, so a malformed document
        /// fails here and leaves the table untouched.
        /// </summary>
        private List<SecuencialesDeTransacciones> ParseToListEntity(XmlReader valXmlEntityReader, eAccionSR valAction) {
            List<SecuencialesDeTransacciones> vResult = new List<SecuencialesDeTransacciones>();
            SecuencialesDeTransacciones vRecord;
            // Load consumes the reader from its current position, so the caller's reader cannot be
            // read again afterwards.
            XDocument doc = XDocument.Load(valXmlEntityReader);
            // Every GpResult element at any depth becomes one record. If the document has none,
            // the list is empty and the import leaves the table empty.
            IEnumerable<XElement> vRow = from vRecordX in doc.Descendants("GpResult") select vRecordX;
            int vCount =  1;
            foreach (XElement vAuxRecord in vRow) {
                vRecord = new SecuencialesDeTransacciones();
                // Consecutivo is numbered by row order starting at 1, so the first imported row
                // gets 1, the second 2, and so on. Any Consecutivo carried in the XML is not read.
                vRecord.Consecutivo = vCount++;
                // Element(...) returns null for a missing child, so reading Value on a row without
                // Codigo, CodigoTipoTransaccion or CodigoDeIdentificacion throws and stops the
                // parse before the table is touched.
                vRecord.Codigo = vAuxRecord.Element("Codigo").Value;
                vRecord.CodigoTipoTransaccion = vAuxRecord.Element("CodigoTipoTransaccion").Value;
                vRecord.CodigoDeIdentificacion = vAuxRecord.Element("CodigoDeIdentificacion").Value;
                vResult.Add(vRecord);
            }
            return vResult;
        }//ParseToListEntity

        /// <summary>
        /// Removes every row of the table with one unfiltered DELETE. When called from Import, this
        /// runs inside the open transaction scope, so the rows stay recoverable until Complete.
        /// </summary>
        private void sEliminaDatosSiExisten() {
            try {
                LibDatabase Odb = new LibDatabase();
                string sEliminar = "DELETE FROM COMUNEC.SecuencialesDeTransacciones";
                Odb.Execute(sEliminar);
                Odb.Dispose();
            } catch (Exception) {
                throw;
            }
        } //sEliminaDatosSiExisten

        #endregion
    } // clsSecuencialesDeTransaccionesDat

}
