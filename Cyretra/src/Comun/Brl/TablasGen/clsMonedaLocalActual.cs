using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using LibCyretra.Aos.Base;
using Cyretra.Comun.Ccl.TablasGen;

namespace Cyretra.Comun.Brl.TablasGen {
    /// <summary>
    /// A country's local currencies over time, kept in memory for the whole process: each new
    /// instance answers from what the last CargarTodasEnMemoriaYAsignarValoresDeLaActual loaded
    /// (the wrapper makes a new instance for every call).
    /// Rules: a row is in force from its FechaDeVigencia to the day before the next row of the
    /// country; the last row has no end (FechaSinFin). A date before the first row takes the first
    /// row. FactorDeConversion is the number of units of the previous currency worth one unit of the
    /// row, so an amount passes from one row's currency to a later one's divided by the factors of
    /// the rows in between (and multiplied, going back). "Hoy" is the date loaded. With no rows
    /// loaded the answers are empty: codes and names "", factor 1, amounts unchanged.
    /// </summary>
    public class clsMonedaLocalActual : IMonedaLocalActual {
        #region Variables
        const int cDecimalesPorOmision = 2;
        static readonly DateTime FechaSinFin = new DateTime(9999, 12, 31);
        static volatile Memoria _Memoria = new Memoria("", LibDate.Today(), new List<MonedaLocal>());
        #endregion //Variables

        #region Constructores
        public clsMonedaLocalActual() {
        }
        #endregion //Constructores

        #region Memoria
        /// <summary>
        /// The rows of one country ordered by date, with the scale of each row: how many units of
        /// the first row's currency one unit of the row is worth.
        /// </summary>
        private sealed class Memoria {
            public readonly string CodigoPais;
            public readonly DateTime Fecha;
            public readonly List<MonedaLocal> Filas;
            public readonly decimal[] Escala;

            public Memoria(string initCodigoPais, DateTime initFecha, List<MonedaLocal> initFilas) {
                CodigoPais = initCodigoPais;
                Fecha = initFecha.Date;
                Filas = initFilas.OrderBy(f => f.FechaDeVigencia).ToList();
                Escala = new decimal[Filas.Count];
                for (int i = 0; i < Filas.Count; i++) {
                    Escala[i] = i == 0 ? 1 : Escala[i - 1] * Factor(Filas[i]);
                }
            }

            /// <summary>
            /// The row in force on the date: the last one that starts on or before it, or the
            /// first row for an earlier date; -1 when there are no rows.
            /// </summary>
            public int IndiceALaFecha(DateTime valFecha) {
                int vResult = Filas.Count > 0 ? 0 : -1;
                for (int i = 1; i < Filas.Count; i++) {
                    if (Filas[i].FechaDeVigencia <= valFecha.Date) {
                        vResult = i;
                    }
                }
                return vResult;
            }

            /// <summary>
            /// The latest row of the currency, or -1 when the currency is none of the country's.
            /// </summary>
            public int IndiceDeMoneda(string valCodigoMoneda) {
                string vCodigo = LibString.Trim(valCodigoMoneda);
                int vResult = -1;
                for (int i = 0; i < Filas.Count; i++) {
                    if (vCodigo.Length > 0 && string.Equals(LibString.Trim(Filas[i].CodigoMoneda), vCodigo, StringComparison.OrdinalIgnoreCase)) {
                        vResult = i;
                    }
                }
                return vResult;
            }

            /// <summary>
            /// The row at the index, or null out of range (the row before the first one too).
            /// </summary>
            public MonedaLocal Fila(int valIndice) {
                return valIndice >= 0 && valIndice < Filas.Count ? Filas[valIndice] : null;
            }
        }

        private static decimal Factor(MonedaLocal valFila) {
            return valFila == null || valFila.FactorDeConversion <= 0 ? 1 : valFila.FactorDeConversion;
        }

        private static Memoria Actual {
            get { return _Memoria; }
        }
        #endregion //Memoria

        #region Valores de una fecha
        private static string CodigoDe(MonedaLocal valFila) {
            return valFila == null ? "" : valFila.CodigoMoneda;
        }

        private static string NombreDe(MonedaLocal valFila) {
            return valFila == null ? "" : valFila.NombreMoneda;
        }

        private static string SimboloDe(MonedaLocal valFila) {
            return valFila == null ? "" : valFila.SimboloMoneda;
        }

