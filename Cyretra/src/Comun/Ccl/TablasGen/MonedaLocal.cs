using System;
using LibCyretra.Aos.Base;

namespace Cyretra.Comun.Ccl.TablasGen {
    /// <summary>
    /// A country's local currency from a date on (key CodigoPais and FechaDeVigencia). The row is
    /// in force from FechaDeVigencia until the day before the next row of the country.
    /// FactorDeConversion is the number of units of the previous currency worth one unit of this
    /// one (1 when there was no change of unit). Each text field is cut on assignment to its
    /// length: CodigoPais 3, CodigoMoneda 4, NombreMoneda 40, SimboloMoneda 10, NombreOperador 10.
    /// </summary>
    [Serializable]
    public class MonedaLocal {
        #region Variables
        string _CodigoPais;
        DateTime _FechaDeVigencia;
        string _CodigoMoneda;
        string _NombreMoneda;
        string _SimboloMoneda;
        int _NumeroDeDecimales;
        decimal _FactorDeConversion;
        string _NombreOperador;
        DateTime _FechaUltimaModificacion;
        Int64 _fldTimeStamp;
        #endregion //Variables
        #region Propiedades
        public string CodigoPais {
            get { return _CodigoPais; }
            set { _CodigoPais = LibString.Mid(value, 0, 3); }
        }

        public DateTime FechaDeVigencia {
            get { return _FechaDeVigencia; }
            set { _FechaDeVigencia = LibConvert.DateToDbValue(value); }
        }

        public string CodigoMoneda {
            get { return _CodigoMoneda; }
            set { _CodigoMoneda = LibString.Mid(value, 0, 4); }
        }

        public string NombreMoneda {
            get { return _NombreMoneda; }
            set { _NombreMoneda = LibString.Mid(value, 0, 40); }
        }

        public string SimboloMoneda {
            get { return _SimboloMoneda; }
            set { _SimboloMoneda = LibString.Mid(value, 0, 10); }
        }

        public int NumeroDeDecimales {
            get { return _NumeroDeDecimales; }
            set { _NumeroDeDecimales = value; }
        }

        public decimal FactorDeConversion {
            get { return _FactorDeConversion; }
            set { _FactorDeConversion = value; }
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
        public MonedaLocal() {
        }
        #endregion //Constructores

        public void Clear() {
            CodigoPais = "";
            FechaDeVigencia = LibDate.Today();
            CodigoMoneda = "";
            NombreMoneda = "";
            SimboloMoneda = "";
            NumeroDeDecimales = 2;
            FactorDeConversion = 1;
            NombreOperador = "";
            FechaUltimaModificacion = LibDate.Today();
            fldTimeStamp = 0;
        }
    }
}
