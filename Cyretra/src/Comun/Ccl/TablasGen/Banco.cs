/*
 * Holds one bank row as a serializable object. Its setters cut text to the column sizes and pass
 * dates through LibConvert.DateToDbValue, so a value read back may differ from the one assigned.
 * Clear puts the object in the state of a new bank: a zero sequence number, empty texts and
 * today's date.
 */
using System;
using LibCyretra.Aos.Base;

namespace Cyretra.Comun.Ccl.TablasGen {
    /// <summary>
    /// Bank record (key Consecutivo; Codigo is unique too). Each text field is cut on assignment
    /// to its length: Codigo 10, Nombre 40, NombreOperador 10.
    /// </summary>
    [Serializable]
    public class Banco {
        #region Variables
        int _Consecutivo;
        string _Codigo;
        string _Nombre;
        string _NombreOperador;
        DateTime _FechaUltimaModificacion;
        Int64 _fldTimeStamp;
        #endregion //Variables
        #region Propiedades
        /// <summary>
        /// Zero marks a bank without a sequence number. Clear sets it, and clsBancoDat's insert
        /// then gives the record the next number of the table.
        /// </summary>
        public int Consecutivo {
            get { return _Consecutivo; }
            set { _Consecutivo = value; }
        }

        public string Codigo {
            get { return _Codigo; }
            set { _Codigo = LibString.Mid(value, 0, 10); }
        }

        public string Nombre {
            get { return _Nombre; }
            set { _Nombre = LibString.Mid(value, 0, 40); }
        }

        public string NombreOperador {
            get { return _NombreOperador; }
            set { _NombreOperador = LibString.Mid(value, 0, 10); }
        }

        public DateTime FechaUltimaModificacion {
            get { return _FechaUltimaModificacion; }
            set { _FechaUltimaModificacion = LibConvert.DateToDbValue(value); }
        }

        /// <summary>
        /// Row version as read with the record; clsBancoDat sends it back on update and delete.
        /// </summary>
        public Int64 fldTimeStamp {
            get { return _fldTimeStamp; }
            set { _fldTimeStamp = value; }
        }
        #endregion //Propiedades
        #region Constructores
        public Banco() {
        }
        #endregion //Constructores

        public void Clear() {
            Consecutivo = 0;
            Codigo = "";
            Nombre = "";
            NombreOperador = "";
            FechaUltimaModificacion = LibDate.Today();
            fldTimeStamp = 0;
        }
    }
}
