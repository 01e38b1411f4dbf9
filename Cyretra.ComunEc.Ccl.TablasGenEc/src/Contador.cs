/*
 * Holds one record keyed by a company number and a second consecutive number, with two
 * identification numbers, a name, the operator name and the last change date. String setters keep
 * what LibString.Mid returns for a fixed start and length, and the date setter keeps what
 * LibConvert.DateToDbValue returns, so a read can differ from what was written. Clear resets the
 * fields to blank defaults, Clone builds a new instance through those same setters, and ToString
 * renders the values as labelled lines.
 */
using System;
using System.Xml;
using LibCyretra.Aos.Base;

namespace Cyretra.ComunEc.Ccl.TablasGenEc {
    [Serializable]
    public class Contador {
        #region Variables
        int _ConsecutivoCompania;
        int _ConsecutivoContador;
        string _NumeroRUC;
        string _Nombre;
        string _NumeroRNC;
        string _NombreOperador;
        DateTime _FechaUltimaModificacion;
        Int64 _fldTimeStamp;
        /// <summary>
        /// Holds the XML document exposed through Datos. Clear and Clone leave it out, so a clone
        /// starts with it null and Clear keeps the existing one.
        /// </summary>
        XmlDocument _datos;
        #endregion //Variables
        #region Propiedades
        public int ConsecutivoCompania {
            get { return _ConsecutivoCompania; }
            set { _ConsecutivoCompania = value; }
        }

        public int ConsecutivoContador {
            get { return _ConsecutivoContador; }
            set { _ConsecutivoContador = value; }
        }

        public string NumeroRUC {
            get { return _NumeroRUC; }
            // Stores the slice LibString.Mid returns from position 0 with length 13, so a longer
            // value is not kept whole. NumeroRNC uses the same width, Nombre uses 40 and
            // NombreOperador uses 10.
            set { _NumeroRUC = LibString.Mid(value, 0, 13); }
        }

        public string Nombre {
            get { return _Nombre; }
            set { _Nombre = LibString.Mid(value, 0, 40); }
        }

        public string NumeroRNC {
            get { return _NumeroRNC; }
            set { _NumeroRNC = LibString.Mid(value, 0, 13); }
        }

        public string NombreOperador {
            get { return _NombreOperador; }
            set { _NombreOperador = LibString.Mid(value, 0, 10); }
        }

        public DateTime FechaUltimaModificacion {
            get { return _FechaUltimaModificacion; }
            // The value passes through LibConvert.DateToDbValue before it is kept, and the dates
            // from Clear and Clone go through the same step.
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
        public Contador() { 
        }
        #endregion //Constructores
        #region Funciones de Clase Virtual
        /// <summary>
        /// Returns an empty string typed as object, whatever the record holds.
        /// </summary>
        public object TextDateLastModifiedForInput(){
            return "";
        }
        #endregion //Funciones de Clase Virtual

        public void Clear() {
            ConsecutivoCompania = 0;
            ConsecutivoContador = 0;
            NumeroRUC = "";
            Nombre = "";
            NumeroRNC = "";
            NombreOperador = "";
            // The reset date comes from LibDate.Today rather than a zero date, and it is assigned
            // through the property setter.
            FechaUltimaModificacion = LibDate.Today();
            fldTimeStamp = 0;
        }

        public Contador Clone() {
            // Assigns through the public setters, so the copied strings and date pass through Mid
            // and DateToDbValue a second time.
            Contador result = new Contador();
            result.ConsecutivoCompania = this._ConsecutivoCompania;
            result.ConsecutivoContador = this._ConsecutivoContador;
            result.NumeroRUC = this._NumeroRUC;
            result.Nombre = this._Nombre;
            result.NumeroRNC = this._NumeroRNC;
            result.NombreOperador = this._NombreOperador;
            result.FechaUltimaModificacion = this._FechaUltimaModificacion;
            result.fldTimeStamp = this._fldTimeStamp;

            return result;
        }

        public override string ToString() {
            // Each value sits on its own line, separated by "\n". fldTimeStamp and Datos are left
            // out, and the date uses ToShortDateString, so its format follows the current culture.
            return "Consecutivo Compania = " + _ConsecutivoCompania.ToString()
                     + "\n" + "Consecutivo Contador = " + _ConsecutivoContador.ToString()
                     + "\n" + "Número RUC = " + _NumeroRUC
                     + "\n" + "Nombre Contador = " + _Nombre
                     + "\n" + "Numero RNC = " + _NumeroRNC
                     + "\n" + "Nombre Operador = " + _NombreOperador
                     + "\n" + "Fecha Ultima Modificacion = " + _FechaUltimaModificacion.ToShortDateString();
        }
    }
}
