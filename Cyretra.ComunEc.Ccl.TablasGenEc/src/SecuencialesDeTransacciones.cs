/*
 * Holds one transaction-sequence row in memory, keyed by an integer Consecutivo. Text setters trim
 * each code to its column width, and the modification date passes through LibConvert.DateToDbValue
 * before it is stored. Clear returns the record to zeros, empty text and today's date, Clone
 * copies it through the setters, and ToString prints the key, the codes and the date.
 */
using System;
using System.Xml;
using LibCyretra.Aos.Base;

namespace Cyretra.ComunEc.Ccl.TablasGenEc {
    /// <summary>
    /// Transaction sequence record (key Consecutivo). Each text field is cut on assignment to its
    /// length: Codigo 2, CodigoTipoTransaccion and CodigoDeIdentificacion 1, NombreOperador 10.
    /// </summary>
    [Serializable]
    public class SecuencialesDeTransacciones {
        #region Variables
        /// <summary>
        /// The record's key. It is stored as assigned, with no range check and no trimming.
        /// </summary>
        int _Consecutivo;
        string _Codigo;
        /// <summary>
        /// This field and _CodigoDeIdentificacion hold one character each.
        /// </summary>
        string _CodigoTipoTransaccion;
        string _CodigoDeIdentificacion;
        string _NombreOperador;
        DateTime _FechaUltimaModificacion;
        Int64 _fldTimeStamp;
        /// <summary>
        /// Starts as null. No method of this class reads or copies it, and Clear leaves it as it
        /// is.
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
            // The cut starts at position 0, so assigning "123" keeps "12".
            set { _Codigo = LibString.Mid(value, 0, 2); }
        }

        public string CodigoTipoTransaccion {
            get { return _CodigoTipoTransaccion; }
            // Only the first character is kept: assigning "AB" stores "A".
            set { _CodigoTipoTransaccion = LibString.Mid(value, 0, 1); }
        }

        public string CodigoDeIdentificacion {
            get { return _CodigoDeIdentificacion; }
            set { _CodigoDeIdentificacion = LibString.Mid(value, 0, 1); }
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
        public SecuencialesDeTransacciones() {
        }
        #endregion //Constructores
        #region Funciones de Clase Virtual
        public object TextDateLastModifiedForInput(){
            // Returns an empty string whatever FechaUltimaModificacion holds.
            return "";
        }
        #endregion //Funciones de Clase Virtual

        public void Clear() {
            // Consecutivo goes back to 0, the same value a new record starts with. Datos keeps its
            // current document.
            Consecutivo = 0;
            Codigo = "";
            CodigoTipoTransaccion = "";
            CodigoDeIdentificacion = "";
            NombreOperador = "";
            FechaUltimaModificacion = LibDate.Today();
            fldTimeStamp = 0;
        }

        /// <summary>
        /// Datos is not copied, so the copy's Datos is null.
        /// </summary>
        public SecuencialesDeTransacciones Clone() {
            SecuencialesDeTransacciones result = new SecuencialesDeTransacciones();
            // Reads the backing fields but writes through the setters, so trimming and date
            // conversion run again on values that already passed them. fldTimeStamp is carried
            // over unchanged.
            result.Consecutivo = this._Consecutivo;
            result.Codigo = this._Codigo;
            result.CodigoTipoTransaccion = this._CodigoTipoTransaccion;
            result.CodigoDeIdentificacion = this._CodigoDeIdentificacion;
            result.NombreOperador = this._NombreOperador;
            result.FechaUltimaModificacion = this._FechaUltimaModificacion;
            result.fldTimeStamp = this._fldTimeStamp;

            return result;
        }

        /// <summary>
        /// fldTimeStamp and Datos are not printed.
        /// </summary>
        public override string ToString() {
            // Consecutivo prints through int.ToString and the date through ToShortDateString, both
            // using the current culture. Lines are joined with "\n", not Environment.NewLine.
            return "Consecutivo = " + _Consecutivo.ToString()
                     + "\n" + "Codigo = " + _Codigo
                     + "\n" + "Codigo Tipo Transaccion = " + _CodigoTipoTransaccion
                     + "\n" + "Codigo De Identificacion = " + _CodigoDeIdentificacion
                     + "\n" + "Nombre Operador = " + _NombreOperador
                     + "\n" + "Fecha Ultima Modificacion = " + _FechaUltimaModificacion.ToShortDateString();
        }
    }
}
