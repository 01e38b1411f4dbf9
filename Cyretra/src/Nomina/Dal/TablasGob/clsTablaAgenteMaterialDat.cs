/*
 * Serves the TablaAgenteMaterial table of the Nomina schema for the data layer. Delete, Insert and
 * Update each take a list but act only on its first element: they put it in CurrentRecord, run
 * Validate, whose checks read that field, and then call the DEL, INS or UPD procedure with
 * parameters built by ParametrosClave or ParametrosActualizacion. GetData, QueryInfo and ConnectFk
 * run a named procedure for reads and searches. Import turns an XML file into records with
 * ParseToListEntity, then inserts them one at a time, using KeyExists to spot codes already
 * stored, and reports progress through the manager it is given. Each database call opens its own
 * LibDatabase and disposes of it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Dal;
using Cyretra.Nomina.Ccl.TablasGob;

namespace Cyretra.Nomina.Dal.TablasGob {
    /// <summary>
    /// Data component for the TablaAgenteMaterial table (material agents of work accidents) of the
    /// Nomina schema: insert, update and delete through its procedures, reads, the search for lists
    /// and the import of its data file.
    /// </summary>
    public class clsTablaAgenteMaterialDat : LibData, ILibDataComponentWithSearch<IList<TablaAgenteMaterial>, IList<TablaAgenteMaterial>>, ILibDataImport {
        #region Variables
        /// <summary>
        /// Holds the record being worked on. Validate and its checks read only this field, so every
        /// caller must set it before calling Validate.
        /// </summary>
        TablaAgenteMaterial _CurrentRecord;
        TablaAgenteMaterial CurrentRecord {
            get { return _CurrentRecord; }
            set { _CurrentRecord = value; }
        }
        #endregion //Variables
        #region Constructores
        public clsTablaAgenteMaterialDat() {
            // DbSchema is the prefix that ToSpName puts on procedure names and that KeyExists puts
            // on the table name, as in "Nomina.TablaAgenteMaterial".
            DbSchema = "Nomina";
        }
        #endregion //Constructores
        #region Parametros Acciones
        /// <summary>
        /// The parameters of the INS and UPD procedures: the operator is the login of the thread's
        /// principal, which must be a CustomIdentity; only an update sends the timestamp it read.
        /// </summary>
        StringBuilder ParametrosActualizacion(TablaAgenteMaterial valRecord, eAccionSR valAction) {
            LibGpParams vParams = new LibGpParams();
            vParams.AddReturn();
            // These sizes, 10 and 255, are the column lengths the procedures are given for the
            // code and the description.
            vParams.AddInString("Codigo", valRecord.Codigo, 10);
            vParams.AddInString("Descripcion", valRecord.Descripcion, 255);
            vParams.AddInString("NombreOperador", ((CustomIdentity)Thread.CurrentPrincipal.Identity).Login, 10);
            // The record's own FechaUltimaModificacion is not sent; the stored date is always the
            // day of the call.
            vParams.AddInDateTime("FechaUltimaModificacion", LibDate.Today());
            if (valAction == eAccionSR.Modificar) {
                vParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            return vParams.Get();
        }

        /// <summary>
        /// Delete passes (true, true), so the procedure gets the return value, Codigo and the
        /// timestamp. KeyExists passes (false, false), so only the Codigo filter is sent.
        /// </summary>
        StringBuilder ParametrosClave(TablaAgenteMaterial valRecord, bool valIncludeTimestamp, bool valAddReturnParameter) {
            LibGpParams vParams = new LibGpParams();
            if (valAddReturnParameter) {
                vParams.AddReturn();
            }
            vParams.AddInString("Codigo", valRecord.Codigo, 10);
            if (valIncludeTimestamp) {
                vParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            return vParams.Get();
        }
        #endregion //Parametros Acciones

        #region ILibDataComponent<IList<TablaAgenteMaterial>, IList<TablaAgenteMaterial>> Members
        /// <summary>
        /// No table of the tree refers to this one, so every record may be chosen, also to delete
        /// it.
        /// </summary>
        LibResponse ILibDataComponent<IList<TablaAgenteMaterial>, IList<TablaAgenteMaterial>>.CanBeChoosen(IList<TablaAgenteMaterial> refRecord, eAccionSR valAction) {
            LibResponse vResult = new LibResponse();
            vResult.Success = true;
            return vResult;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Tablas.Eliminar")]
        LibResponse ILibDataComponent<IList<TablaAgenteMaterial>, IList<TablaAgenteMaterial>>.Delete(IList<TablaAgenteMaterial> refRecord) {
            LibResponse vResult = new LibResponse();
            string vErrorMessage = "";
            // Only the first element is deleted. An empty list fails at this index before any
            // database work is done.
            CurrentRecord = refRecord[0];
            // For Eliminar both checks return true at once, so in practice a delete always reaches
            // the procedure.
            if (Validate(eAccionSR.Eliminar, out vErrorMessage)) {
                LibDatabase vDb = new LibDatabase();
                // The timestamp that was read with the record goes along with the key.
                vResult.Success = vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema, "TablaAgenteMaterialDEL"), ParametrosClave(CurrentRecord, true, true));
                vDb.Dispose();
            } else {
                throw new CyretraValidationException(vErrorMessage);
            }
            return vResult;
        }

        /// <summary>
        /// SpName runs the procedure named by valProcessMessage in this schema (e.g.
        /// "TablaAgenteMaterialGET").
        /// </summary>
        IList<TablaAgenteMaterial> ILibDataComponent<IList<TablaAgenteMaterial>, IList<TablaAgenteMaterial>>.GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            List<TablaAgenteMaterial> vResult;
            LibDatabase vDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    // ToSpName adds this class's schema to the name it is given.
                    vResult = vDb.LoadFromSp<TablaAgenteMaterial>(vDb.ToSpName(DbSchema, valProcessMessage), valParameters, CmdTimeOut);
                    break;
                default:
                    throw new ProgrammerMissingCodeException();
            }
            vDb.Dispose();
            return vResult;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Tablas.Insertar")]
        LibResponse ILibDataComponent<IList<TablaAgenteMaterial>, IList<TablaAgenteMaterial>>.Insert(IList<TablaAgenteMaterial> refRecord) {
            LibResponse vResult = new LibResponse();
            string vErrorMessage = "";
            CurrentRecord = refRecord[0];
            // When the hook returns false, nothing is validated or inserted, and the new response
            // is returned unchanged.
            if (ExecuteProcessBeforeInsert()) {
                if (Validate(eAccionSR.Insertar, out vErrorMessage)) {
                    LibDatabase vDb = new LibDatabase();
                    // Success is whatever the procedure call reports.
                    vResult.Success = vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema, "TablaAgenteMaterialINS"), ParametrosActualizacion(CurrentRecord, eAccionSR.Insertar));
                    vDb.Dispose();
                } else {
                    throw new CyretraValidationException(vErrorMessage);
                }
            }
            return vResult;
        }

        /// <summary>
        /// SpName runs the procedure named by valProcessMessage as given, schema included (e.g.
        /// "Nomina.Gp_TablaAgenteMaterialGetFk").
        /// </summary>
        XElement ILibDataComponent<IList<TablaAgenteMaterial>, IList<TablaAgenteMaterial>>.QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            XElement vResult;
            LibDatabase vDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    // Unlike GetData, the name is not passed through ToSpName, so the caller must
                    // include the schema.
                    vResult = LibXml.ToXElement(vDb.LoadFromSp(valProcessMessage, valParameters, CmdTimeOut));
                    break;
                default:
                    throw new ProgrammerMissingCodeException();
            }
            vDb.Dispose();
            return vResult;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Tablas.Modificar")]
        LibResponse ILibDataComponent<IList<TablaAgenteMaterial>, IList<TablaAgenteMaterial>>.Update(IList<TablaAgenteMaterial> refRecord) {
            LibResponse vResult = new LibResponse();
            string vErrorMessage = "";
            CurrentRecord = refRecord[0];
            // When the hook returns false, nothing is validated or updated.
            if (ExecuteProcessBeforeUpdate()) {
                if (Validate(eAccionSR.Modificar, out vErrorMessage)) {
                    LibDatabase vDb = new LibDatabase();
                    vResult.Success = vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema, "TablaAgenteMaterialUPD"), ParametrosActualizacion(CurrentRecord, eAccionSR.Modificar));
                    vDb.Dispose();
                } else {
                    throw new CyretraValidationException(vErrorMessage);
                }
            }
            return vResult;
        }

        /// <summary>
        /// Every record is validated, also after one has failed, and all messages are collected.
        /// </summary>
        bool ILibDataComponent<IList<TablaAgenteMaterial>, IList<TablaAgenteMaterial>>.ValidateAll(IList<TablaAgenteMaterial> refRecords, eAccionSR valAction, StringBuilder refErrorMessage) {
            bool vResult = true;
            string vErrorMessage = "";
            foreach (TablaAgenteMaterial vRecord in refRecords) {
                CurrentRecord = vRecord;
                // Validate is placed before && so that it still runs once vResult is false. For
                // example, if record A fails and record B passes, the result is false and only A's
                // message is appended.
                vResult = Validate(valAction, out vErrorMessage) && vResult;
                if (!LibString.IsNullOrEmpty(vErrorMessage, true)) {
                    refErrorMessage.AppendLine(vErrorMessage);
                }
            }
            return vResult;
        }

        LibResponse ILibDataComponent<IList<TablaAgenteMaterial>, IList<TablaAgenteMaterial>>.SpecializedUpdate(IList<TablaAgenteMaterial> refRecord, string valSpecializedAction) {
            throw new ProgrammerMissingCodeException();
        }
        #endregion //ILibDataComponent<IList<TablaAgenteMaterial>, IList<TablaAgenteMaterial>> Members

        #region Validaciones
        /// <summary>
        /// Both checks always run, so one call reports every field that fails.
        /// </summary>
        protected override bool Validate(eAccionSR valAction, out string outErrorMessage) {
            bool vResult = true;
            ClearValidationInfo();
            // This first check is assigned directly and begins the chain; each later check is
            // joined with && after its call so that it always runs.
            vResult = IsValidCodigo(valAction, CurrentRecord.Codigo);
            vResult = IsValidDescripcion(valAction, CurrentRecord.Descripcion) && vResult;
            // Information holds every message added through BuildValidationInfo since
            // ClearValidationInfo was called above.
            outErrorMessage = Information.ToString();
            return vResult;
        }

        /// <summary>
        /// The code is required; on insert it must not be in the table yet.
        /// </summary>
        bool IsValidCodigo(eAccionSR valAction, string valCodigo) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            // Only the local copy is trimmed. An all-blank code counts as missing, and the
            // duplicate lookup uses the trimmed code, but CurrentRecord keeps its spaces.
            valCodigo = LibString.Trim(valCodigo);
            if (LibString.IsNullOrEmpty(valCodigo, true)) {
                BuildValidationInfo(MsgRequiredField("Código"));
                vResult = false;
            } else if (valAction == eAccionSR.Insertar && KeyExists(valCodigo)) {
                BuildValidationInfo(MsgFieldValueAlreadyExist("Código", valCodigo));
                vResult = false;
            }
            return vResult;
        }

        bool IsValidDescripcion(eAccionSR valAction, string valDescripcion) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            // Unlike the code, the description is not trimmed here before it is checked.
            if (LibString.IsNullOrEmpty(valDescripcion, true)) {
                BuildValidationInfo(MsgRequiredField("Descripción del agente"));
                vResult = false;
            }
            return vResult;
        }

        bool KeyExists(string valCodigo) {
            bool vResult = false;
            TablaAgenteMaterial vRecord = new TablaAgenteMaterial();
            vRecord.Codigo = valCodigo;
            LibDatabase vDb = new LibDatabase();
            // ExistsRecord receives the table name with its schema, the key column and a parameter
            // set that holds only Codigo.
            vResult = vDb.ExistsRecord(DbSchema + ".TablaAgenteMaterial", "Codigo", ParametrosClave(vRecord, false, false));
            vDb.Dispose();
            return vResult;
        }
        #endregion //Validaciones

        #region ILibDataFKSearch Members
        /// <summary>
        /// True when the search gives at least one row.
        /// </summary>
        bool ILibDataFKSearch.ConnectFk(ref XmlDocument refResulset, eProcessMessageType valType, string valProcessMessage, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            LibDatabase vDb = new LibDatabase();
            // The name is used as given, and valType is not read.
            refResulset = vDb.LoadForConnect(valProcessMessage, valXmlParamsExpression, CmdTimeOut);
            vDb.Dispose();
            // A null document, a document without a root, or an empty root each give false.
            if (refResulset != null && refResulset.DocumentElement != null && refResulset.DocumentElement.HasChildNodes) {
                vResult = true;
            }
            return vResult;
        }
        #endregion //ILibDataFKSearch Members

        #region ILibDataImport Members
        /// <summary>
        /// Inserts the records one by one without validating them (the import class has checked
        /// them). A code already in the table is told as "Ya existe" under that code and the import
        /// goes on; any other database error stops it, leaving the earlier records inserted.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Tablas.Importar")]
        [PrincipalPermission(SecurityAction.Demand, Role = "Tablas.Insertar")]
        LibXmlResult ILibDataImport.Import(XmlReader refRecord, LibProgressManager valManager, bool valShowMessage) {
            LibXmlResult vResult = new LibXmlResult();
            vResult.AddTitle("Importación Agente Material");
            List<TablaAgenteMaterial> vRecords = ParseToListEntity(refRecord);
            int vCount = 0;
            int vTotal = vRecords.Count;
            string vRecordInProcess = "";
            // This single connection serves every insert of the import, while each KeyExists call
            // opens and disposes of its own.
            LibDatabase vDb = new LibDatabase();
            foreach (TablaAgenteMaterial vRecord in vRecords) {
                // The text is built before vCount grows, so with three records the first pass
                // reads "Insertando 1 de 3".
                vRecordInProcess = string.Format("Insertando {0:n0} de {1:n0}", vCount + 1, vTotal);
                // The key is looked for first, as the database refuses a duplicate only where it
                // knows the table's key.
                bool vAlreadyExists = KeyExists(vRecord.Codigo);
                if (!vAlreadyExists) {
                    try {
                        vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema, "TablaAgenteMaterialINS"), ParametrosActualizacion(vRecord, eAccionSR.Insertar));
                    } catch (SqlException vException) when (LibExceptionMng.IsPrimaryKeyViolation(vException)) {
                        vAlreadyExists = true;
                    }
                }
                if (vAlreadyExists) {
                    // The code is reported as it was read from the file.
                    vResult.AddDetailWithAttribute(vRecord.Codigo, "Ya existe", eXmlResultType.Error);
                }
                // Cancelling is looked at after the record is done, so none is left half done.
                if (valManager.CancellationPending) {
                    // Breaking here skips the progress report for the record just handled, so the
                    // last report shows one fewer record than was processed.
                    break;
                }
                vCount++;
                // valShowMessage is passed only with the final record. With three records, reports
                // 1 and 2 carry false and report 3 carries valShowMessage. An empty file sends no
                // report at all.
                valManager.ReportProgress(vCount, "Ejecutando por favor espere...", vRecordInProcess, vCount >= vTotal ? valShowMessage : false);
            }
            vDb.Dispose();
            return vResult;
        }

        /// <summary>
        /// One record per GpResult element; a missing field is left empty.
        /// </summary>
        List<TablaAgenteMaterial> ParseToListEntity(XmlReader valXmlEntity) {
            List<TablaAgenteMaterial> vResult = new List<TablaAgenteMaterial>();
            // The reader is read to its end, and GpResult elements are found at any depth.
            XDocument vDocument = XDocument.Load(valXmlEntity);
            foreach (XElement vElement in vDocument.Descendants("GpResult")) {
                TablaAgenteMaterial vRecord = new TablaAgenteMaterial();
                // Clear gives the fields the file does not carry their reset values before the two
                // file fields are filled in.
                vRecord.Clear();
                vRecord.Codigo = (string)vElement.Element("Codigo");
                vRecord.Descripcion = (string)vElement.Element("Descripcion");
                vResult.Add(vRecord);
            }
            return vResult;
        }
        #endregion //ILibDataImport Members
    }
}
