/*
 * Holds one city row as a serializable object whose only business field, the name, is also its
 * key. Setters cut text to the column sizes and pass dates through LibConvert.DateToDbValue. Clear
 * empties the texts, sets today's date and sets a zero version.
 */
using System;
using LibCyretra.Aos.Base;

namespace Cyretra.Comun.Ccl.TablasGen {
    /// <summary>
    /// City record (key NombreCiudad). Each text field is cut on assignment to its length:
    /// NombreCiudad 100, NombreOperador 10.
    /// </summary>
    [Serializable]
    public class Ciudad {
        #region Variables
        string _NombreCiudad;
        string _NombreOperador;
        DateTime _FechaUltimaModificacion;
        Int64 _fldTimeStamp;
        #endregion //Variables
        #region Propiedades
        /// <summary>
        /// Because the name is the key, it is what clsCiudadDat checks for duplicates on insert and
        /// sends to identify the row on delete.
        /// </summary>
        public string NombreCiudad {
            get { return _NombreCiudad; }
            set { _NombreCiudad = LibString.Mid(value, 0, 100); }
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
        public Ciudad() {
        }
        #endregion //Constructores

        public void Clear() {
            NombreCiudad = "";
            NombreOperador = "";
            FechaUltimaModificacion = LibDate.Today();
            fldTimeStamp = 0;
        }
    }
}
