using System;
using LibCyretra.Aos.Base;

namespace Cyretra.Saw.Ccl.Banco {
    /// <summary>
    /// Payee of a company (key ConsecutivoCompania, Consecutivo; Codigo is unique in the company).
    /// Each text field is cut on assignment to its length: Codigo 10, NumeroRIF 20,
    /// NombreBeneficiario 60, NombreOperador 10.
    /// </summary>
    [Serializable]
    public class Beneficiario {
        #region Variables
        int _ConsecutivoCompania;
        int _Consecutivo;
        string _Codigo;
        string _NumeroRIF;
        string _NombreBeneficiario;
        eTipoDeBeneficiario _TipoDeBeneficiario;
        string _NombreOperador;
        DateTime _FechaUltimaModificacion;
        Int64 _fldTimeStamp;
        #endregion //Variables
        #region Propiedades
        public int ConsecutivoCompania {
            get { return _ConsecutivoCompania; }
            set { _ConsecutivoCompania = value; }
        }

        public int Consecutivo {
            get { return _Consecutivo; }
            set { _Consecutivo = value; }
        }

        public string Codigo {
            get { return _Codigo; }
            set { _Codigo = LibString.Mid(value, 0, 10); }
        }

        public string NumeroRIF {
            get { return _NumeroRIF; }
            set { _NumeroRIF = LibString.Mid(value, 0, 20); }
        }

        public string NombreBeneficiario {
            get { return _NombreBeneficiario; }
            set { _NombreBeneficiario = LibString.Mid(value, 0, 60); }
        }

        public eTipoDeBeneficiario TipoDeBeneficiarioAsEnum {
            get { return _TipoDeBeneficiario; }
            set { _TipoDeBeneficiario = value; }
        }

        /// <summary>
        /// Write-only counterpart of TipoDeBeneficiarioAsDB, used when a row is mapped from the
        /// database: the member's number as text.
        /// </summary>
        public string TipoDeBeneficiario {
            set { _TipoDeBeneficiario = (eTipoDeBeneficiario)LibConvert.DbValueToEnum(value); }
        }

        public string TipoDeBeneficiarioAsDB {
            get { return LibConvert.EnumToDbValue((int)_TipoDeBeneficiario); }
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
        public Beneficiario() {
        }
        #endregion //Constructores

        /// <summary>
        /// The date resets to today; the company is left to the caller (the Ipl sets it after
        /// clearing).
        /// </summary>
        public void Clear() {
            ConsecutivoCompania = 0;
            Consecutivo = 0;
            Codigo = "";
            NumeroRIF = "";
            NombreBeneficiario = "";
            TipoDeBeneficiarioAsEnum = eTipoDeBeneficiario.Natural;
            NombreOperador = "";
            FechaUltimaModificacion = LibDate.Today();
            fldTimeStamp = 0;
        }
    }
}
