/*
 * Holds one record keyed by a company number and a consecutive number, with name, identification
 * number, place, e-mail, an identification type, operator name and last change date. The
 * identification type is a single enum field reached through four properties: the enum itself, a
 * write-only string that turns a database value into the enum, a database form, and a description
 * text. String setters keep what LibString.Mid returns for a fixed width, and the date setter
 * keeps the LibConvert.DateToDbValue result. Clear, Clone and ToString all work over these same
 * fields.
 */
using System;
using System.Xml;
using LibCyretra.Aos.Base;
using Cyretra.Adme.Ccl;

namespace Cyretra.ComunEc.Ccl.TablasGenEc {
    [Serializable]
    public class RepresentanteLegal {
        #region Variables
        int _ConsecutivoCompania;
        int _Consecutivo;
        string _Nombre;
        string _NoDeIdentificacion;
        string _Lugar;
        string _CorreoElectronico;
        eTipoDeIdentificacionCliente _TipoIdentificacionDeRepLeg;
        string _NombreOperador;
        DateTime _FechaUltimaModificacion;
        Int64 _fldTimeStamp;
        /// <summary>
        /// Clear and Clone do not touch this field, so a clone has no XML document until one is
        /// assigned.
        /// </summary>
        XmlDocument _datos;
        #endregion //Variables
        #region Propiedades
        public int ConsecutivoCompania {
            get { return _ConsecutivoCompania; }
            set { _ConsecutivoCompania = value; }
        }

        public int Consecutivo {
            get { return _Consecutivo; }
            set { _Consecutivo = value; }
        }

        public string Nombre {
            get { return _Nombre; }
            // Widths passed to LibString.Mid are 30 for Nombre, 10 for NoDeIdentificacion, 30 for
            // Lugar, 40 for CorreoElectronico and 10 for NombreOperador.
            set { _Nombre = LibString.Mid(value, 0, 30); }
        }
        public string NoDeIdentificacion {
            get { return _NoDeIdentificacion; }
            set { _NoDeIdentificacion = LibString.Mid(value, 0, 10); }
        }
        public string Lugar {
            get { return _Lugar; }
            set { _Lugar = LibString.Mid(value, 0, 30); }
        }
        public string CorreoElectronico {
            get { return _CorreoElectronico; }
            set { _CorreoElectronico = LibString.Mid(value, 0, 40); }
        }
        /// <summary>
        /// Typed access to the identification type. The three string properties below read or write
        /// this same field.
        /// </summary>
        public eTipoDeIdentificacionCliente TipoIdentificacionDeRepLegAsEnum  {
            get { return _TipoIdentificacionDeRepLeg; }
            set { _TipoIdentificacionDeRepLeg = value; }
        }  
        public string TipoIdentificacionDeRepLeg { 
            // Write-only. LibConvert.DbValueToEnum turns the string into a number, which is then
            // cast to the enum, and the cast itself does not check that the number matches a
            // defined member.
            set { _TipoIdentificacionDeRepLeg = (eTipoDeIdentificacionCliente)LibConvert.DbValueToEnum(value); }
        }
        public string TipoIdentificacionDeRepLegAsDB { 
            // Converts the enum's int value with LibConvert.EnumToDbValue to give the database
            // form.
            get { return LibConvert.EnumToDbValue((int)_TipoIdentificacionDeRepLeg); } 
        }
        public string TipoIdentificacionDeRepLegAsString {
            // The text comes from LibEnumHelper.GetDescription for the current member, not from
            // the enum name that ToString prints.
            get { return LibEnumHelper.GetDescription(_TipoIdentificacionDeRepLeg); } 
        }
        public string NombreOperador {
            get { return _NombreOperador; }
            set { _NombreOperador = LibString.Mid(value, 0, 10); }
        }

        public DateTime FechaUltimaModificacion {
            get { return _FechaUltimaModificacion; }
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
        public RepresentanteLegal() { 
        }
        #endregion //Constructores
        #region Funciones de Clase Virtual
        public object TextDateLastModifiedForInput(){
            return "";
        }
        #endregion //Funciones de Clase Virtual

        public void Clear() {
            ConsecutivoCompania = 0;
            Consecutivo = 0;
            Nombre = "";
            NoDeIdentificacion = "";
            Lugar = "";
            CorreoElectronico = "";
            // After a reset the identification type is RegistroUnicoContribuyente.
            TipoIdentificacionDeRepLegAsEnum = eTipoDeIdentificacionCliente.RegistroUnicoContribuyente;
            NombreOperador = "";
            FechaUltimaModificacion = LibDate.Today();
            fldTimeStamp = 0;
        }

        public RepresentanteLegal Clone() {
            // The enum is copied through TipoIdentificacionDeRepLegAsEnum, so no database
            // conversion runs. The strings and date go back through their setters, and Datos is
            // not copied.
            RepresentanteLegal result = new RepresentanteLegal();
            result.ConsecutivoCompania = this._ConsecutivoCompania;
            result.Consecutivo = this._Consecutivo;
            result.Nombre = this._Nombre;
            result.NoDeIdentificacion = this._NoDeIdentificacion;
            result.Lugar = this._Lugar;
            result.CorreoElectronico = this._CorreoElectronico;
            result.TipoIdentificacionDeRepLegAsEnum = this._TipoIdentificacionDeRepLeg;
            result.NombreOperador = this._NombreOperador;
            result.FechaUltimaModificacion = this._FechaUltimaModificacion;
            result.fldTimeStamp = this._fldTimeStamp;

            return result;
        }

        public override string ToString() {
            // Lines are joined by "\n". The type prints the enum member name from ToString rather
            // than its description, the date follows the current culture's short format, and
            // fldTimeStamp is left out.
            return "Consecutivo Compania = " + _ConsecutivoCompania.ToString()
                     + "\n" + "Consecutivo = " + _Consecutivo.ToString()
                     + "\n" + "Nombre = " + _Nombre
                     + "\n" + "N° R.I.F. = " + _NoDeIdentificacion
                     + "\n" + "Lugar = " + _Lugar
                     + "\n" + "Correo Electronico = " + _CorreoElectronico
                     + "\n" + "Tipo Identificación De Rep Leg = " + _TipoIdentificacionDeRepLeg.ToString()
                     + "\n" + "Nombre Operador = " + _NombreOperador
                     + "\n" + "Fecha Ultima Modificacion = " + _FechaUltimaModificacion.ToShortDateString();

        }
    }
}
