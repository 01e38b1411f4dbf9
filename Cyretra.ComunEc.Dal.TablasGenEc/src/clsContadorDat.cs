/*
 * Provides data access for Contador records: inserts, updates and deletes go through the
 * ContadorINS, ContadorUPD and ContadorDEL stored procedures in the configured schema, and reads
 * go through stored procedures or a next-consecutive query. Each write method copies the first
 * record of the incoming list into CurrentRecord and then calls Validate, which reads that field,
 * so the field must be set before validation runs. Private builders turn a record into the
 * LibGpParams text each procedure expects. Validation messages are collected and raised together
 * as a CyretraValidationException, and on insert the RUC and name are checked for duplicates
 * within the company.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Text;
using System.Xml.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.Dal;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using System.Xml;
using System.Threading;

namespace Cyretra.ComunEc.Dal.TablasGenEc {
    public class clsContadorDat : LibData, ILibDataComponentWithSearch<IList<Contador>, IList<Contador>>, ILibDataFKSearch {
        #region Variables
        /// <summary>
        /// Backing field for the record being written or validated; it is shared across calls on
        /// this instance and is overwritten by each Insert, Update, Delete and by every step of
        /// ValidateAll.
        /// </summary>
        Contador _CurrentRecord;
        Contador CurrentRecord {
            get {
                return _CurrentRecord;
            }
            set {
                _CurrentRecord = value;
            }
        }
        #endregion //Variables
        #region Constructores
        public clsContadorDat() {
            // Delete, Insert, Update and GetData pass this schema to ToSpName to qualify their
            // procedure names.
            DbSchema = "dbo";
        }
        #endregion //Constructores
        #region Funciones Privadas
        /// <summary>
        /// Builds the insert and update parameters in a fixed order: return value, company,
        /// contador, RUC (13), name (40), RNC (13), operator login (10) and today's date. The
        /// timestamp is added only for Modificar, so an insert sends one parameter fewer than an
        /// update.
        /// </summary>
        StringBuilder ParametrosActualizacion(Contador valRecord, eAccionSR valAction) {
            StringBuilder vResult = new StringBuilder();
            LibGpParams myParams = new LibGpParams();
            myParams.AddReturn();
            myParams.AddInInteger("ConsecutivoCompania", valRecord.ConsecutivoCompania);
            myParams.AddInInteger("ConsecutivoContador", valRecord.ConsecutivoContador);
            myParams.AddInString("NumeroRUC", valRecord.NumeroRUC, 13);
            myParams.AddInString("Nombre", valRecord.Nombre, 40);
            myParams.AddInString("NumeroRNC", valRecord.NumeroRNC, 13);
            // Casts the current thread's identity to CustomIdentity; any other identity type makes
            // this cast throw before the procedure runs.
            myParams.AddInString("NombreOperador", ((CustomIdentity)Thread.CurrentPrincipal.Identity).Login, 10);
            myParams.AddInDateTime("FechaUltimaModificacion", LibDate.Today());
            if (valAction == eAccionSR.Modificar) {
                myParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            vResult = myParams.Get();
            return vResult;
        }//ParametrosActualizacion
        /// <summary>
        /// Builds the key parameters (company and contador). The two flags decide whether the
        /// return value comes first and the timestamp last; Delete passes both as true and the
        /// parameterless KeyExists passes both as false.
        /// </summary>
        StringBuilder ParametrosClave(Contador valRecord, bool valIncludeTimestamp, bool valAddReturnParameter) {
            StringBuilder vResult = new StringBuilder();
            LibGpParams myParams = new LibGpParams();
            if (valAddReturnParameter) {
                myParams.AddReturn();
            }
            myParams.AddInInteger("ConsecutivoCompania", valRecord.ConsecutivoCompania);
            myParams.AddInInteger("ConsecutivoContador", valRecord.ConsecutivoContador);
            if (valIncludeTimestamp) {
                myParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            vResult = myParams.Get();
            return vResult;
        }//ParametrosClave
        /// <summary>
        /// Only the company goes in, so the next consecutive number is computed per company.
        /// </summary>
        StringBuilder ParametrosProximoConsecutivo(Contador valRecord) {
            StringBuilder vResult = new StringBuilder();
            LibGpParams myParams = new LibGpParams();
            myParams.AddInInteger("ConsecutivoCompania", valRecord.ConsecutivoCompania);
            vResult = myParams.Get();
            return vResult;
        }//ParametrosProximoConsecutivo
        #endregion Funciones Privadas
        #region Funciones Públicas
        /// <summary>
        /// Decides whether a record may be chosen for an action. For Eliminar, success depends on
        /// the dependency text being empty; every other action succeeds. A failure raises an alert
        /// naming the dependencies instead of returning.
        /// </summary>
        LibResponse ILibDataComponent<IList<Contador>, IList<Contador>>.CanBeChoosen(IList<Contador> refRecord, eAccionSR valAction) {
            LibResponse rResult = new LibResponse();
            // Reads the first element, so an empty list fails on the index.
            Contador myContador = refRecord[0];
            StringBuilder vDependencies = new StringBuilder();
            string mensajeDependencia = "";
            LibDatabase myData = new LibDatabase();
            if (valAction == eAccionSR.Eliminar) {
                if (vDependencies.Length == 0) {
                    rResult.Success = true;
                }
            } else {
                rResult.Success = true;
            }
            myData.Dispose();
            if (!rResult.Success) {
                mensajeDependencia = LibResMsg.InfoForeignKeyCanNotBeDeleted(vDependencies.ToString());
                throw new LibCyretra.Aos.Catching.CyretraAlertException(mensajeDependencia);
            }
            return rResult;
        }//CanBeChoosen
        /// <summary>
        /// The role demand runs before the method body, so a caller without Contador.Eliminar gets
        /// a security exception and nothing is validated or deleted.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Contador.Eliminar")]
        LibResponse ILibDataComponent<IList<Contador>, IList<Contador>>.Delete(IList<Contador> refRecord) {
            LibResponse rResult = new LibResponse();
            string mValidationMsg = "";
            // Only the first record of the list is deleted.
            CurrentRecord = refRecord[0];
            if (Validate(eAccionSR.Eliminar, out mValidationMsg)) {
                LibDatabase myData = new LibDatabase();
                // The delete parameters carry the return value, the record's key and its
                // timestamp.
                try {
                    rResult.Success = myData.ExecSpNonQueryNonTransaction(myData.ToSpName(DbSchema, "ContadorDEL"), ParametrosClave(CurrentRecord, true, true));
                } finally {
                    myData.Dispose();
                }
            } else {
                throw new LibCyretra.Aos.Catching.CyretraValidationException(mValidationMsg);
            }
            return rResult;
        }//Delete
        /// <summary>
        /// Loads Contador objects from a stored procedure whose name is qualified with DbSchema;
        /// any message type other than SpName throws NotImplementedException.
        /// </summary>
        IList<Contador> ILibDataComponent<IList<Contador>, IList<Contador>>.GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            List<Contador> vResult = new List<Contador>();
            LibDatabase myData = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    valProcessMessage = myData.ToSpName(DbSchema, valProcessMessage);
                    vResult = myData.LoadFromSp<Contador>(valProcessMessage, valParameters, CmdTimeOut);
                    break;
                default:
                    throw new NotImplementedException();
            }
            myData.Dispose();
            return vResult;
        }//GetData
        /// <summary>
        /// Requires the Contador.Insertar role, demanded before the body runs.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Contador.Insertar")]
        LibResponse ILibDataComponent<IList<Contador>, IList<Contador>>.Insert(IList<Contador> refRecord) {
            LibResponse rResult = new LibResponse();
            string mValidationMsg = "";
            CurrentRecord = refRecord[0];
            // When the before-insert hook returns false, the response comes back as created, with
            // neither validation nor the procedure run.
            if (ExecuteProcessBeforeInsert()) {
                // Validation runs against CurrentRecord, set just above; on failure the collected
                // messages are thrown rather than returned in the response.
                if (Validate(eAccionSR.Insertar, out mValidationMsg)) {
                    LibDatabase myData = new LibDatabase();
                    try {
                        rResult.Success = myData.ExecSpNonQueryNonTransaction(myData.ToSpName(DbSchema, "ContadorINS"), ParametrosActualizacion(CurrentRecord, eAccionSR.Insertar));
                    } finally {
                        myData.Dispose();
                    }
                } else {
                    throw new LibCyretra.Aos.Catching.CyretraValidationException(mValidationMsg);
                }
            }
            return rResult;
        }//Insert
        /// <summary>
        /// Returns query results as XML. For QueryInfo only the ProximoConsecutivoContador message
        /// produces a value and any other message yields null; for SpName the procedure name is
        /// used as given, without the schema qualification GetData applies.
        /// </summary>
        XElement ILibDataComponent<IList<Contador>, IList<Contador>>.QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            XElement vResult = null;
            LibDatabase myData = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.QueryInfo:
                    if (valProcessMessage.Equals("ProximoConsecutivoContador")) {
                        // The next number comes from ConsecutivoContador in dbo.Contador,
                        // filtered by the parameters built in ParametrosProximoConsecutivo.
                        vResult = LibXml.ValueToXElement(myData.NextLngConsecutive("dbo.Contador", "ConsecutivoContador", valParameters) , "ConsecutivoContador");
                    }
                    break;
                case eProcessMessageType.SpName:
                    vResult = LibXml.ToXElement(myData.LoadFromSp(valProcessMessage, valParameters, CmdTimeOut));
                    break;
                default:
                    throw new NotImplementedException();
            }
            myData.Dispose();
            return vResult;
        }//QueryInfo
        /// <summary>
        /// Requires the Contador.Modificar role; unlike Insert, the parameters here carry the
        /// record's timestamp.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Contador.Modificar")]
        LibResponse ILibDataComponent<IList<Contador>, IList<Contador>>.Update(IList<Contador> refRecord) {
            LibResponse rResult = new LibResponse();
            string mValidationMsg = "";
            CurrentRecord = refRecord[0];
            // When the before-update hook returns false, the response is returned untouched.
            if (ExecuteProcessBeforeUpdate()) {
                if (Validate(eAccionSR.Modificar, out mValidationMsg)) {
                    LibDatabase myData = new LibDatabase();
                    try {
                        rResult.Success = myData.ExecSpNonQueryNonTransaction(myData.ToSpName(DbSchema, "ContadorUPD"), ParametrosActualizacion(CurrentRecord, eAccionSR.Modificar));
                    } finally {
                        myData.Dispose();
                    }
                } else {
                    throw new LibCyretra.Aos.Catching.CyretraValidationException(mValidationMsg);
                }
            }
            return rResult;
        }//Update
        /// <summary>
        /// Validates every record and appends each non-blank message on its own line to
        /// refErrorMessage. Validate is called before the &amp;&amp; so it still runs for later
        /// records after one fails; with two invalid records both messages are collected and the
        /// result is false.
        /// </summary>
        bool ILibDataComponent<IList<Contador>, IList<Contador>>.ValidateAll(IList<Contador> refRecords, eAccionSR valAction, StringBuilder refErrorMessage) {
            bool vResult = true;
            string mValidation = "";
            foreach (Contador myItem in refRecords) {
                this.CurrentRecord = myItem;
                vResult = Validate(valAction, out mValidation) && vResult;
                if (!LibString.IsNullOrEmpty(mValidation, true)) {
                    refErrorMessage.AppendLine(mValidation);
                }
            }
            return vResult;
        }//ValidateAll
        /// <summary>
        /// Specialized updates are not supported for Contador and always throw.
        /// </summary>
        LibResponse ILibDataComponent<IList<Contador>, IList<Contador>>.SpecializedUpdate(IList<Contador> refRecord, string valSpecializedAction) {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Runs all field checks against CurrentRecord without stopping at the first failure, so
        /// every message is gathered. ClearValidationInfo comes first so messages from an earlier
        /// record do not carry over into this one.
        /// </summary>
        protected override bool Validate(eAccionSR valAction, out string outErrorMessage) {
            bool vResult = true;
            this.ClearValidationInfo();
            vResult = IsValidConsecutivoCompania(valAction, CurrentRecord.ConsecutivoCompania);
            // The ternary keeps a false result from an earlier check: if the company check failed,
            // a valid contador still leaves vResult false.
            vResult = IsValidConsecutivoContador(valAction, CurrentRecord.ConsecutivoContador) ? vResult : false;
            vResult = IsValidNumeroRUC(valAction, CurrentRecord.ConsecutivoCompania, CurrentRecord.NumeroRUC) ? vResult : false;
            vResult = IsValidNombre(valAction, CurrentRecord.ConsecutivoCompania, CurrentRecord.Nombre) ? vResult : false;
            outErrorMessage = Information.ToString();
            return vResult;
        }
        #endregion Funciones Públicas
        #region Validation
        /// <summary>
        /// Query and delete skip this check. The test rejects zero and negatives alike, so a
        /// company value of 0 or -1 adds a required-field message.
        /// </summary>
        bool IsValidConsecutivoCompania(eAccionSR valAction, int valConsecutivoCompania) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            if (!(valConsecutivoCompania > 0)) {
                BuildValidationInfo(MsgRequiredField("Consecutivo Compania"));
                vResult = false;
            }
            return vResult;
        }
        /// <summary>
        /// Unlike the company check, only zero is rejected here, so -1 passes.
        /// </summary>
        bool IsValidConsecutivoContador(eAccionSR valAction, int valConsecutivoContador) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            if (valConsecutivoContador == 0) {
                BuildValidationInfo(MsgRequiredField("Consecutivo Contador"));
                vResult = false;
            }
            return vResult;
        }
        /// <summary>
        /// After trimming, a blank RUC is required-field invalid. Only on insert is the RUC also
        /// looked up within the company, so a duplicate RUC is rejected on insert but not on
        /// update.
        /// </summary>
        bool IsValidNumeroRUC(eAccionSR valAction, int valConsecutivoCompania, string valNumeroRUC) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            valNumeroRUC = LibString.Trim(valNumeroRUC);
            if (LibString.IsNullOrEmpty(valNumeroRUC, true)) {
                BuildValidationInfo(MsgRequiredField("Número RUC"));
                vResult = false;
            } else if (valAction == eAccionSR.Insertar) {
                // A search record with only NumeroRUC set makes KeyExists filter by company and
                // RUC alone.
                Cyretra.ComunEc.Ccl.TablasGenEc.Contador myRecordBusqueda = new Cyretra.ComunEc.Ccl.TablasGenEc.Contador();
                myRecordBusqueda.NumeroRUC = valNumeroRUC;
                if (KeyExists(valConsecutivoCompania, myRecordBusqueda)) {
                    BuildValidationInfo(MsgFieldValueAlreadyExist("Número RUC", valNumeroRUC));
                    vResult = false;
                }
            }
            return vResult;
        }
        /// <summary>
        /// Follows the same rules as the RUC check: trim, require a value, and on insert reject a
        /// name already present in the company.
        /// </summary>
        bool IsValidNombre(eAccionSR valAction, int valConsecutivoCompania, string valNombre) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            valNombre = LibString.Trim(valNombre);
            if (LibString.IsNullOrEmpty(valNombre, true)) {
                BuildValidationInfo(MsgRequiredField("Nombre Contador"));
                vResult = false;
            } else if (valAction == eAccionSR.Insertar) {
                // Only Nombre is set, so the lookup filters by company and name.
                Cyretra.ComunEc.Ccl.TablasGenEc.Contador myRecordBusqueda = new Cyretra.ComunEc.Ccl.TablasGenEc.Contador();
                myRecordBusqueda.Nombre = valNombre;
                if (KeyExists(valConsecutivoCompania, myRecordBusqueda)) {
                    BuildValidationInfo(MsgFieldValueAlreadyExist("Nombre Contador", valNombre));
                    vResult = false;
                }
            }
            return vResult;
        }
        #endregion //Validation
        #region KeyExists
        /// <summary>
        /// Checks dbo.Contador using the key parameters of a newly created Contador, sent without
        /// return value or timestamp.
        /// </summary>
        bool KeyExists() {
            bool rResult = false;
            Cyretra.ComunEc.Ccl.TablasGenEc.Contador myRecordBusqueda = new Cyretra.ComunEc.Ccl.TablasGenEc.Contador();
            LibDatabase myData = new LibDatabase();
            rResult = myData.ExistsRecord("dbo.Contador", "ConsecutivoCompania", ParametrosClave(myRecordBusqueda, false,false));
            myData.Dispose();
            return rResult;
        }//KeyExists
        /// <summary>
        /// Adds NumeroRUC or Nombre only when the search record has a non-empty value, so each
        /// caller controls the filter by which field it fills; with both empty, only the company is
        /// used.
        /// </summary>
        bool KeyExists(int valConsecutivoCompania, Cyretra.ComunEc.Ccl.TablasGenEc.Contador valRecordBusqueda) {
            bool rResult = false;
            // The lookup is scoped to the company and filtered by the RUC or name being checked.
            LibGpParams myParams = new LibGpParams();
            myParams.AddInInteger("ConsecutivoCompania", valConsecutivoCompania);
            if (!LibString.IsNullOrEmpty(valRecordBusqueda.NumeroRUC)) {
                myParams.AddInString("NumeroRUC", valRecordBusqueda.NumeroRUC, 13);
            }
            if (!LibString.IsNullOrEmpty(valRecordBusqueda.Nombre)) {
                myParams.AddInString("Nombre", valRecordBusqueda.Nombre, 40);
            }
            LibDatabase myData = new LibDatabase();
            rResult = myData.ExistsRecord("dbo.Contador", "ConsecutivoCompania", myParams.Get());
            myData.Dispose();
            return rResult;
        }//KeyExists
        #endregion //KeyExists
        /// <summary>
        /// Loads a foreign-key lookup result into refResulset and returns true only when the
        /// document has a root element with child nodes; an empty or null result still replaces the
        /// caller's document but returns false.
        /// </summary>
        bool ILibDataFKSearch.ConnectFk(ref XmlDocument refResulset, eProcessMessageType valType, string valProcessMessage, StringBuilder valXmlParamsExpression) {
            bool rResult = false;
            LibDatabase myData = new LibDatabase();
            refResulset = myData.LoadForConnect(valProcessMessage, valXmlParamsExpression, CmdTimeOut);
            if( refResulset != null && refResulset.DocumentElement != null && refResulset.DocumentElement.HasChildNodes) {
                rResult = true;
            }
            myData.Dispose();
            return rResult;
        }
    } //End of class clsContadorDat
} //End of namespace Cyretra.ComunEc.Dal.TablasGenEc
