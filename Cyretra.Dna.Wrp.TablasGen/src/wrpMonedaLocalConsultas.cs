/*
 * Exposes the local-currency queries of IWrpMonedaLocal as explicit interface members, each
 * forwarding its arguments unchanged through Ejecuta to a fresh clsMonedaLocalActual and returning
 * that call's result. No state is kept between calls: every query builds its own instance, so two
 * consecutive queries never share an object. Ejecuta is the only place errors are caught, so all
 * the members share one failure path and differ only in the action label and the lambda they pass.
 */
using System;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Wpf;
using Cyretra.Comun.Ccl.TablasGen;
using Cyretra.Comun.Brl.TablasGen;

namespace Cyretra.Dna.Wrp.TablasGen {
	/// <summary>
	/// The local-currency queries of the wrapper, each answered by clsMonedaLocalActual from the
	/// currencies loaded by CargarTodasEnMemoriaYAsignarValoresDeLaActual. Errors are handled as
	/// there: shown, access violations rethrown, and the type's default value returned.
	/// </summary>
	public partial class wrpMonedaLocal {
		#region IWrpMonedaLocal Members
		/// <summary>
		/// The lambda captures valFecha. The first argument is only the label that Ejecuta adds to
		/// the error caption, so it can repeat across overloads without affecting the result.
		/// </summary>
		string IWrpMonedaLocal.CodigoDeMonedaAnterior(DateTime valFecha) {
			return Ejecuta("Codigo De Moneda Anterior", vMonedaLocal => vMonedaLocal.CodigoDeMonedaAnterior(valFecha));
		}

		string IWrpMonedaLocal.CodigoMoneda(DateTime valFecha) {
			return Ejecuta("Codigo Moneda", vMonedaLocal => vMonedaLocal.CodigoMoneda(valFecha));
		}

		/// <summary>
		/// The three ConvierteMontoALaFecha overloads share one label, so an error caption does not
		/// say which overload failed. Each passes its extra arguments straight to the matching
		/// overload of clsMonedaLocalActual.
		/// </summary>
		decimal IWrpMonedaLocal.ConvierteMontoALaFecha(decimal valMonto, DateTime valFecha) {
			return Ejecuta("Convierte Monto A La Fecha", vMonedaLocal => vMonedaLocal.ConvierteMontoALaFecha(valMonto, valFecha));
		}

		decimal IWrpMonedaLocal.ConvierteMontoALaFecha(decimal valMonto, DateTime valFecha, bool valPowUp) {
			return Ejecuta("Convierte Monto A La Fecha", vMonedaLocal => vMonedaLocal.ConvierteMontoALaFecha(valMonto, valFecha, valPowUp));
		}

		/// <summary>
		/// Adds valDecimalDigits to the forwarded arguments. None of them is checked here, so any
		/// range rules are those of clsMonedaLocalActual.
		/// </summary>
		decimal IWrpMonedaLocal.ConvierteMontoALaFecha(decimal valMonto, DateTime valFecha, int valDecimalDigits, bool valPowUp) {
			return Ejecuta("Convierte Monto A La Fecha", vMonedaLocal => vMonedaLocal.ConvierteMontoALaFecha(valMonto, valFecha, valDecimalDigits, valPowUp));
		}

		/// <summary>
		/// On any handled error the result is 0m, the default of decimal, not valMonto, so a failed
		/// conversion returns zero rather than the unconverted amount.
		/// </summary>
		decimal IWrpMonedaLocal.ConvierteMontoSiAplica(string valCodigoMonedaDestino, decimal valMonto, DateTime valFechaDocumentoDeOrigen) {
			return Ejecuta("Convierte Monto Si Aplica", vMonedaLocal => vMonedaLocal.ConvierteMontoSiAplica(valCodigoMonedaDestino, valMonto, valFechaDocumentoDeOrigen));
		}

		decimal IWrpMonedaLocal.ConvierteMontoSiAplica(string valCodigoMonedaDestino, decimal valMonto, DateTime valFechaDocumentoDeOrigen, bool valPowUp) {
			return Ejecuta("Convierte Monto Si Aplica", vMonedaLocal => vMonedaLocal.ConvierteMontoSiAplica(valCodigoMonedaDestino, valMonto, valFechaDocumentoDeOrigen, valPowUp));
		}

		/// <summary>
		/// A handled error yields false, so a failure reads the same as a currency code that is not
		/// the local one.
		/// </summary>
		bool IWrpMonedaLocal.EsMonedaLocalDelPais(string valCodigoMoneda) {
			return Ejecuta("Es Moneda Local Del Pais", vMonedaLocal => vMonedaLocal.EsMonedaLocalDelPais(valCodigoMoneda));
		}

