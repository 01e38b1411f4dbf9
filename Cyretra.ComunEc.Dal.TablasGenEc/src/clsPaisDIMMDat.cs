/*
 * Reads and writes country rows for the ComunEc schema: a data class takes records from the layer
 * above, validates them, and sends them to stored procedures for insert, update and delete. It
 * also loads lists and XML query results, looks up foreign-key rows, and bulk-imports records from
 * XML. Each write copies its first record into CurrentRecord before Validate runs, because the
 * validation methods read that field rather than taking the record as an argument. Parameter lists
 * for every stored procedure are built by the two Parametros helpers. Name and code searches both
 * go through BuscaPais, which filters a view through a generic list procedure.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Linq;
using System.Text;
using System.Threading;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.Catching;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Linq;
using LibCyretra.Aos.DefGen;

namespace Cyretra.ComunEc.Dal.TablasGenEc {
    
    /// <summary>
    /// Implements the CRUD, foreign-key search and import contracts for country records; DbSchema
    /// set in the constructor decides which schema each procedure and table name is resolved in.
    /// </summary>
    public class clsPaisDIMMDat : LibData, ILibDataComponentWithSearch<IList<PaisDIMM>, IList<PaisDIMM>>, ILibDataFKSearch, ILibDataImport {        
        /// <summary>
        /// Holds the record being validated or written; it is shared by Validate, IsValidCodigo and
        /// IsValidNombre and is overwritten by each Insert, Update, Delete and ValidateAll pass.
        /// </summary>
        private PaisDIMM _CurrentRecord;

        #region Propiedades
        private PaisDIMM CurrentRecord {
            get { return _CurrentRecord; }
            set { _CurrentRecord = value; }
        }
        #endregion //Propiedades

        public clsPaisDIMMDat() {
            this.DbSchema = "ComunEc";
        }

        #region Parametros Acciones
        /// <summary>
        /// Builds the parameters for the insert and update procedures. Codigo is cut to 3
        /// characters, Nombre to 80 and the login to 10. The login comes from casting the thread's
        /// current identity to CustomIdentity, so a principal with another identity type throws
        /// InvalidCastException here.
        /// </summary>
        private StringBuilder ParametrosActualizacion(PaisDIMM valRecord, eAccionSR valAction) {
            StringBuilder vResult = new StringBuilder();
            LibGpParams vLocParams = new LibGpParams();
            vLocParams.AddReturn();
            vLocParams.AddInString("Codigo", valRecord.Codigo, 3);
            vLocParams.AddInString("Nombre", valRecord.Nombre, 80);
            vLocParams.AddInString("NombreOperador", ((CustomIdentity )Thread.CurrentPrincipal.Identity).Login, 10);
            vLocParams.AddInDateTime("FechaUltimaModificacion", LibDate.Today());
            // Only updates send the record's timestamp; inserts and imports go without it.
            if (valAction == eAccionSR.Modificar) {
                vLocParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            vResult = vLocParams.Get();
            return vResult;
        }

        /// <summary>
        /// Builds the key-only parameters. Delete asks for both the return value and the timestamp;
        /// KeyExists asks for neither and sends only Codigo.
        /// </summary>
        private StringBuilder ParametrosClave(PaisDIMM valRecord, bool valIncludeTimestamp, bool valAddReturnParameter) {
            StringBuilder vResult = new StringBuilder();
            LibGpParams vLocParams = new LibGpParams();
            if (valAddReturnParameter) {
                vLocParams.AddReturn();
            }
            vLocParams.AddInString("Codigo", valRecord.Codigo, 3);
            if (valIncludeTimestamp) {
                vLocParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            vResult = vLocParams.Get();
            return vResult;
        }
        #endregion //Parametros Acciones

        #region ILibDataComponent<IList<PaisDIMM>, IList<PaisDIMM>> Members
        /// <summary>
        /// For any action other than delete this reports success at once. For a delete, success
        /// requires the collected phrase of referencing data to be empty; otherwise an alert
        /// exception carrying that phrase is thrown rather than a failed response returned.
        /// </summary>
        LibResponse ILibDataComponent<IList<PaisDIMM>, IList<PaisDIMM>>.CanBeChoosen(IList<PaisDIMM> refRecord, eAccionSR valAction) {
            LibResponse vResult = new LibResponse();
            PaisDIMM vLocRecord = refRecord[0];
            StringBuilder LocCompletePhrase = new StringBuilder();
            string vLocErrorInfo = "";
            LibDatabase vLocDb = new LibDatabase();
            if (valAction == eAccionSR.Eliminar) {
                if (LocCompletePhrase.Length == 0) {                    
                    vResult.Success = true;
                }
            } else {
                vResult.Success = true;
            }
            vLocDb.Dispose();
            if (!vResult.Success) {
                vLocErrorInfo = LibResMsg.InfoForeignKeyCanNotBeDeleted(LocCompletePhrase.ToString());
                throw new CyretraAlertException(vLocErrorInfo);
            }
            return vResult;
        }

        /// <summary>
        /// Needs the delete role. Only the first record in the list is used; validation for
        /// Eliminar skips both field checks, so the procedure receives the key and timestamp as
        /// they are.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "País.Eliminar")]
        LibResponse ILibDataComponent<IList<PaisDIMM>, IList<PaisDIMM>>.Delete(IList<PaisDIMM> refRecord) {
            LibResponse vResult = new LibResponse();
            string vLocErrorMessage = "";
            CurrentRecord = refRecord[0];
            if (Validate(eAccionSR.Eliminar, out vLocErrorMessage)) {
                LibDatabase vLocDb = new LibDatabase();
                try {
                    vResult.Success = vLocDb.ExecSpNonQueryNonTransaction(vLocDb.ToSpName(this.DbSchema, "PaisDIMMDEL"), ParametrosClave(CurrentRecord,true,true));
                } finally {
                    vLocDb.Dispose();
                }
            } else {
                throw new CyretraValidationException(vLocErrorMessage);
            }
            return vResult;
        }

        /// <summary>
        /// With SpName the name is first qualified with DbSchema; with Message the text is run as
        /// given. Any other message type throws.
        /// </summary>
        IList<PaisDIMM> ILibDataComponent<IList<PaisDIMM>, IList<PaisDIMM>>.GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            List<PaisDIMM> vResult = new List<PaisDIMM>();
            LibDatabase vLocDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    valProcessMessage = vLocDb.ToSpName(this.DbSchema, valProcessMessage);
                    vResult = vLocDb.LoadFromSp<PaisDIMM>(valProcessMessage, valParameters, this.CmdTimeOut);
                    break;
                case eProcessMessageType.Message:
                    vResult = vLocDb.LoadData<PaisDIMM>(valProcessMessage, this.CmdTimeOut, valParameters);
                    break;
                default:
                    throw new ProgrammerMissingCodeException();

            }
            vLocDb.Dispose();
            return vResult;
        }

        /// <summary>
        /// Needs the insert role. If the pre-insert hook returns false, the response comes back
        /// without Success having been set and nothing is written. A failed validation throws with
        /// the collected messages instead of returning false.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "País.Insertar")]
        LibResponse ILibDataComponent<IList<PaisDIMM>, IList<PaisDIMM>>.Insert(IList<PaisDIMM> refRecord) {
            LibResponse vResult = new LibResponse();
            string vLocErrorMessage = "";
            CurrentRecord = refRecord[0];
            if (ExecuteProcessBeforeInsert()) {
                if (Validate(eAccionSR.Insertar, out vLocErrorMessage)) {
                    LibDatabase vLocDb = new LibDatabase();
                    try {
                        vResult.Success = vLocDb.ExecSpNonQueryNonTransaction(vLocDb.ToSpName(this.DbSchema, "PaisDIMMINS"), ParametrosActualizacion(CurrentRecord, eAccionSR.Insertar));
                    } finally {
                        vLocDb.Dispose();
                    }
                } else {
                    throw new CyretraValidationException(vLocErrorMessage);
                }
            }
            return vResult;
        }

        /// <summary>
        /// Unlike GetData, the SpName branch uses the procedure name as given, without qualifying
        /// it by schema. A CustomQuery with a name other than the two searches, or any other
        /// message type, returns null.
        /// </summary>
        XElement ILibDataComponent<IList<PaisDIMM>, IList<PaisDIMM>>.QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            XElement vResult = null;
            LibDatabase vLocDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    vResult = LibXml.ToXElement(vLocDb.LoadFromSp(valProcessMessage, valParameters, this.CmdTimeOut));
                    break;
                case eProcessMessageType.Message:
                    vResult = LibXml.ToXElement(vLocDb.LoadData(valProcessMessage, this.CmdTimeOut, valParameters));
                    break;
                case eProcessMessageType.CustomQuery:
                    if (valProcessMessage.Equals("BuscaPorNombre")) {
                        vResult = BuscaPorNombre(valParameters);
                        }
                    else if (valProcessMessage.Equals("BuscaPorCodigo")) {
                        vResult = BuscaPorCodigo(valParameters);
                        }
                    break;
                }
            vLocDb.Dispose();
            return vResult;
        }

        /// <summary>
        /// Needs the modify role. It follows the same order as Insert: hook, then validation, then
        /// the procedure. Validation for Modificar checks only that the fields are non-blank, not
        /// whether the key exists.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "País.Modificar")]
        LibResponse ILibDataComponent<IList<PaisDIMM>, IList<PaisDIMM>>.Update(IList<PaisDIMM> refRecord) {
            LibResponse vResult = new LibResponse();
            string vLocErrorMessage = "";
            CurrentRecord = refRecord[0];
            if (ExecuteProcessBeforeUpdate())
            {
                if (Validate(eAccionSR.Modificar, out vLocErrorMessage))
                {
                    LibDatabase vLocDb = new LibDatabase();
                    try {
                        vResult.Success = vLocDb.ExecSpNonQueryNonTransaction(vLocDb.ToSpName(this.DbSchema, "PaisDIMMUPD"), ParametrosActualizacion(CurrentRecord, eAccionSR.Modificar));
                    } finally {
                        vLocDb.Dispose();
                    }
                }
                else
                {
                    throw new CyretraValidationException(vLocErrorMessage);
                }
            }
            return vResult;
        }

        /// <summary>
        /// Validate is called before the &amp;&amp; so that every record is checked, even after an
        /// earlier failure, and every message is collected. For example, with three records where
        /// the first and third fail, the result is false and two sets of lines are appended.
        /// </summary>
        bool ILibDataComponent<IList<PaisDIMM>, IList<PaisDIMM>>.ValidateAll(IList<PaisDIMM> refRecords, eAccionSR valAction, StringBuilder refErrorMessage) {
            bool vResult = true;
            string vLocErrorMessage = "";
            foreach (PaisDIMM vLocRecord in refRecords) {
                CurrentRecord = vLocRecord;
                vResult = Validate(valAction, out vLocErrorMessage) && vResult;
                if (!vLocErrorMessage.IsNullOrEmpty(true)) {
                    refErrorMessage.AppendLine(vLocErrorMessage);
                }
            }
            return vResult;
        }

        LibResponse ILibDataComponent<IList<PaisDIMM>, IList<PaisDIMM>>.SpecializedUpdate(IList<PaisDIMM> refRecord, string valSpecializedAction) {
            throw new ProgrammerMissingCodeException();
        }
        #endregion //ILibDataComponent<IList<PaisDIMM>, IList<PaisDIMM> Members
        #region Validaciones

        /// <summary>
        /// Clears earlier messages, then runs both field checks without stopping at the first
        /// failure, so a blank code and a blank name give two messages. The combined text is
        /// returned even when it is empty.
        /// </summary>
        protected override bool Validate(eAccionSR valAction, out string outErrorMessage) {
            bool vResult = true;
            this.ClearValidationInfo();
            vResult = IsValidCodigo(valAction, CurrentRecord.Codigo);
            if (!IsValidNombre(valAction, CurrentRecord.Nombre)) vResult = false;
            outErrorMessage = this.Information.ToString();
            return vResult;
        }

        /// <summary>
        /// Consultar and Eliminar pass without checks. Otherwise the trimmed code must be
        /// non-blank, and for an insert it must not already be in the table; the duplicate check
        /// costs one database query.
        /// </summary>
        private bool IsValidCodigo(eAccionSR valAction, string valCodigo) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            valCodigo = LibString.Trim(valCodigo);
            if (valCodigo.IsNullOrEmpty(true)) {
                BuildValidationInfo(MsgRequiredField("Código"));
                vResult = false;
            }
            else if (valAction == eAccionSR.Insertar) {
                if (KeyExists(valCodigo)) {
                    BuildValidationInfo(MsgFieldValueAlreadyExist("Código", valCodigo));
                    vResult = false;
                }
            }
            return vResult;
        }

        /// <summary>
        /// Same skip rule as the code check; the trimmed name only has to be non-blank.
        /// </summary>
        private bool IsValidNombre(eAccionSR valAction, string valNombre) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            valNombre = LibString.Trim(valNombre);
            if (valNombre.IsNullOrEmpty(true)) {
                BuildValidationInfo(MsgRequiredField("Nombre"));
                vResult = false;
            }
            return vResult;
        }

        /// <summary>
        /// Builds a throwaway record that carries only the code, so that ParametrosClave can
        /// produce the key parameter for the existence check against the table.
        /// </summary>
        private bool KeyExists(string valCodigo) {
            bool vResult = false;
            PaisDIMM vLocRecord = new PaisDIMM();
            vLocRecord.Codigo = valCodigo;
            LibDatabase vLocDb = new LibDatabase();
            vResult = vLocDb.ExistsRecord(this.DbSchema + ".PaisDIMM", "Codigo", ParametrosClave(vLocRecord, false, false));
            vLocDb.Dispose();
            return vResult;
        }


        #endregion //Validaciones

        #region ILibDataFKSearch Members

        /// <summary>
        /// Returns true only when the loaded document has a root element with at least one child; a
        /// null document or an empty root gives false, while refResulset still receives whatever
        /// was loaded.
        /// </summary>
        bool ILibDataFKSearch.ConnectFk(ref XmlDocument refResulset, eProcessMessageType valType, string valProcessMessage, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            LibDatabase vLocDb = new LibDatabase();
            refResulset = vLocDb.LoadForConnect(valProcessMessage, valXmlParamsExpression, this.CmdTimeOut);
            if (refResulset != null && refResulset.DocumentElement != null && refResulset.DocumentElement.HasChildNodes) {
                vResult = true;
            }
            vLocDb.Dispose();
            return vResult;
        }

        #endregion // ILibDataFKSearch Members

        #region ILibDataImport Members

        /// <summary>
        /// Both the import role and the insert role are demanded. Records go straight to the import
        /// procedure without Validate or KeyExists.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Tablas.Importar")]
        [PrincipalPermission(SecurityAction.Demand, Role = "Tablas.Insertar")]
        LibXmlResult ILibDataImport.Import(System.Xml.XmlReader refRecord, LibProgressManager valManager, bool valShowMessage) {
            try {
                string vLocRecordInProcess = "";
                int vLocCount = 0;

                LibXmlResult vResult = new LibXmlResult();
                vResult.AddTitle("Importación Datos País DIMM");

                List<PaisDIMM> vLocPaisDIMMList = ParseToListEntity(refRecord);

                LibDatabase vLocDb = new LibDatabase();
                int vLocRecordCount = vLocPaisDIMMList.Count();
                try {
                    foreach (PaisDIMM pPaisDIMM in vLocPaisDIMMList) {
                        try {
                            // The text is built before the counter is incremented, so with 5
                            // records the first one reads "Insertando 0 de 5" and the last one
                            // reads "Insertando 4 de 5".
                            vLocRecordInProcess = string.Format("Insertando {0:n0} de {1:n0}", vLocCount, vLocRecordCount);
                            vLocDb.ExecSpNonQueryNonTransaction(vLocDb.ToSpName(this.DbSchema, "PaisDIMMINST"), ParametrosActualizacion(pPaisDIMM, eAccionSR.Insertar));
                        } catch (System.Data.SqlClient.SqlException vException) {
                            // A duplicate key is recorded in the result as a per-code error and
                            // the loop goes on; any other SQL error is rethrown and ends the
                            // import after the finally block disposes the connection.
                            if (LibExceptionMng.IsPrimaryKeyViolation(vException)) {
                                vResult.AddDetailWithAttribute(pPaisDIMM.Codigo, "Ya existe", eXmlResultType.Error);
                            } else {
                                throw;
                            }
                        }

                        // Cancellation is checked after the current record has been attempted but
                        // before it is counted, so the cancelled record gets no progress report.
                        if (valManager.CancellationPending) {
                            break;
                        }
                        vLocCount++;
                        // The final flag passes valShowMessage only on the report where the count
                        // reaches the total; every earlier report passes false.
                        valManager.ReportProgress(vLocCount, "Ejecutando por favor espere...", vLocRecordInProcess, vLocCount >= vLocRecordCount ? valShowMessage : false);
                    }
                } finally {
                    vLocDb.Dispose();
                }
                return vResult;
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Loads the whole XML into memory and makes one record for every GpResult element at any
        /// depth. A Codigo or Nombre child that is missing leaves the value set by Clear(); extra
        /// children are ignored.
        /// </summary>
        private List<PaisDIMM> ParseToListEntity(System.Xml.XmlReader valXmlEntity) {
            List<PaisDIMM> vResultado = new List<PaisDIMM>();
            var vDocument = XDocument.Load(valXmlEntity);

            var vRecords = from vRecord in vDocument.Descendants("GpResult") select vRecord;
            foreach (var vRecord in vRecords) {
                PaisDIMM vLocPaisDIMM = new PaisDIMM();
                vLocPaisDIMM.Clear();
                if (!object.ReferenceEquals(vRecord.Element("Codigo"), null)) {
                    vLocPaisDIMM.Codigo = vRecord.Element("Codigo").Value;
                }
                if (!object.ReferenceEquals(vRecord.Element("Nombre"), null)) {
                    vLocPaisDIMM.Nombre = vRecord.Element("Nombre").Value;
                }
                vResultado.Add(vLocPaisDIMM);
            }
            return vResultado;
        }
        #endregion //ILibDataImport Members

        /// <summary>
        /// Takes the search value from the valor attribute of the first param element in the
        /// parameter XML, and asks the generic list procedure for Codigo and Nombre from the
        /// country view. The rows are filtered by equality on valCampo and sorted by the same
        /// column. The value goes through ToSqlValue before it is joined into the filter text.
        /// </summary>
        private XElement BuscaPais(string valCampo, StringBuilder valParameters) {
            LibDatabase vLocDb = new LibDatabase();
            XElement vLocXmlParams = XElement.Load(System.Xml.XmlReader.Create(new System.IO.StringReader(valParameters.ToString())));
            string vLocParametroConsulta = ObtenerValorAtributo(vLocXmlParams, "param", "valor");
            LibGpParams vLocParams = new LibGpParams();
            vLocParams.AddInString("campos", "Codigo,Nombre", 250);
            vLocParams.AddInString("nombreVista", "ComunEc.Gv_PaisDIMM_B1", 128);
            vLocParams.AddInString("filtro", valCampo + " = " + vLocDb.InsSql.ToSqlValue(vLocParametroConsulta), 250);
            vLocParams.AddInString("orden", valCampo, 250);
            XmlDocument vLocXmlResult = vLocDb.LoadFromSp("Lib.Gp_List" , vLocParams.Get(), this.CmdTimeOut);
            return LibXml.ToXElement(vLocXmlResult);
        }

        /// <summary>
        /// Exact-match search on Nombre; it handles the "BuscaPorNombre" custom query.
        /// </summary>
        private XElement BuscaPorNombre(StringBuilder valParameters) {
            return BuscaPais("Nombre", valParameters);
        }
        
        /// <summary>
        /// Exact-match search on Codigo; it handles the "BuscaPorCodigo" custom query.
        /// </summary>
        private XElement BuscaPorCodigo(StringBuilder valParameters) {
            return BuscaPais("Codigo", valParameters);
        }

        /// <summary>
        /// Returns an empty string when the XML is null or has no child elements, and null when no
        /// descendant has the given name. Otherwise it returns the attribute from the first
        /// matching descendant in document order.
        /// </summary>
        private static string ObtenerValorAtributo(XElement valXml, string valNombreNodo, string valPropiedad) {
            string vResult = string.Empty;
            if (valXml != null && valXml.HasElements) {
                vResult = (from vRecord in valXml.Descendants(valNombreNodo)
                           select vRecord.Attribute(valPropiedad).Value).FirstOrDefault();
            }
            return vResult;
        }

    } //End of class clsPaisDIMMDat
    
} //End of namespace Cyretra.ComunEc.Dal.TablasGenEc
