/*
 * Holds one country row as a serializable object. Setters cut text to the column sizes and pass
 * dates through LibConvert.DateToDbValue, and Clear empties the texts, sets today's date and sets
 * a zero version.
 */
using System;
using LibCyretra.Aos.Base;

namespace Cyretra.Comun.Ccl.TablasGen {
    /// <summary>
    /// Country record (key Codigo). Each text field is cut on assignment to its length:
    /// Codigo 3, Nombre 80, NombreOperador 10.
    /// </summary>
    [Serializable]
    public class Pais {
        #region Variables
        string _Codigo;
        string _Nombre;
        string _NombreOperador;
        DateTime _FechaUltimaModificacion;
        Int64 _fldTimeStamp;
        #endregion //Variables
        #region Propiedades
        /// <summary>
        /// The code is cut to three characters, so assigning "ABCD" stores "ABC"; two longer codes
        /// with the same first three characters become the same key.
        /// </summary>
        public string Codigo {
            get { return _Codigo; }
            set { _Codigo = LibString.Mid(value, 0, 3); }
        }

        public string Nombre {
            get { return _Nombre; }
            set { _Nombre = LibString.Mid(value, 0, 80); }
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
        public Pais() {
        }
        #endregion //Constructores

        /// <summary>
        /// The last-change date is set to today here, then passes through the date setter like any
        /// other assignment.
        /// </summary>
        public void Clear() {
            Codigo = "";
            Nombre = "";
            NombreOperador = "";
            FechaUltimaModificacion = LibDate.Today();
            fldTimeStamp = 0;
        }
    }
}
