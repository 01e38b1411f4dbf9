/*
 * Writes rows through the Nav classes, then asks for them through the wrapper classes the outside
 * program calls. Banks, cities and countries are looked up by key or by name, and the local
 * currency answers for the period that contains a given date. Insert sends a one-item list with
 * the Insertar action and fails the test unless the result reports success. Wrapper answers come
 * back as XML and are read one property at a time with LibXml.GetPropertyString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Cyretra.Comun.Brl.TablasGen;
using Cyretra.Comun.Ccl.TablasGen;
using Cyretra.Dna.Wrp.TablasGen;
using LibCyretra.Aos.Base;
using Xunit;

namespace Cyretra.Tests {
    /// <summary>The look-ups that the outside program asks of the wrappers, on rows written through the Navs.</summary>
    public class WrapperTests : HostTest {
        /// <summary>
        /// Works for any Nav whose search and data both take and return lists of T.
        /// </summary>
        static void Insert<T>(ILibBusinessComponentWithSearch<IList<T>, IList<T>> valNav, T valRecord) {
            Assert.True(valNav.DoAction(new List<T> { valRecord }, eAccionSR.Insertar).Success);
        }

        [Fact]
        public void BancoLookUpsFindTheRow() {
            Insert(new clsBancoNav(), new Banco { Consecutivo = 71, Codigo = "0010", Nombre = "Banco del Pichincha" });
            Insert(new clsBancoNav(), new Banco { Consecutivo = 72, Codigo = "0017", Nombre = "Produbanco" });
            XmlDocument vPicked = null;
            // A name-prefix search of the bank module returns only Consecutivo 71, because the
            // other bank's name does not start with the given text.
            new clsBancoNav().GetDataFromModule(StaticBanco.ModuleName, ref vPicked, LibSearchDefaultValues.ToSearchParams(new[] { new LibSearchDefaultValues("Nombre", "Banco del", true, typeof(string)) }, null));
            Assert.Equal(new[] { "71" }, vPicked.SelectNodes("/GpData/GpResult/Consecutivo").Cast<XmlNode>().Select(n => n.InnerText).ToArray());
            IWrpBanco vWrapper = new wrpBanco();
            Assert.Equal("Banco del Pichincha", LibXml.GetPropertyString(vWrapper.BuscaPorConsecutivo(71), "Nombre"));
            Assert.Equal("71", LibXml.GetPropertyString(vWrapper.BuscaPorNombre("Banco del Pichincha"), "Consecutivo"));
            // An unknown name gives an empty Consecutivo rather than an exception.
            Assert.Equal("", LibXml.GetPropertyString(vWrapper.BuscaPorNombre("Banco Inexistente"), "Consecutivo"));
        }

        [Fact]
        public void CiudadAndPaisLookUpsFindTheRow() {
            Insert(new clsCiudadNav(), new Ciudad { NombreCiudad = "Cuenca" });
            Assert.Equal("Cuenca", LibXml.GetPropertyString(((IWrpCiudad)new wrpCiudad()).BuscaCiudad("Cuenca"), "NombreCiudad"));
            Insert(new clsPaisNav(), new Pais { Codigo = "ECU", Nombre = "Ecuador" });
            IWrpPais vPais = new wrpPais();
            Assert.Equal("ECU", LibXml.GetPropertyString(vPais.BuscaPaisPorNombre("Ecuador"), "Codigo"));
            Assert.Equal("Ecuador", LibXml.GetPropertyString(vPais.BuscaPaisPorCodigo("ECU"), "Nombre"));
        }

        /// <summary>
        /// Builds one currency period for a country, starting on valDesde; the assertions below
        /// show that it runs until the next period starts.
        /// </summary>
        static MonedaLocal Moneda(string valPais, DateTime valDesde, string valCodigo, string valNombre, string valSimbolo, int valDecimales, decimal valFactor) {
            return new MonedaLocal { CodigoPais = valPais, FechaDeVigencia = valDesde, CodigoMoneda = valCodigo, NombreMoneda = valNombre,
                SimboloMoneda = valSimbolo, NumeroDeDecimales = valDecimales, FactorDeConversion = valFactor };
        }

        [Fact]
        public void MonedaLocalAnswersForEachPeriodOfTheCountry() {
            Insert(new clsMonedaLocalNav(), Moneda("XVE", new DateTime(1990, 1, 1), "VEB", "Bolívar", "Bs", 2, 1));
            Insert(new clsMonedaLocalNav(), Moneda("XVE", new DateTime(2008, 1, 1), "VEF", "Bolívar Fuerte", "BsF", 2, 1000));
            IWrpMonedaLocal vMoneda = new wrpMonedaLocal();
            // The reference date falls inside the second period, so that currency is today's
            // currency for the Hoy calls below.
            vMoneda.CargarTodasEnMemoriaYAsignarValoresDeLaActual("XVE", new DateTime(2010, 6, 1));

            // The day before the second period starts still belongs to the first, and the start
            // date itself belongs to the new period.
            Assert.Equal("VEB", vMoneda.CodigoMoneda(new DateTime(2007, 12, 31)));
            Assert.Equal("VEF", vMoneda.CodigoMoneda(new DateTime(2008, 1, 1)));
            Assert.Equal("VEB", vMoneda.CodigoDeMonedaAnterior(new DateTime(2008, 1, 1)));
            // A period's end date is the day before the next period starts.
            Assert.Equal(new DateTime(2007, 12, 31), vMoneda.FechaDeVigenciaHasta(new DateTime(2000, 1, 1)));
            Assert.Equal(new DateTime(2008, 1, 1), vMoneda.FechaDeVigenciaDesde(new DateTime(2009, 1, 1)));
            Assert.Equal(1000m, vMoneda.FactorDeConversion(new DateTime(2008, 1, 1)));
            Assert.Equal(1m, vMoneda.FactorDeConversion(new DateTime(2007, 12, 31)));
            // An amount dated in the first period is divided by the current factor, 1000: 12345.67
            // / 1000 = 12.34567, which rounds to 12.35. An amount dated in the current period
            // comes back unchanged.
            Assert.Equal(12.35m, vMoneda.ConvierteMontoALaFecha(12345.67m, new DateTime(2007, 12, 31)));
            Assert.Equal(12345.67m, vMoneda.ConvierteMontoALaFecha(12345.67m, new DateTime(2008, 1, 1)));
            // The conversion applies when the current currency code is given together with a date
            // in the earlier period.
            Assert.Equal(12.35m, vMoneda.ConvierteMontoSiAplica("VEF", 12345.67m, new DateTime(2007, 6, 1)));
            Assert.Equal("VEF", vMoneda.GetHoyCodigoMoneda());
            Assert.Equal("Bolívar Fuerte (VEF)", vMoneda.MonedaDeHoyToStr());
            // The code check ignores case, and an earlier period's code still counts as local.
            Assert.True(vMoneda.EsMonedaLocalDelPais("veb"));
            Assert.False(vMoneda.EsMonedaLocalDelPais("USD"));
            // The SQL expression embeds the factor 1000 around the given column names.
            Assert.Contains("1000", vMoneda.SqlConvierteMontoALaFecha("Monto", "Fecha", false));

            // A country with no periods gives neutral answers: an empty code, factor 1, unchanged
            // amounts and the bare column name as SQL.
            vMoneda.CargarTodasEnMemoriaYAsignarValoresDeLaActual("XXX", new DateTime(2010, 6, 1));
            Assert.Equal("", vMoneda.GetHoyCodigoMoneda());
            Assert.Equal(1m, vMoneda.FactorDeConversion(new DateTime(2010, 6, 1)));
            Assert.Equal(50m, vMoneda.ConvierteMontoALaFecha(50m, new DateTime(2000, 1, 1)));
            Assert.Equal("Monto", vMoneda.SqlConvierteMontoALaFecha("Monto", "Fecha", false));
        }
    }
}
