/*
 * Holds one fiscal voucher-type record: scalar fields exposed as properties, text trimmed and the
 * last-modification date converted on assignment, plus two observable child lists and an XML
 * document. Clear, Clone and ToString work only on the scalar fields. So Clear leaves the child
 * lists and Datos untouched, a clone does not carry them, and ToString does not print them.
 * Callers fill the lists either through their setters or through the live collections the getters
 * return.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml;
using LibCyretra.Aos.Base;

namespace Cyretra.ComunEc.Ccl.TablasGenEc {
    /// <summary>
    /// Voucher-type record (key ConsecutivoTipoComprobante), master of SustentoTributario and
    /// SecuencialesTransacciones. Each text field is cut on assignment to its length: Codigo 2,
    /// Descripcion and DescripcionComprobante 60, NombreOperador 10.
    /// </summary>
    [Serializable]
    public class TipoDeComprobanteFiscal {
        #region Variables
        int _ConsecutivoTipoComprobante;
        string _Codigo;
        string _Descripcion;
        string _DescripcionComprobante;
        DateTime _FechaDeVigencia;
        string _NombreOperador;
        DateTime _FechaUltimaModificacion;
        Int64 _fldTimeStamp;
        XmlDocument _datos;
        /// <summary>
        /// Both child lists start empty, so a new instance never returns null from these getters
        /// unless a caller assigns null through the setters below; Clear leaves their rows in
        /// place.
        /// </summary>
        ObservableCollection<SustentoTributario> _DetailSustentoTributario = new ObservableCollection<SustentoTributario>();
        ObservableCollection<SecuencialesTransacciones> _DetailSecuencialesTransacciones = new ObservableCollection<SecuencialesTransacciones>();
        #endregion //Variables
        #region Propiedades
        public int ConsecutivoTipoComprobante {
            get { return _ConsecutivoTipoComprobante; }
            set { _ConsecutivoTipoComprobante = value; }
        }

        public string Codigo {
            get { return _Codigo; }
            // Worked example: assigning a three-character code keeps only its first two
            // characters; Clear and Clone also pass through this setter, so they trim the same
            // way.
            set { _Codigo = LibString.Mid(value, 0, 2); }
        }

        public string Descripcion {
            get { return _Descripcion; }
            set { _Descripcion = LibString.Mid(value, 0, 60); }
        }

        public string DescripcionComprobante {
            get { return _DescripcionComprobante; }
            set { _DescripcionComprobante = LibString.Mid(value, 0, 60); }
        }

        public DateTime FechaDeVigencia {
            get { return _FechaDeVigencia; }
            set { _FechaDeVigencia = value; }
        }

        public string NombreOperador {
            get { return _NombreOperador; }
            set { _NombreOperador = LibString.Mid(value, 0, 10); }
        }

        public DateTime FechaUltimaModificacion {
            get { return _FechaUltimaModificacion; }
            // Stores whatever LibConvert.DateToDbValue returns, so reading the property back can
            // give a different value from the one assigned; Clear and Clone also go through this
            // conversion.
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
        public ObservableCollection<SustentoTributario> DetailSustentoTributario {
            get { return _DetailSustentoTributario; }
            // Replaces the whole collection object, so handlers attached to the old
            // ObservableCollection stay on the old instance and see no later changes.
            set { _DetailSustentoTributario = value; }
        }

        public ObservableCollection<SecuencialesTransacciones> DetailSecuencialesTransacciones {
            get { return _DetailSecuencialesTransacciones; }
            set { _DetailSecuencialesTransacciones = value; }
        }
        #endregion //Propiedades
        #region Constructores
        public TipoDeComprobanteFiscal() {
        }
        #endregion //Constructores
        #region Funciones de Clase Virtual
        /// <summary>
        /// Returns an empty string boxed as object, whatever the record holds.
        /// </summary>
        public object TextDateLastModifiedForInput(){
            return "";
        }
        #endregion //Funciones de Clase Virtual

        /// <summary>
        /// Every date resets to today, not to an empty date. Datos keeps its current document.
        /// </summary>
        public void Clear() {
            ConsecutivoTipoComprobante = 0;
            Codigo = "";
            Descripcion = "";
            DescripcionComprobante = "";
            FechaDeVigencia = LibDate.Today();
            NombreOperador = "";
            FechaUltimaModificacion = LibDate.Today();
            fldTimeStamp = 0;
        }

        /// <summary>
        /// Datos is not copied, so the copy's Datos is null.
        /// </summary>
        public TipoDeComprobanteFiscal Clone() {
            // The new instance gets its own empty child lists from the field initializers, so the
            // copy carries none of this record's SustentoTributario or SecuencialesTransacciones
            // rows.
            TipoDeComprobanteFiscal result = new TipoDeComprobanteFiscal();
            // Values are copied through the property setters, so trimming and the date conversion
            // run again on values that were already stored.
            result.ConsecutivoTipoComprobante = this._ConsecutivoTipoComprobante;
            result.Codigo = this._Codigo;
            result.Descripcion = this._Descripcion;
            result.DescripcionComprobante = this._DescripcionComprobante;
            result.FechaDeVigencia = this._FechaDeVigencia;
            result.NombreOperador = this._NombreOperador;
            result.FechaUltimaModificacion = this._FechaUltimaModificacion;
            result.fldTimeStamp = this._fldTimeStamp;

            return result;
        }

        /// <summary>
        /// fldTimeStamp and Datos are not printed. Dates use the current culture's short format.
        /// </summary>
        public override string ToString() {
            // String concatenation turns a null text field into nothing, so a record whose text
            // fields were never set still prints without throwing.
            return "Consecutivo Tipo Comprobante = " + _ConsecutivoTipoComprobante.ToString()
                     + "\n" + "Codigo = " + _Codigo
                     + "\n" + "Descripcion = " + _Descripcion
                     + "\n" + "Descripcion Comprobante = " + _DescripcionComprobante
                     + "\n" + "Fecha De Vigencia = " + _FechaDeVigencia.ToShortDateString()
                     + "\n" + "Nombre Operador = " + _NombreOperador
                     + "\n" + "Fecha Ultima Modificacion = " + _FechaUltimaModificacion.ToShortDateString();
        }
    }
}
