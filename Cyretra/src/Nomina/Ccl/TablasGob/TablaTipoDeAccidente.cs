using System;
using LibCyretra.Aos.Base;

namespace Cyretra.Nomina.Ccl.TablasGob {
    /// <summary>
    /// Type of work accident (key Codigo). Each text field is cut on assignment to its length:
    /// Codigo 10, Descripcion 255, NombreOperador 10.
    /// </summary>
    [Serializable]
    public class TablaTipoDeAccidente {
        #region Variables
        string _Codigo;
        string _Descripcion;
        string _NombreOperador;
        DateTime _FechaUltimaModificacion;
        Int64 _fldTimeStamp;
        #endregion //Variables
        #region Propiedades
        public string Codigo {
            get { return _Codigo; }
            set { _Codigo = LibString.Mid(value, 0, 10); }
        }

        public string Descripcion {
            get { return _Descripcion; }
            set { _Descripcion = LibString.Mid(value, 0, 255); }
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
        public TablaTipoDeAccidente() {
        }
        #endregion //Constructores

        /// <summary>
        /// The date resets to today, not to an empty date.
        /// </summary>
        public void Clear() {
            Codigo = "";
            Descripcion = "";
            NombreOperador = "";
            FechaUltimaModificacion = LibDate.Today();
            fldTimeStamp = 0;
        }
    }
}