        private static int DecimalesDe(MonedaLocal valFila) {
            return valFila == null ? cDecimalesPorOmision : valFila.NumeroDeDecimales;
        }

        private static DateTime DesdeDe(MonedaLocal valFila) {
            return valFila == null ? LibDate.EmptyDate() : valFila.FechaDeVigencia;
        }

        private static DateTime HastaDe(Memoria valMemoria, int valIndice) {
            MonedaLocal vSiguiente = valMemoria.Fila(valIndice + 1);
            return valIndice < 0 || vSiguiente == null ? FechaSinFin : vSiguiente.FechaDeVigencia.AddDays(-1);
        }
        #endregion //Valores de una fecha

        #region Conversion
        /// <summary>
        /// Rounds to the decimals: half away from zero, or with valPowUp up to the next step away
        /// from zero.
        /// </summary>
        private static decimal Redondea(decimal valMonto, int valDecimales, bool valPowUp) {
            int vDecimales = Math.Max(0, Math.Min(valDecimales, 20));
            if (valPowUp) {
                decimal vPotencia = Potencia(vDecimales);
                return Math.Sign(valMonto) * Math.Ceiling(Math.Abs(valMonto) * vPotencia) / vPotencia;
            }
            return Math.Round(valMonto, vDecimales, MidpointRounding.AwayFromZero);
        }

        private static decimal Potencia(int valDecimales) {
            decimal vResult = 1;
            for (int i = 0; i < valDecimales; i++) {
                vResult *= 10;
            }
            return vResult;
        }

        /// <summary>
        /// An amount in the currency of row valDesde expressed in that of row valHasta; unchanged
        /// (and not rounded) when both are worth the same.
        /// </summary>
        private static decimal Convierte(Memoria valMemoria, decimal valMonto, int valDesde, int valHasta, int valDecimales, bool valPowUp) {
            if (valDesde < 0 || valHasta < 0 || valMemoria.Escala[valDesde] == valMemoria.Escala[valHasta]) {
                return valMonto;
            }
            decimal vResult;
            if (valMemoria.Escala[valHasta] > valMemoria.Escala[valDesde]) {
                vResult = valMonto / (valMemoria.Escala[valHasta] / valMemoria.Escala[valDesde]);
            } else {
                vResult = valMonto * (valMemoria.Escala[valDesde] / valMemoria.Escala[valHasta]);
            }
            return Redondea(vResult, valDecimales, valPowUp);
        }
        #endregion //Conversion

        #region Texto SQL
        private static string SqlFecha(DateTime valFecha) {
            return "'" + valFecha.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "'";
        }

        /// <summary>
        /// A decimal literal (always with a point, so that SQL Server never divides integers).
        /// </summary>
        private static string SqlNumero(decimal valNumero) {
            string vResult = (valNumero / 1.000000000000000000000000000000000m).ToString(CultureInfo.InvariantCulture);
            return vResult.Contains(".") ? vResult : vResult + ".0";
        }

        private static string SqlRedondea(string valSqlExpr, int valDecimales, bool valPowUp) {
            int vDecimales = Math.Max(0, Math.Min(valDecimales, 20));
            if (valPowUp) {
                string vPotencia = SqlNumero(Potencia(vDecimales));
                return "(SIGN(" + valSqlExpr + ") * CEILING(ABS(" + valSqlExpr + ") * " + vPotencia + ") / " + vPotencia + ")";
            }
            return "ROUND(" + valSqlExpr + ", " + vDecimales.ToString(CultureInfo.InvariantCulture) + ")";
        }

        /// <summary>
        /// The SQL of an amount passed from the currency of row valDesde to that of row valHasta.
        /// </summary>
        private static string SqlConvierte(Memoria valMemoria, string valSqlExprMonto, int valDesde, int valHasta, int valDecimales, bool valPowUp) {
            string vMonto = "(" + valSqlExprMonto + ")";
            if (valMemoria.Escala[valDesde] == valMemoria.Escala[valHasta]) {
                return vMonto;
            }
            if (valMemoria.Escala[valHasta] > valMemoria.Escala[valDesde]) {
                return SqlRedondea(vMonto + " / " + SqlNumero(valMemoria.Escala[valHasta] / valMemoria.Escala[valDesde]), valDecimales, valPowUp);
            }
            return SqlRedondea(vMonto + " * " + SqlNumero(valMemoria.Escala[valDesde] / valMemoria.Escala[valHasta]), valDecimales, valPowUp);
        }

