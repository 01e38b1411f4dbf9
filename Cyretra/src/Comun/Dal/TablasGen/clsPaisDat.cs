/*
 * Maintains the table of country codes and names. Insert, Update and Delete put the first record
 * of the list into CurrentRecord, demand a role of the thread's principal, validate it and call
 * PaisINS, PaisUPD or PaisDEL in the Comun schema. Validate reports a missing code and a missing
 * name together. On insert it also rejects a code already in the table. QueryInfo also serves two
 * custom look-ups, by code and by name, and both run PaisGET through BuscaPais.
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
    /// Data component for the Pais table: insert, update and delete through the stored procedures
    /// of the Comun schema, the list for the search windows and the look-ups by name or by code.
    /// </summary>
    public class clsPaisDat : LibData, ILibDataComponentWithSearch<IList<Pais>, IList<Pais>>, ILibDataFKSearch {
        /// <summary>
        /// The record being acted on. Validate, IsValidCodigo and IsValidNombre read it, so Insert,
        /// Update, Delete and ValidateAll set it before validating.
        /// </summary>
        private Pais _CurrentRecord;

        #region Propiedades
        private Pais CurrentRecord {
            get { return _CurrentRecord; }
            set { _CurrentRecord = value; }
        }
        #endregion //Propiedades

        public clsPaisDat() {
            // Used by ToSpName for the procedure names and as the table prefix in KeyExists,
            // giving Comun.Pais.
            this.DbSchema = "Comun";
        }

        #region Parametros Acciones
        /// <summary>
        /// The parameters for PaisINS and PaisUPD: return value, code, name, then the operator's
        /// login and today's date for the audit columns.
        /// </summary>
        private StringBuilder ParametrosActualizacion(Pais valRecord, eAccionSR valAction) {
            LibGpParams vLocParams = new LibGpParams();
            vLocParams.AddReturn();
            vLocParams.AddInString("Codigo", valRecord.Codigo, 3);
            vLocParams.AddInString("Nombre", valRecord.Nombre, 80);
            // The current principal's identity must be a CustomIdentity; its login names the
            // operator.
            vLocParams.AddInString("NombreOperador", ((CustomIdentity)Thread.CurrentPrincipal.Identity).Login, 10);
            vLocParams.AddInDateTime("FechaUltimaModificacion", LibDate.Today());
            // Only PaisUPD receives the timestamp the record was read with; a new row has none.
            if (valAction == eAccionSR.Modificar) {
                vLocParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            return vLocParams.Get();
        }

        /// <summary>
        /// The key is the code alone. Delete passes true for both flags, adding the return value
        /// and the timestamp.
        /// </summary>
        private StringBuilder ParametrosClave(Pais valRecord, bool valIncludeTimestamp, bool valAddReturnParameter) {
            LibGpParams vLocParams = new LibGpParams();
            if (valAddReturnParameter) {
                vLocParams.AddReturn();
            }
            vLocParams.AddInString("Codigo", valRecord.Codigo, 3);
            if (valIncludeTimestamp) {
                vLocParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            return vLocParams.Get();
        }
        #endregion //Parametros Acciones

        #region ILibDataComponent<IList<Pais>, IList<Pais>> Members
        /// <summary>
        /// Every country can be chosen, and deleted as far as this table knows.
        /// </summary>
        LibResponse ILibDataComponent<IList<Pais>, IList<Pais>>.CanBeChoosen(IList<Pais> refRecord, eAccionSR valAction) {
            LibResponse vResult = new LibResponse();
            vResult.Success = true;
            return vResult;
        }

        /// <summary>
        /// Demanded before the body runs. A principal lacking the role gets a SecurityException,
        /// and PaisDEL is never called.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "País.Eliminar")]
        LibResponse ILibDataComponent<IList<Pais>, IList<Pais>>.Delete(IList<Pais> refRecord) {
            LibResponse vResult = new LibResponse();
            string vLocErrorMessage = "";
            // Takes the first record only; an empty list fails on this index.
            CurrentRecord = refRecord[0];
            // Both field checks return true for Eliminar, so validation passes and the row goes to
            // PaisDEL.
            if (Validate(eAccionSR.Eliminar, out vLocErrorMessage)) {
                LibDatabase vLocDb = new LibDatabase();
                vResult.Success = vLocDb.ExecSpNonQueryNonTransaction(vLocDb.ToSpName(this.DbSchema, "PaisDEL"), ParametrosClave(CurrentRecord, true, true));
                vLocDb.Dispose();
            } else {
                throw new CyretraValidationException(vLocErrorMessage);
            }
            return vResult;
        }

        /// <summary>
        /// Maps the rows of a schema-qualified stored procedure onto Pais objects. Other message
        /// types throw ProgrammerMissingCodeException.
        /// </summary>
        IList<Pais> ILibDataComponent<IList<Pais>, IList<Pais>>.GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            List<Pais> vResult = new List<Pais>();
            LibDatabase vLocDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    valProcessMessage = vLocDb.ToSpName(this.DbSchema, valProcessMessage);
                    vResult = vLocDb.LoadFromSp<Pais>(valProcessMessage, valParameters, this.CmdTimeOut);
                    break;
                default:
                    throw new ProgrammerMissingCodeException();
            }
            vLocDb.Dispose();
            return vResult;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "País.Insertar")]
        LibResponse ILibDataComponent<IList<Pais>, IList<Pais>>.Insert(IList<Pais> refRecord) {
            LibResponse vResult = new LibResponse();
            string vLocErrorMessage = "";
            CurrentRecord = refRecord[0];
            // A false pre-insert hook skips validation and PaisINS, and the response returns
            // without Success set here.
            if (ExecuteProcessBeforeInsert()) {
                // Example: a code of "   " is trimmed to empty and fails as required, so the
                // duplicate lookup is not run; an empty name adds its own message.
                if (Validate(eAccionSR.Insertar, out vLocErrorMessage)) {
                    LibDatabase vLocDb = new LibDatabase();
                    vResult.Success = vLocDb.ExecSpNonQueryNonTransaction(vLocDb.ToSpName(this.DbSchema, "PaisINS"), ParametrosActualizacion(CurrentRecord, eAccionSR.Insertar));
                    vLocDb.Dispose();
                } else {
                    throw new CyretraValidationException(vLocErrorMessage);
                }
            }
            return vResult;
        }

        /// <summary>
        /// SpName runs the named procedure as given, without ToSpName. CustomQuery handles the two
        /// look-up names below. Any other type returns null.
        /// </summary>
        XElement ILibDataComponent<IList<Pais>, IList<Pais>>.QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            XElement vResult = null;
            LibDatabase vLocDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    vResult = LibXml.ToXElement(vLocDb.LoadFromSp(valProcessMessage, valParameters, this.CmdTimeOut));
                    break;
                case eProcessMessageType.CustomQuery:
                    // Any other custom query name leaves the result null.
                    if (valProcessMessage.Equals(StaticPais.SpInfoBuscaPorCodigo) || valProcessMessage.Equals(StaticPais.SpInfoBuscaPorNombre)) {
                        // Both look-up names take the same path, because the searched column is
                        // chosen by valParameters and not by the name.
                        vResult = BuscaPais(valParameters);
                    }
                    break;
            }
            vLocDb.Dispose();
            return vResult;
        }

        /// <summary>
        /// Same flow as Insert. The code is not checked for duplicates here, because IsValidCodigo
        /// looks it up only on Insertar.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "País.Modificar")]
        LibResponse ILibDataComponent<IList<Pais>, IList<Pais>>.Update(IList<Pais> refRecord) {
            LibResponse vResult = new LibResponse();
            string vLocErrorMessage = "";
            CurrentRecord = refRecord[0];
            // A false pre-update hook skips validation and the write.
            if (ExecuteProcessBeforeUpdate()) {
                if (Validate(eAccionSR.Modificar, out vLocErrorMessage)) {
                    LibDatabase vLocDb = new LibDatabase();
                    vResult.Success = vLocDb.ExecSpNonQueryNonTransaction(vLocDb.ToSpName(this.DbSchema, "PaisUPD"), ParametrosActualizacion(CurrentRecord, eAccionSR.Modificar));
                    vLocDb.Dispose();
                } else {
                    throw new CyretraValidationException(vLocErrorMessage);
                }
            }
            return vResult;
        }

        /// <summary>
        /// Checks each record through CurrentRecord and appends every non-empty message as its own
        /// line.
        /// </summary>
        bool ILibDataComponent<IList<Pais>, IList<Pais>>.ValidateAll(IList<Pais> refRecords, eAccionSR valAction, StringBuilder refErrorMessage) {
            bool vResult = true;
            string vLocErrorMessage = "";
            foreach (Pais vLocRecord in refRecords) {
                CurrentRecord = vLocRecord;
                // Calling Validate before the && keeps later records checked after a failure; the
                // result is false if any record failed.
                vResult = Validate(valAction, out vLocErrorMessage) && vResult;
                if (!vLocErrorMessage.IsNullOrEmpty(true)) {
                    refErrorMessage.AppendLine(vLocErrorMessage);
                }
            }
            return vResult;
        }

        /// <summary>
        /// This table has no specialized update; every call throws.
        /// </summary>
        LibResponse ILibDataComponent<IList<Pais>, IList<Pais>>.SpecializedUpdate(IList<Pais> refRecord, string valSpecializedAction) {
            throw new ProgrammerMissingCodeException();
        }
        #endregion //ILibDataComponent<IList<Pais>, IList<Pais>> Members

        #region Validaciones
        /// <summary>
        /// Both checks always run, so a record missing both code and name reports both messages.
        /// </summary>
        protected override bool Validate(eAccionSR valAction, out string outErrorMessage) {
            bool vResult = true;
            // Drops the messages of the previously validated record.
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
            // Trimming first makes a blank code count as missing and sends the trimmed code to
            // KeyExists.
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
        /// Builds the key parameter directly, with no return value or timestamp, and asks
        /// ExistsRecord about the Codigo column of Comun.Pais.
        /// </summary>
        private bool KeyExists(string valCodigo) {
            bool vResult = false;
            LibGpParams vLocParams = new LibGpParams();
            vLocParams.AddInString("Codigo", valCodigo, 3);
            LibDatabase vLocDb = new LibDatabase();
            vResult = vLocDb.ExistsRecord(this.DbSchema + ".Pais", "Codigo", vLocParams.Get());
            vLocDb.Dispose();
            return vResult;
        }
        #endregion //Validaciones

        #region ILibDataFKSearch Members
        /// <summary>
        /// Loads the lookup document from the procedure named as given, whatever valType is.
        /// </summary>
        bool ILibDataFKSearch.ConnectFk(ref XmlDocument refResulset, eProcessMessageType valType, string valProcessMessage, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            LibDatabase vLocDb = new LibDatabase();
            refResulset = vLocDb.LoadForConnect(valProcessMessage, valXmlParamsExpression, this.CmdTimeOut);
            // Reports true only if the loaded document has a root with at least one child, so a
            // lookup with no matching row returns false.
            if (refResulset != null && refResulset.DocumentElement != null && refResulset.DocumentElement.HasChildNodes) {
                vResult = true;
            }
            return vResult;
        }
        #endregion // ILibDataFKSearch Members

        /// <summary>
        /// The look-ups read through PaisGET with the searched column as its only parameter, so
        /// the value travels as a parameter and never inside SQL text.
        /// </summary>
        private XElement BuscaPais(StringBuilder valParameters) {
            LibDatabase vLocDb = new LibDatabase();
            // Unlike the SpName branch of QueryInfo, the procedure name here is qualified with the
            // schema.
            XmlDocument vLocXmlResult = vLocDb.LoadFromSp(vLocDb.ToSpName(this.DbSchema, "PaisGET"), valParameters, this.CmdTimeOut);
            vLocDb.Dispose();
            return LibXml.ToXElement(vLocXmlResult);
        }
    } //End of class clsPaisDat

} //End of namespace Cyretra.Comun.Dal.TablasGen
