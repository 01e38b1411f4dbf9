/*
 * Holds one withholding-rate row in memory, keyed by an integer Consecutivo. Text setters trim
 * each code and the concept to its column width. Each of the two flags can be set either as a bool
 * or as text converted by LibConvert.SNToBool, and both routes write the same field. Only the
 * last-modification date passes through LibConvert.DateToDbValue. Clear resets the record, Clone
 * copies it through the bool and text setters, and ToString prints every field except the
 * timestamp and Datos.
 */
using System;
using System.Xml;
using LibCyretra.Aos.Base;

namespace Cyretra.ComunEc.Ccl.TablasGenEc {
    /// <summary>
    /// Withholding-rate record (key Consecutivo). Each text field is cut on assignment to its
    /// length: Codigo and the five Cod* fields 5, Concepto 250, NombreOperador 10.
    /// </summary>
    [Serializable]
    public class TablaDeRetencionISLR {
        #region Variables
        /// <summary>
        /// The record's key. It is stored as assigned, with no range check.
        /// </summary>
        int _Consecutivo;
        string _Codigo;
        string _Concepto;
        /// <summary>
        /// Stored as given. No range is checked, so a negative value or one above 100 is kept.
        /// </summary>
        decimal _PorcentajeRetencion;
        /// <summary>
        /// The start and end dates are stored exactly as assigned, without DateToDbValue. Nothing
        /// here checks that the end falls on or after the start.
        /// </summary>
        DateTime _FechaDeInicio;
        DateTime _FechaDeFinalizacion;
        /// <summary>
        /// Written by both IngresaPorcentajeAsBool and the text setter IngresaPorcentaje. Only the
        /// bool property can read it back.
        /// </summary>
        bool _IngresaPorcentaje;
        bool _UsaNoComprobante;
        /// <summary>
        /// The four Cod* fields and codAnexoActual are each cut to 5 characters, the same width as
        /// Codigo.
        /// </summary>
        string _CodBIOriginal;
        string _CodRETOriginal;
        string _CodBIVigente;
        string _CodRETVigente;
        string _codAnexoActual;
        string _NombreOperador;
        DateTime _FechaUltimaModificacion;
        Int64 _fldTimeStamp;
        /// <summary>
        /// Starts as null. No method of this class reads or copies it.
        /// </summary>
        XmlDocument _datos;
        #endregion //Variables
        #region Propiedades
        public int Consecutivo {
            get { return _Consecutivo; }
            set { _Consecutivo = value; }
        }

        public string Codigo {
            get { return _Codigo; }
            // The cut starts at position 0, so assigning "123456" keeps "12345".
            set { _Codigo = LibString.Mid(value, 0, 5); }
        }

        public string Concepto {
            get { return _Concepto; }
            // Text longer than 250 characters loses everything past the 250th.
            set { _Concepto = LibString.Mid(value, 0, 250); }
        }

        public decimal PorcentajeRetencion {
            get { return _PorcentajeRetencion; }
            set { _PorcentajeRetencion = value; }
        }

        public DateTime FechaDeInicio {
            get { return _FechaDeInicio; }
            set { _FechaDeInicio = value; }
        }

        public DateTime FechaDeFinalizacion {
            get { return _FechaDeFinalizacion; }
            set { _FechaDeFinalizacion = value; }
        }

        public bool IngresaPorcentajeAsBool {
            get { return _IngresaPorcentaje; }
            set { _IngresaPorcentaje = value; }
        }
        /// <summary>
        /// Write-only counterpart of IngresaPorcentajeAsBool, used by the database mapping and the
        /// import. The text goes through LibConvert.SNToBool, which takes S/N as well as true/false.
        /// </summary>
        public string IngresaPorcentaje {
            // Whatever SNToBool returns is stored, so reading IngresaPorcentajeAsBool afterwards
            // gives the converted value, not the text.
            set { _IngresaPorcentaje = LibConvert.SNToBool(value); }
        }

        public bool UsaNoComprobanteAsBool {
            get { return _UsaNoComprobante; }
            set { _UsaNoComprobante = value; }
        }
        /// <summary>
        /// Write-only counterpart of UsaNoComprobanteAsBool; same conversion as IngresaPorcentaje.
        /// </summary>
        public string UsaNoComprobante {
            set { _UsaNoComprobante = LibConvert.SNToBool(value); }
        }

        public string CodBIOriginal {
            get { return _CodBIOriginal; }
            set { _CodBIOriginal = LibString.Mid(value, 0, 5); }
        }

        public string CodRETOriginal {
            get { return _CodRETOriginal; }
            set { _CodRETOriginal = LibString.Mid(value, 0, 5); }
        }

