using System;
using LibCyretra.Aos.Base;

namespace Cyretra.Saw.Ccl.Banco {
    /// <summary>
    /// Payment request. Only what its input window reads is here: who changed it last and when.
    /// NombreOperador is cut to 10 characters on assignment.
    /// </summary>
    [Serializable]
    public class SolicitudesDePago {
        #region Variables
        string _NombreOperador;
        DateTime _FechaUltimaModificacion;
        #endregion //Variables
        #region Propiedades
        public string NombreOperador {
            get { return _NombreOperador; }
            set { _NombreOperador = LibString.Mid(value, 0, 10); }
        }

        public DateTime FechaUltimaModificacion {
            get { return _FechaUltimaModificacion; }
            set { _FechaUltimaModificacion = LibConvert.DateToDbValue(value); }
        }
        #endregion //Propiedades
        #region Constructores
        public SolicitudesDePago() {
        }
        #endregion //Constructores
    }
}
