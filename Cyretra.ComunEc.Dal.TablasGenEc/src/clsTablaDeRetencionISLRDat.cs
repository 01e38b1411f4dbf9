/*
 * Data-access component for the retention-rate table in the "ComunEc" schema. It turns records
 * into parameter lists for stored procedures named after the table with the INS, UPD, DEL and
 * UPDFromFile suffixes, and loads records as entity lists, XML or connect documents. It also
 * validates records and imports them from XML. Insert, Update, Delete and ValidateAll first store
 * the record in CurrentRecord, and Validate reads it from there, so that field must be set before
 * any validation runs. Messages gathered by BuildValidationInfo are cleared at the start of each
 * Validate call and read back from Information.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Data.SqlClient;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Dal;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.Dal.Brl;
using LibCyretra.Aos.Catching;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using System.Threading;

namespace Cyretra.ComunEc.Dal.TablasGenEc {
    /// <summary>
    /// The interface members are implemented explicitly, so callers reach them only through the
    /// interface types, not through a clsTablaDeRetencionISLRDat reference.
    /// </summary>
    public class clsTablaDeRetencionISLRDat:LibData, ILibDataComponentWithSearch<IList<TablaDeRetencionISLR>, IList<TablaDeRetencionISLR>>, ILibDataFKSearch, ILibDataImport {
        /// <summary>
        /// Holds the record being processed by the current call. Validate takes no record argument
        /// and reads this field instead.
        /// </summary>
        TablaDeRetencionISLR _CurrentRecord = null;
        TablaDeRetencionISLR CurrentRecord {
            get { return _CurrentRecord; }
            set { _CurrentRecord = value; }
        }

        /// <summary>
        /// DbSchema feeds ToSpName and the table names in QueryInfo and KeyExists. Insert and
        /// Import spell "ComunEc.TablaDeRetencionISLR" literally, so changing DbSchema alone does
        /// not change the table they number.
        /// </summary>
        public clsTablaDeRetencionISLRDat() {
            DbSchema = "ComunEc";
        }

        /// <summary>
        /// Builds the full parameter list shared by the insert, update and import procedures. The
        /// string lengths (5 for codes, 250 for Concepto, 10 for the operator) and the 2 decimal
        /// places on the percentage are passed with each value.
        /// </summary>
        StringBuilder ParametrosActualizacion(TablaDeRetencionISLR valRecord, eAccionSR valAction) {
            StringBuilder vResult = new StringBuilder();
            LibGpParams vParams = new LibGpParams();
            vParams.AddReturn();
            vParams.AddInDateFormat("DateFormat");
            vParams.AddInInteger("Consecutivo", valRecord.Consecutivo);
            vParams.AddInString("Codigo", valRecord.Codigo, 5);
            vParams.AddInString("Concepto", valRecord.Concepto, 250);
            vParams.AddInDecimal("PorcentajeRetencion", valRecord.PorcentajeRetencion, 2);
            vParams.AddInDateTime("FechaDeInicio", valRecord.FechaDeInicio);
            vParams.AddInDateTime("FechaDeFinalizacion", valRecord.FechaDeFinalizacion);
            // The two flags are sent through their AsBool counterparts, while ParseToListEntity
            // fills the string properties IngresaPorcentaje and UsaNoComprobante.
            vParams.AddInBoolean("IngresaPorcentaje", valRecord.IngresaPorcentajeAsBool);
            vParams.AddInBoolean("UsaNoComprobante", valRecord.UsaNoComprobanteAsBool);
            vParams.AddInString("CodBIOriginal", valRecord.CodBIOriginal, 5);
            vParams.AddInString("CodRETOriginal", valRecord.CodRETOriginal, 5);
            vParams.AddInString("CodBIVigente", valRecord.CodBIVigente, 5);
            vParams.AddInString("CodRETVigente", valRecord.CodRETVigente, 5);
            vParams.AddInString("codAnexoActual", valRecord.codAnexoActual, 5);
            // The operator comes from the current thread's principal. The cast throws
            // InvalidCastException if that identity is not a CustomIdentity.
            vParams.AddInString("NombreOperador", ((CustomIdentity)Thread.CurrentPrincipal.Identity).Login, 10);
            // The modification date is always today's date from LibDate, whatever the record
            // holds.
            vParams.AddInDateTime("FechaUltimaModificacion", LibDate.Today());
            // Only the Actualizar action adds the record's timestamp. Insert passes Insertar and
            // sends none. Import passes Actualizar and so does send it.
            if (valAction == eAccionSR.Actualizar) {
                vParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            vResult = vParams.Get();
            return vResult;
        }

        /// <summary>
        /// Builds a key-only parameter list on Consecutivo. Delete asks for the return parameter
        /// and the timestamp, while KeyExists asks for neither.
        /// </summary>
        StringBuilder ParametrosClave(TablaDeRetencionISLR valRecord, bool valIncludeTimestamp, bool valAddReturnParameter) {
            StringBuilder vResult = new StringBuilder();
            LibCyretra.Aos.Base.LibGpParams vParams = new LibCyretra.Aos.Base.LibGpParams();
            if (valAddReturnParameter) {
                vParams.AddReturn();
            }
            vParams.AddInInteger("Consecutivo", valRecord.Consecutivo);
            if (valIncludeTimestamp) {
                vParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            vResult = vParams.Get();
            return vResult;
        }

        LibResponse ILibDataComponent<IList<TablaDeRetencionISLR>, IList<TablaDeRetencionISLR>>.CanBeChoosen(IList<TablaDeRetencionISLR> refRecord, eAccionSR valAction) {
            LibResponse vResult = new LibResponse();
            // Only the first element is read. An empty list makes the indexer throw before any
            // check runs.
            TablaDeRetencionISLR vRecord = refRecord[0];
            StringBuilder vSql = new StringBuilder();
            string vErrorMessage = "";
            LibDatabase vLibDat = new LibDatabase();
            if (valAction == eAccionSR.Eliminar) {
                if (vSql.Length == 0) {
                    vResult.Success = true;
                }
            } else {
                vResult.Success = true;
            }
            vLibDat.Dispose();
            if (!vResult.Success) {
                vErrorMessage = LibResMsg.InfoForeignKeyCanNotBeDeleted(vSql.ToString());
                throw new CyretraAlertException(vErrorMessage);
            }
            return vResult;
        }

        /// <summary>
        /// Deletes the first record by Consecutivo. For Eliminar every validation check returns
        /// true early, so the record passes on to the DEL procedure together with its timestamp.
        /// </summary>
        LibResponse ILibDataComponent<IList<TablaDeRetencionISLR>, IList<TablaDeRetencionISLR>>.Delete(IList<TablaDeRetencionISLR> refRecord) {
            LibResponse vResult = new LibResponse();
            string vErrorMessage = "";
            CurrentRecord = refRecord[0];
            if (Validate(eAccionSR.Eliminar, out vErrorMessage)) {
                LibDatabase vLibDat = new LibDatabase();
                try {
                    vResult.Success = vLibDat.ExecSpNonQueryNonTransaction(vLibDat.ToSpName(DbSchema, "TablaDeRetencionISLRDEL"), ParametrosClave(CurrentRecord, true, true));
                } finally {
                    vLibDat.Dispose();
                }
            } else {
                throw new CyretraValidationException(vErrorMessage);
            }
            return vResult;
        }

        /// <summary>
        /// Loads entities in one of two ways. SpName prefixes the schema via ToSpName before
        /// calling the procedure, while Message passes the text straight to LoadData. Any other
        /// message type throws ProgrammerMissingCodeException.
        /// </summary>
        IList<TablaDeRetencionISLR> ILibDataComponent<IList<TablaDeRetencionISLR>, IList<TablaDeRetencionISLR>>.GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            List<TablaDeRetencionISLR> vResult = new List<TablaDeRetencionISLR>();
            LibDatabase vLibDat = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    valProcessMessage = vLibDat.ToSpName(DbSchema, valProcessMessage);
                    vResult = vLibDat.LoadFromSp<TablaDeRetencionISLR>(valProcessMessage, valParameters, CmdTimeOut);
                    break;
                case eProcessMessageType.Message:
                    vResult = vLibDat.LoadData<TablaDeRetencionISLR>(valProcessMessage, CmdTimeOut, valParameters);
                    break;
                default:
                    throw new ProgrammerMissingCodeException();
            }
            vLibDat.Dispose();
            return vResult;
        }

        /// <summary>
        /// Inserts the first record of the list. If ExecuteProcessBeforeInsert returns false,
        /// nothing is validated or written and the new LibResponse is returned as created.
        /// </summary>
        LibResponse ILibDataComponent<IList<TablaDeRetencionISLR>, IList<TablaDeRetencionISLR>>.Insert(IList<TablaDeRetencionISLR> refRecord) {
            LibResponse vResult = new LibResponse();
            string vErrorMessage = "";
            CurrentRecord = refRecord[0];
            if (ExecuteProcessBeforeInsert()) {
                if (Validate(eAccionSR.Insertar, out vErrorMessage)) {
                    LibDatabase vLibDat = new LibDatabase();
                    try {
                        // The key is assigned after validation, so validation sees the incoming
                        // Consecutivo. IsValidConsecutivo returns true for Insertar without
                        // checking it.
                        CurrentRecord.Consecutivo = vLibDat.NextLngConsecutive("ComunEc.TablaDeRetencionISLR", "Consecutivo", "");
                        vResult.Success = vLibDat.ExecSpNonQueryNonTransaction(vLibDat.ToSpName(DbSchema, "TablaDeRetencionISLRINS"), ParametrosActualizacion(CurrentRecord, eAccionSR.Insertar));
                    } finally {
                        vLibDat.Dispose();
                    }
                } else {
                    throw new CyretraValidationException(vErrorMessage);
                }
            }
            return vResult;
        }

        /// <summary>
        /// Returns XML instead of entities. Unlike GetData, the SpName case does not apply
        /// ToSpName, so the caller must pass the full procedure name.
        /// </summary>
        XElement ILibDataComponent<IList<TablaDeRetencionISLR>, IList<TablaDeRetencionISLR>>.QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            XElement vResult = null;
            LibDatabase vLibDat = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.QueryInfo:
                    // Only "ProximoConsecutivo" is answered, as the next number wrapped in a
                    // "Consecutivo" element. Any other QueryInfo message leaves the result null.
                    if (valProcessMessage.Equals("ProximoConsecutivo")) {
                        vResult = LibXml.ValueToXElement(vLibDat.NextLngConsecutive(DbSchema + ".TablaDeRetencionISLR", "Consecutivo", valParameters), "Consecutivo");
                    }
                    break;
                case eProcessMessageType.SpName:
                    vResult = LibXml.ToXElement(vLibDat.LoadFromSp(valProcessMessage, valParameters, CmdTimeOut));
                    break;
                case eProcessMessageType.Message:
                    vResult = LibXml.ToXElement(vLibDat.LoadData(valProcessMessage, CmdTimeOut, valParameters));
                    break;
                default:
                    throw new ProgrammerMissingCodeException();
            }
            vLibDat.Dispose();
            return vResult;
        }

        /// <summary>
        /// Same flow as Insert, but it keeps the record's own Consecutivo and sends the timestamp.
        /// A false result from ExecuteProcessBeforeUpdate returns the LibResponse untouched.
        /// </summary>
        LibResponse ILibDataComponent<IList<TablaDeRetencionISLR>, IList<TablaDeRetencionISLR>>.Update(IList<TablaDeRetencionISLR> refRecord) {
            LibResponse vResult = new LibResponse();
            string vErrorMessage = "";
            CurrentRecord = refRecord[0];
            if (ExecuteProcessBeforeUpdate()) {
                if (Validate(eAccionSR.Actualizar, out vErrorMessage)) {
                    LibDatabase vLibDat = new LibDatabase();
                    try {
                        vResult.Success = vLibDat.ExecSpNonQueryNonTransaction(vLibDat.ToSpName(DbSchema, "TablaDeRetencionISLRUPD"), ParametrosActualizacion(CurrentRecord, eAccionSR.Actualizar));
                    } finally {
                        vLibDat.Dispose();
                    }
                } else {
                    throw new CyretraValidationException(vErrorMessage);
                }
            }
            return vResult;
        }

        /// <summary>
        /// Validate is called before the &amp;&amp; test, so a failed record never stops later ones
        /// from being checked. For example, with three records where only the second fails, all
        /// three are validated and the result is false. CurrentRecord is left on the last record.
        /// </summary>
        bool ILibDataComponent<IList<TablaDeRetencionISLR>, IList<TablaDeRetencionISLR>>.ValidateAll(IList<TablaDeRetencionISLR> refRecords, eAccionSR valAction, StringBuilder refErrorMessage) {
            bool vResult = true;
            string vErrorMessage = "";
            foreach (TablaDeRetencionISLR vRecord in refRecords) {
                CurrentRecord = vRecord;
                // Every record is validated, also after one fails, and each message is appended.
                vResult = Validate(valAction, out vErrorMessage) && vResult;
                // Only non-empty messages are appended, one line per record that produced text.
                if (!vErrorMessage.IsNullOrEmpty(true)) {
                    refErrorMessage.AppendLine(vErrorMessage);
                }
            }
            return vResult;
        }
        /// <summary>
        /// No specialized action is handled here, and every call throws
        /// ProgrammerMissingCodeException.
        /// </summary>
        LibResponse ILibDataComponent<IList<TablaDeRetencionISLR>, IList<TablaDeRetencionISLR>>.SpecializedUpdate(IList<TablaDeRetencionISLR> refRecord, string valSpecializedAction) {
            throw new ProgrammerMissingCodeException();
        }

        /// <summary>
        /// ClearValidationInfo runs first so that messages from a previous record, as in the
        /// ValidateAll loop, do not carry over. The ternaries run every check and keep a failure.
        /// For example, if Consecutivo passes but FechaDeInicio fails, the result stays false even
        /// when FechaDeFinalizacion passes, and outErrorMessage holds the gathered text.
        /// </summary>
        protected override bool Validate(eAccionSR valAction, out string outErrorMessage) {
            bool vResult = true;
            ClearValidationInfo();
            vResult = IsValidConsecutivo(valAction, CurrentRecord.Consecutivo);
            vResult = IsValidFechaDeInicio(valAction, CurrentRecord.FechaDeInicio) ? vResult : false;
            vResult = IsValidFechaDeFinalizacion(valAction, CurrentRecord.FechaDeFinalizacion) ? vResult : false;
            outErrorMessage = Information.ToString();
            return vResult;
        }

        /// <summary>
        /// Consultar, Eliminar and Insertar pass at once. For other actions, such as Actualizar, a
        /// Consecutivo of 0 records a required-field message and fails.
        /// </summary>
        bool IsValidConsecutivo(eAccionSR valAction, int valConsecutivo) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar || valAction == eAccionSR.Insertar) {
                return true;
            }
            if (valConsecutivo == 0) {
                BuildValidationInfo(MsgRequiredField("Consecutivo"));
                vResult = false;
            } else if (valAction == eAccionSR.Insertar) {
                if (KeyExists(valConsecutivo)) {
                    BuildValidationInfo(MsgFieldValueAlreadyExist("Consecutivo", valConsecutivo));
                    vResult = false;
                }
            }
            return vResult;
        }

        /// <summary>
        /// Skipped for Eliminar and Consultar. Otherwise the start date fails when LibDefGen
        /// reports it beyond its date limit, and the message comes from LibDefGen.
        /// </summary>
        bool IsValidFechaDeInicio(eAccionSR valAction, DateTime valFechaDeInicio) {
            bool vResult = true;
            if (valAction == eAccionSR.Eliminar || valAction == eAccionSR.Consultar) {
                return true;
            }
            if (LibDefGen.DateIsGreaterThanDateLimitForEnterData(valFechaDeInicio, false, valAction)) {
                BuildValidationInfo(LibDefGen.MessageDateRestrictionDemoProgram());
                vResult = false;
            }
            return vResult;
        }

        /// <summary>
        /// Same rule as the start date, applied to the end date. An empty end date from an import
        /// also goes through this check.
        /// </summary>
        bool IsValidFechaDeFinalizacion(eAccionSR valAction, DateTime valFechaDeFinalizacion) {
            bool vResult = true;
            if (valAction == eAccionSR.Eliminar || valAction == eAccionSR.Consultar) {
                return true;
            }
            if (LibDefGen.DateIsGreaterThanDateLimitForEnterData(valFechaDeFinalizacion, false, valAction)) {
                BuildValidationInfo(LibDefGen.MessageDateRestrictionDemoProgram());
                vResult = false;
            }
            return vResult;
        }

        /// <summary>
        /// Builds a throwaway record only so that ParametrosClave can be reused. It asks for no
        /// return and no timestamp parameter, matching what ExistsRecord is given here.
        /// </summary>
        bool KeyExists(int valConsecutivo) {
            bool vResult = false;
            TablaDeRetencionISLR vRecord = new TablaDeRetencionISLR();
            vRecord.Consecutivo = valConsecutivo;
            LibDatabase vLibDat = new LibDatabase();
            vResult = vLibDat.ExistsRecord(DbSchema + ".TablaDeRetencionISLR", "Consecutivo", ParametrosClave(vRecord, false, false));
            vLibDat.Dispose();
            return vResult;
        }

        /// <summary>
        /// refResulset is replaced by whatever LoadForConnect returns. The result is true only when
        /// that document has a root element with child nodes, so a null document, a missing root or
        /// an empty root all give false.
        /// </summary>
        bool ILibDataFKSearch.ConnectFk(ref XmlDocument refResulset, eProcessMessageType valType, string valProcessMessage, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            LibDatabase vLibDat = new LibDatabase();
            refResulset = vLibDat.LoadForConnect(valProcessMessage, valXmlParamsExpression, CmdTimeOut);
            if (refResulset != null && refResulset.DocumentElement != null && refResulset.DocumentElement.HasChildNodes) {
                vResult = true;
            }
            vLibDat.Dispose();
            return vResult;
        }

        /// <summary>
        /// Each GpResult element anywhere in the document becomes one entity. Consecutivo is not
        /// read here; Import assigns it later. Missing elements for the fields read make
        /// Element(...) return null and throw.
        /// </summary>
        private List<TablaDeRetencionISLR> ParseToListEntity(XmlReader valXmlEntityReader, eAccionSR valAction) {
            List<TablaDeRetencionISLR> vResult = new List<TablaDeRetencionISLR>();
            TablaDeRetencionISLR vEntity;
            XDocument vXDoc = XDocument.Load(valXmlEntityReader);
            var vXelements = from vRecord in vXDoc.Descendants("GpResult")
                             select vRecord;
            foreach (var vXelem in vXelements) {
                vEntity = new TablaDeRetencionISLR();
                vEntity.Codigo = vXelem.Element("Codigo").Value;
                vEntity.Concepto = vXelem.Element("Concepto").Value;
                // The percentage is converted to a decimal with 2 places, the same precision
                // ParametrosActualizacion declares.
                vEntity.PorcentajeRetencion = vXelem.Element("PorcentajeRetencion").ToDec(2);
                vEntity.FechaDeInicio = vXelem.Element("FechaDeInicio").ToDate();
                // An empty end date (a rate with no end) is stored as the empty date; a missing
                // FechaDeFinalizacion element throws instead, as do missing elements for the other
                // fields read here.
                if (vXelem.Element("FechaDeFinalizacion").Value == "") {
                    vEntity.FechaDeFinalizacion = LibDate.EmptyDate();
                } else {
                    vEntity.FechaDeFinalizacion = vXelem.Element("FechaDeFinalizacion").ToDate();
                }
                vEntity.IngresaPorcentaje = vXelem.Element("IngresaPorcentaje").Value;
                vEntity.UsaNoComprobante = vXelem.Element("UsaNoComprobante").Value;
                vEntity.CodBIOriginal = vXelem.Element("CodBIOriginal").Value;
                vEntity.CodRETOriginal = vXelem.Element("CodRETOriginal").Value;
                vEntity.CodBIVigente = vXelem.Element("CodBIVigente").Value;
                vEntity.CodRETVigente = vXelem.Element("CodRETVigente").Value;
                vEntity.codAnexoActual = vXelem.Element("codAnexoActual").Value;
                vResult.Add(vEntity);
            }
            return vResult;
        }

        /// <summary>
        /// Parses the whole XML into entities before writing any of them, then sends each entity to
        /// the UPDFromFile procedure through one LibDatabase, which is disposed in the finally
        /// block. The result carries a title plus one "Ya existe" detail, keyed by Codigo, for each
        /// record rejected as a primary-key violation.
        /// </summary>
        LibXmlResult ILibDataImport.Import(XmlReader refRecord, LibProgressManager valManager, bool valShowMessage) {
            try {
                string vMessage = "";
                int vCounter = 0;
                LibXmlResult vResultMessageLoadFile = new LibXmlResult();
                vResultMessageLoadFile.AddTitle("Importación Tabla Retención ISLR");
                List<TablaDeRetencionISLR> vListTablaDeRetencionISLR = ParseToListEntity(refRecord, eAccionSR.Insertar);
                LibDatabase vLibDat = new LibDatabase();
                int vTotalRecords = vListTablaDeRetencionISLR.Count();
                try {
                    foreach (TablaDeRetencionISLR vRecord in vListTablaDeRetencionISLR) {
                        try {
                            // The progress text uses the counter before it is incremented. With 3
                            // records, the first record shows "Insertando 0 de 3".
                            vMessage = string.Format("Insertando {0:n0} de {1:n0}", vCounter, vTotalRecords);
                            // Each record draws a fresh number from the table before its write.
                            // Parameters are built with Actualizar, so the record's timestamp is
                            // included.
                            vRecord.Consecutivo = vLibDat.NextLngConsecutive("ComunEc.TablaDeRetencionISLR", "Consecutivo", "");
                            vLibDat.ExecSpNonQueryNonTransaction(vLibDat.ToSpName(DbSchema, "TablaDeRetencionISLRUPDFromFile"), ParametrosActualizacion(vRecord, eAccionSR.Actualizar));
                        } catch (SqlException e) {
                            // A primary-key violation is noted and the loop moves on to the next
                            // record. Any other SqlException is rethrown and stops the import.
                            if (LibExceptionMng.IsPrimaryKeyViolation(e)) {
                                vResultMessageLoadFile.AddDetailWithAttribute(vRecord.Codigo, "Ya existe");
                            } else {
                                throw;
                            }
                        }
                        // Cancellation is checked after each write and before the counter moves,
                        // so the record just written is not reported in progress.
                        if (valManager.CancellationPending) {
                            break;
                        }
                        vCounter++;
                        // The final flag is false until the last record. With 3 records, the calls
                        // pass false, false, then valShowMessage.
                        valManager.ReportProgress(vCounter, "Ejecutando por favor espere...", vMessage, (vCounter < vTotalRecords ? false : valShowMessage));
                    }
                } finally {
                    vLibDat.Dispose();
                }
                return vResultMessageLoadFile;
            } catch {
                throw;
            }
        }

    }//End of class clsTablaDeRetencionISLRDat

}//End of namespace Cyretra.ComunEc.Dal.TablasGenEc