        /// <summary>
        /// A CASE on the date expression with one branch per row of the country (a date before the
        /// first row falls in the first branch); the amount expression as given when no branch
        /// changes it.
        /// </summary>
        private static string SqlPorFilas(Memoria valMemoria, string valSqlExprMonto, string valSqlExprFecha, Func<int, string> valRamaDeFila) {
            List<string> vRamas = new List<string>();
            for (int i = 0; i < valMemoria.Filas.Count; i++) {
                vRamas.Add(valRamaDeFila(i));
            }
            if (vRamas.All(r => r == "(" + valSqlExprMonto + ")")) {
                return valSqlExprMonto;
            }
            StringBuilder vResult = new StringBuilder("CASE");
            for (int i = 0; i < vRamas.Count - 1; i++) {
                vResult.Append(" WHEN " + valSqlExprFecha + " < " + SqlFecha(valMemoria.Filas[i + 1].FechaDeVigencia) + " THEN " + vRamas[i]);
            }
            vResult.Append(" ELSE " + vRamas[vRamas.Count - 1] + " END");
            return vResult.ToString();
        }
        #endregion //Texto SQL

        #region IMonedaLocalActual Members
        /// <summary>
        /// Reads every row of the country (MonedaLocalGET by CodigoPais) and keeps them, with the
        /// date as today's, for every instance of the process.
        /// </summary>
        void IMonedaLocalActual.CargarTodasEnMemoriaYAsignarValoresDeLaActual(string valCodigoPais, DateTime valFecha) {
            LibGpParams vLocParams = new LibGpParams();
            vLocParams.AddInString("CodigoPais", valCodigoPais, 3);
            ILibBusinessComponent<IList<MonedaLocal>, IList<MonedaLocal>> vLocNav = new clsMonedaLocalNav();
            IList<MonedaLocal> vLocFilas = vLocNav.GetData(eProcessMessageType.SpName, StaticMonedaLocal.SpGetPorPais, vLocParams.Get());
            _Memoria = new Memoria(LibString.Trim(valCodigoPais), valFecha, vLocFilas == null ? new List<MonedaLocal>() : vLocFilas.ToList());
        }

        string IMonedaLocalActual.CodigoDeMonedaAnterior(DateTime valFecha) {
            Memoria vMemoria = Actual;
            int vIndice = vMemoria.IndiceALaFecha(valFecha);
            return CodigoDe(vMemoria.Fila(vIndice - 1));
        }

        string IMonedaLocalActual.CodigoMoneda(DateTime valFecha) {
            Memoria vMemoria = Actual;
            return CodigoDe(vMemoria.Fila(vMemoria.IndiceALaFecha(valFecha)));
        }

        decimal IMonedaLocalActual.ConvierteMontoALaFecha(decimal valMonto, DateTime valFecha) {
            return ((IMonedaLocalActual)this).ConvierteMontoALaFecha(valMonto, valFecha, false);
        }

        decimal IMonedaLocalActual.ConvierteMontoALaFecha(decimal valMonto, DateTime valFecha, bool valPowUp) {
            Memoria vMemoria = Actual;
            return ((IMonedaLocalActual)this).ConvierteMontoALaFecha(valMonto, valFecha, DecimalesDe(vMemoria.Fila(vMemoria.IndiceALaFecha(vMemoria.Fecha))), valPowUp);
        }

        /// <summary>
        /// An amount of a document dated valFecha, expressed in today's currency.
        /// </summary>
        decimal IMonedaLocalActual.ConvierteMontoALaFecha(decimal valMonto, DateTime valFecha, int valDecimalDigits, bool valPowUp) {
            Memoria vMemoria = Actual;
            return Convierte(vMemoria, valMonto, vMemoria.IndiceALaFecha(valFecha), vMemoria.IndiceALaFecha(vMemoria.Fecha), valDecimalDigits, valPowUp);
        }

        decimal IMonedaLocalActual.ConvierteMontoSiAplica(string valCodigoMonedaDestino, decimal valMonto, DateTime valFechaDocumentoDeOrigen) {
            return ((IMonedaLocalActual)this).ConvierteMontoSiAplica(valCodigoMonedaDestino, valMonto, valFechaDocumentoDeOrigen, false);
        }

