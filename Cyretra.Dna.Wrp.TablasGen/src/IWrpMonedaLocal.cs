/*
 * Declares the local-currency wrapper operations. Most queries take a date and answer for that
 * date, while each GetHoy member takes no argument and answers for today. The contract also
 * declares amount conversions and Sql variants that work on strings, which take and return text
 * instead of decimals, so a caller can embed the result in a query.
 */
using System;
using LibCyretra.Aos.Base;

namespace Cyretra.Dna.Wrp.TablasGen {
	/// <summary>
	/// Local-currency wrapper contract. The loading call must run before the date-based or
	/// today-based queries can return country values.
	/// </summary>
	public interface IWrpMonedaLocal:IWrpCs {

		#region IMonedaLocalActual implementation
		void CargarTodasEnMemoriaYAsignarValoresDeLaActual(string valCodigoPais,DateTime valFecha);
		string CodigoDeMonedaAnterior(DateTime valFecha);
		string CodigoMoneda(DateTime valFecha);
		/// <summary>
		/// The conversion overloads differ only in optional controls: a rounding flag, and a count
		/// of decimal digits together with that flag.
		/// </summary>
		decimal ConvierteMontoALaFecha(decimal valMonto,DateTime valFecha);
		decimal ConvierteMontoALaFecha(decimal valMonto,DateTime valFecha,bool valPowUp);
		decimal ConvierteMontoALaFecha(decimal valMonto,DateTime valFecha,int valDecimalDigits,bool valPowUp);
		/// <summary>
		/// Takes a destination currency code as well as the amount and the source document date, so
		/// the conversion can depend on the target currency.
		/// </summary>
		decimal ConvierteMontoSiAplica(string valCodigoMonedaDestino,decimal valMonto,DateTime valFechaDocumentoDeOrigen);
		decimal ConvierteMontoSiAplica(string valCodigoMonedaDestino,decimal valMonto,DateTime valFechaDocumentoDeOrigen,bool valPowUp);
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
		/// <summary>
		/// Receives SQL text for the amount expression and for the date field, not values. It
		/// returns SQL text, and valRevertConversion selects the direction of the conversion.
		/// </summary>
		string SqlConvierteMontoALaFecha(string valSqlExprMonto,string valSqlFieldFecha,bool valRevertConversion);
		string SqlConvierteMontoALaFecha(string valSqlExprMonto,string valSqlFieldFecha,bool valRevertConversion,bool valPowUp);
		string SqlConvierteMontoALaFecha(string valSqlExprMonto,string valSqlFieldFecha,bool valRevertConversion,int valDecimalDigits,bool valPowUp);
		string SqlConvierteMontoSiAplica(string valCodigoMonedaDestino,string valSqlExpressionMonto,string valSqlExpressionFechaDocumentoDeOrigen);
		string SqlConvierteMontoSiAplica(string valCodigoMonedaDestino,string valSqlExpressionMonto,string valSqlExpressionFechaDocumentoDeOrigen,bool valPowUp);
		#endregion //IMonedaLocalActual implementation
	}
}
