/*
 * Reads and writes SustentoDelComprobante rows in the ComunEc schema through stored procedures.
 * Insert, update and delete each take the first record of the list they are given and store it as
 * the current record. They then run Validate against it and call a procedure named from the schema
 * plus INS, UPD or DEL. Two helpers build the parameter lists: one for a full row and one for the
 * key alone. Reads go through GetData and QueryInfo, and Import parses an XML file, empties the
 * table and reinserts every entry under a transaction scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Dal;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using System.Security.Principal;
using System.Security;
using LibCyretra.Aos.Catching;
using System.Security.Permissions;
using System.Transactions;
using VMValidRecord = LibCyretra.Aos.DefGen.VMValidRecord;

namespace Cyretra.ComunEc.Dal.TablasGenEc {
    public class clsSustentoDelComprobanteDat :LibData, ILibDataComponentWithSearch<IList<SustentoDelComprobante>,IList<SustentoDelComprobante>>, ILibDataFKSearch, ILibDataImport {
        #region Variables
        /// <summary>
        /// Record the current entry point works on; Validate and its checks read it rather than
        /// taking a parameter, so it must be set before any validation and is shared by every call
        /// on one instance.
        /// </summary>
        SustentoDelComprobante _CurrentRecord;
        #endregion
        #region Propiedades
        SustentoDelComprobante CurrentRecord {
            get { return _CurrentRecord; }
            set { _CurrentRecord = value; }
        }
        public clsSustentoDelComprobanteDat() 
        {
            // Used by ToSpName to qualify procedure names, and concatenated into the table names
            // passed to KeyExists and NextLngConsecutive.
            this.DbSchema = "ComunEc";
        }
        #endregion //Propiedades
        #region Metodos Generados

        /// <summary>
        /// Builds the full-row list for the INS and UPD procedures: a return parameter, then
        /// Consecutivo, Codigo (length 2), TipoDeSustento (length 255) and the flag. The timestamp
        /// is added only for Update, so insert sends four value parameters and update sends five.
        /// </summary>
        StringBuilder ParametrosActualizacion(SustentoDelComprobante valRecord, eAccionSR valAction) {
            StringBuilder vResult= new StringBuilder();
            LibGpParams vParam = new LibGpParams();
            vParam.AddReturn();
            vParam.AddInInteger("Consecutivo", valRecord.Consecutivo);
            vParam.AddInString("Codigo", valRecord.Codigo, 2);
            vParam.AddInString("TipoDeSustento", valRecord.TipoDeSustento, 255);
            vParam.AddInBoolean("SustentaCreditoTributario", valRecord.SustentaCreditoTributarioAsBool);
            if (valAction ==eAccionSR.Update ) {
                vParam.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            vResult = vParam.Get();
            return vResult;
        }

        /// <summary>
        /// Builds a key-only list. Delete asks for both the return parameter and the timestamp,
        /// while KeyExists asks for neither and so sends Consecutivo alone.
        /// </summary>
        StringBuilder ParametrosClave(SustentoDelComprobante valRecord, bool valIncludeTimestamp, bool valAddReturnParameter)  {
            StringBuilder vResult = new StringBuilder();
            LibGpParams vParam = new LibGpParams();
            if (valAddReturnParameter) {
                vParam.AddReturn();
            }
            vParam.AddInInteger("Consecutivo", valRecord.Consecutivo);
            if (valIncludeTimestamp) {
                vParam.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            vResult = vParam.Get();
            return vResult;
        }

        /// <summary>
        /// Only for Eliminar does this look for rows in ComunEc.SustentoTributario whose
        /// ConsecutivoSustento equals this record's key. A match adds that table's name to the
        /// message, and any other action succeeds without a query.
        /// </summary>
        LibResponse ILibDataComponent<IList<SustentoDelComprobante>, IList<SustentoDelComprobante>>.CanBeChoosen(IList<SustentoDelComprobante> refRecord, eAccionSR valAction) {
            LibResponse vRes = new LibResponse();
            SustentoDelComprobante vRecord = refRecord[0];
            StringBuilder vMessage = new StringBuilder();
            string vResultMessage = "";
            LibDatabase vDb = new LibDatabase();
            if (valAction == eAccionSR.Eliminar) {
                if (vDb.ExistsValue("ComunEc.SustentoTributario", "ConsecutivoSustento", vDb.InsSql.ToSqlValue(vRecord.Consecutivo), true)) {
                    vMessage.AppendLine("Sustento Tributario");
                }
                // Success stays unset while a referencing table was found, which leads to the
                // exception below instead of a failed response being returned.
                if (vMessage.Length == 0) {
                    vRes.Success = true;
                }
            } else {
                vRes.Success = true;
            }
            // The database object is released before the possible throw, so a blocked delete does
            // not keep it open.
            vDb.Dispose();
            if (! vRes.Success) {
                vResultMessage = LibCyretra.Aos.Base.LibResMsg.InfoForeignKeyCanNotBeDeleted(vMessage.ToString());
                throw new CyretraAlertException(vResultMessage);
            }
            return vRes;
        }

        /// <summary>
        /// The role demand is checked before the body runs, so a caller without
        /// SustentoDelComprobante.Eliminar gets a security exception and nothing is validated or
        /// deleted.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "SustentoDelComprobante.Eliminar")]
        LibResponse ILibDataComponent<IList<SustentoDelComprobante>, IList<SustentoDelComprobante>>.Delete(IList<SustentoDelComprobante> refRecord)  {
            LibResponse vResultado = new LibResponse();   
            string vResultMessage = "";
            this.CurrentRecord = refRecord[0];
            // For Delete, both field checks in Validate return true at once, so with the checks
            // shown here this branch always proceeds to the DEL procedure.
            if (Validate(eAccionSR.Delete, out vResultMessage)) {
                LibDatabase vDb = new LibDatabase();
                try {
                    vResultado.Success = vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema,"SustentoDelComprobanteDEL"), ParametrosClave(this.CurrentRecord, true, true));
                } finally {
                    vDb.Dispose();
                }
            }
            else {
                throw new CyretraValidationException(vResultMessage);
            }
            return vResultado ;
        }

        /// <summary>
        /// Only stored-procedure requests are served: the name is first qualified with DbSchema,
        /// then each row is loaded as an entity. Any other request type throws
        /// NotSupportedException.
        /// </summary>
        IList<SustentoDelComprobante> ILibDataComponent<IList<SustentoDelComprobante>,IList<SustentoDelComprobante>>.GetData(eProcessMessageType valType,
                              string valProcessMessage, StringBuilder valParameters) {
            List<SustentoDelComprobante>  vResult  = new List<SustentoDelComprobante>();
            LibDatabase vBd = new LibDatabase();
            switch(valType) 
            { 
               case eProcessMessageType.SpName:
                  valProcessMessage = vBd.ToSpName(DbSchema,valProcessMessage);
                  vResult  = vBd.LoadFromSp<SustentoDelComprobante>(valProcessMessage, valParameters, CmdTimeOut);
                  break; 
               default: 
                  throw new NotSupportedException();                  
            }
            vBd.Dispose();
            return vResult ;
        }

        [PrincipalPermission(SecurityAction.Demand, Role="SustentoDelComprobante.Insertar")]
        LibResponse ILibDataComponent<IList<SustentoDelComprobante>,IList<SustentoDelComprobante>>.Insert(IList<SustentoDelComprobante> refRecord) {
            LibResponse vResultado = new LibResponse();
            string vResultMessage = "";
            this.CurrentRecord = refRecord[0];
            // If the before-insert hook returns false, nothing is validated or written and the
            // response is returned untouched.
            if (this.ExecuteProcessBeforeInsert()) {
                if (Validate(eAccionSR.Insert, out vResultMessage)) {
                    LibDatabase vDb = new LibDatabase();
                    try {
                        vResultado.Success = vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema,"SustentoDelComprobanteINS"), ParametrosActualizacion(this.CurrentRecord, eAccionSR.Insert));
                    } finally {
                        vDb.Dispose();
                    }
                }
                else {
                    throw new CyretraValidationException(vResultMessage);
                }
            }
            return vResultado ;
        }

        /// <summary>
        /// For a Message request, only the text ProximoConsecutivo produces a result: the next
        /// Consecutivo in the table, wrapped in an element of that name. Any other message returns
        /// null. For SpName, the name is used as given, without ToSpName.
        /// </summary>
        XElement ILibDataComponent<IList<SustentoDelComprobante>, IList<SustentoDelComprobante>>.QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            XElement vResultado = null;
            LibDatabase vDb = new LibDatabase();
            switch (valType)
            {
                case eProcessMessageType.Message:
                   if (valProcessMessage.Equals("ProximoConsecutivo")) {
                        vResultado = LibXml.ValueToXElement(vDb.NextLngConsecutive(this.DbSchema+".SustentoDelComprobante", "Consecutivo", valParameters), "Consecutivo");
                    }
                   break;
                case eProcessMessageType.SpName:
                    vResultado = LibXml.ToXElement(vDb.LoadFromSp(valProcessMessage, valParameters, CmdTimeOut));
                    break;
                default: throw new NotSupportedException();
            }
            vDb.Dispose();
            return vResultado;
        }

        /// <summary>
        /// Same flow as Insert, but it needs the Modificar role, runs the before-update hook and
        /// sends the timestamp to the UPD procedure.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "SustentoDelComprobante.Modificar")]
        LibResponse ILibDataComponent<IList<SustentoDelComprobante>, IList<SustentoDelComprobante>>.Update(IList<SustentoDelComprobante> refRecord) {
            LibResponse vResultado = new LibResponse();   
            string vResultMessage = "";
            this.CurrentRecord = refRecord[0];
            if (this.ExecuteProcessBeforeUpdate()) {
                if (Validate(eAccionSR.Update, out vResultMessage)) {
                    LibDatabase vDb = new LibDatabase();
                    try {
                        vResultado.Success = vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema,"SustentoDelComprobanteUPD"), ParametrosActualizacion(this.CurrentRecord, eAccionSR.Update));
                    } finally {
                        vDb.Dispose();
                    }
                }
                else {
                    throw new CyretraValidationException(vResultMessage);
                };
            }
            return vResultado ;
        }
        /// <summary>
        /// Each record becomes the current one in turn. Because Validate is called before the
        /// &amp;&amp; test, every record is checked even after a failure, so all messages are
        /// collected. For example, with three records where only the second fails, the result is
        /// false and only the second record's messages are appended. CurrentRecord is left pointing
        /// at the last record.
        /// </summary>
        bool ILibDataComponent<IList<SustentoDelComprobante>,IList<SustentoDelComprobante>>.ValidateAll(IList<SustentoDelComprobante> refRecords, eAccionSR valAction, StringBuilder refErrorMessage) {
            bool vResult = true;
            string vMessages = "";
            foreach(SustentoDelComprobante vRecord in refRecords) 
            {
                CurrentRecord = vRecord;
                vResult = Validate(valAction, out vMessages) && vResult;
                if (!LibString.IsNullOrEmpty(vMessages, true)) {
                    refErrorMessage.AppendLine(vMessages);
                }
            }
            return vResult;
        }

        /// <summary>
        /// No specialized action is offered; every call throws.
        /// </summary>
        LibResponse ILibDataComponent<IList<SustentoDelComprobante>, IList<SustentoDelComprobante>>.SpecializedUpdate(IList<SustentoDelComprobante> refRecord, string valSpecializedAction)
        {
            throw new NotSupportedException();
        }
        #endregion //Metodos Generados
        /// <summary>
        /// ClearValidationInfo drops messages from the previous record. Both checks always run,
        /// because IsValidCodigo is called before the ternary tests it. For example, Consecutivo 0
        /// with a blank Codigo returns false with two required-field messages.
        /// </summary>
        protected override bool Validate(eAccionSR valAction, out string outErrorMessage) {
            bool vResult = true;
            ClearValidationInfo();
            vResult = IsValidConsecutivo(valAction,  CurrentRecord.Consecutivo);
            vResult =(!IsValidCodigo(valAction,  CurrentRecord.Codigo))?false:vResult;
            outErrorMessage = Information.ToString();
            return vResult;
        }
        /// <summary>
        /// Delete and Catalog skip the check. A zero key is reported as missing. A nonzero key is
        /// looked up in the table only on Insert, so Update with any nonzero key passes without a
        /// query.
        /// </summary>
        private bool IsValidConsecutivo(eAccionSR valAction, int valConsecutivo) {
            bool vResult = true;
            if (valAction == eAccionSR.Delete || valAction == eAccionSR.Catalog) { return true; }
            if (valConsecutivo == 0) {
                BuildValidationInfo(MsgRequiredField("Consecutivo"));
                vResult= false;
            } else if (valAction == eAccionSR.Insert ) {
                if (this.KeyExists(valConsecutivo)) {
                    BuildValidationInfo(MsgFieldValueAlreadyExist("Consecutivo", valConsecutivo));
                    vResult = false;
                }
            }
            return vResult;
        }

        private bool IsValidCodigo(eAccionSR valAction, string valCodigo) {
            bool vResult = true;
            if (valAction == eAccionSR.Delete || valAction == eAccionSR.Catalog) { return true; }
            // Trimming first makes a Codigo of only spaces count as empty. Only the local copy is
            // trimmed; the record keeps its original text.
            valCodigo = LibString.Trim(valCodigo);
            if (LibString.IsNullOrEmpty(valCodigo, true)) {
                BuildValidationInfo(MsgRequiredField("Codigo"));
                vResult = false;
            }
            return vResult;
        }
        /// <summary>
        /// Wraps the number in an otherwise empty entity so ParametrosClave can build the key-only
        /// list, then asks whether a row with that Consecutivo exists.
        /// </summary>
        private bool KeyExists(int valConsecutivo) {
            bool vResult = false;
            SustentoDelComprobante vRecord = new SustentoDelComprobante();
            vRecord.Consecutivo = valConsecutivo;
            LibDatabase vDb = new LibDatabase();
            vResult = vDb.ExistsRecord(this.DbSchema+".SustentoDelComprobante", "Consecutivo",  ParametrosClave(vRecord, false, false));
            vDb.Dispose();
            return vResult;
        }

        /// <summary>
        /// Same lookup, for a record that already holds the key to search for.
        /// </summary>
        private bool KeyExists(SustentoDelComprobante valRecordBusqueda) {
            bool vResult = false;
            LibDatabase vDb = new LibDatabase();
            vResult = vDb.ExistsRecord(this.DbSchema+ ".SustentoDelComprobante", "Consecutivo", ParametrosClave(valRecordBusqueda, false, false));
            vDb.Dispose();
            return vResult;
        }

        /// <summary>
        /// The caller's document is replaced by whatever LoadForConnect returns. The result is true
        /// only when that document has a root element with children; a null document or an empty
        /// root gives false.
        /// </summary>
        bool ILibDataFKSearch.ConnectFk(ref XmlDocument refResulset, eProcessMessageType valType, string valProcessMessage, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            LibDatabase vDb = new LibDatabase();
            refResulset = vDb.LoadForConnect(valProcessMessage, valXmlParamsExpression, this.CmdTimeOut);
            if (refResulset != null && refResulset.DocumentElement != null && refResulset.DocumentElement.HasChildNodes) {
                vResult = true;
            }
            vDb.Dispose();
            return vResult;
        }

        /// <summary>
        /// Replaces the whole table: once the file is parsed, every existing row is deleted, then
        /// each parsed entry is inserted one at a time, all in one transaction.
        /// </summary>
        LibXmlResult ILibDataImport.Import(XmlReader refRecord, LibProgressManager valManager, bool valShowMessage)
        {
            // Counts every entry the loop gets through, including those skipped as duplicates, so
            // progress reaches the total even when some inserts clash.
            String vInformativeMessage = "";
            int vProcessed = 0;
            LibXmlResult vInforme = new LibXmlResult();
            vInforme.AddTitle("Importación Datos para el DIMM");
            List<SustentoDelComprobante> vEntities = ParseToListEntity(refRecord, eAccionSR.Insert);
            // The table is emptied only after the file is parsed, in the same transaction as the
            // inserts: an SQL error other than a key clash, or a cancel, puts the old rows back.
            TransactionScope vScope = new TransactionScope();
            LibDatabase vBd = new LibDatabase();
            // A malformed file throws inside ParseToListEntity before the scope is opened, so the
            // existing rows are not touched.
            int vTotalRows = vEntities.Count();
            try {
                this.sEliminaDatosSiExisten();
                foreach (SustentoDelComprobante vEntity in vEntities)
                {
                    try {
                        vBd.ExecSpNonQueryNonTransaction(vBd.ToSpName(DbSchema, "SustentoDelComprobanteINS"), ParametrosActualizacion(vEntity, eAccionSR.Insert));
                    } catch (SqlException sqlExc) {
                        if (LibExceptionMng.IsPrimaryKeyViolation(sqlExc)) {
                            // A duplicate is logged as a warning under its Codigo, and the loop
                            // moves on to the next entry.
                            vInforme.AddDetailWithAttribute(vEntity.Codigo, "Ya existe", eXmlResultType.Warning);
                        } else {
                            throw;
                        }
                    }
                    // Cancellation is checked after the insert; the loop stops and the
                    // transaction is not completed.
                    if (valManager.CancellationPending) {
                        break;
                    }
                    vProcessed++;
                    // With n0 formatting the counts use digit grouping, for example Insertando
                    // 1,500 de 2,000 under a culture that groups with commas.
                    vInformativeMessage = String.Format("Insertando {0:n0} de {1:n0}",vProcessed, vTotalRows);
                    // Only the last report passes valShowMessage. For example, with three entries,
                    // reports one and two pass false and report three passes the caller's flag.
                    valManager.ReportProgress(vProcessed, "Ejecutando por favor espere...",vInformativeMessage, vProcessed >= vTotalRows ? valShowMessage : false);
                }
                if (!valManager.CancellationPending) {
                    vScope.Complete();
                }
            } finally {
                vBd.Dispose();
                vScope.Dispose();
            }
            return vInforme;
        }

        /// <summary>
        /// Reads the whole document at once, and every GpResult element at any depth becomes one
        /// entity, in document order.
        /// </summary>
        private List<SustentoDelComprobante> ParseToListEntity(XmlReader valXmlEntityReader, eAccionSR valAction)
        {
            List<SustentoDelComprobante> vResult = new List<SustentoDelComprobante>();
            SustentoDelComprobante vEntity;
            XDocument vXmlDocument = XDocument.Load(valXmlEntityReader);
            var vQueryRecordList = from vRecord in vXmlDocument.Descendants("GpResult") select vRecord;
            int vConsecutivo = 1;
            foreach (XElement vRecord in vQueryRecordList)
            {
                vEntity = new SustentoDelComprobante();
                // Keys are assigned here in sequence starting at 1, and any key in the file is
                // ignored. For example, three entries get 1, 2 and 3.
                vEntity.Consecutivo = vConsecutivo++;
                // Each entry must have Codigo, TipoDeSustento and SustentaCreditoTributario
                // children. If one is missing, Element returns null and reading Value throws,
                // which ends the import before the table is emptied.
                vEntity.Codigo = vRecord.Element("Codigo").Value;
                vEntity.TipoDeSustento = vRecord.Element("TipoDeSustento").Value;
                // The text flag is turned into the boolean through LibConvert.SNToBool, matching
                // the boolean sent by ParametrosActualizacion.
                vEntity.SustentaCreditoTributarioAsBool = LibConvert.SNToBool(vRecord.Element("SustentaCreditoTributario").Value);
                vResult.Add(vEntity);
            }
            return vResult;
        }
        /// <summary>
        /// Removes every row of the table with its own database object. Import calls it inside the
        /// transaction scope, before the first insert.
        /// </summary>
        private void sEliminaDatosSiExisten()
        {
            try
            {
                LibDatabase vBd = new LibDatabase();
                // The table name is written out here in full rather than built from DbSchema as
                // the other queries do.
                String vStrComando = "DELETE FROM COMUNEC.SustentoDelComprobante";
                vBd.Execute(vStrComando);
                vBd.Dispose();
            }
            catch (Exception)
            {               
                // The exception is rethrown unchanged, so the failure reaches Import, which leaves
                // the scope uncompleted.
                throw;
            }
        }
    }
}
