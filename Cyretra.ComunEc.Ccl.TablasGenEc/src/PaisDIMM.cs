/*
 * Holds one country row in memory. Each setter trims its text to the column width, and the
 * modification date passes through LibConvert.DateToDbValue, so values read back are already in
 * stored form. Clear resets a record for reuse, Clone copies it field by field through the same
 * setters, and ToString prints a readable summary.
 */
using System;
using System.Xml;
using LibCyretra.Aos.Base;

namespace Cyretra.ComunEc.Ccl.TablasGenEc {
    /// <summary>
    /// Country code record (key Codigo). Each text field is cut on assignment to its length:
    /// Codigo 3, Nombre 80, NombreOperador 10.
    /// </summary>
    [Serializable]
    public class PaisDIMM {
        #region Variables
        /// <summary>
        /// The constructor sets nothing, so the string fields start as null, fldTimeStamp as 0 and
        /// the date as default(DateTime) until Clear or a setter runs.
        /// </summary>
        string _Codigo;
        string _Nombre;
        string _NombreOperador;
        DateTime _FechaUltimaModificacion;
        Int64 _fldTimeStamp;
        /// <summary>
        /// Holds an attached XML document that no method of this class reads, clears or copies.
        /// </summary>
        XmlDocument _datos;
        #endregion //Variables
        #region Propiedades
        public string Codigo {
            get { return _Codigo; }
            // The cut starts at position 0, so assigning "ECUA" keeps "ECU".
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
            // The getter returns the converted value, which may differ from the one assigned.
            set { _FechaUltimaModificacion = LibConvert.DateToDbValue(value); }
        }

        public Int64 fldTimeStamp {
            get { return _fldTimeStamp; }
            set { _fldTimeStamp = value; }
        }
        public XmlDocument Datos {
            get { return _datos; }
            set { _datos = value; }
        }
        #endregion //Propiedades
        #region Constructores
        public PaisDIMM() {
        }
        #endregion //Constructores
        #region Funciones de Clase Virtual
        public object TextDateLastModifiedForInput(){
            // Returns an empty string whatever FechaUltimaModificacion holds.
            return "";
        }
        #endregion //Funciones de Clase Virtual

        /// <summary>
        /// Resets every field but Datos, which keeps its document. The date becomes today through
        /// the same conversion as any other assignment.
        /// </summary>
        public void Clear() {
            Codigo = "";
            Nombre = "";
            NombreOperador = "";
            FechaUltimaModificacion = LibDate.Today();
            fldTimeStamp = 0;
        }

        /// <summary>
        /// Datos is not copied, so the copy's Datos is null.
        /// </summary>
        public PaisDIMM Clone() {
            PaisDIMM result = new PaisDIMM();
            // Reads the backing fields but writes through the setters, so trimming and date
            // conversion run again on values that already passed them. fldTimeStamp is carried
            // over unchanged.
            result.Codigo = this._Codigo;
            result.Nombre = this._Nombre;
            result.NombreOperador = this._NombreOperador;
            result.FechaUltimaModificacion = this._FechaUltimaModificacion;
            result.fldTimeStamp = this._fldTimeStamp;

            return result;
        }

        /// <summary>
        /// fldTimeStamp and Datos are not printed.
        /// </summary>
        public override string ToString() {
            return "Codigo = " + _Codigo
                     + "\n" + "Nombre = " + _Nombre
                     + "\n" + "Nombre Operador = " + _NombreOperador
                     + "\n" + "Fecha Ultima Modificacion = " + _FechaUltimaModificacion.ToShortDateString();
        }
    }
}
