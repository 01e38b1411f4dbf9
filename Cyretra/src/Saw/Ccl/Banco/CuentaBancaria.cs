using System;
using LibCyretra.Aos.Base;

namespace Cyretra.Saw.Ccl.Banco {
    /// <summary>
    /// Bank account of a company (key ConsecutivoCompania, Codigo). CodigoBanco is the bank's
    /// Consecutivo; CodigoBancoPant and NombreBanco are the bank's code and name as the picker gave
    /// them, NombreDeLaMoneda likewise for CodigoMoneda. SaldoDisponible is the balance that the
    /// recalculation sets from the bank movements. Each text field is cut on assignment to its
    /// length: Codigo 5, NumeroCuenta 30, NombreCuenta 40, CodigoBancoPant 10, NombreBanco 40,
    /// NombreSucursal 40, NombreDeLaMoneda 40, NombrePlantillaCheque 50, CuentaContable 30,
    /// CodigoMoneda 4, NombreOperador 10.
    /// </summary>
    [Serializable]
    public class CuentaBancaria {
        #region Variables
        int _ConsecutivoCompania;
        string _Codigo;
        eStatusCtaBancaria _Status;
        string _NumeroCuenta;
        string _NombreCuenta;
        int _CodigoBanco;
        string _CodigoBancoPant;
        string _NombreBanco;
        string _NombreSucursal;
        eTipoDeCtaBancaria _TipoCtaBancaria;
        bool _ManejaDebitoBancario;
        bool _ManejaCreditoBancario;
        decimal _SaldoDisponible;
        string _NombreDeLaMoneda;
        string _NombrePlantillaCheque;
        string _CuentaContable;
        string _CodigoMoneda;
        bool _EsCajaChica;
        string _NombreOperador;
        DateTime _FechaUltimaModificacion;
        Int64 _fldTimeStamp;
        #endregion //Variables
        #region Propiedades
        public int ConsecutivoCompania {
            get { return _ConsecutivoCompania; }
            set { _ConsecutivoCompania = value; }
        }

        public string Codigo {
            get { return _Codigo; }
            set { _Codigo = LibString.Mid(value, 0, 5); }
        }

        public eStatusCtaBancaria StatusAsEnum {
            get { return _Status; }
            set { _Status = value; }
        }

        /// <summary>
        /// Write-only counterpart of StatusAsDB, used when a row is mapped from the database.
        /// </summary>
        public string Status {
            set { _Status = (eStatusCtaBancaria)LibConvert.DbValueToEnum(value); }
        }

        public string StatusAsDB {
            get { return LibConvert.EnumToDbValue((int)_Status); }
        }

        public string NumeroCuenta {
            get { return _NumeroCuenta; }
            set { _NumeroCuenta = LibString.Mid(value, 0, 30); }
        }

        public string NombreCuenta {
            get { return _NombreCuenta; }
            set { _NombreCuenta = LibString.Mid(value, 0, 40); }
        }

        public int CodigoBanco {
            get { return _CodigoBanco; }
            set { _CodigoBanco = value; }
        }

        public string CodigoBancoPant {
            get { return _CodigoBancoPant; }
            set { _CodigoBancoPant = LibString.Mid(value, 0, 10); }
        }

        public string NombreBanco {
            get { return _NombreBanco; }
            set { _NombreBanco = LibString.Mid(value, 0, 40); }
        }

        public string NombreSucursal {
            get { return _NombreSucursal; }
            set { _NombreSucursal = LibString.Mid(value, 0, 40); }
        }

        public eTipoDeCtaBancaria TipoCtaBancariaAsEnum {
            get { return _TipoCtaBancaria; }
            set { _TipoCtaBancaria = value; }
        }

        /// <summary>
        /// Write-only counterpart of TipoCtaBancariaAsDB, used when a row is mapped from the
        /// database.
        /// </summary>
        public string TipoCtaBancaria {
            set { _TipoCtaBancaria = (eTipoDeCtaBancaria)LibConvert.DbValueToEnum(value); }
        }