		decimal IWrpMonedaLocal.FactorDeConversion(DateTime valFecha) {
			return Ejecuta("Factor De Conversion", vMonedaLocal => vMonedaLocal.FactorDeConversion(valFecha));
		}

		/// <summary>
		/// A handled error yields DateTime.MinValue (1 January of year 1), the default of DateTime.
		/// </summary>
		DateTime IWrpMonedaLocal.FechaDeVigenciaDesde(DateTime valFecha) {
			return Ejecuta("Fecha De Vigencia Desde", vMonedaLocal => vMonedaLocal.FechaDeVigenciaDesde(valFecha));
		}

		DateTime IWrpMonedaLocal.FechaDeVigenciaHasta(DateTime valFecha) {
			return Ejecuta("Fecha De Vigencia Hasta", vMonedaLocal => vMonedaLocal.FechaDeVigenciaHasta(valFecha));
		}

		/// <summary>
		/// The GetHoy members take no date and so capture nothing. Their lambdas only call the
		/// parameterless member on the new instance.
		/// </summary>
		string IWrpMonedaLocal.GetHoyCodigoDeMonedaAnterior() {
			return Ejecuta("Get Hoy Codigo De Moneda Anterior", vMonedaLocal => vMonedaLocal.GetHoyCodigoDeMonedaAnterior());
		}

		string IWrpMonedaLocal.GetHoyCodigoMoneda() {
			return Ejecuta("Get Hoy Codigo Moneda", vMonedaLocal => vMonedaLocal.GetHoyCodigoMoneda());
		}

		string IWrpMonedaLocal.GetHoyCodigoPais() {
			return Ejecuta("Get Hoy Codigo Pais", vMonedaLocal => vMonedaLocal.GetHoyCodigoPais());
		}

		decimal IWrpMonedaLocal.GetHoyFactorDeConversion() {
			return Ejecuta("Get Hoy Factor De Conversion", vMonedaLocal => vMonedaLocal.GetHoyFactorDeConversion());
		}

		DateTime IWrpMonedaLocal.GetHoyFechaDeVigenciaDesde() {
			return Ejecuta("Get Hoy Fecha De Vigencia Desde", vMonedaLocal => vMonedaLocal.GetHoyFechaDeVigenciaDesde());
		}

		DateTime IWrpMonedaLocal.GetHoyFechaDeVigenciaHasta() {
			return Ejecuta("Get Hoy Fecha De Vigencia Hasta", vMonedaLocal => vMonedaLocal.GetHoyFechaDeVigenciaHasta());
		}

		string IWrpMonedaLocal.GetHoyNombreMoneda() {
			return Ejecuta("Get Hoy Nombre Moneda", vMonedaLocal => vMonedaLocal.GetHoyNombreMoneda());
		}

		string IWrpMonedaLocal.GetHoyNombreMonedaAnt() {
			return Ejecuta("Get Hoy Nombre Moneda Ant", vMonedaLocal => vMonedaLocal.GetHoyNombreMonedaAnt());
		}

		/// <summary>
		/// A handled error yields 0 decimals.
		/// </summary>
		int IWrpMonedaLocal.GetHoyNumeroDeDecimales() {
			return Ejecuta("Get Hoy Numero De Decimales", vMonedaLocal => vMonedaLocal.GetHoyNumeroDeDecimales());
		}

		string IWrpMonedaLocal.GetHoySimboloMoneda() {
			return Ejecuta("Get Hoy Simbolo Moneda", vMonedaLocal => vMonedaLocal.GetHoySimboloMoneda());
		}

		string IWrpMonedaLocal.GetHoySimboloMonedaAnt() {
			return Ejecuta("Get Hoy Simbolo Moneda Ant", vMonedaLocal => vMonedaLocal.GetHoySimboloMonedaAnt());
		}

		string IWrpMonedaLocal.MonedaDeHoyToStr() {
			return Ejecuta("Moneda De Hoy To Str", vMonedaLocal => vMonedaLocal.MonedaDeHoyToStr());
		}

		string IWrpMonedaLocal.NombreMoneda(DateTime valFecha) {
			return Ejecuta("Nombre Moneda", vMonedaLocal => vMonedaLocal.NombreMoneda(valFecha));
		}

