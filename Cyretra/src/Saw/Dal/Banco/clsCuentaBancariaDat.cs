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
    /// Data component for the bank accounts of a company: table Saw.CuentaBancaria (key
    /// ConsecutivoCompania, Codigo), written through Saw.Gp_CuentaBancariaINS, UPD and DEL, read
    /// through Saw.Gp_CuentaBancariaGET and listed through Saw.Gp_CuentaBancariaSCH. It also reads
    /// the bank movements (table Saw.MovimientoBancario, written by another part of the program)
    /// to recalculate the balances and to find petty-cash replenishments.
    /// </summary>
    /// <remarks>
    /// Columns of Saw.MovimientoBancario read here: ConsecutivoCompania (int), CodigoCtaBancaria
    /// (the account's Codigo, 5), Monto (decimal, positive), TipoDeMovimiento ("I" ingreso adds to
    /// the balance, "E" egreso takes from it) and GeneradoPor ("R" for a replenishment of petty
    /// cash). Fecha is not read: the balance counts every movement of the account.
    /// </remarks>
    public class clsCuentaBancariaDat : LibData, ILibDataComponentWithSearch<IList<CuentaBancaria>, IList<CuentaBancaria>>, ILibDataFKSearch {
        #region Constantes
        const string TablaMovimientos = "MovimientoBancario";
        const string TipoDeMovimientoIngreso = "I";
        const string TipoDeMovimientoEgreso = "E";
        const string GeneradoPorReposicionCajaChica = "R";
        #endregion //Constantes
        #region Variables
        CuentaBancaria _CurrentRecord;
        CuentaBancaria CurrentRecord {
            get { return _CurrentRecord; }
            set { _CurrentRecord = value; }
        }
        #endregion //Variables
        #region Constructores
        public clsCuentaBancariaDat() {
            DbSchema = "Saw";
        }
        #endregion //Constructores
        #region Parametros Acciones
        /// <summary>
        /// The parameters of the INS and UPD procedures: every column of the account cut to its
        /// length, enums as their number, booleans as "S"/"N", the operator (login of the thread's
        /// principal, which must be a CustomIdentity) and today's date; only an update sends the
        /// timestamp it read.
        /// </summary>
        StringBuilder ParametrosActualizacion(CuentaBancaria valRecord, eAccionSR valAction) {
            LibGpParams vParams = new LibGpParams();
            vParams.AddReturn();
            vParams.AddInInteger("ConsecutivoCompania", valRecord.ConsecutivoCompania);
            vParams.AddInString("Codigo", valRecord.Codigo, 5);
            vParams.AddInEnum("Status", valRecord.StatusAsDB);
            vParams.AddInString("NumeroCuenta", valRecord.NumeroCuenta, 30);
            vParams.AddInString("NombreCuenta", valRecord.NombreCuenta, 40);
            vParams.AddInInteger("CodigoBanco", valRecord.CodigoBanco);
            vParams.AddInString("CodigoBancoPant", valRecord.CodigoBancoPant, 10);
            vParams.AddInString("NombreBanco", valRecord.NombreBanco, 40);
            vParams.AddInString("NombreSucursal", valRecord.NombreSucursal, 40);
            vParams.AddInEnum("TipoCtaBancaria", valRecord.TipoCtaBancariaAsDB);
            vParams.AddInBoolean("ManejaDebitoBancario", valRecord.ManejaDebitoBancarioAsBool);
            vParams.AddInBoolean("ManejaCreditoBancario", valRecord.ManejaCreditoBancarioAsBool);
            vParams.AddInDecimal("SaldoDisponible", valRecord.SaldoDisponible, 2);
            vParams.AddInString("NombreDeLaMoneda", valRecord.NombreDeLaMoneda, 40);
            vParams.AddInString("NombrePlantillaCheque", valRecord.NombrePlantillaCheque, 50);
            vParams.AddInString("CuentaContable", valRecord.CuentaContable, 30);
            vParams.AddInString("CodigoMoneda", valRecord.CodigoMoneda, 4);
            vParams.AddInBoolean("EsCajaChica", valRecord.EsCajaChicaAsBool);
            vParams.AddInString("NombreOperador", ((CustomIdentity)Thread.CurrentPrincipal.Identity).Login, 10);
            vParams.AddInDateTime("FechaUltimaModificacion", LibDate.Today());
            if (valAction == eAccionSR.Modificar) {
                vParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            return vParams.Get();
        }

        StringBuilder ParametrosClave(CuentaBancaria valRecord, bool valIncludeTimestamp, bool valAddReturnParameter) {
            LibGpParams vParams = new LibGpParams();
            if (valAddReturnParameter) {
                vParams.AddReturn();
            }
            vParams.AddInInteger("ConsecutivoCompania", valRecord.ConsecutivoCompania);
            vParams.AddInString("Codigo", valRecord.Codigo, 5);
            if (valIncludeTimestamp) {
                vParams.AddInTimestamp("TimeStampAsInt", valRecord.fldTimeStamp);
            }
            return vParams.Get();
        }

        /// <summary>
        /// The bank movements of one account of the company, by the movement's own column names.
        /// </summary>
        StringBuilder ParametrosMovimientosDeLaCuenta(int valConsecutivoCompania, string valCodigo) {
            LibGpParams vParams = new LibGpParams();
            vParams.AddInInteger("ConsecutivoCompania", valConsecutivoCompania);
            vParams.AddInString("CodigoCtaBancaria", valCodigo, 5);
            return vParams.Get();
        }
        #endregion //Parametros Acciones

        #region ILibDataComponent<IList<CuentaBancaria>, IList<CuentaBancaria>> Members
        /// <summary>
        /// An account with bank movements cannot be deleted: the refusal is an alert naming the
        /// movements. Any other action may always choose the account.
        /// </summary>
        LibResponse ILibDataComponent<IList<CuentaBancaria>, IList<CuentaBancaria>>.CanBeChoosen(IList<CuentaBancaria> refRecord, eAccionSR valAction) {
            LibResponse vResult = new LibResponse();
            CuentaBancaria vCuenta = refRecord[0];
            StringBuilder vDependencies = new StringBuilder();
            if (valAction == eAccionSR.Eliminar) {
                LibDatabase vDb = new LibDatabase();
                if (vDb.ExistsRecord(DbSchema + "." + TablaMovimientos, "ConsecutivoCompania", ParametrosMovimientosDeLaCuenta(vCuenta.ConsecutivoCompania, vCuenta.Codigo))) {
                    vDependencies.AppendLine("Movimiento Bancario");
                }
                vDb.Dispose();
            }
            vResult.Success = vDependencies.Length == 0;
            if (!vResult.Success) {
                throw new CyretraAlertException(LibResMsg.InfoForeignKeyCanNotBeDeleted(vDependencies.ToString()));
            }
            return vResult;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Cuenta Bancaria.Eliminar")]
        LibResponse ILibDataComponent<IList<CuentaBancaria>, IList<CuentaBancaria>>.Delete(IList<CuentaBancaria> refRecord) {
            LibResponse vResult = new LibResponse();
            string vErrorMessage = "";
            CurrentRecord = refRecord[0];
            if (Validate(eAccionSR.Eliminar, out vErrorMessage)) {
                LibDatabase vDb = new LibDatabase();
                vResult.Success = vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema, "CuentaBancariaDEL"), ParametrosClave(CurrentRecord, true, true));
                vDb.Dispose();
            } else {
                throw new CyretraValidationException(vErrorMessage);
            }
            return vResult;
        }

        /// <summary>
        /// SpName runs the procedure named by valProcessMessage in this schema (e.g.
        /// "CuentaBancariaGET" with ConsecutivoCompania and Codigo).
        /// </summary>
        IList<CuentaBancaria> ILibDataComponent<IList<CuentaBancaria>, IList<CuentaBancaria>>.GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            List<CuentaBancaria> vResult;
            LibDatabase vDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    vResult = vDb.LoadFromSp<CuentaBancaria>(vDb.ToSpName(DbSchema, valProcessMessage), valParameters, CmdTimeOut);
                    break;
                default:
                    vDb.Dispose();
                    throw new ProgrammerMissingCodeException();
            }
            vDb.Dispose();
            return vResult;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Cuenta Bancaria.Insertar")]
        LibResponse ILibDataComponent<IList<CuentaBancaria>, IList<CuentaBancaria>>.Insert(IList<CuentaBancaria> refRecord) {
            LibResponse vResult = new LibResponse();
            string vErrorMessage = "";
            CurrentRecord = refRecord[0];
            if (ExecuteProcessBeforeInsert()) {
                if (Validate(eAccionSR.Insertar, out vErrorMessage)) {
                    LibDatabase vDb = new LibDatabase();
                    vResult.Success = vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema, "CuentaBancariaINS"), ParametrosActualizacion(CurrentRecord, eAccionSR.Insertar));
                    vDb.Dispose();
                } else {
                    throw new CyretraValidationException(vErrorMessage);
                }
            }
            return vResult;
        }

        XElement ILibDataComponent<IList<CuentaBancaria>, IList<CuentaBancaria>>.QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters) {
            XElement vResult = null;
            LibDatabase vDb = new LibDatabase();
            switch (valType) {
                case eProcessMessageType.SpName:
                    vResult = LibXml.ToXElement(vDb.LoadFromSp(valProcessMessage, valParameters, CmdTimeOut));
                    break;
                default:
                    vDb.Dispose();
                    throw new ProgrammerMissingCodeException();
            }
            vDb.Dispose();
            return vResult;
        }

        [PrincipalPermission(SecurityAction.Demand, Role = "Cuenta Bancaria.Modificar")]
        LibResponse ILibDataComponent<IList<CuentaBancaria>, IList<CuentaBancaria>>.Update(IList<CuentaBancaria> refRecord) {
            LibResponse vResult = new LibResponse();
            string vErrorMessage = "";
            CurrentRecord = refRecord[0];
            if (ExecuteProcessBeforeUpdate()) {
                if (Validate(eAccionSR.Modificar, out vErrorMessage)) {
                    LibDatabase vDb = new LibDatabase();
                    vResult.Success = vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema, "CuentaBancariaUPD"), ParametrosActualizacion(CurrentRecord, eAccionSR.Modificar));
                    vDb.Dispose();
                } else {
                    throw new CyretraValidationException(vErrorMessage);
                }
            }
            return vResult;
        }

        bool ILibDataComponent<IList<CuentaBancaria>, IList<CuentaBancaria>>.ValidateAll(IList<CuentaBancaria> refRecords, eAccionSR valAction, StringBuilder refErrorMessage) {
            bool vResult = true;
            string vErrorMessage = "";
            foreach (CuentaBancaria vRecord in refRecords) {
                CurrentRecord = vRecord;
                vResult = Validate(valAction, out vErrorMessage) && vResult;
                if (!LibString.IsNullOrEmpty(vErrorMessage, true)) {
                    refErrorMessage.AppendLine(vErrorMessage);
                }
            }
            return vResult;
        }

        LibResponse ILibDataComponent<IList<CuentaBancaria>, IList<CuentaBancaria>>.SpecializedUpdate(IList<CuentaBancaria> refRecord, string valSpecializedAction) {
            throw new ProgrammerMissingCodeException();
        }
        #endregion //ILibDataComponent<IList<CuentaBancaria>, IList<CuentaBancaria>> Members

        #region Saldos y Movimientos
        /// <summary>
        /// Reads the company's accounts and bank movements, adds each account's ingresos and takes
        /// its egresos (opening balance 0), and writes SaldoDisponible of every account whose
        /// balance changed through the table's UPD procedure, with the timestamp just read. Every
        /// movement is checked before any account is written: one of an unknown type refuses the
        /// whole recalculation. Movements of accounts that do not exist are not counted.
        /// </summary>
        public bool RecalculaSaldoCuentasBancarias(int valConsecutivoCompania) {
            LibGpParams vParams = new LibGpParams();
            vParams.AddInInteger("ConsecutivoCompania", valConsecutivoCompania);
            LibDatabase vDb = new LibDatabase();
            List<CuentaBancaria> vCuentas = vDb.LoadFromSp<CuentaBancaria>(vDb.ToSpName(DbSchema, "CuentaBancariaGET"), vParams.Get(), CmdTimeOut);
            XmlDocument vMovimientos = vDb.LoadFromSp(vDb.ToSpName(DbSchema, TablaMovimientos + "GET"), vParams.Get(), CmdTimeOut);
            Dictionary<string, decimal> vSaldos = SaldosPorCuenta(vMovimientos);
            foreach (CuentaBancaria vCuenta in vCuentas) {
                decimal vSaldo = 0;
                vSaldos.TryGetValue(LibString.Trim(vCuenta.Codigo), out vSaldo);
                // Rounded as the column keeps it, so an unchanged balance is not written again.
                vSaldo = Math.Round(vSaldo, 2);
                if (vCuenta.SaldoDisponible != vSaldo) {
                    vCuenta.SaldoDisponible = vSaldo;
                    vDb.ExecSpNonQueryNonTransaction(vDb.ToSpName(DbSchema, "CuentaBancariaUPD"), ParametrosActualizacion(vCuenta, eAccionSR.Modificar));
                }
            }
            vDb.Dispose();
            return true;
        }

        /// <summary>
        /// The balance of each account code (trimmed, without case, as the database compares
        /// codes) from the movement rows.
        /// </summary>
        Dictionary<string, decimal> SaldosPorCuenta(XmlDocument valMovimientos) {
            Dictionary<string, decimal> vResult = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
            XElement vRoot = LibXml.ToXElement(valMovimientos);
            if (vRoot == null) {
                return vResult;
            }
            foreach (XElement vMovimiento in vRoot.Elements(LibXml.RecordName)) {
                string vCodigo = LibString.Trim(LibXml.GetPropertyString(vMovimiento, "CodigoCtaBancaria"));
                string vTipo = LibString.Trim(LibXml.GetPropertyString(vMovimiento, "TipoDeMovimiento")).ToUpperInvariant();
                decimal vMonto = LibConvert.ToDec(LibXml.GetPropertyString(vMovimiento, "Monto"));
                decimal vSaldo = 0;
                vResult.TryGetValue(vCodigo, out vSaldo);
                if (vTipo == TipoDeMovimientoIngreso) {
                    vSaldo += vMonto;
                } else if (vTipo == TipoDeMovimientoEgreso) {
                    vSaldo -= vMonto;
                } else {
                    throw new CyretraValidationException("La cuenta bancaria " + vCodigo + " tiene un movimiento bancario con un tipo de movimiento desconocido (" + vTipo + "). No se recalcularon los saldos.");
                }
                vResult[vCodigo] = vSaldo;
            }
            return vResult;
        }

        /// <summary>
        /// Whether a bank movement of the account was generated by a replenishment of petty cash.
        /// </summary>
        public bool TieneMovimientosBancariosDeReposicionCajaChica(int valConsecutivoCompania, string valCodigo) {
            bool vResult = false;
            LibGpParams vParams = new LibGpParams();
            vParams.AddInInteger("ConsecutivoCompania", valConsecutivoCompania);
            vParams.AddInString("CodigoCtaBancaria", valCodigo, 5);
            vParams.AddInString("GeneradoPor", GeneradoPorReposicionCajaChica, 1);
            LibDatabase vDb = new LibDatabase();
            vResult = vDb.ExistsRecord(DbSchema + "." + TablaMovimientos, "ConsecutivoCompania", vParams.Get());
            vDb.Dispose();
            return vResult;
        }
        #endregion //Saldos y Movimientos

        #region Validaciones
        /// <summary>
        /// Every check runs, so the message lists all failures at once.
        /// </summary>
        protected override bool Validate(eAccionSR valAction, out string outErrorMessage) {
            bool vResult = true;
            ClearValidationInfo();
            vResult = IsValidConsecutivoCompania(valAction, CurrentRecord.ConsecutivoCompania);
            vResult = IsValidCodigo(valAction, CurrentRecord.ConsecutivoCompania, CurrentRecord.Codigo) ? vResult : false;
            vResult = IsValidCodigoBanco(valAction, CurrentRecord.CodigoBanco) ? vResult : false;
            vResult = IsValidCodigoMoneda(valAction, CurrentRecord.CodigoMoneda) ? vResult : false;
            outErrorMessage = Information.ToString();
            return vResult;
        }

        bool IsValidConsecutivoCompania(eAccionSR valAction, int valConsecutivoCompania) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            if (valConsecutivoCompania <= 0) {
                BuildValidationInfo(MsgRequiredField("Consecutivo Compañía"));
                vResult = false;
            }
            return vResult;
        }

        /// <summary>
        /// The code is the key: required, and new in the company on insert (it cannot be changed
        /// afterwards).
        /// </summary>
        bool IsValidCodigo(eAccionSR valAction, int valConsecutivoCompania, string valCodigo) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            valCodigo = LibString.Trim(valCodigo);
            if (LibString.IsNullOrEmpty(valCodigo, true)) {
                BuildValidationInfo(MsgRequiredField("Código Cuenta Bancaria"));
                vResult = false;
            } else if (valAction == eAccionSR.Insertar) {
                if (KeyExists(valConsecutivoCompania, valCodigo)) {
                    BuildValidationInfo(MsgFieldValueAlreadyExist("Código Cuenta Bancaria", valCodigo));
                    vResult = false;
                }
            }
            return vResult;
        }

        /// <summary>
        /// CodigoBanco is the chosen bank's Consecutivo, which starts at 1: 0 means no bank.
        /// </summary>
        bool IsValidCodigoBanco(eAccionSR valAction, int valCodigoBanco) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            if (valCodigoBanco <= 0) {
                BuildValidationInfo(MsgRequiredField("Código del Banco"));
                vResult = false;
            }
            return vResult;
        }

        bool IsValidCodigoMoneda(eAccionSR valAction, string valCodigoMoneda) {
            bool vResult = true;
            if (valAction == eAccionSR.Consultar || valAction == eAccionSR.Eliminar) {
                return true;
            }
            if (LibString.IsNullOrEmpty(valCodigoMoneda, true)) {
                BuildValidationInfo(MsgRequiredField("Código de la Moneda"));
                vResult = false;
            }
            return vResult;
        }
        #endregion //Validaciones

        #region KeyExists
        bool KeyExists(int valConsecutivoCompania, string valCodigo) {
            bool vResult = false;
            LibGpParams vParams = new LibGpParams();
            vParams.AddInInteger("ConsecutivoCompania", valConsecutivoCompania);
            vParams.AddInString("Codigo", valCodigo, 5);
            LibDatabase vDb = new LibDatabase();
            vResult = vDb.ExistsRecord(DbSchema + ".CuentaBancaria", "ConsecutivoCompania", vParams.Get());
            vDb.Dispose();
            return vResult;
        }
        #endregion //KeyExists

        #region ILibDataFKSearch Members
        /// <summary>
        /// Loads the rows of the search procedure valProcessMessage, given with its schema: this
        /// table's, or the currencies' and ledger accounts' that the account's pickers list.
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
    } //End of class clsCuentaBancariaDat
} //End of namespace Cyretra.Saw.Dal.Banco