        public string CodBIVigente {
            get { return _CodBIVigente; }
            set { _CodBIVigente = LibString.Mid(value, 0, 5); }
        }

        public string CodRETVigente {
            get { return _CodRETVigente; }
            set { _CodRETVigente = LibString.Mid(value, 0, 5); }
        }

        public string codAnexoActual {
            get { return _codAnexoActual; }
            set { _codAnexoActual = LibString.Mid(value, 0, 5); }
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
        public TablaDeRetencionISLR() {
        }
        #endregion //Constructores
        #region Funciones de Clase Virtual
        public object TextDateLastModifiedForInput(){
            // Returns an empty string whatever FechaUltimaModificacion holds.
            return "";
        }
        #endregion //Funciones de Clase Virtual

        /// <summary>
        /// Every date resets to today, not to an empty date. Datos keeps its current document.
        /// </summary>
        public void Clear() {
            Consecutivo = 0;
            Codigo = "";
            Concepto = "";
            PorcentajeRetencion = 0;
            // After Clear, FechaDeInicio and FechaDeFinalizacion hold the same day.
            FechaDeInicio = LibDate.Today();
            FechaDeFinalizacion = LibDate.Today();
            // The flags are reset through the bool setters, so no text conversion runs.
            IngresaPorcentajeAsBool = false;
            UsaNoComprobanteAsBool = false;
            CodBIOriginal = "";
            CodRETOriginal = "";
            CodBIVigente = "";
            CodRETVigente = "";
            codAnexoActual = "";
            NombreOperador = "";
            FechaUltimaModificacion = LibDate.Today();
            fldTimeStamp = 0;
        }

        /// <summary>
        /// Datos is not copied, so the copy's Datos is null.
        /// </summary>
        public TablaDeRetencionISLR Clone() {
            TablaDeRetencionISLR result = new TablaDeRetencionISLR();
            // Reads the backing fields but writes through the setters, so trimming and date
            // conversion run again on values that already passed them.
            result.Consecutivo = this._Consecutivo;
            result.Codigo = this._Codigo;
            result.Concepto = this._Concepto;
            result.PorcentajeRetencion = this._PorcentajeRetencion;
            result.FechaDeInicio = this._FechaDeInicio;
            result.FechaDeFinalizacion = this._FechaDeFinalizacion;
            // The flags are copied through the AsBool setters because the text properties are
            // write-only and cannot be read back.
            result.IngresaPorcentajeAsBool = this._IngresaPorcentaje;
            result.UsaNoComprobanteAsBool = this._UsaNoComprobante;
            result.CodBIOriginal = this._CodBIOriginal;
            result.CodRETOriginal = this._CodRETOriginal;
            result.CodBIVigente = this._CodBIVigente;
            result.CodRETVigente = this._CodRETVigente;
            result.codAnexoActual = this._codAnexoActual;
            result.NombreOperador = this._NombreOperador;
            result.FechaUltimaModificacion = this._FechaUltimaModificacion;
            // The copy carries the same fldTimeStamp as the source.
            result.fldTimeStamp = this._fldTimeStamp;

            return result;
        }

        /// <summary>
        /// fldTimeStamp and Datos are not printed. Flags print as True or False; dates use the
        /// current culture's short format.
        /// </summary>
        public override string ToString() {
            // PorcentajeRetencion prints through decimal.ToString, so the decimal separator
            // follows the current culture. Lines are joined with "\n", not Environment.NewLine.
            return "Consecutivo = " + _Consecutivo.ToString()
                     + "\n" + "Codigo = " + _Codigo
                     + "\n" + "Concepto = " + _Concepto
                     + "\n" + "Porcentaje Retencion = " + _PorcentajeRetencion.ToString()
                     + "\n" + "Fecha De Inicio = " + _FechaDeInicio.ToShortDateString()
                     + "\n" + "Fecha De Finalizacion = " + _FechaDeFinalizacion.ToShortDateString()
                     + "\n" + "Ingresa Porcentaje = " + _IngresaPorcentaje.ToString()
                     + "\n" + "Usa No Comprobante = " + _UsaNoComprobante.ToString()
                     + "\n" + "Cod BI Original = " + _CodBIOriginal
                     + "\n" + "Cod RET Original = " + _CodRETOriginal
                     + "\n" + "Cod BI Vigente = " + _CodBIVigente
                     + "\n" + "Cod RET Vigente = " + _CodRETVigente
                     + "\n" + "Cod Anexo Actual = " + _codAnexoActual
                     + "\n" + "Nombre Operador = " + _NombreOperador
                     + "\n" + "Fecha Ultima Modificacion = " + _FechaUltimaModificacion.ToShortDateString();
        }
    }
}
