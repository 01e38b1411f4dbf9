/*
 * Turns Banco records into stored-procedure calls of the Comun schema, and turns search results
 * back into lists or XML. Each write entry point puts the first record of the list into
 * CurrentRecord, because Validate reads it from there. Insert and update run the base class hook
 * first; delete goes straight to Validate. A failed validation throws CyretraValidationException;
 * otherwise the INS, UPD or DEL procedure is called. Insert and update take their parameters from
 * ParametrosActualizacion, delete from ParametrosClave. Each method that reaches the database
 * creates its own LibDatabase.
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
    /// Data component for the Banco table: insert, update and delete through the stored procedures
    /// of the Comun schema, the list for the search windows and the look-ups by sequence number or
    /// by name.
    /// </summary>
    public class clsBancoDat : LibData, ILibDataComponentWithSearch<IList<Banco>, IList<Banco>>, ILibDataFKSearch {
        /// <summary>
        /// Record being written or validated. It is shared with Validate, which takes no record
        /// argument, so it must be set before each Validate call.
        /// </summary>
        private Banco _CurrentRecord;

        #region Propiedades
        private Banco CurrentRecord {
            get { return _CurrentRecord; }
            set { _CurrentRecord = value; }
        }
        #endregion //Propiedades

        public clsBancoDat() {
            // Table names below are built as DbSchema plus the table, giving Comun.Banco;
            // procedure names go through ToSpName with this schema.
            this.DbSchema = "Comun";
        }

        #region Parametros Acciones
        private StringBuilder ParametrosActualizacion(Banco valRecord, eAccionSR valAction) {
            LibGpParams vLocParams = new LibGpParams();
            vLocParams.AddReturn();
            // The sequence number is sent on insert too, so a number given by the caller or by
            // NextLngConsecutive is stored as it is.
            vLocParams.AddInInteger("Consecutivo", valRecord.Consecutivo);
            vLocParams.AddInString("Codigo", valRecord.Codigo, 10);
            vLocParams.AddInString("Nombre", valRecord.Nombre, 40);
            // The current principal's identity must be a CustomIdentity; its login names the
            // operator.
            vLocParams.AddInString("NombreOperador", ((CustomIdentity)Thread.CurrentPrincipal.Identity).Login, 10);
            // The last-change date is always LibDate.Today, whatever the record's own
            // FechaUltimaModificacion holds.
            vLocParams.AddInDateTime("FechaUltimaModificacion", LibDate.Today());
            // Only an update sends the version read with the record; a record being inserted has
            // none yet.
            if (valAction == eAccionSR.Modificar) {
                vLocParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            return vLocParams.Get();
        }

        /// <summary>
        /// Builds the key-only parameters: the sequence number, optionally preceded by the return
        /// parameter and followed by the version. Delete asks for both, giving return, Consecutivo
        /// and TimeStampAsInt.
        /// </summary>
        private StringBuilder ParametrosClave(Banco valRecord, bool valIncludeTimestamp, bool valAddReturnParameter) {
            LibGpParams vLocParams = new LibGpParams();
            if (valAddReturnParameter) {
                vLocParams.AddReturn();
            }
            vLocParams.AddInInteger("Consecutivo", valRecord.Consecutivo);
            if (valIncludeTimestamp) {
                vLocParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            return vLocParams.Get();
        }
        #endregion //Parametros Acciones

        #region ILibDataComponent<IList<Banco>, IList<Banco>> Members
        /// <summary>
        /// Every bank can be chosen, and deleted as far as this table knows.
        /// </summary>
        LibResponse ILibDataComponent<IList<Banco>, IList<Banco>>.CanBeChoosen(IList<Banco> refRecord, eAccionSR valAction) {
            LibResponse vResult = new LibResponse();
            vResult.Success = true;
            return vResult;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Banco.Eliminar")]
        LibResponse ILibDataComponent<IList<Banco>, IList<Banco>>.Delete(IList<Banco> refRecord) {
            LibResponse vResult = new LibResponse();
            string vLocErrorMessage = "";
            // Only the first record of the list is deleted; any others are ignored.
            CurrentRecord = refRecord[0];
            // For Eliminar both field checks return true at once, so the call goes on to BancoDEL
            // with the key and the version.
            if (Validate(eAccionSR.Eliminar, out vLocErrorMessage)) {
                LibDatabase vLocDb = new LibDatabase();
                vResult.Success = vLocDb.ExecSpNonQueryNonTransaction(vLocDb.ToSpName(this.DbSchema, "BancoDEL"), ParametrosClave(CurrentRecord, true, true));
                vLocDb.Dispose();
            } else {
                throw new CyretraValidationException(vLocErrorMessage);
            }
            return vResult;
        }

        /// <summary>
        /// Loads the list for the search windows, prefixing the given procedure name with the
        /// schema through ToSpName. Any message type other than SpName throws
        /// ProgrammerMissingCodeException.
        /// </summary>
        IList<Banco> ILibDataComponent<IList<Banco>, IList<Banco>>.GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            List<Banco> vResult = new List<Banco>();
            LibDatabase vLocDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    valProcessMessage = vLocDb.ToSpName(this.DbSchema, valProcessMessage);
                    vResult = vLocDb.LoadFromSp<Banco>(valProcessMessage, valParameters, this.CmdTimeOut);
                    break;
                default:
                    throw new ProgrammerMissingCodeException();
            }
            vLocDb.Dispose();
            return vResult;
        }

        /// <summary>
        /// A bank without sequence number gets the next one of the table.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Banco.Insertar")]
        LibResponse ILibDataComponent<IList<Banco>, IList<Banco>>.Insert(IList<Banco> refRecord) {
            LibResponse vResult = new LibResponse();
            string vLocErrorMessage = "";
            CurrentRecord = refRecord[0];
            // When the base class hook returns false, nothing is written and the response is
            // returned as created.
            if (ExecuteProcessBeforeInsert()) {
                LibDatabase vLocDb = new LibDatabase();
                if (CurrentRecord.Consecutivo == 0) {
                    // The number is taken before Validate runs, so it is already set when the
                    // record is checked and sent.
                    CurrentRecord.Consecutivo = vLocDb.NextLngConsecutive(this.DbSchema + ".Banco", "Consecutivo", "");
                }
                if (Validate(eAccionSR.Insertar, out vLocErrorMessage)) {
                    vResult.Success = vLocDb.ExecSpNonQueryNonTransaction(vLocDb.ToSpName(this.DbSchema, "BancoINS"), ParametrosActualizacion(CurrentRecord, eAccionSR.Insertar));
                    vLocDb.Dispose();
                } else {
                    // The LibDatabase was created before validation, so it is released here before
                    // the throw.
                    vLocDb.Dispose();
                    throw new CyretraValidationException(vLocErrorMessage);
                }
            }
            return vResult;
        }

        XElement ILibDataComponent<IList<Banco>, IList<Banco>>.QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            XElement vResult = null;
            LibDatabase vLocDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    // Here the procedure name is used as given, without the ToSpName step that
                    // GetData applies.
                    vResult = LibXml.ToXElement(vLocDb.LoadFromSp(valProcessMessage, valParameters, this.CmdTimeOut));
                    break;
                case eProcessMessageType.CustomQuery:
                    // Any other custom query name leaves the result null.
                    if (valProcessMessage.Equals(StaticBanco.SpInfoBuscaPorConsecutivo) || valProcessMessage.Equals(StaticBanco.SpInfoBuscaPorNombre)) {
                        // Both look-up names lead to the same call; the name itself is not passed
                        // on.
                        vResult = BuscaBanco(valParameters);
                    }
                    break;
            }
            vLocDb.Dispose();
            return vResult;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Banco.Modificar")]
        LibResponse ILibDataComponent<IList<Banco>, IList<Banco>>.Update(IList<Banco> refRecord) {
            LibResponse vResult = new LibResponse();
            string vLocErrorMessage = "";
            CurrentRecord = refRecord[0];
            // No key look-up runs on update, because IsValidCodigo looks for an existing code only
            // on insert. An update therefore never clashes with its own code.
            if (ExecuteProcessBeforeUpdate()) {
                if (Validate(eAccionSR.Modificar, out vLocErrorMessage)) {
                    LibDatabase vLocDb = new LibDatabase();
                    vResult.Success = vLocDb.ExecSpNonQueryNonTransaction(vLocDb.ToSpName(this.DbSchema, "BancoUPD"), ParametrosActualizacion(CurrentRecord, eAccionSR.Modificar));
                    vLocDb.Dispose();
                } else {
                    throw new CyretraValidationException(vLocErrorMessage);
                }
            }
            return vResult;
        }

        /// <summary>
        /// Checks every record of the list, not only the first. Validate is placed before the
        /// &amp;&amp; so it runs for every record even after one has failed. With records A, B and
        /// C where only B is invalid, all three are checked and B's messages are appended.
        /// </summary>
        bool ILibDataComponent<IList<Banco>, IList<Banco>>.ValidateAll(IList<Banco> refRecords, eAccionSR valAction, StringBuilder refErrorMessage) {
            bool vResult = true;
            string vLocErrorMessage = "";
            foreach (Banco vLocRecord in refRecords) {
                // CurrentRecord is left pointing at the last record of the list.
                CurrentRecord = vLocRecord;
                vResult = Validate(valAction, out vLocErrorMessage) && vResult;
                if (!vLocErrorMessage.IsNullOrEmpty(true)) {
                    refErrorMessage.AppendLine(vLocErrorMessage);
                }
            }
            return vResult;
        }

        LibResponse ILibDataComponent<IList<Banco>, IList<Banco>>.SpecializedUpdate(IList<Banco> refRecord, string valSpecializedAction) {
            // This table has no specialized action; any call throws.
            throw new ProgrammerMissingCodeException();
        }
        #endregion //ILibDataComponent<IList<Banco>, IList<Banco>> Members

        #region Validaciones
        /// <summary>
        /// Clears earlier messages first, so each call reports only the current record. Both checks
        /// run even when the first fails, so the message lists every missing field.
        /// </summary>
        protected override bool Validate(eAccionSR valAction, out string outErrorMessage) {
            bool vResult = true;
            this.ClearValidationInfo();
            vResult = IsValidCodigo(valAction, CurrentRecord.Codigo);
            if (!IsValidNombre(valAction, CurrentRecord.Nombre)) vResult = false;
            outErrorMessage = this.Information.ToString();
            return vResult;
        }

        private bool IsValidCodigo(eAccionSR valAction, string valCodigo) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            // The check works on a trimmed copy. A code of only spaces counts as missing, and "
            // B01 " is looked up as "B01", while the record keeps its value as assigned.
            valCodigo = LibString.Trim(valCodigo);
            if (valCodigo.IsNullOrEmpty(true)) {
                BuildValidationInfo(MsgRequiredField("Código"));
                vResult = false;
            } else if (valAction == eAccionSR.Insertar) {
                if (KeyExists(valCodigo)) {
                    BuildValidationInfo(MsgFieldValueAlreadyExist("Código", valCodigo));
                    vResult = false;
                }
            }
            return vResult;
        }

        private bool IsValidNombre(eAccionSR valAction, string valNombre) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            if (LibString.IsNullOrEmpty(valNombre, true)) {
                BuildValidationInfo(MsgRequiredField("Nombre"));
                vResult = false;
            }
            return vResult;
        }

        /// <summary>
        /// The bank code is unique, so it is looked for without the sequence number.
        /// </summary>
        private bool KeyExists(string valCodigo) {
            bool vResult = false;
            LibGpParams vLocParams = new LibGpParams();
            vLocParams.AddInString("Codigo", valCodigo, 10);
            LibDatabase vLocDb = new LibDatabase();
            // The parameter is cut to 10 characters, like the column.
            vResult = vLocDb.ExistsRecord(this.DbSchema + ".Banco", "Codigo", vLocParams.Get());
            vLocDb.Dispose();
            return vResult;
        }
        #endregion //Validaciones

        #region ILibDataFKSearch Members
        /// <summary>
        /// The message type is not read; the procedure name and parameters go straight to
        /// LoadForConnect. The result is true only when the document has a root with child nodes,
        /// so an empty result gives false while refResulset still holds what was loaded.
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
        /// The look-ups read through BancoGET with the searched column as its only parameter, so
        /// the value travels as a parameter and never inside SQL text.
        /// </summary>
        private XElement BuscaBanco(StringBuilder valParameters) {
            LibDatabase vLocDb = new LibDatabase();
            XmlDocument vLocXmlResult = vLocDb.LoadFromSp(vLocDb.ToSpName(this.DbSchema, "BancoGET"), valParameters, this.CmdTimeOut);
            vLocDb.Dispose();
            return LibXml.ToXElement(vLocXmlResult);
        }
    } //End of class clsBancoDat

} //End of namespace Cyretra.Comun.Dal.TablasGen
