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
using LibCyretra.Aos.DefGen;
using Cyretra.Nomina.Ccl.TablasGob;

namespace Cyretra.Nomina.Dal.TablasGob {
    /// <summary>
    /// Data component for the CalendarioSSO table (periods of the social security calendar, key
    /// PeriodoDesde) of the Nomina schema: insert, update and delete through its procedures,
    /// reads, the search for lists and the import of its data file.
    /// </summary>
    public class clsCalendarioSSODat : LibData, ILibDataComponentWithSearch<IList<CalendarioSSO>, IList<CalendarioSSO>>, ILibDataImport {
        #region Variables
        CalendarioSSO _CurrentRecord;
        CalendarioSSO CurrentRecord {
            get { return _CurrentRecord; }
            set { _CurrentRecord = value; }
        }
        #endregion //Variables
        #region Constructores
        public clsCalendarioSSODat() {
            DbSchema = "Nomina";
        }
        #endregion //Constructores
        #region Parametros Acciones
        /// <summary>
        /// The parameters of the INS and UPD procedures: the month goes as its number, the operator
        /// is the login of the thread's principal, which must be a CustomIdentity; only an update
        /// sends the timestamp it read.
        /// </summary>
        StringBuilder ParametrosActualizacion(CalendarioSSO valRecord, eAccionSR valAction) {
            LibGpParams vParams = new LibGpParams();
            vParams.AddReturn();
            vParams.AddInDateTime("PeriodoDesde", valRecord.PeriodoDesde);
            vParams.AddInDateTime("PeriodoHasta", valRecord.PeriodoHasta);
            vParams.AddInInteger("CantidadDesemanas", valRecord.CantidadDesemanas);
            vParams.AddInEnum("MesQueCorresponde", valRecord.MesQueCorrespondeAsDB);
            vParams.AddInString("NombreOperador", ((CustomIdentity)Thread.CurrentPrincipal.Identity).Login, 10);
            vParams.AddInDateTime("FechaUltimaModificacion", LibDate.Today());
            if (valAction == eAccionSR.Modificar) {
                vParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            return vParams.Get();
        }

        StringBuilder ParametrosClave(CalendarioSSO valRecord, bool valIncludeTimestamp, bool valAddReturnParameter) {
            LibGpParams vParams = new LibGpParams();
            if (valAddReturnParameter) {
                vParams.AddReturn();
            }
            vParams.AddInDateTime("PeriodoDesde", valRecord.PeriodoDesde);
            if (valIncludeTimestamp) {
                vParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            return vParams.Get();
        }
        #endregion //Parametros Acciones

        #region ILibDataComponent<IList<CalendarioSSO>, IList<CalendarioSSO>> Members
        /// <summary>
        /// No table of the tree refers to this one, so every record may be chosen, also to delete
        /// it.
        /// </summary>
        LibResponse ILibDataComponent<IList<CalendarioSSO>, IList<CalendarioSSO>>.CanBeChoosen(IList<CalendarioSSO> refRecord, eAccionSR valAction) {
            LibResponse vResult = new LibResponse();
            vResult.Success = true;
            return vResult;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Calendario SSO.Eliminar")]
        LibResponse ILibDataComponent<IList<CalendarioSSO>, IList<CalendarioSSO>>.Delete(IList<CalendarioSSO> refRecord) {
            LibResponse vResult = new LibResponse();
            string vErrorMessage = "";
            CurrentRecord = refRecord[0];
            if (Validate(eAccionSR.Eliminar, out vErrorMessage)) {
                LibDatabase vDb = new LibDatabase();
                vResult.Success = vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema, "CalendarioSSODEL"), ParametrosClave(CurrentRecord, true, true));
                vDb.Dispose();
            } else {
                throw new CyretraValidationException(vErrorMessage);
            }
            return vResult;
        }

        /// <summary>
        /// SpName runs the procedure named by valProcessMessage in this schema (e.g.
        /// "CalendarioSSOGET").
        /// </summary>
        IList<CalendarioSSO> ILibDataComponent<IList<CalendarioSSO>, IList<CalendarioSSO>>.GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            List<CalendarioSSO> vResult;
            LibDatabase vDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    vResult = vDb.LoadFromSp<CalendarioSSO>(vDb.ToSpName(DbSchema, valProcessMessage), valParameters, CmdTimeOut);
                    break;
                default:
                    throw new ProgrammerMissingCodeException();
            }
            vDb.Dispose();
            return vResult;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Calendario SSO.Insertar")]
        LibResponse ILibDataComponent<IList<CalendarioSSO>, IList<CalendarioSSO>>.Insert(IList<CalendarioSSO> refRecord) {
            LibResponse vResult = new LibResponse();
            string vErrorMessage = "";
            CurrentRecord = refRecord[0];
            if (ExecuteProcessBeforeInsert()) {
                if (Validate(eAccionSR.Insertar, out vErrorMessage)) {
                    LibDatabase vDb = new LibDatabase();
                    vResult.Success = vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema, "CalendarioSSOINS"), ParametrosActualizacion(CurrentRecord, eAccionSR.Insertar));
                    vDb.Dispose();
                } else {
                    throw new CyretraValidationException(vErrorMessage);
                }
            }
            return vResult;
        }

        /// <summary>
        /// SpName runs the procedure named by valProcessMessage as given, schema included (e.g.
        /// "Nomina.Gp_CalendarioSSOGetFk").
        /// </summary>
        XElement ILibDataComponent<IList<CalendarioSSO>, IList<CalendarioSSO>>.QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            XElement vResult;
            LibDatabase vDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    vResult = LibXml.ToXElement(vDb.LoadFromSp(valProcessMessage, valParameters, CmdTimeOut));
                    break;
                default:
                    throw new ProgrammerMissingCodeException();
            }
            vDb.Dispose();
            return vResult;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Calendario SSO.Modificar")]
        LibResponse ILibDataComponent<IList<CalendarioSSO>, IList<CalendarioSSO>>.Update(IList<CalendarioSSO> refRecord) {
            LibResponse vResult = new LibResponse();
            string vErrorMessage = "";
            CurrentRecord = refRecord[0];
            if (ExecuteProcessBeforeUpdate()) {
                if (Validate(eAccionSR.Modificar, out vErrorMessage)) {
                    LibDatabase vDb = new LibDatabase();
                    vResult.Success = vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema, "CalendarioSSOUPD"), ParametrosActualizacion(CurrentRecord, eAccionSR.Modificar));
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
        bool ILibDataComponent<IList<CalendarioSSO>, IList<CalendarioSSO>>.ValidateAll(IList<CalendarioSSO> refRecords, eAccionSR valAction, StringBuilder refErrorMessage) {
            bool vResult = true;
            string vErrorMessage = "";
            foreach (CalendarioSSO vRecord in refRecords) {
                CurrentRecord = vRecord;
                vResult = Validate(valAction, out vErrorMessage) && vResult;
                if (!LibString.IsNullOrEmpty(vErrorMessage, true)) {
                    refErrorMessage.AppendLine(vErrorMessage);
                }
            }
            return vResult;
        }

        LibResponse ILibDataComponent<IList<CalendarioSSO>, IList<CalendarioSSO>>.SpecializedUpdate(IList<CalendarioSSO> refRecord, string valSpecializedAction) {
            throw new ProgrammerMissingCodeException();
        }
        #endregion //ILibDataComponent<IList<CalendarioSSO>, IList<CalendarioSSO>> Members

        #region Validaciones
        /// <summary>
        /// Every check always runs, so one call reports every field that fails.
        /// </summary>
        protected override bool Validate(eAccionSR valAction, out string outErrorMessage) {
            bool vResult = true;
            ClearValidationInfo();
            vResult = IsValidPeriodoDesde(valAction, CurrentRecord.PeriodoDesde);
            vResult = IsValidDateLimit(valAction, CurrentRecord.PeriodoDesde) && vResult;
            vResult = IsValidDateLimit(valAction, CurrentRecord.PeriodoHasta) && vResult;
            vResult = IsValidCantidadDesemanas(valAction, CurrentRecord.CantidadDesemanas) && vResult;
            outErrorMessage = Information.ToString();
            return vResult;
        }

        /// <summary>
        /// The start of the period is required (the empty date stands for none); on insert no other
        /// period may start that day.
        /// </summary>
        bool IsValidPeriodoDesde(eAccionSR valAction, DateTime valPeriodoDesde) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            if (valPeriodoDesde.Date == LibDate.EmptyDate()) {
                BuildValidationInfo(MsgRequiredField("Período Desde"));
                vResult = false;
            } else if (valAction == eAccionSR.Insertar && KeyExists(valPeriodoDesde)) {
                BuildValidationInfo(MsgFieldValueAlreadyExist("Período Desde", valPeriodoDesde));
                vResult = false;
            }
            return vResult;
        }

        /// <summary>
        /// Zero weeks counts as missing, as in clsCalendarioSSOIpl.
        /// </summary>
        bool IsValidCantidadDesemanas(eAccionSR valAction, int valCantidadDesemanas) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            if (valCantidadDesemanas == 0) {
                BuildValidationInfo(MsgRequiredField("Cantidad de Semanas"));
                vResult = false;
            }
            return vResult;
        }

        /// <summary>
        /// Rejects a date past the limit that LibDefGen allows for data entry, with its demo message.
        /// </summary>
        bool IsValidDateLimit(eAccionSR valAction, DateTime valDate) {
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            if (LibDefGen.DateIsGreaterThanDateLimitForEnterData(valDate, false, valAction)) {
                BuildValidationInfo(LibDefGen.MessageDateRestrictionDemoProgram());
                return false;
            }
            return true;
        }

        bool KeyExists(DateTime valPeriodoDesde) {
            bool vResult = false;
            CalendarioSSO vRecord = new CalendarioSSO();
            vRecord.PeriodoDesde = valPeriodoDesde;
            LibDatabase vDb = new LibDatabase();
            vResult = vDb.ExistsRecord(DbSchema + ".CalendarioSSO", "PeriodoDesde", ParametrosClave(vRecord, false, false));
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
            refResulset = vDb.LoadForConnect(valProcessMessage, valXmlParamsExpression, CmdTimeOut);
            vDb.Dispose();
            if (refResulset != null && refResulset.DocumentElement != null && refResulset.DocumentElement.HasChildNodes) {
                vResult = true;
            }
            return vResult;
        }
        #endregion //ILibDataFKSearch Members

        #region ILibDataImport Members
        /// <summary>
        /// Inserts the records one by one without validating them (the import class has checked
        /// them). A period already in the table is told as "Ya existe" under its start date and the
        /// import goes on; any other database error stops it, leaving the earlier records inserted.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Tablas.Importar")]
        [PrincipalPermission(SecurityAction.Demand, Role = "Tablas.Insertar")]
        LibXmlResult ILibDataImport.Import(XmlReader refRecord, LibProgressManager valManager, bool valShowMessage) {
            LibXmlResult vResult = new LibXmlResult();
            vResult.AddTitle("Importación Calendario SSO");
            List<CalendarioSSO> vRecords = ParseToListEntity(refRecord);
            int vCount = 0;
            int vTotal = vRecords.Count;
            string vRecordInProcess = "";
            LibDatabase vDb = new LibDatabase();
            foreach (CalendarioSSO vRecord in vRecords) {
                vRecordInProcess = string.Format("Insertando {0:n0} de {1:n0}", vCount + 1, vTotal);
                // The key is looked for first, as the database refuses a duplicate only where it
                // knows the table's key.
                bool vAlreadyExists = KeyExists(vRecord.PeriodoDesde);
                if (!vAlreadyExists) {
                    try {
                        vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema, "CalendarioSSOINS"), ParametrosActualizacion(vRecord, eAccionSR.Insertar));
                    } catch (SqlException vException) when (LibExceptionMng.IsPrimaryKeyViolation(vException)) {
                        vAlreadyExists = true;
                    }
                }
                if (vAlreadyExists) {
                    vResult.AddDetailWithAttribute(LibConvert.ToStr(vRecord.PeriodoDesde), "Ya existe", eXmlResultType.Error);
                }
                // Cancelling is looked at after the record is done, so none is left half done.
                if (valManager.CancellationPending) {
                    break;
                }
                vCount++;
                valManager.ReportProgress(vCount, "Ejecutando por favor espere...", vRecordInProcess, vCount >= vTotal ? valShowMessage : false);
            }
            vDb.Dispose();
            return vResult;
        }

        /// <summary>
        /// One record per GpResult element: dates written day first, the month as its number. A
        /// missing date gives the empty date, a missing number 0.
        /// </summary>
        List<CalendarioSSO> ParseToListEntity(XmlReader valXmlEntity) {
            List<CalendarioSSO> vResult = new List<CalendarioSSO>();
            XDocument vDocument = XDocument.Load(valXmlEntity);
            foreach (XElement vElement in vDocument.Descendants("GpResult")) {
                CalendarioSSO vRecord = new CalendarioSSO();
                vRecord.Clear();
                vRecord.PeriodoDesde = LibConvert.ToDate(vElement.Element("PeriodoDesde"));
                vRecord.PeriodoHasta = LibConvert.ToDate(vElement.Element("PeriodoHasta"));
                vRecord.CantidadDesemanas = LibConvert.ToInt((string)vElement.Element("CantidadDesemanas"));
                vRecord.MesQueCorresponde = (string)vElement.Element("MesQueCorresponde");
                vResult.Add(vRecord);
            }
            return vResult;
        }
        #endregion //ILibDataImport Members
    }
}
