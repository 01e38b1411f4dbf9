/*
 * Reads and writes the fiscal voucher type catalogue in the ComunEc schema through stored
 * procedures, behind the generic data-component interfaces of the LibCyretra data layer. Insert,
 * Update and Delete store the first record of the incoming list in CurrentRecord, run Validate
 * against it, then build a parameter block with ParametrosActualizacion or ParametrosClave and
 * call the INS, UPD or DEL procedure. Reads load the master rows and then let the
 * SustentoTributario and SecuencialesTransacciones data classes attach their detail lists, and
 * inserts write those children after the master. Import parses an XML file into records, then
 * empties the table and reinserts every record inside one transaction scope.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;
using System.Xml;
using System.Xml.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.DefGen;
using System.Security.Permissions;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.Catching;
using Cyretra.ComunEc.Ccl.TablasGenEc;
namespace Cyretra.ComunEc.Dal.TablasGenEc {
    /// <summary>
    /// Members are implemented explicitly, so callers reach them only through the interface types,
    /// not through a clsTipoDeComprobanteFiscalDat reference.
    /// </summary>
    public class clsTipoDeComprobanteFiscalDat : LibData, ILibDataComponentWithSearch<IList<TipoDeComprobanteFiscal>, IList<TipoDeComprobanteFiscal>>, ILibDataComponent<IList<TipoDeComprobanteFiscal>, IList<TipoDeComprobanteFiscal>>, ILibDataFKSearch, ILibDataImport {
        /// <summary>
        /// Shared state between the public operations and Validate: each operation must assign it
        /// before calling Validate, because the validators read the record from here rather than
        /// from a parameter.
        /// </summary>
        private TipoDeComprobanteFiscal _CurrentRecord;
        private TipoDeComprobanteFiscal CurrentRecord {
            get {
                return _CurrentRecord;
            }
            set {
                _CurrentRecord = value;
            }
        }
        /// <summary>
        /// ToSpName combines this schema with a bare procedure name, so every procedure called
        /// below resolves inside ComunEc.
        /// </summary>
        public clsTipoDeComprobanteFiscalDat() {
            DbSchema = "ComunEc";
        }
        #region Metodos Generados

        /// <summary>
        /// Builds the parameter block shared by the INS and UPD procedures, and by Import. The
        /// operator login and today's date are stamped here rather than taken from the record, so
        /// whatever those fields held on the caller's side is ignored.
        /// </summary>
        private StringBuilder ParametrosActualizacion(TipoDeComprobanteFiscal valRecord, eAccionSR valAction) {
            StringBuilder vResult = new StringBuilder();
            LibGpParams vParams = new LibGpParams();

            vParams.AddReturn();
            vParams.AddInDateFormat("DateFormat");
            vParams.AddInInteger("ConsecutivoTipoComprobante", valRecord.ConsecutivoTipoComprobante);
            vParams.AddInString("Codigo", valRecord.Codigo, 2);
            vParams.AddInString("Descripcion", valRecord.Descripcion, 60);
            vParams.AddInString("DescripcionComprobante", valRecord.DescripcionComprobante, 60);
            vParams.AddInDateTime("FechaDeVigencia", valRecord.FechaDeVigencia);
            // The identity is cast directly; a principal whose identity is not a CustomIdentity
            // makes this line throw InvalidCastException.
            vParams.AddInString("NombreOperador", ((CustomIdentity)System.Threading.Thread.CurrentPrincipal.Identity).Login, 10);
            vParams.AddInDateTime("FechaUltimaModificacion", LibDate.Today());
            // Only the update procedure receives the timestamp the record was read with, so Insert
            // and Import send one parameter fewer than Update.
            if (valAction == eAccionSR.Update) {
                vParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            vResult = vParams.Get();
            return vResult;
        }

        /// <summary>
        /// Key-only parameter block; Delete is its caller here and asks for both the timestamp and
        /// the return parameter.
        /// </summary>
        private StringBuilder ParametrosClave(TipoDeComprobanteFiscal valRecord, bool valIncludeTimestamp, bool valAddReturnParameter) {
            StringBuilder vResult = new StringBuilder();
            LibGpParams vParams = new LibGpParams();
            if (valAddReturnParameter) {
                vParams.AddReturn();
            }
            vParams.AddInInteger("ConsecutivoTipoComprobante", valRecord.ConsecutivoTipoComprobante);
            if (valIncludeTimestamp) {
                vParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            vResult = vParams.Get();
            return vResult;
        }

        /// <summary>
        /// Only Delete consults the foreign-key clause; every other action succeeds directly. An
        /// unsuccessful check is not returned as false but thrown as a CyretraAlertException
        /// carrying the foreign-key message.
        /// </summary>
        LibResponse ILibDataComponent<IList<TipoDeComprobanteFiscal>, IList<TipoDeComprobanteFiscal>>.CanBeChoosen(IList<TipoDeComprobanteFiscal> refRecord, eAccionSR valAction) {
            LibResponse result = new LibResponse();
            TipoDeComprobanteFiscal tTipoDeComprobanteFiscal = refRecord[0];
            StringBuilder tWhereFKCanBeChoosen = new StringBuilder();
            string tMsg = "";
            LibDatabase tDb = new LibDatabase();
            if (valAction == eAccionSR.Delete) {
                if (tWhereFKCanBeChoosen.Length == 0) {
                    result.Success = true;
                }
            } else {
                result.Success = true;
            }
            tDb.Dispose();
            if (!result.Success) {
                tMsg = LibResMsg.InfoForeignKeyCanNotBeDeleted(tWhereFKCanBeChoosen.ToString());
                throw new CyretraAlertException(tMsg);
            }
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Tipo De Comprobante Fiscal.Eliminar")]
        LibResponse ILibDataComponent<IList<TipoDeComprobanteFiscal>, IList<TipoDeComprobanteFiscal>>.Delete(IList<TipoDeComprobanteFiscal> refRecord) {
            LibResponse result = new LibResponse();
            string tMsg = "";
            CurrentRecord = refRecord[0];
            // For Delete all three validators return true before checking anything, so this call
            // clears the validation info and lets the procedure run.
            if (Validate(eAccionSR.Delete, out tMsg)) {
                LibDatabase tDb = new LibDatabase();
                try {
                    result.Success = tDb.ExecSpNonQueryNonTransaction(tDb.ToSpName(DbSchema, "TipoDeComprobanteFiscalDEL"), ParametrosClave(CurrentRecord, true, true));
                } finally {
                    tDb.Dispose();
                }
            } else {
                throw new CyretraValidationException(tMsg);
            }
            return result;
        }

        /// <summary>
        /// Only the SpName message type is handled; any other type returns an empty list. After the
        /// master rows load, each detail class fills its collection on the same list through the
        /// ref parameter.
        /// </summary>
        IList<TipoDeComprobanteFiscal> ILibDataComponent<IList<TipoDeComprobanteFiscal>, IList<TipoDeComprobanteFiscal>>.GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            List<TipoDeComprobanteFiscal> resultList = new List<TipoDeComprobanteFiscal>();
            LibDatabase tDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    valProcessMessage = tDb.ToSpName(DbSchema, valProcessMessage);
                    resultList = tDb.LoadFromSp<TipoDeComprobanteFiscal>(valProcessMessage, valParameters, CmdTimeOut);
                    new clsSustentoTributarioDat().GetDetailAndAppendToMaster(ref resultList);
                    new clsSecuencialesTransaccionesDat().GetDetailAndAppendToMaster(ref resultList);
                    break;
            }
            tDb.Dispose();
            return resultList;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Tipo De Comprobante Fiscal.Insertar")]
        LibResponse ILibDataComponent<IList<TipoDeComprobanteFiscal>, IList<TipoDeComprobanteFiscal>>.Insert(IList<TipoDeComprobanteFiscal> refRecord) {
            LibResponse result = new LibResponse();
            string tMsg = "";
            CurrentRecord = refRecord[0];
            // When the pre-insert hook returns false, the response is returned untouched and
            // nothing is validated or written.
            if (ExecuteProcessBeforeInsert()) {
                // Validation runs before the consecutive is assigned, which is why
                // IsValidConsecutivoTipoComprobante skips Insert: the value is still zero at this
                // point.
                if (Validate(eAccionSR.Insert, out tMsg)) {
                    LibDatabase tDb = new LibDatabase();
                    try {
                        // The next free ConsecutivoTipoComprobante is taken from the table and
                        // written into CurrentRecord, so the caller's record carries the new key
                        // and the child inserts below use it.
                        CurrentRecord.ConsecutivoTipoComprobante = tDb.NextLngConsecutive("ComunEc.TipoDeComprobanteFiscal", "ConsecutivoTipoComprobante", "");
                        // The master row is written on its own connection, outside the transaction
                        // the children use below.
                        result.Success = tDb.ExecSpNonQueryNonTransaction(tDb.ToSpName(DbSchema, "TipoDeComprobanteFiscalINS"), ParametrosActualizacion(CurrentRecord, eAccionSR.Insert));
                    } finally {
                        tDb.Dispose();
                    }
                    LibTrn vTrn = new LibTrn();
                    try {
                        // The && chain short-circuits: if the SustentoTributario children return
                        // false, the SecuencialesTransacciones children are not inserted, and the
                        // overall result is false even when the master insert succeeded.
                        result.Success = new clsSustentoTributarioDat().InsertChild(CurrentRecord, vTrn) && new clsSecuencialesTransaccionesDat().InsertChild(CurrentRecord, vTrn) && result.Success;
                    } finally {
                        vTrn.Dispose();
                    }
                } else {
                    throw new CyretraValidationException(tMsg);
                }
            }
            return result;
        }

        /// <summary>
        /// Handles only the SpName message type and returns null for any other; the loaded data is
        /// converted to an XElement.
        /// </summary>
        XElement ILibDataComponent<IList<TipoDeComprobanteFiscal>, IList<TipoDeComprobanteFiscal>>.QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            XElement resultXml = null;
            LibDatabase tDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    resultXml = tDb.LoadFromSp(valProcessMessage, valParameters, CmdTimeOut).ToXElement();
                    break;
            }
            tDb.Dispose();
            return resultXml;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Tipo De Comprobante Fiscal.Modificar")]
        LibResponse ILibDataComponent<IList<TipoDeComprobanteFiscal>, IList<TipoDeComprobanteFiscal>>.Update(IList<TipoDeComprobanteFiscal> refRecord) {
            LibResponse result = new LibResponse();
            string tMsg = "";
            CurrentRecord = refRecord[0];
            // As in Insert, a false pre-update hook returns the response untouched without
            // validating or writing.
            if (ExecuteProcessBeforeUpdate()) {
                if (Validate(eAccionSR.Update, out tMsg)) {
                    LibDatabase tDb = new LibDatabase();
                    try {
                        result.Success = tDb.ExecSpNonQueryNonTransaction(tDb.ToSpName(DbSchema, "TipoDeComprobanteFiscalUPD"), ParametrosActualizacion(CurrentRecord, eAccionSR.Update));
                    } finally {
                        tDb.Dispose();
                    }
                } else {
                    throw new CyretraValidationException(tMsg);
                }
            }
            return result;
        }

        /// <summary>
        /// Starts from true, so an empty list validates successfully and leaves the error builder
        /// unchanged.
        /// </summary>
        bool ILibDataComponent<IList<TipoDeComprobanteFiscal>, IList<TipoDeComprobanteFiscal>>.ValidateAll(IList<TipoDeComprobanteFiscal> refRecords, eAccionSR valAction, StringBuilder refErrorMessage) {
            bool vResult = true;
            string tMsg = "";
            foreach (TipoDeComprobanteFiscal tTipoDeComprobanteFiscal in refRecords) {
                CurrentRecord = tTipoDeComprobanteFiscal;
                // Every record is validated, also after one fails, and each message is appended.
                vResult = Validate(valAction, out tMsg) && vResult;
                if (!tMsg.IsNullOrEmpty(true)) {
                    refErrorMessage.AppendLine(tMsg);
                }
                
            }
            return vResult;
        }

        LibResponse ILibDataComponent<IList<TipoDeComprobanteFiscal>, IList<TipoDeComprobanteFiscal>>.SpecializedUpdate(IList<TipoDeComprobanteFiscal> refRecord, string valSpecializedAction) {
            // This component has no specialized update; any call throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each validator runs even after an earlier one fails, so all messages collect in
        /// Information. For example, an Update with consecutive 0 and code "  " adds two
        /// required-field messages and returns false.
        /// </summary>
        protected override bool Validate(eAccionSR valAction, out string outErrorMessage) {
            bool vResult = true;
            ClearValidationInfo();
            vResult = IsValidConsecutivoTipoComprobante(valAction, CurrentRecord.ConsecutivoTipoComprobante);
            // The ternary only ever lowers vResult, so one failure keeps the result false whatever
            // the later validators return.
            vResult = IsValidCodigo(valAction, CurrentRecord.Codigo) == false ? false : vResult;
            vResult = IsValidFechaDeVigencia(valAction, CurrentRecord.FechaDeVigencia) == false ? false : vResult;
            outErrorMessage = Information.ToString();
            return vResult;
        }

        private bool IsValidConsecutivoTipoComprobante(eAccionSR valAction, int valConsecutivoTipoComprobante) {
            bool result = true;
            // Insert is skipped because the consecutive is assigned after validation; only Update
            // reaches the zero check.
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Delete || valAction == eAccionSR.Insert) {
                return true;
            }
            if (valConsecutivoTipoComprobante == 0) {
                BuildValidationInfo(MsgRequiredField("Consecutivo Tipo Comprobante"));
                result = false;
            }
            return result;
        }

        private bool IsValidCodigo(eAccionSR valAction, string valCodigo) {
            bool result = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Delete) {
                return true;
            }
            // Trimming first means a code made only of spaces, such as "  ", counts as missing.
            valCodigo = LibString.Trim(valCodigo);
            if (valCodigo.IsNullOrEmpty(true)) {
                BuildValidationInfo(MsgRequiredField("Código"));
                result = false;
            }
            return result;
        }

        private bool IsValidFechaDeVigencia(eAccionSR valAction, DateTime valFechaDeVigencia) {
            bool result = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Delete) {
                return true;
            }
            // Rejects a date that the LibDefGen limit check reports as beyond the limit for this
            // action, with that library's message.
            if (LibDefGen.DateIsGreaterThanDateLimitForEnterData(valFechaDeVigencia, false, valAction)) {
                BuildValidationInfo(LibDefGen.MessageDateRestrictionDemoProgram());
                result = false;
            }
            return result;
        }

        #endregion Metodos Generados

        /// <summary>
        /// Returns true only when the loaded document has a root element with at least one child; a
        /// null document or an empty root gives false, while refResulset still receives whatever
        /// was loaded.
        /// </summary>
        bool ILibDataFKSearch.ConnectFk(ref XmlDocument refResulset, eProcessMessageType valType, string valProcessMessage, StringBuilder valXmlParamsExpression) {
            bool result = false;
            LibDatabase tDb = new LibDatabase();
            refResulset = tDb.LoadForConnect(valProcessMessage, valXmlParamsExpression, CmdTimeOut);
            if (refResulset != null && refResulset.DocumentElement != null && refResulset.DocumentElement.HasChildNodes) {
                result = true;
            }
            tDb.Dispose();
            return result;
        }

        LibXmlResult ILibDataImport.Import(XmlReader refRecord, LibProgressManager valManager, bool valShowMessage) {
            try {
                string tMsg = "";
                int tCounter = 0;
                LibXmlResult tLibXmlResult = new LibXmlResult();
                tLibXmlResult.AddTitle("Importación Datos para el DIMM");
                // Parsing happens before the scope opens, so a malformed file fails without
                // touching the table.
                List<TipoDeComprobanteFiscal> tRecords = ParseToListEntity(refRecord, eAccionSR.Insert);
                // The whole table is emptied only after the file is parsed, in the same transaction
                // as the inserts, so a failed insert or a cancel puts the catalogue back as it was.
                TransactionScope tScope = new TransactionScope();
                LibDatabase tDb = new LibDatabase();
                int tRecordCount = tRecords.Count();
                try {
                    // Every existing row is removed before any insert, so after a completed import
                    // the table holds exactly the imported records that did not hit a key
                    // violation.
                    sEliminaDatosSiExisten();
                    foreach (TipoDeComprobanteFiscal tRecord in tRecords) {
                        try {
                            tDb.ExecSpNonQueryNonTransaction(tDb.ToSpName(DbSchema, "TipoDeComprobanteFiscalINS"), ParametrosActualizacion(tRecord, eAccionSR.Insert));
                        }
                        catch (SqlException e) {
                            // A primary key violation is recorded under the record's Codigo and
                            // the loop moves on; any other SQL error escapes, and the scope is
                            // disposed without Complete.
                            if (e.IsPrimaryKeyViolation()) {
                                tLibXmlResult.AddDetailWithAttribute(tRecord.Codigo, "Ya existe", eXmlResultType.Error);
                            } else {
                                throw;
                            }
                        }
                        // Cancellation is checked only after a record has been attempted; the loop
                        // stops and the transaction is not completed.
                        if (valManager.CancellationPending) {
                            break;
                        }
                        ++tCounter;
                        // The message counts the record just attempted: "Insertando 1 de N" for the
                        // first.
                        tMsg = string.Format("Insertando {0:n0} de {1:n0}", tCounter, tRecordCount);
                        // The final flag lets the caller's message show only on the last record:
                        // with three records the calls pass false, false, then valShowMessage.
                        valManager.ReportProgress(tCounter, "Ejecutando por favor espere...", tMsg, tCounter < tRecordCount ? false : valShowMessage);
                    }
                    // A cancel leaves the scope uncompleted, so disposing it below discards the
                    // delete and every insert made so far.
                    if (!valManager.CancellationPending) {
                        tScope.Complete();
                    }
                } finally {
                    tDb.Dispose();
                    tScope.Dispose();
                }
                return tLibXmlResult;
            } catch (Exception) {
                throw;
            }
        }
        private List<TipoDeComprobanteFiscal> ParseToListEntity(XmlReader valXmlEntityReader, eAccionSR valAction) {
            List<TipoDeComprobanteFiscal> resultListRecord = new List<TipoDeComprobanteFiscal>();
            TipoDeComprobanteFiscal ResultRecord;
            XDocument xdoc = XDocument.Load(valXmlEntityReader);
            // Descendants finds GpResult elements at any depth, in document order, not just
            // children of the root.
            IEnumerable<XElement> vRecords = xdoc.Descendants("GpResult").Select(vRecord => vRecord);
            int vConsecutivoTipoComprobante = 1;
            foreach (XElement vRecord in vRecords) {
                ResultRecord = new TipoDeComprobanteFiscal();
                // Imported records are numbered from one upward in file order, so the first
                // GpResult element gets consecutive 1, the second 2, and so on; the stored value
                // is not read from the file.
                ResultRecord.ConsecutivoTipoComprobante = vConsecutivoTipoComprobante++;
                // Each GpResult element must carry Codigo, Descripcion, DescripcionComprobante and
                // FechaDeVigencia children; a missing one throws a NullReferenceException and
                // aborts the import before the table is emptied.
                ResultRecord.Codigo = vRecord.Element("Codigo").Value;
                ResultRecord.Descripcion = vRecord.Element("Descripcion").Value;
                ResultRecord.DescripcionComprobante = vRecord.Element("DescripcionComprobante").Value;
                // The date text is converted with the ToDate extension; the file must hold it in a
                // form that extension accepts.
                ResultRecord.FechaDeVigencia = vRecord.Element("FechaDeVigencia").Value.ToDate();
                resultListRecord.Add(ResultRecord);
            }
            return resultListRecord;
        }

        /// <summary>
        /// Deletes every row of the table with no condition. Called from Import, it runs inside
        /// that method's ambient transaction scope, so the deletion is undone when the scope is not
        /// completed.
        /// </summary>
        private void sEliminaDatosSiExisten() {
            LibDatabase vDb = new LibDatabase();
            string sql = "DELETE FROM COMUNEC.TipoDeComprobanteFiscal";
            vDb.Execute(sql);
            vDb.Dispose();
        }
    } //End of class clsTipoDeComprobanteFiscalDat

} //End of namespace Cyretra.ComunEc.Dal.TablasGenEc
