/*
 * Holds one tax-haven row in memory, keyed by its own code together with a country code. Text
 * setters trim to column width, and only the last-modification date is converted through
 * LibConvert.DateToDbValue; the start and end dates are kept as given. Clear resets the record to
 * empty text and today's dates, Clone copies it through the setters, and ToString prints every
 * field except the timestamp and Datos.
 */
using System;
using System.Xml;
using LibCyretra.Aos.Base;

namespace Cyretra.ComunEc.Ccl.TablasGenEc {
    /// <summary>
    /// Tax-haven record (key Codigo and CodigoPaisDIMM). Each text field is cut on assignment to
    /// its length: Codigo and CodigoPaisDIMM 3, Nombre 80, NombreOperador 10.
    /// </summary>
    [Serializable]
    public class ParaisoFiscal {
        #region Variables
        string _Codigo;
        /// <summary>
        /// Second half of the key. It is cut to 3 characters, the same width PaisDIMM.Codigo keeps,
        /// so "ECUA" becomes "ECU".
        /// </summary>
        string _CodigoPaisDIMM;
        string _Nombre;
        /// <summary>
        /// Stored exactly as assigned, without the DateToDbValue conversion that
        /// FechaUltimaModificacion gets. Nothing here checks that FechaFin falls on or after
        /// FechaInicio.
        /// </summary>
        DateTime _FechaInicio;
        DateTime _FechaFin;
        string _NombreOperador;
        DateTime _FechaUltimaModificacion;
        /// <summary>
        /// Copied by Clone and reset to 0 by Clear, but left out of ToString.
        /// </summary>
        Int64 _fldTimeStamp;
        /// <summary>
        /// Starts as null. No method of this class reads or copies it.
        /// </summary>
        XmlDocument _datos;
        #endregion //Variables
        #region Propiedades
        public string Codigo {
            get { return _Codigo; }
            set { _Codigo = LibString.Mid(value, 0, 3); }
        }

        public string CodigoPaisDIMM {
            get { return _CodigoPaisDIMM; }
            set { _CodigoPaisDIMM = LibString.Mid(value, 0, 3); }
        }

        public string Nombre {
            get { return _Nombre; }
            set { _Nombre = LibString.Mid(value, 0, 80); }
        }

        public DateTime FechaInicio {
            get { return _FechaInicio; }
            set { _FechaInicio = value; }
        }

        public DateTime FechaFin {
            get { return _FechaFin; }
            set { _FechaFin = value; }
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
        public ParaisoFiscal() {
        }
        #endregion //Constructores
        #region Funciones de Clase Virtual
        /// <summary>
        /// Returns an empty string whatever FechaUltimaModificacion holds.
        /// </summary>
        public object TextDateLastModifiedForInput(){
            return "";
        }
        #endregion //Funciones de Clase Virtual

        /// <summary>
        /// Every date resets to today, not to an empty date. Datos keeps its current document.
        /// </summary>
        public void Clear() {
            Codigo = "";
            CodigoPaisDIMM = "";
            Nombre = "";
            // After Clear, FechaInicio and FechaFin hold the same day, so a cleared record spans a
            // single day rather than an empty range.
            FechaInicio = LibDate.Today();
            FechaFin = LibDate.Today();
            NombreOperador = "";
            FechaUltimaModificacion = LibDate.Today();
            fldTimeStamp = 0;
        }

        /// <summary>
        /// Datos is not copied, so the copy's Datos is null.
        /// </summary>
        public ParaisoFiscal Clone() {
            ParaisoFiscal result = new ParaisoFiscal();
            // Reads the backing fields but writes through the setters, so trimming and date
            // conversion run a second time on values that already passed them.
            result.Codigo = this._Codigo;
            result.CodigoPaisDIMM = this._CodigoPaisDIMM;
            result.Nombre = this._Nombre;
            result.FechaInicio = this._FechaInicio;
            result.FechaFin = this._FechaFin;
            result.NombreOperador = this._NombreOperador;
            result.FechaUltimaModificacion = this._FechaUltimaModificacion;
            // The copy carries the same fldTimeStamp as the source.
            result.fldTimeStamp = this._fldTimeStamp;

            return result;
        }

        /// <summary>
        /// fldTimeStamp and Datos are not printed. Dates use the current culture's short format.
        /// </summary>
        public override string ToString() {
            return "Codigo = " + _Codigo
                     + "\n" + "Codigo Pais DIMM = " + _CodigoPaisDIMM
                     + "\n" + "Nombre = " + _Nombre
                     + "\n" + "Fecha Inicio = " + _FechaInicio.ToShortDateString()
                     + "\n" + "Fecha Fin = " + _FechaFin.ToShortDateString()
                     + "\n" + "Nombre Operador = " + _NombreOperador
                     + "\n" + "Fecha Ultima Modificacion = " + _FechaUltimaModificacion.ToShortDateString();
        }
    }
}