        /// <summary>
        /// An amount of a document dated valFechaDocumentoDeOrigen, expressed in the destination
        /// currency when that is one of the country's local currencies; any other currency leaves
        /// it unchanged.
        /// </summary>
        decimal IMonedaLocalActual.ConvierteMontoSiAplica(string valCodigoMonedaDestino, decimal valMonto, DateTime valFechaDocumentoDeOrigen, bool valPowUp) {
            Memoria vMemoria = Actual;
            int vDestino = vMemoria.IndiceDeMoneda(valCodigoMonedaDestino);
            if (vDestino < 0) {
                return valMonto;
            }
            return Convierte(vMemoria, valMonto, vMemoria.IndiceALaFecha(valFechaDocumentoDeOrigen), vDestino, DecimalesDe(vMemoria.Fila(vDestino)), valPowUp);
        }

        bool IMonedaLocalActual.EsMonedaLocalDelPais(string valCodigoMoneda) {
            return Actual.IndiceDeMoneda(valCodigoMoneda) >= 0;
        }

        decimal IMonedaLocalActual.FactorDeConversion(DateTime valFecha) {
            Memoria vMemoria = Actual;
            return Factor(vMemoria.Fila(vMemoria.IndiceALaFecha(valFecha)));
        }

        DateTime IMonedaLocalActual.FechaDeVigenciaDesde(DateTime valFecha) {
            Memoria vMemoria = Actual;
            return DesdeDe(vMemoria.Fila(vMemoria.IndiceALaFecha(valFecha)));
        }

        DateTime IMonedaLocalActual.FechaDeVigenciaHasta(DateTime valFecha) {
            Memoria vMemoria = Actual;
            return HastaDe(vMemoria, vMemoria.IndiceALaFecha(valFecha));
        }

        string IMonedaLocalActual.GetHoyCodigoDeMonedaAnterior() {
            return ((IMonedaLocalActual)this).CodigoDeMonedaAnterior(Actual.Fecha);
        }

        string IMonedaLocalActual.GetHoyCodigoMoneda() {
            return ((IMonedaLocalActual)this).CodigoMoneda(Actual.Fecha);
        }

        string IMonedaLocalActual.GetHoyCodigoPais() {
            return Actual.CodigoPais;
        }

        decimal IMonedaLocalActual.GetHoyFactorDeConversion() {
            return ((IMonedaLocalActual)this).FactorDeConversion(Actual.Fecha);
        }

        DateTime IMonedaLocalActual.GetHoyFechaDeVigenciaDesde() {
            return ((IMonedaLocalActual)this).FechaDeVigenciaDesde(Actual.Fecha);
        }

        DateTime IMonedaLocalActual.GetHoyFechaDeVigenciaHasta() {
            return ((IMonedaLocalActual)this).FechaDeVigenciaHasta(Actual.Fecha);
        }

        string IMonedaLocalActual.GetHoyNombreMoneda() {
            return ((IMonedaLocalActual)this).NombreMoneda(Actual.Fecha);
        }

        string IMonedaLocalActual.GetHoyNombreMonedaAnt() {
            return ((IMonedaLocalActual)this).NombreMonedaAnt(Actual.Fecha);
        }

        int IMonedaLocalActual.GetHoyNumeroDeDecimales() {
            return ((IMonedaLocalActual)this).NumeroDeDecimales(Actual.Fecha);
        }

        string IMonedaLocalActual.GetHoySimboloMoneda() {
            return ((IMonedaLocalActual)this).SimboloMoneda(Actual.Fecha);
        }

        string IMonedaLocalActual.GetHoySimboloMonedaAnt() {
            return ((IMonedaLocalActual)this).SimboloMonedaAnt(Actual.Fecha);
        }

        /// <summary>
        /// Today's currency as "Nombre (Codigo)", or "" when none is loaded.
        /// </summary>
        string IMonedaLocalActual.MonedaDeHoyToStr() {
            Memoria vMemoria = Actual;
            MonedaLocal vFila = vMemoria.Fila(vMemoria.IndiceALaFecha(vMemoria.Fecha));
            return vFila == null ? "" : vFila.NombreMoneda + " (" + vFila.CodigoMoneda + ")";
        }

        string IMonedaLocalActual.NombreMoneda(DateTime valFecha) {
            Memoria vMemoria = Actual;
            return NombreDe(vMemoria.Fila(vMemoria.IndiceALaFecha(valFecha)));
        }

        string IMonedaLocalActual.NombreMonedaAnt(DateTime valFecha) {
            Memoria vMemoria = Actual;
            int vIndice = vMemoria.IndiceALaFecha(valFecha);
            return NombreDe(vMemoria.Fila(vIndice - 1));
        }

