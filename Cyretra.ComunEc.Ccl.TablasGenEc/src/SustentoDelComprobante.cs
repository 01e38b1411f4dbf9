using System;
using System.Xml;
using LibCyretra.Aos.Base;

namespace Cyretra.ComunEc.Ccl.TablasGenEc {
    /// <summary>
    /// Tax-support record (key Consecutivo). Each text field is cut on assignment to its length:
    /// Codigo 2, TipoDeSustento 255.
    /// </summary>
    [Serializable]
    public class SustentoDelComprobante {
        #region Variables
        int _Consecutivo;
        string _Codigo;
        string _TipoDeSustento;
        bool _SustentaCreditoTributario;
        Int64 _fldTimeStamp;
        XmlDocument _datos;
        #endregion //Variables
        #region Propiedades
        public int Consecutivo {
            get { return _Consecutivo; }
            set { _Consecutivo = value; }
        }

        public string Codigo {
            get { return _Codigo; }
            set { _Codigo = LibString.Mid(value, 0, 2); }
        }

        public string TipoDeSustento {
            get { return _TipoDeSustento; }
            set { _TipoDeSustento = LibString.Mid(value, 0, 255); }
        }

        public bool SustentaCreditoTributarioAsBool {
            get { return _SustentaCreditoTributario; }
            set { _SustentaCreditoTributario = value; }
        }
        /// <summary>
        /// Write-only counterpart of SustentaCreditoTributarioAsBool, used when a row is mapped from
        /// the database. The S/N value goes through LibConvert.SNToBool.
        /// </summary>
        public string SustentaCreditoTributario {
            set { _SustentaCreditoTributario = LibConvert.SNToBool(value); }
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
        public SustentoDelComprobante() {
        }
        #endregion //Constructores
        #region Funciones de Clase Virtual
        public object TextDateLastModifiedForInput(){
            return "";
        }
        #endregion //Funciones de Clase Virtual

        /// <summary>
        /// Datos keeps its current document.
        /// </summary>
        public void Clear() {
            Consecutivo = 0;
            Codigo = "";
            TipoDeSustento = "";
            SustentaCreditoTributarioAsBool = false;
            fldTimeStamp = 0;
        }

        /// <summary>
        /// Datos is not copied, so the copy's Datos is null.
        /// </summary>
        public SustentoDelComprobante Clone() {
            SustentoDelComprobante result = new SustentoDelComprobante();
            result.Consecutivo = this._Consecutivo;
            result.Codigo = this._Codigo;
            result.TipoDeSustento = this._TipoDeSustento;
            result.SustentaCreditoTributarioAsBool = this._SustentaCreditoTributario;
            result.fldTimeStamp = this._fldTimeStamp;

            return result;
        }

        /// <summary>
        /// fldTimeStamp and Datos are not printed. The flag prints as True or False.
        /// </summary>
        public override string ToString() {
            return "Consecutivo = " + _Consecutivo.ToString()
                     + "\n" + "Codigo = " + _Codigo
                     + "\n" + "Tipo De Sustento = " + _TipoDeSustento
                     + "\n" + "Sustenta Credito Tributario = " + _SustentaCreditoTributario.ToString();
        }
    }
}