        public string TipoCtaBancariaAsDB {
            get { return LibConvert.EnumToDbValue((int)_TipoCtaBancaria); }
        }

        public bool ManejaDebitoBancarioAsBool {
            get { return _ManejaDebitoBancario; }
            set { _ManejaDebitoBancario = value; }
        }

        /// <summary>
        /// Write-only counterpart of ManejaDebitoBancarioAsBool, used when a row is mapped from the
        /// database ("S"/"N").
        /// </summary>
        public string ManejaDebitoBancario {
            set { _ManejaDebitoBancario = LibConvert.SNToBool(value); }
        }

        public bool ManejaCreditoBancarioAsBool {
            get { return _ManejaCreditoBancario; }
            set { _ManejaCreditoBancario = value; }
        }

        /// <summary>
        /// Write-only counterpart of ManejaCreditoBancarioAsBool ("S"/"N").
        /// </summary>
        public string ManejaCreditoBancario {
            set { _ManejaCreditoBancario = LibConvert.SNToBool(value); }
        }

        public decimal SaldoDisponible {
            get { return _SaldoDisponible; }
            set { _SaldoDisponible = value; }
        }

        public string NombreDeLaMoneda {
            get { return _NombreDeLaMoneda; }
            set { _NombreDeLaMoneda = LibString.Mid(value, 0, 40); }
        }

        public string NombrePlantillaCheque {
            get { return _NombrePlantillaCheque; }
            set { _NombrePlantillaCheque = LibString.Mid(value, 0, 50); }
        }

        public string CuentaContable {
            get { return _CuentaContable; }
            set { _CuentaContable = LibString.Mid(value, 0, 30); }
        }

        public string CodigoMoneda {
            get { return _CodigoMoneda; }
            set { _CodigoMoneda = LibString.Mid(value, 0, 4); }
        }

        public bool EsCajaChicaAsBool {
            get { return _EsCajaChica; }
            set { _EsCajaChica = value; }
        }

        /// <summary>
        /// Write-only counterpart of EsCajaChicaAsBool ("S"/"N").
        /// </summary>
        public string EsCajaChica {
            set { _EsCajaChica = LibConvert.SNToBool(value); }
        }

        public string NombreOperador {
            get { return _NombreOperador; }
            set { _NombreOperador = LibString.Mid(value, 0, 10); }
        }

        public DateTime FechaUltimaModificacion {
            get { return _FechaUltimaModificacion; }
            set { _FechaUltimaModificacion = LibConvert.DateToDbValue(value); }
        }

        public Int64 fldTimeStamp {
            get { return _fldTimeStamp; }
            set { _fldTimeStamp = value; }
        }
        #endregion //Propiedades
        #region Constructores
        public CuentaBancaria() {
        }
        #endregion //Constructores

        /// <summary>
        /// A cleared account is active, current, without bank, currency or balance; the company is
        /// left to the caller (the Ipl sets it after clearing).
        /// </summary>
        public void Clear() {
            ConsecutivoCompania = 0;
            Codigo = "";
            StatusAsEnum = eStatusCtaBancaria.Activa;
            NumeroCuenta = "";
            NombreCuenta = "";
            CodigoBanco = 0;
            CodigoBancoPant = "";
            NombreBanco = "";
            NombreSucursal = "";
            TipoCtaBancariaAsEnum = eTipoDeCtaBancaria.Corriente;
            ManejaDebitoBancarioAsBool = false;
            ManejaCreditoBancarioAsBool = false;
            SaldoDisponible = 0;
            NombreDeLaMoneda = "";
            NombrePlantillaCheque = "";
            CuentaContable = "";
            CodigoMoneda = "";
            EsCajaChicaAsBool = false;
            NombreOperador = "";
            FechaUltimaModificacion = LibDate.Today();
            fldTimeStamp = 0;
        }
    }
}
