/*
 * Reads and writes SustentoTributario rows in the ComunEc schema: the sustento codes attached to a
 * TipoDeComprobanteFiscal identified by ConsecutivoTipoComprobante. Single inserts, child inserts
 * inside a caller's LibTrn and detail loads all run stored procedures whose parameters come from
 * the private Parametros helpers. Loading detail for a list of masters replaces each master's
 * DetailSustentoTributario collection. Import rebuilds the whole table from XML. It parses every
 * GpResult element first, then deletes all rows and inserts the parsed ones in one
 * TransactionScope, reporting progress for each record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Security.Permissions;
using System.Security.Principal;
using System.Transactions;

using Cyretra.ComunEc.Ccl.TablasGenEc;

using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.DefGen;

namespace Cyretra.ComunEc.Dal.TablasGenEc {
    /// <summary>
    /// Serves as the detail component for SustentoTributario lists owned by a
    /// TipoDeComprobanteFiscal, and as an import target that replaces the table's contents.
    /// </summary>
    public class clsSustentoTributarioDat: LibData, ILibDataDetailComponent<IList<SustentoTributario>,IList<SustentoTributario>>,ILibDataImport  {
      
         #region Variables
        /// <summary>
        /// Holds the record being inserted. It is set from the first list element at the start of
        /// Insert.
        /// </summary>
        private SustentoTributario CurrentRecord{ get; set; }
        #endregion //Variables
        #region Constructores

         public clsSustentoTributarioDat() {
            // Schema passed to ToSpName for the insert procedures and for GetData. The detail-load
            // procedure name and the import DELETE write the schema into their own strings
            // instead.
            DbSchema = "ComunEc";
         }

        #endregion //Constructores

        #region Funciones Generadas

        /// <summary>
        /// Builds the insert parameters: a return parameter first, then the two integer keys and
        /// the code, which is sent with a length of 2.
        /// </summary>
        private StringBuilder ParametrosActualizacion(SustentoTributario valRecord, eAccionSR valAction) {
            var result = new StringBuilder();
            var pGp = new LibGpParams();
            pGp.AddReturn();
            pGp.AddInInteger("ConsecutivoTipoComprobante", valRecord.ConsecutivoTipoComprobante);
				                                         
            pGp.AddInInteger("ConsecutivoSustento", valRecord.ConsecutivoSustento);
				                                         
            pGp.AddInString("CodigoSustento", valRecord.CodigoSustento, 2);
				                                         
            result = pGp.Get();
            return result;
        }
        /// <summary>
        /// Sends the master key and all of its detail rows as one XML parameter. The XML nests
        /// GpData, GpResult and GpDataSustentoTributario, with one GpDetailSustentoTributario per
        /// detail holding ConsecutivoSustento and CodigoSustento. An empty detail collection yields
        /// an empty GpDataSustentoTributario element, and ConsecutivoTipoComprobante comes only
        /// from the master.
        /// </summary>
        private StringBuilder ParametrosActualizacionDetail(TipoDeComprobanteFiscal valRecord, eAccionSR eAccionSR) {
            var result = new StringBuilder();
            var pDetGp = new LibGpParams();
            pDetGp.AddReturn();
            pDetGp.AddInInteger("ConsecutivoTipoComprobante", valRecord.ConsecutivoTipoComprobante);
            pDetGp.AddInXml("XmlDataDetail", new XElement("GpData", new XElement("GpResult", new XElement("GpDataSustentoTributario",
                from vDetail in valRecord.DetailSustentoTributario select new XElement("GpDetailSustentoTributario", new XElement("ConsecutivoSustento", vDetail.ConsecutivoSustento), new XElement("CodigoSustento", vDetail.CodigoSustento))))));
            result = pDetGp.Get();
            return result;
        }
        /// <summary>
        /// Builds key-only parameters. The return parameter is added first only when
        /// valAddReturnParameter is true.
        /// </summary>
        private StringBuilder ParametrosClave(SustentoTributario valRecord, bool valIncludeTimestamp, bool valAddReturnParameter) {
            var result = new StringBuilder();
            var pGp = new LibGpParams();
            if (valAddReturnParameter) {
                pGp.AddReturn();
            }
            pGp.AddInInteger("ConsecutivoTipoComprobante", valRecord.ConsecutivoTipoComprobante);
				                                         
            pGp.AddInInteger("ConsecutivoSustento", valRecord.ConsecutivoSustento);
				                                         
            result = pGp.Get();
            return result;
        } //ParametrosClave
        /// <summary>
        /// Filters the detail load by the master's key alone, with no return parameter.
        /// </summary>
        private StringBuilder ParametrosDetail(TipoDeComprobanteFiscal valMaster){
           StringBuilder result = new StringBuilder(); 
           LibGpParams parameters = new LibGpParams();
           parameters.AddInInteger("ConsecutivoTipoComprobante", valMaster.ConsecutivoTipoComprobante);
           result = parameters.Get();
           return result;
        }
        #endregion Funciones Generadas
        #region ILibDataDetailComponent<IList<SustentoTributario>> Members

        /// <summary>
        /// Only a stored procedure name is accepted; it is qualified with DbSchema and the rows are
        /// loaded with CmdTimeOut. A query statement or any other message type throws
        /// NotSupportedException.
        /// </summary>
        IList<SustentoTributario> ILibDataDetailComponent<IList<SustentoTributario>, IList<SustentoTributario>>.GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters ) {
            List<SustentoTributario> result = new List<SustentoTributario>();
            LibDatabase DB = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    valProcessMessage = DB.ToSpName(DbSchema,valProcessMessage);
                    result = DB.LoadFromSp<SustentoTributario>(valProcessMessage, valParameters,CmdTimeOut);
                    break;
                case eProcessMessageType.QueryStatement:
                    throw new NotSupportedException();
                default:
                    throw new NotSupportedException();
            }
            DB.Dispose();
            return result;
        }

        /// <summary>
        /// The caller must hold the role "Sustento del Comprobante.Insertar". Otherwise the runtime
        /// throws a security exception before the body runs.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Sustento del Comprobante.Insertar")]
        LibResponse ILibDataDetailComponent<IList<SustentoTributario>, IList<SustentoTributario>>.Insert(IList<SustentoTributario> refRecord, System.Xml.XmlReader valExtended) {
            LibResponse result = new LibResponse();
            string sErrorMessage;
            // Only the first element is inserted. An empty list fails at this indexer before any
            // database work.
            CurrentRecord = refRecord[0];
            // When the before-insert step returns false, nothing is written and the new
            // LibResponse is returned as created.
            if (ExecuteProcessBeforeInsert()) {
                if (Validate(eAccionSR.Insertar, out sErrorMessage)) {
                    LibDatabase DB = new LibDatabase();
                    try {
                        // Runs outside any transaction, and Success takes the procedure call's
                        // result. The LibDatabase is disposed even if the call throws.
                        result.Success = DB.ExecSpNonQueryNonTransaction(DB.ToSpName(DbSchema,"SustentoTributarioINS"),ParametrosActualizacion(CurrentRecord, eAccionSR.Insertar));
                    } finally {
                        DB.Dispose();
                    }
                } else {
                    throw new CyretraValidationException(sErrorMessage);
                }
            }
            return result;
        } //Insert
        /// <summary>
        /// This runs inside the caller's LibTrn, so committing or rolling back is left to the
        /// caller. The master's key and its detail rows (XmlDataDetail) are passed.
        /// </summary>
        public bool InsertChild(TipoDeComprobanteFiscal valRecord, LibTrn insTrn){
            bool result = false;
            result = insTrn.ExecSpNonQuery(insTrn.ToSpName(DbSchema, "SustentoTributarioInsDet"),
                                       ParametrosActualizacionDetail(valRecord, eAccionSR.Insertar)); 
            return result;
        }
        #endregion //ILibDataDetailComponent<IList<SustentoTributario>>Members
        #region Funciones Locales

        /// <summary>
        /// Makes no checks: after ClearValidationInfo the result stays true and the message is
        /// Information's text at that point, so Insert never takes its exception branch.
        /// </summary>
        protected override bool Validate(eAccionSR valAction, out string outErrorMessage) {
            bool result= true;
            ClearValidationInfo();
              outErrorMessage = Information.ToString();
              return result;
        }

        private bool KeyExists(int valConsecutivoTipoComprobante, int valConsecutivoSustento) {
            bool result = false;
            SustentoTributario pAux = new SustentoTributario();
            pAux.ConsecutivoTipoComprobante = valConsecutivoTipoComprobante;
            pAux.ConsecutivoSustento = valConsecutivoSustento;
            LibDatabase DB = new LibDatabase();
            result = DB.ExistsRecord(DbSchema + ".SustentoTributario", "ConsecutivoTipoComprobante", ParametrosClave(pAux, false, false));
            DB.Dispose();
            return result;
        }
        /// <summary>
        /// Opens a new LibDatabase for each master and replaces, rather than merges, its
        /// DetailSustentoTributario with the rows loaded for that master's key. Returns true once
        /// the loop ends, including for an empty list; an exception from a load propagates.
        /// </summary>
        public bool GetDetailAndAppendToMaster(ref List<TipoDeComprobanteFiscal> refMaster) {
            bool result = false;
            foreach (var pMaster in refMaster) {
                LibDatabase dbLib = new LibDatabase();
                pMaster.DetailSustentoTributario = new System.Collections.ObjectModel.ObservableCollection<SustentoTributario>(dbLib.LoadFromSp<SustentoTributario>("ComunEc.Gp_SustentoTributarioSelDet", ParametrosDetail(pMaster), CmdTimeOut));
                dbLib.Dispose();
            }
            result = true;
            return result;
        }

        #endregion //Funciones Locales
        #region ILibDataImport implementation

        LibXmlResult ILibDataImport.Import(XmlReader refRecord, LibProgressManager valManager, bool valShowMessage) {
			try{
				string vMessageToContinue = "";
				Int32 vActualProgress = 0;
				// Lists only the records skipped as duplicates; successful inserts add nothing to
				// it.
				LibXmlResult vLibXmlResult = new LibXmlResult();
				vLibXmlResult.AddTitle("Importación Datos para el DIMM");
				List<SustentoTributario> listOfRecords = ParseToListEntity(refRecord, eAccionSR.Insertar);
				// Existing rows are removed once the new ones are read, in the same transaction as the
				// inserts: an SQL error other than a key clash, or a cancel, puts them back.
				TransactionScope vScope = new TransactionScope();
				LibDatabase vDB = new LibDatabase();
				// Number of parsed records, used as the N in the progress message and as the point
				// where the final report is made.
				Int32 vMaxProgress = listOfRecords.Count();
				try {
					sEliminaDatosSiExisten();
					foreach (var vRecord in listOfRecords) {
						try {
							vDB.ExecSpNonQueryNonTransaction(vDB.ToSpName(DbSchema,"SustentoTributarioINS"), ParametrosActualizacion(vRecord, eAccionSR.Insertar));
						} catch (SqlException e) {
							// A duplicate key is noted under the record's code as information, and
							// the loop moves on to the next record.
							if (LibExceptionMng.IsPrimaryKeyViolation(e)) {
								vLibXmlResult.AddDetailWithAttribute(vRecord.CodigoSustento, "Ya existe", eXmlResultType.Information);
							} else {
								throw;
							}
						}
						// Cancellation is checked after the current record has been inserted; the loop
						// stops and the transaction is not completed.
						if (valManager.CancellationPending) {
							break;
						}
						vActualProgress++;
						// The message counts the record just inserted. The first record shows
						// "Insertando 1 de N".
						vMessageToContinue = string.Format("Insertando {0:n0} de {1:n0}", vActualProgress, vMaxProgress);
						// The last argument is false for every record except the last, which
						// passes valShowMessage; with 3 records the calls send false, false,
						// valShowMessage. A cancelled run breaks before that final call.
						valManager.ReportProgress(vActualProgress, "Ejecutando por favor espere...", vMessageToContinue, vActualProgress < vMaxProgress ? false : valShowMessage);
					}
					if (!valManager.CancellationPending) {
						// The scope is disposed in the finally below, and that commits only if
						// Complete has run here first.
						vScope.Complete();
					}
				} finally {
					vDB.Dispose();
					vScope.Dispose();
				}
				return vLibXmlResult;
			} catch (Exception) {
				throw;
			}
		} //Import
		
		/// <summary>
		/// Loads the whole XML into memory and makes one record for each GpResult element at any
		/// depth. Each element must have ConsecutivoTipoComprobante, ConsecutivoSustento and
		/// CodigoSustento children, or .Value on the null Element throws NullReferenceException.
		/// Because Import parses before it deletes anything, such a failure leaves the table
		/// untouched.
		/// </summary>
		private List<SustentoTributario> ParseToListEntity(XmlReader valXmlEntityReader, eAccionSR valAction) {
			List<SustentoTributario> vResult = new List<SustentoTributario>();
			SustentoTributario vRecord;
			XDocument vXmlDocument = XDocument.Load(valXmlEntityReader);
			IEnumerable<XElement> vXmlResults = from vRecords in vXmlDocument.Descendants("GpResult") select vRecords;
			foreach (XElement vRecordNode in vXmlResults) {
				vRecord = new SustentoTributario();
				vRecord.ConsecutivoTipoComprobante = LibConvert.ToInt(vRecordNode.Element("ConsecutivoTipoComprobante").Value);
                vRecord.ConsecutivoSustento = LibConvert.ToInt(vRecordNode.Element("ConsecutivoSustento").Value);
                vRecord.CodigoSustento = vRecordNode.Element("CodigoSustento").Value;
                
				
				vResult.Add(vRecord);
			}
			return vResult;
		}
		
		/// <summary>
		/// Deletes every row in the table with no key filter. Import calls it after parsing, inside
		/// its transaction.
		/// </summary>
		private void sEliminaDatosSiExisten() {
			try {
				LibDatabase vDb = new LibDatabase();
				string vQuery = "DELETE FROM COMUNEC.SustentoTributario";
				vDb.Execute(vQuery);
				vDb.Dispose();
			} catch (Exception) {
				throw;
			}
		}
		#endregion //ILibDataImport implementation
    } //End of class clsSustentoTributarioDat
} //End of namespace Cyretra.ComunEc.Dal.TablasGenEc
