using System;
using LibCyretra.Aos.Base;

namespace Cyretra.Nomina.Ccl.TablasGob {
    /// <summary>
    /// One period of the social security (SSO) calendar (key PeriodoDesde): its dates, its number
    /// of weeks and the month it belongs to. Dates are kept without the time of day.
    /// </summary>
    [Serializable]
    public class CalendarioSSO {
        #region Variables
        DateTime _PeriodoDesde;
        DateTime _PeriodoHasta;
        int _CantidadDesemanas;
        eMes _MesQueCorresponde;
        string _NombreOperador;
        DateTime _FechaUltimaModificacion;
        Int64 _fldTimeStamp;
        #endregion //Variables
        #region Propiedades
        public DateTime PeriodoDesde {
            get { return _PeriodoDesde; }
            set { _PeriodoDesde = LibConvert.DateToDbValue(value); }
        }

        public DateTime PeriodoHasta {
            get { return _PeriodoHasta; }
            set { _PeriodoHasta = LibConvert.DateToDbValue(value); }
        }

        public int CantidadDesemanas {
            get { return _CantidadDesemanas; }
            set { _CantidadDesemanas = value; }
        }

        public eMes MesQueCorrespondeAsEnum {
            get { return _MesQueCorresponde; }
            set { _MesQueCorresponde = value; }
        }

        /// <summary>
        /// Write-only counterpart of MesQueCorrespondeAsDB, used when a row is mapped from the
        /// database: the month's number as text.
        /// </summary>
        public string MesQueCorresponde {
            set { _MesQueCorresponde = (eMes)LibConvert.DbValueToEnum(value); }
        }

        public string MesQueCorrespondeAsDB {
            get { return LibConvert.EnumToDbValue((int)_MesQueCorresponde); }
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
        public CalendarioSSO() {
        }
        #endregion //Constructores

        /// <summary>
        /// Both dates reset to today and the month to Enero, so a new record shows valid values.
        /// </summary>
        public void Clear() {
            PeriodoDesde = LibDate.Today();
            PeriodoHasta = LibDate.Today();
            CantidadDesemanas = 0;
            MesQueCorrespondeAsEnum = eMes.Enero;
            NombreOperador = "";
            FechaUltimaModificacion = LibDate.Today();
            fldTimeStamp = 0;
        }
    }
}
