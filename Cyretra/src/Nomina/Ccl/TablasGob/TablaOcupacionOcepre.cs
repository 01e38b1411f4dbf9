using System;
using LibCyretra.Aos.Base;

namespace Cyretra.Nomina.Ccl.TablasGob {
    /// <summary>
    /// Occupation of the OCEPRE table (Venezuela), also used for the SUNAT table (Peru) (key
    /// Codigo). Each text field is cut on assignment to its length: Codigo 10, Descripcion 255,
    /// NombreOperador 10. The sector flags are kept in the database as 'S' or 'N'.
    /// </summary>
    [Serializable]
    public class TablaOcupacionOcepre {
        #region Variables
        string _Codigo;
        string _Descripcion;
        bool _SectorPrivado;
        bool _SectorPublico;
        string _NombreOperador;
        DateTime _FechaUltimaModificacion;
        Int64 _fldTimeStamp;
        #endregion //Variables
        #region Propiedades
        public string Codigo {
            get { return _Codigo; }
            set { _Codigo = LibString.Mid(value, 0, 10); }
        }

        public string Descripcion {
            get { return _Descripcion; }
            set { _Descripcion = LibString.Mid(value, 0, 255); }
        }

        public bool SectorPrivadoAsBool {
            get { return _SectorPrivado; }
            set { _SectorPrivado = value; }
        }

        /// <summary>
        /// Write-only counterpart of SectorPrivadoAsBool, used when a row is mapped from the
        /// database.
        /// </summary>
        public string SectorPrivado {
            set { _SectorPrivado = LibConvert.SNToBool(value); }
        }

        public bool SectorPublicoAsBool {
            get { return _SectorPublico; }
            set { _SectorPublico = value; }
        }

        /// <summary>
        /// Write-only counterpart of SectorPublicoAsBool, used when a row is mapped from the
        /// database.
        /// </summary>
        public string SectorPublico {
            set { _SectorPublico = LibConvert.SNToBool(value); }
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
        #endregion //Propiedades
        #region Constructores
        public TablaOcupacionOcepre() {
        }
        #endregion //Constructores

        /// <summary>
        /// The date resets to today, not to an empty date.
        /// </summary>
        public void Clear() {
            Codigo = "";
            Descripcion = "";
            SectorPrivadoAsBool = false;
            SectorPublicoAsBool = false;
            NombreOperador = "";
            FechaUltimaModificacion = LibDate.Today();
            fldTimeStamp = 0;
        }
    }
}
