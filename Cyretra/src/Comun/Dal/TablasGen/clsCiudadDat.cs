/*
 * Turns Ciudad records into stored-procedure calls of the Comun schema, and turns search results
 * back into lists or XML. The city name is both the only business field and the key: it identifies
 * the row for delete and is checked for duplicates on insert. Each write entry point puts the
 * first record of the list into CurrentRecord before Validate reads it. Insert and update run the
 * base class hook first, and a failed validation throws CyretraValidationException.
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
    /// Data component for the Ciudad table: insert, update and delete through the stored
    /// procedures of the Comun schema, the list for the search windows and the look-up by name.
    /// </summary>
    public class clsCiudadDat : LibData, ILibDataComponentWithSearch<IList<Ciudad>, IList<Ciudad>>, ILibDataFKSearch {
        /// <summary>
        /// Record being written or validated, shared with Validate, which takes no record argument.
        /// </summary>
        private Ciudad _CurrentRecord;

        #region Propiedades
        private Ciudad CurrentRecord {
            get { return _CurrentRecord; }
            set { _CurrentRecord = value; }
        }
        #endregion //Propiedades

        public clsCiudadDat() {
            // Table names below are built as DbSchema plus the table, giving Comun.Ciudad;
            // procedure names go through ToSpName with this schema.
            this.DbSchema = "Comun";
        }

        #region Parametros Acciones
        private StringBuilder ParametrosActualizacion(Ciudad valRecord, eAccionSR valAction) {
            LibGpParams vLocParams = new LibGpParams();
            vLocParams.AddReturn();
            // The name is the only record field sent, so an update carries nothing besides the
            // name, the operator, today's date and the version.
            vLocParams.AddInString("NombreCiudad", valRecord.NombreCiudad, 100);
            // The current principal's identity must be a CustomIdentity; its login names the
            // operator.
            vLocParams.AddInString("NombreOperador", ((CustomIdentity)Thread.CurrentPrincipal.Identity).Login, 10);
            // Always LibDate.Today, whatever the record's own date holds.
            vLocParams.AddInDateTime("FechaUltimaModificacion", LibDate.Today());
            // Only an update sends the version read with the record.
            if (valAction == eAccionSR.Modificar) {
                vLocParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            return vLocParams.Get();
        }

        /// <summary>
        /// Builds the key-only parameters: the name, optionally preceded by the return parameter
        /// and followed by the version. Delete asks for both.
        /// </summary>
        private StringBuilder ParametrosClave(Ciudad valRecord, bool valIncludeTimestamp, bool valAddReturnParameter) {
            LibGpParams vLocParams = new LibGpParams();
            if (valAddReturnParameter) {
                vLocParams.AddReturn();
            }
            vLocParams.AddInString("NombreCiudad", valRecord.NombreCiudad, 100);
            if (valIncludeTimestamp) {
                vLocParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            return vLocParams.Get();
        }
        #endregion //Parametros Acciones

        #region ILibDataComponent<IList<Ciudad>, IList<Ciudad>> Members
        /// <summary>
        /// Every city can be chosen, and deleted as far as this table knows.
        /// </summary>
        LibResponse ILibDataComponent<IList<Ciudad>, IList<Ciudad>>.CanBeChoosen(IList<Ciudad> refRecord, eAccionSR valAction) {
            LibResponse vResult = new LibResponse();
            vResult.Success = true;
            return vResult;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Ciudad.Eliminar")]
        LibResponse ILibDataComponent<IList<Ciudad>, IList<Ciudad>>.Delete(IList<Ciudad> refRecord) {
            LibResponse vResult = new LibResponse();
            string vLocErrorMessage = "";
            // Only the first record is deleted; any others in the list are ignored.
            CurrentRecord = refRecord[0];
            // For Eliminar the name check returns true at once, so the call goes on to CiudadDEL
            // with the name and the version.
            if (Validate(eAccionSR.Eliminar, out vLocErrorMessage)) {
                LibDatabase vLocDb = new LibDatabase();
                vResult.Success = vLocDb.ExecSpNonQueryNonTransaction(vLocDb.ToSpName(this.DbSchema, "CiudadDEL"), ParametrosClave(CurrentRecord, true, true));
                vLocDb.Dispose();
            } else {
                throw new CyretraValidationException(vLocErrorMessage);
            }
            return vResult;
        }

        /// <summary>
        /// Loads the list for the search windows, prefixing the given procedure name with the
        /// schema. Any message type other than SpName throws ProgrammerMissingCodeException.
        /// </summary>
        IList<Ciudad> ILibDataComponent<IList<Ciudad>, IList<Ciudad>>.GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            List<Ciudad> vResult = new List<Ciudad>();
            LibDatabase vLocDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    valProcessMessage = vLocDb.ToSpName(this.DbSchema, valProcessMessage);
                    vResult = vLocDb.LoadFromSp<Ciudad>(valProcessMessage, valParameters, this.CmdTimeOut);
                    break;
                default:
                    throw new ProgrammerMissingCodeException();
            }
            vLocDb.Dispose();
            return vResult;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Ciudad.Insertar")]
        LibResponse ILibDataComponent<IList<Ciudad>, IList<Ciudad>>.Insert(IList<Ciudad> refRecord) {
            LibResponse vResult = new LibResponse();
            string vLocErrorMessage = "";
            CurrentRecord = refRecord[0];
            // When the base class hook returns false, nothing is written and the response is
            // returned as created. Unlike Banco, no number is generated, so the name must already
            // be filled in.
            if (ExecuteProcessBeforeInsert()) {
                if (Validate(eAccionSR.Insertar, out vLocErrorMessage)) {
                    LibDatabase vLocDb = new LibDatabase();
                    // The record's name is sent as assigned; only the duplicate check used a
                    // trimmed copy.
                    vResult.Success = vLocDb.ExecSpNonQueryNonTransaction(vLocDb.ToSpName(this.DbSchema, "CiudadINS"), ParametrosActualizacion(CurrentRecord, eAccionSR.Insertar));
                    vLocDb.Dispose();
                } else {
                    throw new CyretraValidationException(vLocErrorMessage);
                }
            }
            return vResult;
        }

        XElement ILibDataComponent<IList<Ciudad>, IList<Ciudad>>.QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            XElement vResult = null;
            LibDatabase vLocDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    // The procedure name is used as given, without the ToSpName step that GetData
                    // applies.
                    vResult = LibXml.ToXElement(vLocDb.LoadFromSp(valProcessMessage, valParameters, this.CmdTimeOut));
                    break;
                case eProcessMessageType.CustomQuery:
                    // Any other custom query name leaves the result null.
                    if (valProcessMessage.Equals(StaticCiudad.SpInfoBuscaCiudad)) {
                        vResult = BuscaCiudad(valParameters);
                    }
                    break;
            }
            vLocDb.Dispose();
            return vResult;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Ciudad.Modificar")]
        LibResponse ILibDataComponent<IList<Ciudad>, IList<Ciudad>>.Update(IList<Ciudad> refRecord) {
            LibResponse vResult = new LibResponse();
            string vLocErrorMessage = "";
            CurrentRecord = refRecord[0];
            // An update runs no duplicate look-up, since IsValidNombreCiudad looks for the name
            // only on insert.
            if (ExecuteProcessBeforeUpdate()) {
                if (Validate(eAccionSR.Modificar, out vLocErrorMessage)) {
                    LibDatabase vLocDb = new LibDatabase();
                    vResult.Success = vLocDb.ExecSpNonQueryNonTransaction(vLocDb.ToSpName(this.DbSchema, "CiudadUPD"), ParametrosActualizacion(CurrentRecord, eAccionSR.Modificar));
                    vLocDb.Dispose();
                } else {
                    throw new CyretraValidationException(vLocErrorMessage);
                }
            }
            return vResult;
        }

        bool ILibDataComponent<IList<Ciudad>, IList<Ciudad>>.ValidateAll(IList<Ciudad> refRecords, eAccionSR valAction, StringBuilder refErrorMessage) {
            bool vResult = true;
            string vLocErrorMessage = "";
            // Validate is placed before the && so every record is checked even after one fails,
            // and each failing record adds its messages. CurrentRecord ends at the last record.
            foreach (Ciudad vLocRecord in refRecords) {
                CurrentRecord = vLocRecord;
                vResult = Validate(valAction, out vLocErrorMessage) && vResult;
                if (!vLocErrorMessage.IsNullOrEmpty(true)) {
                    refErrorMessage.AppendLine(vLocErrorMessage);
                }
            }
            return vResult;
        }

        LibResponse ILibDataComponent<IList<Ciudad>, IList<Ciudad>>.SpecializedUpdate(IList<Ciudad> refRecord, string valSpecializedAction) {
            // This table has no specialized action; any call throws.
            throw new ProgrammerMissingCodeException();
        }
        #endregion //ILibDataComponent<IList<Ciudad>, IList<Ciudad>> Members

        #region Validaciones
        protected override bool Validate(eAccionSR valAction, out string outErrorMessage) {
            bool vResult = true;
            // Earlier messages are cleared so the result speaks only of the current record.
            this.ClearValidationInfo();
            vResult = IsValidNombreCiudad(valAction, CurrentRecord.NombreCiudad);
            outErrorMessage = this.Information.ToString();
            return vResult;
        }

        private bool IsValidNombreCiudad(eAccionSR valAction, string valNombreCiudad) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            // The check works on a trimmed copy: a name of only spaces counts as missing, and "
            // Valencia " is looked up as "Valencia".
            valNombreCiudad = LibString.Trim(valNombreCiudad);
            if (valNombreCiudad.IsNullOrEmpty(true)) {
                BuildValidationInfo(MsgRequiredField("Nombre Ciudad"));
                vResult = false;
            } else if (valAction == eAccionSR.Insertar) {
                if (KeyExists(valNombreCiudad)) {
                    BuildValidationInfo(MsgFieldValueAlreadyExist("Nombre Ciudad", valNombreCiudad));
                    vResult = false;
                }
            }
            return vResult;
        }

        private bool KeyExists(string valNombreCiudad) {
            bool vResult = false;
            LibGpParams vLocParams = new LibGpParams();
            // The parameter is cut to 100 characters, like the column. A hit on any row of
            // Comun.Ciudad with this name means the key is taken.
            vLocParams.AddInString("NombreCiudad", valNombreCiudad, 100);
            LibDatabase vLocDb = new LibDatabase();
            vResult = vLocDb.ExistsRecord(this.DbSchema + ".Ciudad", "NombreCiudad", vLocParams.Get());
            vLocDb.Dispose();
            return vResult;
        }
        #endregion //Validaciones

        #region ILibDataFKSearch Members
        /// <summary>
        /// The message type is not read. The result is true only when the loaded document has a
        /// root with child nodes, so an empty result gives false while refResulset keeps what was
        /// loaded.
        /// </summary>
        bool ILibDataFKSearch.ConnectFk(ref XmlDocument refResulset, eProcessMessageType valType, string valProcessMessage, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            LibDatabase vLocDb = new LibDatabase();
            refResulset = vLocDb.LoadForConnect(valProcessMessage, valXmlParamsExpression, this.CmdTimeOut);
            if (refResulset != null && refResulset.DocumentElement != null && refResulset.DocumentElement.HasChildNodes) {
                vResult = true;
            }
            return vResult;
        }
        #endregion // ILibDataFKSearch Members

        /// <summary>
        /// The look-up reads through CiudadGET with the name as its only parameter, so the value
        /// travels as a parameter and never inside SQL text.
        /// </summary>
        private XElement BuscaCiudad(StringBuilder valParameters) {
            LibDatabase vLocDb = new LibDatabase();
            XmlDocument vLocXmlResult = vLocDb.LoadFromSp(vLocDb.ToSpName(this.DbSchema, "CiudadGET"), valParameters, this.CmdTimeOut);
            vLocDb.Dispose();
            return LibXml.ToXElement(vLocXmlResult);
        }
    } //End of class clsCiudadDat

} //End of namespace Cyretra.Comun.Dal.TablasGen
