using System;
using LibCyretra.Aos.Base;

namespace Cyretra.ComunEc.Ccl.TablasGenEc {
    /// <summary>
    /// Record of one transaction sequence that belongs to a voucher type. Only the two Consecutivo
    /// fields decide IEquatable equality. CodigoTransacciones is cut to 2 characters when it is set.
    /// </summary>
    [Serializable]
    public class SecuencialesTransacciones : IEquatable<SecuencialesTransacciones>, System.ComponentModel.INotifyPropertyChanged {
        #region Variables
        int _ConsecutivoTipoComprobante;
        int _ConsecutivoDeTransacciones;
        string _CodigoTransacciones;
        #endregion //Variables
        #region Propiedades
        /// <summary>
        /// Only ConsecutivoDeTransacciones and CodigoTransacciones raise PropertyChanged.
        /// </summary>
        public int ConsecutivoTipoComprobante {
            get { return _ConsecutivoTipoComprobante; }
            set {
                _ConsecutivoTipoComprobante = value;
            }
        }
        public int ConsecutivoDeTransacciones {
            get { return _ConsecutivoDeTransacciones; }
            set { _ConsecutivoDeTransacciones = value;
             OnPropertyChanged("ConsecutivoDeTransacciones");
             }
        }
        public string CodigoTransacciones {
            get { return _CodigoTransacciones; }
            set { _CodigoTransacciones = LibString.Mid(value, 0, 2);
             OnPropertyChanged("CodigoTransacciones");
             }
        }
        #endregion //Propiedades
        #region Funciones de Clase Virtual
        public object TextDateLastModifiedForInput(){
            return "";
        }
        #endregion //Funciones de Clase Virtual

        /// <summary>
        /// Goes through the setters, so a Clear raises PropertyChanged.
        /// </summary>
        public void Clear() {
            ConsecutivoTipoComprobante = 0;
            ConsecutivoDeTransacciones = 0;
            CodigoTransacciones = "";
        }

        /// <summary>
        /// Copies through the setters. The copy starts with no PropertyChanged subscribers.
        /// </summary>
        public SecuencialesTransacciones Clone() {
            SecuencialesTransacciones result = new SecuencialesTransacciones();
            result.ConsecutivoTipoComprobante = this._ConsecutivoTipoComprobante;
            result.ConsecutivoDeTransacciones = this._ConsecutivoDeTransacciones;
            result.CodigoTransacciones = this._CodigoTransacciones;
            return result;
        }

        public override string ToString() {
            return "Consecutivo Tipo Comprobante = " + _ConsecutivoTipoComprobante.ToString()
                     + "\n" + "Consecutivo De Transacciones = " + _ConsecutivoDeTransacciones.ToString()
                     + "\n" + "Codigo Transacciones = " + _CodigoTransacciones;

        }
        /// <summary>
        /// Explicit implementation; object.Equals stays reference equality. CodigoTransacciones is
        /// ignored, and a null other throws NullReferenceException.
        /// </summary>
        bool IEquatable<SecuencialesTransacciones>.Equals(SecuencialesTransacciones other) {
            if ( (this._ConsecutivoTipoComprobante == other.ConsecutivoTipoComprobante) &&
                 (this._ConsecutivoDeTransacciones == other.ConsecutivoDeTransacciones )
                  ) {
                return true;
            } else {
                return false;
            }
        }
        #region Constructores
        public SecuencialesTransacciones() {
        }
        #endregion //Constructores

        //---------------Implementation INotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(String name) {
            System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
        }

        //---------------End of Implementation INotifyPropertyChanged
    }
}
