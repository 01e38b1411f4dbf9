/*
 * Stores and checks the local currency a country uses from a given effective date on, keyed by
 * country code and that date. Insert, Update and Delete each put the first record of the list into
 * CurrentRecord, demand a role of the thread's principal, run Validate over that record and then
 * call the MonedaLocalINS, MonedaLocalUPD or MonedaLocalDEL procedure. Validate collects the
 * message of every failing field before returning. On insert it also asks the table whether the
 * country and date pair already exists. Reads go through GetData, QueryInfo and ConnectFk, each
 * opening its own LibDatabase.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Cyretra.Comun.Ccl.TablasGen;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.Catching;

namespace Cyretra.Comun.Dal.TablasGen {

    /// <summary>
    /// Data component for the MonedaLocal table (a country's local currency from a date on):
    /// insert, update and delete through the stored procedures of the Comun schema, the list for
    /// the search windows, and the rows of a country through MonedaLocalGET.
    /// </summary>
    public class clsMonedaLocalDat : LibData, ILibDataComponentWithSearch<IList<MonedaLocal>, IList<MonedaLocal>>, ILibDataFKSearch {
        /// <summary>
        /// Holds the record of the last entry point. Validate and its field checks read it instead
        /// of taking a parameter, so every caller sets it before validating.
        /// </summary>
        private MonedaLocal _CurrentRecord;

        #region Propiedades
        private MonedaLocal CurrentRecord {
            get { return _CurrentRecord; }
            set { _CurrentRecord = value; }
        }
        #endregion //Propiedades

        public clsMonedaLocalDat() {
            // The schema qualifies the stored procedure names through ToSpName and prefixes the
            // table name in KeyExists, giving Comun.MonedaLocal.
            this.DbSchema = "Comun";
        }

        #region Parametros Acciones
        /// <summary>
        /// Builds the parameters shared by MonedaLocalINS and MonedaLocalUPD: the return value,
        /// every column of the record, then the operator and today's date as audit fields.
        /// </summary>
        private StringBuilder ParametrosActualizacion(MonedaLocal valRecord, eAccionSR valAction) {
            LibGpParams vLocParams = new LibGpParams();
            vLocParams.AddReturn();
            vLocParams.AddInString("CodigoPais", valRecord.CodigoPais, 3);
            vLocParams.AddInDateTime("FechaDeVigencia", valRecord.FechaDeVigencia);
            vLocParams.AddInString("CodigoMoneda", valRecord.CodigoMoneda, 4);
            vLocParams.AddInString("NombreMoneda", valRecord.NombreMoneda, 40);
            vLocParams.AddInString("SimboloMoneda", valRecord.SimboloMoneda, 10);
            vLocParams.AddInInteger("NumeroDeDecimales", valRecord.NumeroDeDecimales);
            vLocParams.AddInDecimal("FactorDeConversion", valRecord.FactorDeConversion, 8);
            // The current principal's identity must be a CustomIdentity; its login names the
            // operator.
            vLocParams.AddInString("NombreOperador", ((CustomIdentity)Thread.CurrentPrincipal.Identity).Login, 10);
            // The modification date comes from LibDate.Today() at the moment of the call, not from
            // the record.
            vLocParams.AddInDateTime("FechaUltimaModificacion", LibDate.Today());
            // Only an update sends the timestamp the record carries. An insert creates the row and
            // has none yet.
            if (valAction == eAccionSR.Modificar) {
                vLocParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            return vLocParams.Get();
        }

        /// <summary>
        /// The key is country code plus effective date. Delete asks for both the return value and
        /// the timestamp. KeyExists passes false for both and sends only the two key columns.
        /// </summary>
        private StringBuilder ParametrosClave(MonedaLocal valRecord, bool valIncludeTimestamp, bool valAddReturnParameter) {
            LibGpParams vLocParams = new LibGpParams();
            if (valAddReturnParameter) {
                vLocParams.AddReturn();
            }
            vLocParams.AddInString("CodigoPais", valRecord.CodigoPais, 3);
            vLocParams.AddInDateTime("FechaDeVigencia", valRecord.FechaDeVigencia);
            if (valIncludeTimestamp) {
                vLocParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            return vLocParams.Get();
        }
        #endregion //Parametros Acciones

        #region ILibDataComponent<IList<MonedaLocal>, IList<MonedaLocal>> Members
        /// <summary>
        /// Every row can be chosen, and deleted as far as this table knows.
        /// </summary>
        LibResponse ILibDataComponent<IList<MonedaLocal>, IList<MonedaLocal>>.CanBeChoosen(IList<MonedaLocal> refRecord, eAccionSR valAction) {
            LibResponse vResult = new LibResponse();
            vResult.Success = true;
            return vResult;
        }

        /// <summary>
        /// The role is demanded before the body runs. A principal without it gets a
        /// SecurityException, and nothing is validated or deleted.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Moneda Local.Eliminar")]
        LibResponse ILibDataComponent<IList<MonedaLocal>, IList<MonedaLocal>>.Delete(IList<MonedaLocal> refRecord) {
            LibResponse vResult = new LibResponse();
            string vLocErrorMessage = "";
            // Only the first record of the list is used and any others are ignored. An empty list
            // fails here on the index.
            CurrentRecord = refRecord[0];
            // For Eliminar every field check returns true at once, so this call passes and the
            // record goes straight to MonedaLocalDEL.
            if (Validate(eAccionSR.Eliminar, out vLocErrorMessage)) {
                LibDatabase vLocDb = new LibDatabase();
                vResult.Success = vLocDb.ExecSpNonQueryNonTransaction(vLocDb.ToSpName(this.DbSchema, "MonedaLocalDEL"), ParametrosClave(CurrentRecord, true, true));
                vLocDb.Dispose();
            } else {
                throw new CyretraValidationException(vLocErrorMessage);
            }
            return vResult;
        }

        /// <summary>
        /// Only stored procedure reads are handled. The name arrives bare and is qualified with the
        /// schema before the rows are mapped onto MonedaLocal objects. Any other message type
        /// throws ProgrammerMissingCodeException.
        /// </summary>
        IList<MonedaLocal> ILibDataComponent<IList<MonedaLocal>, IList<MonedaLocal>>.GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            List<MonedaLocal> vResult = new List<MonedaLocal>();
            LibDatabase vLocDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    valProcessMessage = vLocDb.ToSpName(this.DbSchema, valProcessMessage);
                    vResult = vLocDb.LoadFromSp<MonedaLocal>(valProcessMessage, valParameters, this.CmdTimeOut);
                    break;
                default:
                    throw new ProgrammerMissingCodeException();
            }
            vLocDb.Dispose();
            return vResult;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Moneda Local.Insertar")]
        LibResponse ILibDataComponent<IList<MonedaLocal>, IList<MonedaLocal>>.Insert(IList<MonedaLocal> refRecord) {
            LibResponse vResult = new LibResponse();
            string vLocErrorMessage = "";
            CurrentRecord = refRecord[0];
            // When the pre-insert hook returns false, validation and the procedure are both
            // skipped, and the response goes back without Success being set here.
            if (ExecuteProcessBeforeInsert()) {
                // Example: a record whose country and date are already stored fails on the
                // duplicate key, and an empty NombreMoneda adds a second message. Both reach the
                // exception below.
                if (Validate(eAccionSR.Insertar, out vLocErrorMessage)) {
                    LibDatabase vLocDb = new LibDatabase();
                    vResult.Success = vLocDb.ExecSpNonQueryNonTransaction(vLocDb.ToSpName(this.DbSchema, "MonedaLocalINS"), ParametrosActualizacion(CurrentRecord, eAccionSR.Insertar));
                    vLocDb.Dispose();
                } else {
                    // A failed validation throws with all collected messages instead of returning
                    // a response with Success false.
                    throw new CyretraValidationException(vLocErrorMessage);
                }
            }
            return vResult;
        }

        /// <summary>
        /// Returns the procedure's result as an XElement. Unlike GetData, the procedure name is
        /// used as given, without ToSpName. Any message type other than SpName leaves the result
        /// null.
        /// </summary>
        XElement ILibDataComponent<IList<MonedaLocal>, IList<MonedaLocal>>.QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            XElement vResult = null;
            LibDatabase vLocDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    vResult = LibXml.ToXElement(vLocDb.LoadFromSp(valProcessMessage, valParameters, this.CmdTimeOut));
                    break;
            }
            vLocDb.Dispose();
            return vResult;
        }

        /// <summary>
        /// Works like Insert, but no duplicate key is checked, because IsValidCodigoPais looks the
        /// key up only for Insertar. The record's timestamp travels to MonedaLocalUPD.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Moneda Local.Modificar")]
        LibResponse ILibDataComponent<IList<MonedaLocal>, IList<MonedaLocal>>.Update(IList<MonedaLocal> refRecord) {
            LibResponse vResult = new LibResponse();
            string vLocErrorMessage = "";
            CurrentRecord = refRecord[0];
            if (ExecuteProcessBeforeUpdate()) {
                if (Validate(eAccionSR.Modificar, out vLocErrorMessage)) {
                    LibDatabase vLocDb = new LibDatabase();
                    vResult.Success = vLocDb.ExecSpNonQueryNonTransaction(vLocDb.ToSpName(this.DbSchema, "MonedaLocalUPD"), ParametrosActualizacion(CurrentRecord, eAccionSR.Modificar));
                    vLocDb.Dispose();
                } else {
                    throw new CyretraValidationException(vLocErrorMessage);
                }
            }
            return vResult;
        }

        /// <summary>
        /// Validates each record in turn through CurrentRecord, so after the loop CurrentRecord
        /// holds the last record of the list.
        /// </summary>
        bool ILibDataComponent<IList<MonedaLocal>, IList<MonedaLocal>>.ValidateAll(IList<MonedaLocal> refRecords, eAccionSR valAction, StringBuilder refErrorMessage) {
            bool vResult = true;
            string vLocErrorMessage = "";
            foreach (MonedaLocal vLocRecord in refRecords) {
                CurrentRecord = vLocRecord;
                // Validate is called before the && so every record is checked even after one
                // fails. Example: with three records where only the second is invalid, the result
                // is false and only the second record's messages are appended.
                vResult = Validate(valAction, out vLocErrorMessage) && vResult;
                if (!vLocErrorMessage.IsNullOrEmpty(true)) {
                    refErrorMessage.AppendLine(vLocErrorMessage);
                }
            }
            return vResult;
        }

        /// <summary>
        /// There is no specialized update for this table; every call throws.
        /// </summary>
        LibResponse ILibDataComponent<IList<MonedaLocal>, IList<MonedaLocal>>.SpecializedUpdate(IList<MonedaLocal> refRecord, string valSpecializedAction) {
            throw new ProgrammerMissingCodeException();
        }
        #endregion //ILibDataComponent<IList<MonedaLocal>, IList<MonedaLocal>> Members

        #region Validaciones
        /// <summary>
        /// Runs all four field checks without stopping at the first failure, so the message lists
        /// every problem at once.
        /// </summary>
        protected override bool Validate(eAccionSR valAction, out string outErrorMessage) {
            bool vResult = true;
            // Clears the messages of the previous record; without this, ValidateAll would repeat
            // earlier records' errors.
            this.ClearValidationInfo();
            // The first check assigns vResult directly; the later ones can only turn it false.
            vResult = IsValidCodigoPais(valAction, CurrentRecord.CodigoPais, CurrentRecord.FechaDeVigencia);
            if (!IsValidCodigoMoneda(valAction, CurrentRecord.CodigoMoneda)) vResult = false;
            if (!IsValidNombreMoneda(valAction, CurrentRecord.NombreMoneda)) vResult = false;
            if (!IsValidFactorDeConversion(valAction, CurrentRecord.FactorDeConversion)) vResult = false;
            outErrorMessage = this.Information.ToString();
            return vResult;
        }

        /// <summary>
        /// A country has one currency row per date: on insert the pair country and date must be
        /// new.
        /// </summary>
        private bool IsValidCodigoPais(eAccionSR valAction, string valCodigoPais, DateTime valFechaDeVigencia) {
            bool vResult = true;
            // Query and delete need no field rules. The same early return opens each of the
            // checks.
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            // The code is trimmed first, so a code of only spaces counts as missing and the key
            // lookup uses the trimmed value.
            valCodigoPais = LibString.Trim(valCodigoPais);
            if (valCodigoPais.IsNullOrEmpty(true)) {
                BuildValidationInfo(MsgRequiredField("Código País"));
                vResult = false;
            } else if (valAction == eAccionSR.Insertar) {
                if (KeyExists(valCodigoPais, valFechaDeVigencia)) {
                    BuildValidationInfo(MsgFieldValueAlreadyExist("Fecha de Vigencia", LibConvert.ToStr(valFechaDeVigencia)));
                    vResult = false;
                }
            }
            return vResult;
        }

        private bool IsValidCodigoMoneda(eAccionSR valAction, string valCodigoMoneda) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            if (LibString.IsNullOrEmpty(valCodigoMoneda, true)) {
                BuildValidationInfo(MsgRequiredField("Código Moneda"));
                vResult = false;
            }
            return vResult;
        }

        private bool IsValidNombreMoneda(eAccionSR valAction, string valNombreMoneda) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            if (LibString.IsNullOrEmpty(valNombreMoneda, true)) {
                BuildValidationInfo(MsgRequiredField("Nombre Moneda"));
                vResult = false;
            }
            return vResult;
        }

        private bool IsValidFactorDeConversion(eAccionSR valAction, decimal valFactorDeConversion) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            // Zero and negative factors are rejected: 0 fails, 0.00000001 passes.
            if (valFactorDeConversion <= 0) {
                BuildValidationInfo(LibResText.InfoInvalidFieldValue("Factor de Conversión"));
                vResult = false;
            }
            return vResult;
        }

        /// <summary>
        /// Asks whether a MonedaLocal row exists for the country and date. It builds a throwaway
        /// record only to reuse ParametrosClave.
        /// </summary>
        private bool KeyExists(string valCodigoPais, DateTime valFechaDeVigencia) {
            bool vResult = false;
            MonedaLocal vLocRecord = new MonedaLocal();
            vLocRecord.CodigoPais = valCodigoPais;
            vLocRecord.FechaDeVigencia = valFechaDeVigencia;
            LibDatabase vLocDb = new LibDatabase();
            vResult = vLocDb.ExistsRecord(this.DbSchema + ".MonedaLocal", "CodigoPais", ParametrosClave(vLocRecord, false, false));
            vLocDb.Dispose();
            return vResult;
        }
        #endregion //Validaciones

        #region ILibDataFKSearch Members
        /// <summary>
        /// Loads the document for a foreign-key lookup from the procedure named as given; valType
        /// is not consulted.
        /// </summary>
        bool ILibDataFKSearch.ConnectFk(ref XmlDocument refResulset, eProcessMessageType valType, string valProcessMessage, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            LibDatabase vLocDb = new LibDatabase();
            refResulset = vLocDb.LoadForConnect(valProcessMessage, valXmlParamsExpression, this.CmdTimeOut);
            // True only when the document has a root with at least one child. An empty result
            // reports false, while refResulset still holds what was loaded.
            if (refResulset != null && refResulset.DocumentElement != null && refResulset.DocumentElement.HasChildNodes) {
                vResult = true;
            }
            return vResult;
        }
        #endregion // ILibDataFKSearch Members
    } //End of class clsMonedaLocalDat

} //End of namespace Cyretra.Comun.Dal.TablasGen
