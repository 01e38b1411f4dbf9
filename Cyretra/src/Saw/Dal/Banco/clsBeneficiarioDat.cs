/*
 * Reads and writes the payees of a company for the business layer through stored procedures.
 * Insert, Update and Delete take the first record of the list into CurrentRecord, which Validate
 * and its checks read, so that assignment must come before validation. Insert also numbers the
 * payee before validating it. A failed validation throws CyretraValidationException instead of
 * returning a failed response, and Insert, Update and Delete each demand a Beneficiario role of
 * the thread's principal. GetData returns typed records, QueryInfo returns an XElement and
 * ConnectFk returns an XmlDocument for the search lists; each database access opens a LibDatabase
 * of its own.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Dal;
using Cyretra.Saw.Ccl.Banco;

namespace Cyretra.Saw.Dal.Banco {
    /// <summary>
    /// Data component for the payees of a company: table Saw.Beneficiario (key ConsecutivoCompania,
    /// Consecutivo; Codigo unique in the company), written through Saw.Gp_BeneficiarioINS, UPD and
    /// DEL, read through Saw.Gp_BeneficiarioGET and listed through Saw.Gp_BeneficiarioSCH.
    /// </summary>
    public class clsBeneficiarioDat : LibData, ILibDataComponentWithSearch<IList<Beneficiario>, IList<Beneficiario>>, ILibDataFKSearch {
        #region Variables
        /// <summary>
        /// The record that the running action or the ValidateAll loop works on. Validate and the
        /// IsValid checks read it instead of taking it as a parameter, so an instance holds one
        /// current record at a time.
        /// </summary>
        Beneficiario _CurrentRecord;
        Beneficiario CurrentRecord {
            get { return _CurrentRecord; }
            set { _CurrentRecord = value; }
        }
        #endregion //Variables
        #region Constructores
        public clsBeneficiarioDat() {
            // The schema prefixes the procedure names through ToSpName and the table name
            // ("Saw.Beneficiario") used for numbering and for the code look-up.
            DbSchema = "Saw";
        }
        #endregion //Constructores
        #region Parametros Acciones
        /// <summary>
        /// The parameters of the INS and UPD procedures: key, data fields cut to their column
        /// lengths, the type as its number, the operator (login of the thread's principal, which
        /// must be a CustomIdentity) and today's date; only an update sends the timestamp it read.
        /// </summary>
        StringBuilder ParametrosActualizacion(Beneficiario valRecord, eAccionSR valAction) {
            LibGpParams vParams = new LibGpParams();
            vParams.AddReturn();
            vParams.AddInInteger("ConsecutivoCompania", valRecord.ConsecutivoCompania);
            vParams.AddInInteger("Consecutivo", valRecord.Consecutivo);
            vParams.AddInString("Codigo", valRecord.Codigo, 10);
            vParams.AddInString("NumeroRIF", valRecord.NumeroRIF, 20);
            vParams.AddInString("NombreBeneficiario", valRecord.NombreBeneficiario, 60);
            vParams.AddInEnum("TipoDeBeneficiario", valRecord.TipoDeBeneficiarioAsDB);
            vParams.AddInString("NombreOperador", ((CustomIdentity)Thread.CurrentPrincipal.Identity).Login, 10);
            // The date written is always today's, not the record's own FechaUltimaModificacion.
            vParams.AddInDateTime("FechaUltimaModificacion", LibDate.Today());
            if (valAction == eAccionSR.Modificar) {
                vParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            return vParams.Get();
        }

        /// <summary>
        /// Delete calls this with both flags true and sends the return parameter,
        /// ConsecutivoCompania, Consecutivo and TimeStampAsInt; either flag can leave its parameter
        /// out.
        /// </summary>
        StringBuilder ParametrosClave(Beneficiario valRecord, bool valIncludeTimestamp, bool valAddReturnParameter) {
            LibGpParams vParams = new LibGpParams();
            if (valAddReturnParameter) {
                vParams.AddReturn();
            }
            vParams.AddInInteger("ConsecutivoCompania", valRecord.ConsecutivoCompania);
            vParams.AddInInteger("Consecutivo", valRecord.Consecutivo);
            if (valIncludeTimestamp) {
                vParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            return vParams.Get();
        }

        /// <summary>
        /// The company alone: the next payee number is counted within it.
        /// </summary>
        StringBuilder ParametrosProximoConsecutivo(Beneficiario valRecord) {
            LibGpParams vParams = new LibGpParams();
            vParams.AddInInteger("ConsecutivoCompania", valRecord.ConsecutivoCompania);
            return vParams.Get();
        }
        #endregion //Parametros Acciones

        #region ILibDataComponent<IList<Beneficiario>, IList<Beneficiario>> Members
        /// <summary>
        /// No table of the tree refers to payees, so every payee may be chosen, also to delete it.
        /// </summary>
        LibResponse ILibDataComponent<IList<Beneficiario>, IList<Beneficiario>>.CanBeChoosen(IList<Beneficiario> refRecord, eAccionSR valAction) {
            LibResponse vResult = new LibResponse();
            vResult.Success = true;
            return vResult;
        }

        /// <summary>
        /// The PrincipalPermission demand checks that the thread's principal is in this role before
        /// the body runs, and throws a SecurityException if it is not.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Beneficiario.Eliminar")]
        LibResponse ILibDataComponent<IList<Beneficiario>, IList<Beneficiario>>.Delete(IList<Beneficiario> refRecord) {
            LibResponse vResult = new LibResponse();
            string vErrorMessage = "";
            // Only the first record of the list is deleted; an empty list makes the indexer throw.
            CurrentRecord = refRecord[0];
            // Each IsValid check returns true for Eliminar, so a delete is stopped only by the
            // role demand or by the DEL procedure itself.
            if (Validate(eAccionSR.Eliminar, out vErrorMessage)) {
                LibDatabase vDb = new LibDatabase();
                // DEL gets the key and the timestamp read with the row, and Success takes the bool
                // returned by ExecSpNonQueryNonTransaction.
                vResult.Success = vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema, "BeneficiarioDEL"), ParametrosClave(CurrentRecord, true, true));
                vDb.Dispose();
            } else {
                throw new CyretraValidationException(vErrorMessage);
            }
            return vResult;
        }

        /// <summary>
        /// SpName runs the procedure named by valProcessMessage in this schema (e.g.
        /// "BeneficiarioGET" with ConsecutivoCompania and Consecutivo).
        /// </summary>
        IList<Beneficiario> ILibDataComponent<IList<Beneficiario>, IList<Beneficiario>>.GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            List<Beneficiario> vResult;
            LibDatabase vDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    // The name is prefixed with the schema by ToSpName, the rows are loaded as
                    // Beneficiario objects, and the command timeout is CmdTimeOut.
                    vResult = vDb.LoadFromSp<Beneficiario>(vDb.ToSpName(DbSchema, valProcessMessage), valParameters, CmdTimeOut);
                    break;
                default:
                    // Only SpName is handled; for any other type the connection is disposed before
                    // the exception is thrown.
                    vDb.Dispose();
                    throw new ProgrammerMissingCodeException();
            }
            vDb.Dispose();
            return vResult;
        }

        /// <summary>
        /// A payee without number gets the next one of its company.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Beneficiario.Insertar")]
        LibResponse ILibDataComponent<IList<Beneficiario>, IList<Beneficiario>>.Insert(IList<Beneficiario> refRecord) {
            LibResponse vResult = new LibResponse();
            string vErrorMessage = "";
            CurrentRecord = refRecord[0];
            // When the pre-insert step returns false, nothing is numbered or written, and the
            // response is returned as it was constructed.
            if (ExecuteProcessBeforeInsert()) {
                LibDatabase vDb = new LibDatabase();
                if (CurrentRecord.Consecutivo == 0) {
                    // The number is written into the caller's own record object before Validate
                    // runs, so the caller sees it even if validation then throws.
                    CurrentRecord.Consecutivo = vDb.NextLngConsecutive(DbSchema + ".Beneficiario", "Consecutivo", ParametrosProximoConsecutivo(CurrentRecord));
                }
                if (Validate(eAccionSR.Insertar, out vErrorMessage)) {
                    vResult.Success = vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema, "BeneficiarioINS"), ParametrosActualizacion(CurrentRecord, eAccionSR.Insertar));
                    vDb.Dispose();
                } else {
                    // On a failed validation the connection is disposed first, then the exception
                    // carries every collected message.
                    vDb.Dispose();
                    throw new CyretraValidationException(vErrorMessage);
                }
            }
            return vResult;
        }

        XElement ILibDataComponent<IList<Beneficiario>, IList<Beneficiario>>.QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            XElement vResult = null;
            LibDatabase vDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    // Unlike GetData, the name is used as given, without ToSpName, so callers pass
                    // the full name, as clsBeneficiarioNav.GetFk does with
                    // "Saw.Gp_BeneficiarioGetFk".
                    vResult = LibXml.ToXElement(vDb.LoadFromSp(valProcessMessage, valParameters, CmdTimeOut));
                    break;
                default:
                    vDb.Dispose();
                    throw new ProgrammerMissingCodeException();
            }
            vDb.Dispose();
            return vResult;
        }

        /// <summary>
        /// Requires the Beneficiario.Modificar role.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Beneficiario.Modificar")]
        LibResponse ILibDataComponent<IList<Beneficiario>, IList<Beneficiario>>.Update(IList<Beneficiario> refRecord) {
            LibResponse vResult = new LibResponse();
            string vErrorMessage = "";
            CurrentRecord = refRecord[0];
            if (ExecuteProcessBeforeUpdate()) {
                // The database is opened only after validation passes, so the throw has nothing to
                // dispose.
                if (Validate(eAccionSR.Modificar, out vErrorMessage)) {
                    LibDatabase vDb = new LibDatabase();
                    // UPD gets the full field set plus TimeStampAsInt, which
                    // ParametrosActualizacion adds only for Modificar.
                    vResult.Success = vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema, "BeneficiarioUPD"), ParametrosActualizacion(CurrentRecord, eAccionSR.Modificar));
                    vDb.Dispose();
                } else {
                    throw new CyretraValidationException(vErrorMessage);
                }
            }
            return vResult;
        }

        /// <summary>
        /// Validates every record, leaving CurrentRecord on the last one.
        /// </summary>
        bool ILibDataComponent<IList<Beneficiario>, IList<Beneficiario>>.ValidateAll(IList<Beneficiario> refRecords, eAccionSR valAction, StringBuilder refErrorMessage) {
            bool vResult = true;
            string vErrorMessage = "";
            foreach (Beneficiario vRecord in refRecords) {
                CurrentRecord = vRecord;
                // Validate is placed before && so that it runs for every record. For example, if A
                // fails and B passes, the result after A is false, and B gives true && false,
                // which is false; both records are still checked.
                vResult = Validate(valAction, out vErrorMessage) && vResult;
                // Only non-blank messages are appended, one line per failing record.
                if (!LibString.IsNullOrEmpty(vErrorMessage, true)) {
                    refErrorMessage.AppendLine(vErrorMessage);
                }
            }
            return vResult;
        }

        LibResponse ILibDataComponent<IList<Beneficiario>, IList<Beneficiario>>.SpecializedUpdate(IList<Beneficiario> refRecord, string valSpecializedAction) {
            // No specialized action is handled; every call throws ProgrammerMissingCodeException.
            throw new ProgrammerMissingCodeException();
        }
        #endregion //ILibDataComponent<IList<Beneficiario>, IList<Beneficiario>> Members

        #region Validaciones
        /// <summary>
        /// Every check runs, so the message lists all failures at once.
        /// </summary>
        protected override bool Validate(eAccionSR valAction, out string outErrorMessage) {
            bool vResult = true;
            // Clears the messages of the previous record, which matters when ValidateAll reuses
            // this instance.
            ClearValidationInfo();
            // The first check sets the result directly; each later one keeps it and can only turn
            // it false. For example, company 0 with a blank code fails both checks, and the
            // message lists both.
            vResult = IsValidConsecutivoCompania(valAction, CurrentRecord.ConsecutivoCompania);
            vResult = IsValidCodigo(valAction, CurrentRecord.ConsecutivoCompania, CurrentRecord.Consecutivo, CurrentRecord.Codigo) ? vResult : false;
            vResult = IsValidNumeroRIF(valAction, CurrentRecord.NumeroRIF) ? vResult : false;
            vResult = IsValidNombreBeneficiario(valAction, CurrentRecord.NombreBeneficiario) ? vResult : false;
            // Information holds what BuildValidationInfo collected since the clear.
            outErrorMessage = Information.ToString();
            return vResult;
        }

        bool IsValidConsecutivoCompania(eAccionSR valAction, int valConsecutivoCompania) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            // The company must be positive, so 0 or -1 fails on insert and on update.
            if (valConsecutivoCompania <= 0) {
                BuildValidationInfo(MsgRequiredField("Consecutivo Compañía"));
                vResult = false;
            }
            return vResult;
        }

        /// <summary>
        /// The code is required and unique in the company, on insert and on update (the input
        /// window lets the code be changed).
        /// </summary>
        bool IsValidCodigo(eAccionSR valAction, int valConsecutivoCompania, int valConsecutivo, string valCodigo) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            // The code is trimmed first, so "   " counts as missing, and the trimmed code is the
            // one that is looked up.
            valCodigo = LibString.Trim(valCodigo);
            if (LibString.IsNullOrEmpty(valCodigo, true)) {
                BuildValidationInfo(MsgRequiredField("Código"));
                vResult = false;
            } else if (CodigoUsadoPorOtro(valAction, valConsecutivoCompania, valConsecutivo, valCodigo)) {
                BuildValidationInfo(MsgFieldValueAlreadyExist("Código", valCodigo));
                vResult = false;
            }
            return vResult;
        }

        bool IsValidNumeroRIF(eAccionSR valAction, string valNumeroRIF) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            if (LibString.IsNullOrEmpty(valNumeroRIF, true)) {
                BuildValidationInfo(MsgRequiredField("Número RIF"));
                vResult = false;
            }
            return vResult;
        }

        bool IsValidNombreBeneficiario(eAccionSR valAction, string valNombreBeneficiario) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            if (LibString.IsNullOrEmpty(valNombreBeneficiario, true)) {
                BuildValidationInfo(MsgRequiredField("Nombre Beneficiario"));
                vResult = false;
            }
            return vResult;
        }
        #endregion //Validaciones

        #region KeyExists
        /// <summary>
        /// On insert, any payee of the company with the code; on update, one that is not this payee
        /// (the code is in use, and not by this payee's row).
        /// </summary>
        bool CodigoUsadoPorOtro(eAccionSR valAction, int valConsecutivoCompania, int valConsecutivo, string valCodigo) {
            // For example, while editing payee 5 with code "A01", the first look-up is true and
            // the second, with 5, is also true, so the code counts as not used by another payee.
            // If payee 6 holds "A01" instead, the second look-up is false and the duplicate is
            // reported.
            bool vResult = KeyExists(valConsecutivoCompania, valCodigo, 0);
            if (vResult && valAction == eAccionSR.Modificar) {
                vResult = !KeyExists(valConsecutivoCompania, valCodigo, valConsecutivo);
            }
            return vResult;
        }

        /// <summary>
        /// Whether a payee of the company has the code (and the number, when one is given).
        /// </summary>
        bool KeyExists(int valConsecutivoCompania, string valCodigo, int valConsecutivo) {
            bool vResult = false;
            LibGpParams vParams = new LibGpParams();
            vParams.AddInInteger("ConsecutivoCompania", valConsecutivoCompania);
            // The code is sent at the column length of 10.
            vParams.AddInString("Codigo", valCodigo, 10);
            // A number of 0 adds no Consecutivo filter, so the look-up matches any payee of the
            // company with that code.
            if (valConsecutivo != 0) {
                vParams.AddInInteger("Consecutivo", valConsecutivo);
            }
            LibDatabase vDb = new LibDatabase();
            vResult = vDb.ExistsRecord(DbSchema + ".Beneficiario", "ConsecutivoCompania", vParams.Get());
            vDb.Dispose();
            return vResult;
        }
        #endregion //KeyExists

        #region ILibDataFKSearch Members
        bool ILibDataFKSearch.ConnectFk(ref XmlDocument refResulset, eProcessMessageType valType, string valProcessMessage, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            LibDatabase vDb = new LibDatabase();
            // The procedure name is used as given, for example "Saw.Gp_BeneficiarioSCH" from
            // GetDataForList, and the loaded document reaches the caller through ref even when
            // false is returned.
            refResulset = vDb.LoadForConnect(valProcessMessage, valXmlParamsExpression, CmdTimeOut);
            vDb.Dispose();
            // True only when at least one row came back.
            if (refResulset != null && refResulset.DocumentElement != null && refResulset.DocumentElement.HasChildNodes) {
                vResult = true;
            }
            return vResult;
        }
        #endregion //ILibDataFKSearch Members
    } //End of class clsBeneficiarioDat
} //End of namespace Cyretra.Saw.Dal.Banco
