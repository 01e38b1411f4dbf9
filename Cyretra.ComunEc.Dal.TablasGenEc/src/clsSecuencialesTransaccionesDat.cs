/*
 * Reads and writes SecuencialesTransacciones rows, the transaction codes attached to a
 * TipoDeComprobanteFiscal master, through stored procedures in the ComunEc schema. Each Parametros
 * helper turns a record or a master into the parameter text the database calls receive. Single-row
 * inserts use ParametrosActualizacion, whole detail sets use the XML built by
 * ParametrosActualizacionDetail, and detail reads are keyed by the master's consecutive alone.
 * InsertChild writes inside a transaction owned by the caller, while GetDetailAndAppendToMaster
 * fills the detail collections of masters already loaded. Import parses an entire XML file first,
 * then empties the table and reinserts the parsed rows under one TransactionScope.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Permissions;
using System.Text;
using System.Transactions;
using System.Xml;
using System.Xml.Linq;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Dal;

namespace Cyretra.ComunEc.Dal.TablasGenEc {
    public class clsSecuencialesTransaccionesDat : LibData, ILibDataDetailComponent<IList<SecuencialesTransacciones>, IList<SecuencialesTransacciones>>, ILibDataImport {
        #region Variables
        /// <summary>
        /// Holds the record Insert works on. Insert sets it from the first element of its list
        /// before the before-insert step and validation run, and it stays on the instance after the
        /// call returns.
        /// </summary>
        SecuencialesTransacciones _CurrentRecord = null;
        #endregion //Variables
        #region Propiedades

        SecuencialesTransacciones CurrentRecord {
            get {
                return _CurrentRecord;
            }
            set {
                _CurrentRecord = value;
            }
        }
        #endregion //Propiedades
        #region Constructores
        /// <summary>
        /// ToSpName prefixes this DbSchema to each procedure name, and KeyExists puts it before the
        /// table name, giving "ComunEc.SecuencialesTransacciones".
        /// </summary>
        public clsSecuencialesTransaccionesDat():base() {
            base.DbSchema = "ComunEc";
        } //clsSecuencialesTransaccionesDat
        #endregion //Constructores
        #region Metodos Generados

        private StringBuilder ParametrosActualizacion(SecuencialesTransacciones valRecord, eAccionSR valAction) {
            // Builds the full row parameters in a fixed order: the return value first, then the
            // two key integers, then the code declared with length 2. Both Insert and Import send
            // this set to SecuencialesTransaccionesINS.
            StringBuilder Parametros = new StringBuilder();
            LibGpParams param = new LibGpParams();
            param.AddReturn();
            param.AddInInteger("ConsecutivoTipoComprobante", valRecord.ConsecutivoTipoComprobante);
            param.AddInInteger("ConsecutivoDeTransacciones", valRecord.ConsecutivoDeTransacciones);
            param.AddInString("CodigoTransacciones", valRecord.CodigoTransacciones, 2);
            Parametros = param.Get();
            return Parametros;
        }//ParametrosActualizacion

        /// <summary>
        /// Detail operations are identified by the master's consecutive alone; XmlDataDetail
        /// carries the master's detail rows.
        /// </summary>
        private StringBuilder ParametrosActualizacionDetail(TipoDeComprobanteFiscal valRecord, eAccionSR eAccionSR) {
            StringBuilder Parametros = new StringBuilder();
            LibGpParams param = new LibGpParams();
            param.AddReturn();
            param.AddInInteger("ConsecutivoTipoComprobante", valRecord.ConsecutivoTipoComprobante);
            // For a master with consecutive 7 and details (1, "01") and (2, "02"), the XML is
            // GpData/GpResult/GpDataSecuencialesTransacciones holding two
            // GpDetailSecuencialesTransacciones elements, each with its ConsecutivoDeTransacciones
            // and CodigoTransacciones. The master key is not repeated per row; it travels once in
            // ConsecutivoTipoComprobante. A master with no details yields an empty
            // GpDataSecuencialesTransacciones element.
            param.AddInXml("XmlDataDetail", new XElement("GpData", new XElement("GpResult", new XElement("GpDataSecuencialesTransacciones",
                from vDetail in valRecord.DetailSecuencialesTransacciones select new XElement("GpDetailSecuencialesTransacciones", new XElement("ConsecutivoDeTransacciones", vDetail.ConsecutivoDeTransacciones), new XElement("CodigoTransacciones", vDetail.CodigoTransacciones))))));
            Parametros = param.Get();
            return Parametros;
        }//ParametrosActualizacionDetail
        
        private StringBuilder ParametrosClave(SecuencialesTransacciones valRecord, bool valIncludeTimestamp, bool valAddReturnParameter) {
            StringBuilder Parametros = new StringBuilder();
            LibGpParams param = new LibGpParams();
            // Callers decide whether a return parameter is included; KeyExists passes false, so
            // only the two key integers reach ExistsRecord.
            if (valAddReturnParameter) {
                param.AddReturn();
            }
            param.AddInInteger("ConsecutivoTipoComprobante", valRecord.ConsecutivoTipoComprobante);
            param.AddInInteger("ConsecutivoDeTransacciones", valRecord.ConsecutivoDeTransacciones);
            Parametros = param.Get();
            return Parametros;
        }//ParametrosClave

        private StringBuilder ParametrosDetail(TipoDeComprobanteFiscal valMaster) {
            StringBuilder Parametros = new StringBuilder();
            LibGpParams param = new LibGpParams();
            // Only the master key is sent; GetDetailAndAppendToMaster builds this once per master
            // to load that master's detail rows.
            param.AddInInteger("ConsecutivoTipoComprobante", valMaster.ConsecutivoTipoComprobante);
            Parametros = param.Get();
            return Parametros;
        }//ParametrosDetail

        IList<SecuencialesTransacciones> ILibDataDetailComponent<IList<SecuencialesTransacciones>, IList<SecuencialesTransacciones>>.GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            List<SecuencialesTransacciones> rList = new List<SecuencialesTransacciones>();
            LibDatabase LibDB = new LibDatabase();
            // Only stored-procedure requests are served: the name in valProcessMessage is
            // qualified with DbSchema before loading, and any other message type throws
            // NotSupportedException.
            switch (valType) {
                case eProcessMessageType.SpName:
                    valProcessMessage = LibDB.ToSpName(base.DbSchema, valProcessMessage);
                    rList = LibDB.LoadFromSp<SecuencialesTransacciones>(valProcessMessage, valParameters, base.CmdTimeOut);
                    break;
                default:
                    throw new NotSupportedException();
            }
            LibDB.Dispose();
            return rList;
        }//GetData

        [PrincipalPermission(SecurityAction.Demand, Role = "Secuenciales Transacciones.Insertar")]
        LibResponse ILibDataDetailComponent<IList<SecuencialesTransacciones>, IList<SecuencialesTransacciones>>.Insert(IList<SecuencialesTransacciones> refRecord, XmlReader valExtended) {
            LibResponse Response = new LibResponse();
            string mMessageResult = "";
            // Only the first element of refRecord is inserted and further elements are not read;
            // with an empty List the indexer throws before any database call.
            CurrentRecord = refRecord[0];
            // If the before-insert step returns false, nothing is written and the Response comes
            // back as constructed. A failed validation instead throws CyretraValidationException
            // carrying the validation message.
            if (ExecuteProcessBeforeInsert()) {
                if (this.Validate(eAccionSR.Insertar, out mMessageResult)) {
                    LibDatabase LibDB = new LibDatabase();
                    // Disposing in finally releases the database object even when the procedure
                    // call throws.
                    try {
                        Response.Success = LibDB.ExecSpNonQueryNonTransaction(LibDB.ToSpName(base.DbSchema, "SecuencialesTransaccionesINS"), ParametrosActualizacion(CurrentRecord, eAccionSR.Insertar));
                    } finally {
                        LibDB.Dispose();
                    }
                }
                else {
                    throw new CyretraValidationException(mMessageResult);
                }
            }
            return Response;
        }//Insert

        public bool InsertChild(TipoDeComprobanteFiscal valRecord, LibTrn insTrn) {
            bool Result = false;
            // Runs on the caller's LibTrn, so the detail rows are written inside the caller's
            // transaction and commit or roll back with it.
            Result = insTrn.ExecSpNonQuery(insTrn.ToSpName(base.DbSchema, "SecuencialesTransaccionesInsDet"), ParametrosActualizacionDetail(valRecord, eAccionSR.Insertar));
            return Result;
        }
        protected override bool Validate(eAccionSR valAction, out string outErrorMessage) {
            bool result = true;
            ClearValidationInfo();
            outErrorMessage = Information.ToString();
            return result;
        }
        private bool KeyExists(int valConsecutivoTipoComprobante, int valConsecutivoDeTransacciones) {
            bool mExists = false;
            SecuencialesTransacciones mRecord = new SecuencialesTransacciones();
            mRecord.ConsecutivoTipoComprobante = valConsecutivoTipoComprobante;
            mRecord.ConsecutivoDeTransacciones = valConsecutivoDeTransacciones;
            LibDatabase LibDB = new LibDatabase();
            mExists = LibDB.ExistsRecord(DbSchema + ".SecuencialesTransacciones", "ConsecutivoTipoComprobante", ParametrosClave(mRecord, false, false));
            LibDB.Dispose();
            return mExists;
        }//KeyExists

        public bool GetDetailAndAppendToMaster(ref List<TipoDeComprobanteFiscal> refMaster) {
            bool mResult = false;
            // One LoadFromSp call is made per master, each with its own LibDatabase, and any
            // existing detail collection is replaced rather than merged. An empty master list
            // makes no calls and still returns true.
            foreach (TipoDeComprobanteFiscal actual in refMaster) {
                LibDatabase LibDB = new LibDatabase();
                actual.DetailSecuencialesTransacciones = new System.Collections.ObjectModel.ObservableCollection<SecuencialesTransacciones>(LibDB.LoadFromSp<SecuencialesTransacciones>(LibDB.ToSpName(DbSchema, "SecuencialesTransaccionesSelDet"), ParametrosDetail(actual), CmdTimeOut));
                LibDB.Dispose();
            }
            // true is returned whenever no exception escapes the loop. A failure in any load
            // propagates and leaves the earlier masters already filled.
            mResult = true;
            return mResult;
        } //GetDetailAndAppendToMaster
        #endregion Metodos Generados
        #region Metodos Generados ILibDataImport

        LibXmlResult ILibDataImport.Import(XmlReader refRecord, LibProgressManager valManager, bool valShowMessage) {

            try {
                string mMessageStatus = "";
                int i = 0;
                LibXmlResult result = new LibXmlResult();
                result.AddTitle("Importación Datos para el DIMM");
                // Parsing runs before the transaction and the delete, so a malformed file throws
                // here and leaves the table untouched.
                List<SecuencialesTransacciones> mListEntity = ParseToListEntity(refRecord, eAccionSR.Insertar);
                // Every existing row is removed once the whole XML is parsed, so rows for voucher
                // types absent from the file are lost. The removal and the inserts share one
                // transaction: an SQL error other than a key clash, or a cancel, puts the old rows
                // back.
                TransactionScope scope = new TransactionScope();
                LibDatabase db = new LibDatabase();
                int mTotalRegistros = mListEntity.Count();
                try {
                    sEliminaDatosSiExisten();
                    foreach (SecuencialesTransacciones actual in mListEntity) {
                        try {
                            db.ExecSpNonQueryNonTransaction(db.ToSpName(base.DbSchema, "SecuencialesTransaccionesINS"), ParametrosActualizacion(actual, eAccionSR.Insertar));
                        } catch (SqlException ex) {
                            // Because the table was emptied just before, a key clash comes from a
                            // key repeated within the file. The later row is skipped and listed
                            // under its CodigoTransacciones while the loop goes on.
                            if (LibExceptionMng.IsPrimaryKeyViolation(ex)) {
                                result.AddDetailWithAttribute(actual.CodigoTransacciones, "Ya existe", eXmlResultType.ErrorForeign);
                            } else {
                                throw;
                            }
                        }
                        // Cancellation is checked after the current record has been inserted; the
                        // loop stops and the transaction is not completed.
                        if (valManager.CancellationPending) {
                            break;
                        }
                        i++;
                        // The status text counts the record just inserted: with 3 records the first
                        // message reads "Insertando 1 de 3".
                        mMessageStatus = string.Format("Insertando {0:n0} de {1:n0}", i, mTotalRegistros);
                        // The last argument passes valShowMessage only on the final record: with 3
                        // records, calls 1 and 2 pass false and call 3 passes valShowMessage.
                        valManager.ReportProgress(i, "Ejecutando por favor espere...", mMessageStatus, ((i >= mTotalRegistros) ? valShowMessage : false));
                    }
                    // CancellationPending is read again here, so a cancel that arrives after the
                    // last record still leaves the scope uncompleted, and the whole import is
                    // rolled back.
                    if (!valManager.CancellationPending) {
                        scope.Complete();
                    }
                } finally {
                    db.Dispose();
                    scope.Dispose();
                }
                // The result is returned even after a cancel. It holds the title and any skipped
                // duplicate rows, not whether the data was kept.
                return result;
            } catch (Exception) {
                throw;
            }
        }
        private List<SecuencialesTransacciones> ParseToListEntity(XmlReader valXmlEntityReader, eAccionSR valAction) {
            List<SecuencialesTransacciones> rList = new List<SecuencialesTransacciones>();
            SecuencialesTransacciones mRecord;
            // The whole XML is loaded into memory, and every GpResult element at any depth becomes
            // one record. For example, a GpResult with children 5, 3 and "01" yields
            // ConsecutivoTipoComprobante 5, ConsecutivoDeTransacciones 3 and CodigoTransacciones
            // "01".
            XDocument xDoc = XDocument.Load(valXmlEntityReader);
            IEnumerable<XElement> Elements = xDoc.Descendants("GpResult").Select(vRecord => vRecord);
            foreach (XElement recordElement in Elements) {
                mRecord = new SecuencialesTransacciones();
                // A missing child element makes Element return null, and reading Value then throws
                // NullReferenceException, which aborts the import before any row is deleted.
                mRecord.ConsecutivoTipoComprobante = LibConvert.ToInt(recordElement.Element("ConsecutivoTipoComprobante").Value);
                mRecord.ConsecutivoDeTransacciones = LibConvert.ToInt(recordElement.Element("ConsecutivoDeTransacciones").Value);
                mRecord.CodigoTransacciones = recordElement.Element("CodigoTransacciones").Value;
                rList.Add(mRecord);
            }
            return rList;
        } 
        private void sEliminaDatosSiExisten() {
            try {
                LibDatabase LibDB = new LibDatabase();
                // Every row of the table is removed by this single statement; Import calls it only
                // after the file has parsed without error.
                string vQuery = "DELETE FROM COMUNEC.SecuencialesTransacciones";
                LibDB.Execute(vQuery);
                LibDB.Dispose();
            } catch (Exception) {
                throw;
            }
        }//sEliminaDatosSiExisten
        #endregion Metodos Generados ILibDataImport
    } //End of class clsSecuencialesTransaccionesDat

} //End of namespace Cyretra.ComunEc.Dal.TablasGenEc