        int IMonedaLocalActual.NumeroDeDecimales(DateTime valFecha) {
            Memoria vMemoria = Actual;
            return DecimalesDe(vMemoria.Fila(vMemoria.IndiceALaFecha(valFecha)));
        }

        string IMonedaLocalActual.SimboloMoneda(DateTime valFecha) {
            Memoria vMemoria = Actual;
            return SimboloDe(vMemoria.Fila(vMemoria.IndiceALaFecha(valFecha)));
        }

        string IMonedaLocalActual.SimboloMonedaAnt(DateTime valFecha) {
            Memoria vMemoria = Actual;
            int vIndice = vMemoria.IndiceALaFecha(valFecha);
            return SimboloDe(vMemoria.Fila(vIndice - 1));
        }

        string IMonedaLocalActual.SqlConvierteMontoALaFecha(string valSqlExprMonto, string valSqlFieldFecha, bool valRevertConversion) {
            return ((IMonedaLocalActual)this).SqlConvierteMontoALaFecha(valSqlExprMonto, valSqlFieldFecha, valRevertConversion, false);
        }

        /// <summary>
        /// Rounds each branch to the decimals of the currency it converts to.
        /// </summary>
        string IMonedaLocalActual.SqlConvierteMontoALaFecha(string valSqlExprMonto, string valSqlFieldFecha, bool valRevertConversion, bool valPowUp) {
            Memoria vMemoria = Actual;
            int vHoy = vMemoria.IndiceALaFecha(vMemoria.Fecha);
            return SqlPorFilas(vMemoria, valSqlExprMonto, valSqlFieldFecha, i => valRevertConversion
                ? SqlConvierte(vMemoria, valSqlExprMonto, vHoy, i, DecimalesDe(vMemoria.Fila(i)), valPowUp)
                : SqlConvierte(vMemoria, valSqlExprMonto, i, vHoy, DecimalesDe(vMemoria.Fila(vHoy)), valPowUp));
        }

        /// <summary>
        /// SQL for an amount of the row dated by valSqlFieldFecha expressed in today's currency;
        /// with valRevertConversion, an amount in today's currency expressed in that of the row.
        /// </summary>
        string IMonedaLocalActual.SqlConvierteMontoALaFecha(string valSqlExprMonto, string valSqlFieldFecha, bool valRevertConversion, int valDecimalDigits, bool valPowUp) {
            Memoria vMemoria = Actual;
            int vHoy = vMemoria.IndiceALaFecha(vMemoria.Fecha);
            return SqlPorFilas(vMemoria, valSqlExprMonto, valSqlFieldFecha, i => valRevertConversion
                ? SqlConvierte(vMemoria, valSqlExprMonto, vHoy, i, valDecimalDigits, valPowUp)
                : SqlConvierte(vMemoria, valSqlExprMonto, i, vHoy, valDecimalDigits, valPowUp));
        }

        string IMonedaLocalActual.SqlConvierteMontoSiAplica(string valCodigoMonedaDestino, string valSqlExpressionMonto, string valSqlExpressionFechaDocumentoDeOrigen) {
            return ((IMonedaLocalActual)this).SqlConvierteMontoSiAplica(valCodigoMonedaDestino, valSqlExpressionMonto, valSqlExpressionFechaDocumentoDeOrigen, false);
        }

        /// <summary>
        /// SQL for an amount dated by the date expression expressed in the destination currency;
        /// the amount expression as given when the destination is not a local currency.
        /// </summary>
        string IMonedaLocalActual.SqlConvierteMontoSiAplica(string valCodigoMonedaDestino, string valSqlExpressionMonto, string valSqlExpressionFechaDocumentoDeOrigen, bool valPowUp) {
            Memoria vMemoria = Actual;
            int vDestino = vMemoria.IndiceDeMoneda(valCodigoMonedaDestino);
            if (vDestino < 0) {
                return valSqlExpressionMonto;
            }
            return SqlPorFilas(vMemoria, valSqlExpressionMonto, valSqlExpressionFechaDocumentoDeOrigen,
                i => SqlConvierte(vMemoria, valSqlExpressionMonto, i, vDestino, DecimalesDe(vMemoria.Fila(vDestino)), valPowUp));
        }
        #endregion //IMonedaLocalActual Members
    }
}
