/*
 * Holds a record identified by ConsecutivoTipoComprobante and ConsecutivoSustento, plus a short
 * code and a description text. Setting ConsecutivoSustento or TipoDeSustento raises
 * PropertyChanged so listeners learn of the new value, while the other two setters raise nothing.
 * Equality through IEquatable compares only the two consecutive numbers. Clear, Clone and ToString
 * work over the four fields.
 */
using System;
using LibCyretra.Aos.Base;

namespace Cyretra.ComunEc.Ccl.TablasGenEc {
    [Serializable]
    public class SustentoTributario : IEquatable<SustentoTributario>, System.ComponentModel.INotifyPropertyChanged {
        #region Variables
        int _ConsecutivoTipoComprobante;
        int _ConsecutivoSustento;
        string _CodigoSustento;
        string _TipoDeSustento;
        #endregion //Variables
        #region Propiedades
        public int ConsecutivoTipoComprobante {
            get { return _ConsecutivoTipoComprobante; }
            set {
                // No PropertyChanged is raised here, so listeners are not told when this number
                // changes. CodigoSustento behaves the same way.
                _ConsecutivoTipoComprobante = value;
            }
        }
        public int ConsecutivoSustento {
            get { return _ConsecutivoSustento; }
            set { _ConsecutivoSustento = value;
             // The event is raised after the field is set, so a handler that reads the property
             // sees the new value.
             OnPropertyChanged("ConsecutivoSustento");
             }
        }
        public string CodigoSustento {
            get { return _CodigoSustento; }
            // Kept through LibString.Mid from position 0 with length 2. TipoDeSustento uses length
            // 255.
            set { _CodigoSustento = LibString.Mid(value, 0, 2); }
        }

        public string TipoDeSustento {
            get { return _TipoDeSustento; }
            set { _TipoDeSustento = LibString.Mid(value, 0, 255);
             OnPropertyChanged("TipoDeSustento");
             }
        }
        #endregion //Propiedades
        #region Funciones de Clase Virtual
        public object TextDateLastModifiedForInput(){
            return "";
        }
        #endregion //Funciones de Clase Virtual

        public void Clear() {
            ConsecutivoTipoComprobante = 0;
            ConsecutivoSustento = 0;
            CodigoSustento = "";
            TipoDeSustento = "";
        }

        public SustentoTributario Clone() {
            // Runs the setters on the fresh object. The events they raise have no subscribers yet,
            // and handlers attached to the source are not carried over.
            SustentoTributario result = new SustentoTributario();
            result.ConsecutivoTipoComprobante = this._ConsecutivoTipoComprobante;
            result.ConsecutivoSustento = this._ConsecutivoSustento;
            result.CodigoSustento = this._CodigoSustento;
            result.TipoDeSustento = this._TipoDeSustento;
            return result;
        }

        public override string ToString() {
            // ConsecutivoSustento is printed under the label "Codigo", and TipoDeSustento is not
            // included.
            return "Consecutivo Tipo Comprobante = " + _ConsecutivoTipoComprobante.ToString()
                     + "\n" + "Codigo = " + _ConsecutivoSustento.ToString()
                     + "\n" + "Codigo Sustento = " + _CodigoSustento;

        }
        /// <summary>
        /// This is an explicit implementation, so it is reached only through an
        /// IEquatable&lt;SustentoTributario&gt; reference, as
        /// EqualityComparer&lt;SustentoTributario&gt;.Default uses. Two objects with equal
        /// consecutive numbers but a different code or text count as equal. Object.Equals and
        /// GetHashCode are not overridden here.
        /// </summary>
        bool IEquatable<SustentoTributario>.Equals(SustentoTributario other) {
            if ( (this._ConsecutivoTipoComprobante == other.ConsecutivoTipoComprobante) &&
                 (this._ConsecutivoSustento == other.ConsecutivoSustento )
                  ) {
                return true;
            } else {
                return false;
            }
        }
        #region Constructores
        public SustentoTributario() {
        }
        #endregion //Constructores

        //---------------Implementation INotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(String name) {
            // The delegate is copied to a local first, so an unsubscribe on another thread between
            // the null check and the call cannot leave it null.
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            // With no subscribers the event field is null and nothing is raised.
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }

        //---------------End of Implementation INotifyPropertyChanged
    }
}
