using System;

namespace Cyretra.Comun.Ccl.TablasGen {
    /// <summary>
    /// A country's local currencies over time, loaded once into memory for a country and a date
    /// ("today"). The members that take a date answer for the currency in force on that date; the
    /// GetHoy members answer for the date loaded. The Sql members give T-SQL text that wraps the
    /// expressions given.
    /// </summary>
    public interface IMonedaLocalActual {
        void CargarTodasEnMemoriaYAsignarValoresDeLaActual(string valCodigoPais, DateTime valFecha);
        string CodigoDeMonedaAnterior(DateTime valFecha);
        string CodigoMoneda(DateTime valFecha);
        decimal ConvierteMontoALaFecha(decimal valMonto, DateTime valFecha);
        decimal ConvierteMontoALaFecha(decimal valMonto, DateTime valFecha, bool valPowUp);
        decimal ConvierteMontoALaFecha(decimal valMonto, DateTime valFecha, int valDecimalDigits, bool valPowUp);
        decimal ConvierteMontoSiAplica(string valCodigoMonedaDestino, decimal valMonto, DateTime valFechaDocumentoDeOrigen);
        decimal ConvierteMontoSiAplica(string valCodigoMonedaDestino, decimal valMonto, DateTime valFechaDocumentoDeOrigen, bool valPowUp);
        bool EsMonedaLocalDelPais(string valCodigoMoneda);
        decimal FactorDeConversion(DateTime valFecha);
        DateTime FechaDeVigenciaDesde(DateTime valFecha);
        DateTime FechaDeVigenciaHasta(DateTime valFecha);
        string GetHoyCodigoDeMonedaAnterior();
        string GetHoyCodigoMoneda();
        string GetHoyCodigoPais();
        decimal GetHoyFactorDeConversion();
        DateTime GetHoyFechaDeVigenciaDesde();
        DateTime GetHoyFechaDeVigenciaHasta();
        string GetHoyNombreMoneda();
        string GetHoyNombreMonedaAnt();
        int GetHoyNumeroDeDecimales();
        string GetHoySimboloMoneda();
        string GetHoySimboloMonedaAnt();
        string MonedaDeHoyToStr();
        string NombreMoneda(DateTime valFecha);
        string NombreMonedaAnt(DateTime valFecha);
        int NumeroDeDecimales(DateTime valFecha);
        string SimboloMoneda(DateTime valFecha);
        string SimboloMonedaAnt(DateTime valFecha);
        string SqlConvierteMontoALaFecha(string valSqlExprMonto, string valSqlFieldFecha, bool valRevertConversion);
        string SqlConvierteMontoALaFecha(string valSqlExprMonto, string valSqlFieldFecha, bool valRevertConversion, bool valPowUp);
        string SqlConvierteMontoALaFecha(string valSqlExprMonto, string valSqlFieldFecha, bool valRevertConversion, int valDecimalDigits, bool valPowUp);
        string SqlConvierteMontoSiAplica(string valCodigoMonedaDestino, string valSqlExpressionMonto, string valSqlExpressionFechaDocumentoDeOrigen);
        string SqlConvierteMontoSiAplica(string valCodigoMonedaDestino, string valSqlExpressionMonto, string valSqlExpressionFechaDocumentoDeOrigen, bool valPowUp);
    }
}