		string IWrpMonedaLocal.NombreMonedaAnt(DateTime valFecha) {
			return Ejecuta("Nombre Moneda Ant", vMonedaLocal => vMonedaLocal.NombreMonedaAnt(valFecha));
		}

		int IWrpMonedaLocal.NumeroDeDecimales(DateTime valFecha) {
			return Ejecuta("Numero De Decimales", vMonedaLocal => vMonedaLocal.NumeroDeDecimales(valFecha));
		}

		string IWrpMonedaLocal.SimboloMoneda(DateTime valFecha) {
			return Ejecuta("Simbolo Moneda", vMonedaLocal => vMonedaLocal.SimboloMoneda(valFecha));
		}

		string IWrpMonedaLocal.SimboloMonedaAnt(DateTime valFecha) {
			return Ejecuta("Simbolo Moneda Ant", vMonedaLocal => vMonedaLocal.SimboloMonedaAnt(valFecha));
		}

		/// <summary>
		/// No SQL is built here. The expression and field texts go through as given, and the
		/// returned text is whatever clsMonedaLocalActual produces, or null on a handled error.
		/// </summary>
		string IWrpMonedaLocal.SqlConvierteMontoALaFecha(string valSqlExprMonto, string valSqlFieldFecha, bool valRevertConversion) {
			return Ejecuta("Sql Convierte Monto A La Fecha", vMonedaLocal => vMonedaLocal.SqlConvierteMontoALaFecha(valSqlExprMonto, valSqlFieldFecha, valRevertConversion));
		}

		string IWrpMonedaLocal.SqlConvierteMontoALaFecha(string valSqlExprMonto, string valSqlFieldFecha, bool valRevertConversion, bool valPowUp) {
			return Ejecuta("Sql Convierte Monto A La Fecha", vMonedaLocal => vMonedaLocal.SqlConvierteMontoALaFecha(valSqlExprMonto, valSqlFieldFecha, valRevertConversion, valPowUp));
		}

		string IWrpMonedaLocal.SqlConvierteMontoALaFecha(string valSqlExprMonto, string valSqlFieldFecha, bool valRevertConversion, int valDecimalDigits, bool valPowUp) {
			return Ejecuta("Sql Convierte Monto A La Fecha", vMonedaLocal => vMonedaLocal.SqlConvierteMontoALaFecha(valSqlExprMonto, valSqlFieldFecha, valRevertConversion, valDecimalDigits, valPowUp));
		}

		string IWrpMonedaLocal.SqlConvierteMontoSiAplica(string valCodigoMonedaDestino, string valSqlExpressionMonto, string valSqlExpressionFechaDocumentoDeOrigen) {
			return Ejecuta("Sql Convierte Monto Si Aplica", vMonedaLocal => vMonedaLocal.SqlConvierteMontoSiAplica(valCodigoMonedaDestino, valSqlExpressionMonto, valSqlExpressionFechaDocumentoDeOrigen));
		}

		string IWrpMonedaLocal.SqlConvierteMontoSiAplica(string valCodigoMonedaDestino, string valSqlExpressionMonto, string valSqlExpressionFechaDocumentoDeOrigen, bool valPowUp) {
			return Ejecuta("Sql Convierte Monto Si Aplica", vMonedaLocal => vMonedaLocal.SqlConvierteMontoSiAplica(valCodigoMonedaDestino, valSqlExpressionMonto, valSqlExpressionFechaDocumentoDeOrigen, valPowUp));
		}
		#endregion //IWrpMonedaLocal Members

		/// <summary>
		/// Runs valMiembro against a newly created clsMonedaLocalActual and returns its result. T
		/// is inferred from the lambda, so the same helper serves the string, decimal, int, bool
		/// and DateTime members.
		/// </summary>
		private T Ejecuta<T>(string valAccion, Func<IMonedaLocalActual, T> valMiembro) {
			try {
				return valMiembro(new clsMonedaLocalActual());
			}
			catch (CyretraException ex) {
				// The caption joins the wrapper's Title and the action label; for
				// FactorDeConversion it is Title followed by " - Factor De Conversion". No owner
				// window is passed.
				LibExceptionDisplay.Show(ex, null, Title + " - " + valAccion);
			}
			catch (Exception ex) {
				// Access violations leave the method. Any other exception is shown without the
				// action label, and execution falls through to the default return.
				if (ex is System.AccessViolationException) throw;
				LibExceptionDisplay.Show(ex);
			}
			// Reached only after a handled exception: null for string, 0 for int and decimal,
			// false for bool and DateTime.MinValue for DateTime.
			return default(T);
		}
	}
}
