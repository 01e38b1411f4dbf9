/*
 * Checks the rules behind the Ecuador tables' jobs. The Navs refuse missing required fields and
 * dates past the demo limit, and refuse duplicate values within one company. Imports convert their
 * fields and report rows already stored, and installers and MEF parts create database objects.
 * Import writes lines to a temp file and runs a tab-delimited import, AlreadyExisting picks the
 * keys of the result's "Ya existe" details, and Get reads exactly one record through a Nav. The
 * tests share the database and use fixed codes, and several install a table before importing into
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Cyretra.ComunEc.Brl.TablasGenEc;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Dal.TablasGenEc;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.Dal.Contracts;
using LibCyretra.Aos.UI.Wpf;
using Xunit;

namespace Cyretra.Tests {
    /// <summary>The rules the Ecuador tables' jobs rest on: field checks, keys, imports, installers and look-ups.</summary>
    public class TablasGenEcRuleTests : HostTest {
        static LibXmlResult Import(ILibImpExp valImpExp, params string[] valLines) {
            string vPath = Path.GetTempFileName();
            File.WriteAllLines(vPath, valLines, Encoding.Default);
            try {
                // The return sits inside try, so the finally deletes the temp file whether the
                // import returns a result or throws; a throw still reaches the caller, as the last
                // check of the retention test needs.
                return LibImportExport.ImportFile(vPath, valImpExp, "\t", new LibProgressManager(), false);
            } finally {
                File.Delete(vPath);
            }
        }

        static string[] AlreadyExisting(LibXmlResult valResult) {
            // Only details whose text is "Ya existe" count; importing the F01 line twice gives
            // ["F01"].
            return valResult.Details.Where(d => d.Value == "Ya existe").Select(d => (string)d.Attribute("Key")).ToArray();
        }

        static T Get<T>(ILibBusinessComponentWithSearch<IList<T>, IList<T>> valNav, string valGet, StringBuilder valKey, eProcessMessageType valType = eProcessMessageType.SpName) {
            // Single makes the read fail unless the key finds exactly one record; the
            // ParaisoFiscal read passes SpNativeQueryST instead of the SpName default.
            return valNav.GetData(valType, valGet, valKey).Single();
        }

        [Fact]
        public void RequiredFieldsAreRefusedWithTheirMessages() {
            // A Contador with company, consecutive and RUC but no name must be refused, with the
            // Nombre Contador field named.
            Contador vContador = new Contador();
            vContador.Clear();
            vContador.ConsecutivoCompania = 7;
            vContador.ConsecutivoContador = 1;
            vContador.NumeroRUC = "1790012345001";
            CyretraValidationException vError = Assert.Throws<CyretraValidationException>(() => new clsContadorNav().DoAction(new List<Contador> { vContador }, eAccionSR.Insertar));
            Assert.Contains("Nombre Contador", vError.Message);

            ParaisoFiscal vParaiso = new ParaisoFiscal();
            vParaiso.Clear();
            vParaiso.CodigoPaisDIMM = "X01";
            vParaiso.Nombre = "Sin código";
            vError = Assert.Throws<CyretraValidationException>(() => new clsParaisoFiscalNav().DoAction(new List<ParaisoFiscal> { vParaiso }, eAccionSR.Insertar));
            // The expected text is built with LibMRO's own required-field message, so the test
            // follows that wording rather than a literal.
            Assert.Contains(new LibMRO().MsgRequiredField("Código"), vError.Message);

            TipoDeComprobanteFiscal vTipo = new TipoDeComprobanteFiscal();
            vTipo.Clear();
            vTipo.Descripcion = "Sin código";
            vError = Assert.Throws<CyretraValidationException>(() => new clsTipoDeComprobanteFiscalNav().DoAction(new List<TipoDeComprobanteFiscal> { vTipo }, eAccionSR.Insertar));
            Assert.Contains(new LibMRO().MsgRequiredField("Código"), vError.Message);
        }

        [Fact]
        public void DatesPastTheDemoLimitAreRefused() {
            ParaisoFiscal vParaiso = new ParaisoFiscal();
            vParaiso.Clear();
            vParaiso.Codigo = "D01";
            vParaiso.CodigoPaisDIMM = "X01";
            vParaiso.Nombre = "Futuro";
            // An end date of tomorrow is enough to be refused with the demo restriction message.
            vParaiso.FechaFin = LibDate.Today().AddDays(1);
            CyretraValidationException vError = Assert.Throws<CyretraValidationException>(() => new clsParaisoFiscalNav().DoAction(new List<ParaisoFiscal> { vParaiso }, eAccionSR.Insertar));
            Assert.Contains(LibCyretra.Aos.DefGen.LibDefGen.MessageDateRestrictionDemoProgram(), vError.Message);
        }

        [Fact]
        public void ADuplicateKeyIsRefusedWithinTheCompanyOnly() {
            clsContadorNav vNav = new clsContadorNav();
            // Builds a cleared Contador with only company, consecutive, RUC and name set.
            Func<int, int, string, string, Contador> vNew = (valCompania, valConsecutivo, valRuc, valNombre) => {
                Contador vResult = new Contador();
                vResult.Clear();
                vResult.ConsecutivoCompania = valCompania;
                vResult.ConsecutivoContador = valConsecutivo;
                vResult.NumeroRUC = valRuc;
                vResult.Nombre = valNombre;
                return vResult;
            };
            Assert.True(vNav.DoAction(new List<Contador> { vNew(21, 1, "0990000001001", "Rosa Vera") }, eAccionSR.Insertar).Success);
            Assert.True(vNav.DoAction(new List<Contador> { vNew(21, 2, "0990000002001", "Juan Vera") }, eAccionSR.Insertar).Success);
            // Within company 21 a repeated RUC is refused with the duplicate-value message for
            // Número RUC, and the message does not also report the name.
            CyretraValidationException vError = Assert.Throws<CyretraValidationException>(() => vNav.DoAction(new List<Contador> { vNew(21, 3, "0990000001001", "Otra Persona") }, eAccionSR.Insertar));
            Assert.Contains(new LibMRO().MsgFieldValueAlreadyExist("Número RUC", "0990000001001"), vError.Message);
            Assert.DoesNotContain("Nombre Contador", vError.Message);
            // The same RUC in company 22 is accepted, so the RUC check is made per company.
            Assert.True(vNav.DoAction(new List<Contador> { vNew(22, 1, "0990000001001", "Rosa Vera") }, eAccionSR.Insertar).Success);
            new clsContadorED().InstalarTabla();
            // After InstalarTabla the company 22 row is still there: reusing its company and
            // consecutive with a new RUC gets past the Nav and is refused by the database with
            // SqlException number 2627, not a CyretraValidationException.
            Assert.Equal(2627, Assert.Throws<SqlException>(() => vNav.DoAction(new List<Contador> { vNew(22, 1, "0990000003001", "Luis Mora") }, eAccionSR.Insertar)).Number);

            RepresentanteLegal vRepresentante = new RepresentanteLegal();
            vRepresentante.Clear();
            vRepresentante.ConsecutivoCompania = 21;
            vRepresentante.Consecutivo = 1;
            vRepresentante.Nombre = "Marta Gil";
            clsRepresentanteLegalNav vRepNav = new clsRepresentanteLegalNav();
            Assert.True(vRepNav.DoAction(new List<RepresentanteLegal> { vRepresentante }, eAccionSR.Insertar).Success);
            vRepresentante.Consecutivo = 2;
            // Only Consecutivo changed, so the duplicate is the name in the same company; the
            // message must name Nombre with Marta Gil and not mention Consecutivo.
            vError = Assert.Throws<CyretraValidationException>(() => vRepNav.DoAction(new List<RepresentanteLegal> { vRepresentante }, eAccionSR.Insertar));
            Assert.Contains(new LibMRO().MsgFieldValueAlreadyExist("Nombre", "Marta Gil"), vError.Message);
            Assert.DoesNotContain("Consecutivo", vError.Message);
        }

        [Fact]
        public void PaisDIMMImportAndLookUps() {
            Import(new clsPaisDIMMImpExp(), "E01\tEcuador", "E02\tPerú");
            IPaisDIMMPdn vPdn = new clsPaisDIMMNav();
            // The look-ups return XML read with LibXml.GetPropertyString; a code that was never
            // imported, E09, gives an empty Nombre.
            Assert.Equal("E02", LibXml.GetPropertyString(vPdn.BuscaPorNombre("Perú"), "Codigo"));
            Assert.Equal("Ecuador", LibXml.GetPropertyString(vPdn.BuscaPorCodigo("E01"), "Nombre"));
            Assert.Equal("", LibXml.GetPropertyString(vPdn.BuscaPorCodigo("E09"), "Nombre"));
        }

        [Fact]
        public void ParaisoFiscalImportReadsBothDatesAndReportsRowsThatExist() {
            new clsParaisoFiscalED().InstalarTabla();
            // The same line twice stores one row and reports F01 once as already existing; dates
            // are day first, so 31/12/2020 reads as 31 December 2020.
            LibXmlResult vResult = Import(new clsParaisoFiscalImpExp(), "F01\tIslas Caimán\tE01\t01/01/2019\t31/12/2020", "F01\tIslas Caimán\tE01\t01/01/2019\t31/12/2020");
            Assert.Equal(new[] { "F01" }, AlreadyExisting(vResult));
            // ParaisoFiscal is keyed by code and DIMM country.
            ParaisoFiscal vRead = Get(new clsParaisoFiscalNav(), "ParaisoFiscalGET", Params("Codigo", "F01", "CodigoPaisDIMM", "E01"), eProcessMessageType.SpNativeQueryST);
            Assert.Equal(new DateTime(2019, 1, 1), vRead.FechaInicio);
            Assert.Equal(new DateTime(2020, 12, 31), vRead.FechaFin);
        }

        [Fact]
        public void ParaisoFiscalDefaultRecordIsRefusedByTheFieldChecks() {
            IParaisoFiscalPdn vPdn = new clsParaisoFiscalNav();
            // The default record lacks Código Pais, and the field checks refuse it with that
            // required-field message.
            CyretraValidationException vError = Assert.Throws<CyretraValidationException>(() => vPdn.InsertDefaultRecord());
            Assert.Contains(new LibMRO().MsgRequiredField("Código Pais"), vError.Message);
        }

        [Fact]
        public void SecuencialesDeTransaccionesImportReplacesTheTableNumberingFromOne() {
            // The two imported rows are numbered 1 and 2 in file order, so Consecutivo 1 holds
            // code 01 and Consecutivo 2 holds type V.
            Import(new clsSecuencialesDeTransaccionesImpEx(), "01\tC\tR", "02\tV\tC");
            clsSecuencialesDeTransaccionesNav vNav = new clsSecuencialesDeTransaccionesNav();
            SecuencialesDeTransacciones vFirst = Get(vNav, "SecuencialesDeTransaccionesGET", Params("Consecutivo", 1));
            Assert.Equal("01", vFirst.Codigo);
            Assert.Equal("V", Get(vNav, "SecuencialesDeTransaccionesGET", Params("Consecutivo", 2)).CodigoTipoTransaccion);
            vFirst.CodigoDeIdentificacion = "P";
            // A row read back after the import can then be modified through the Nav.
            Assert.True(vNav.DoAction(new List<SecuencialesDeTransacciones> { vFirst }, eAccionSR.Modificar).Success);
        }

        [Fact]
        public void SustentoDelComprobanteImportReadsTheFlag() {
            Import(new clsSustentoDelComprobanteImpEx(), "01\tCrédito tributario para IVA\tS", "02\tCosto o gasto\tN");
            clsSustentoDelComprobanteNav vNav = new clsSustentoDelComprobanteNav();
            // The flag column maps S to true and N to false.
            Assert.True(Get(vNav, "SustentoDelComprobanteGET", Params("Consecutivo", 1)).SustentaCreditoTributarioAsBool);
            Assert.False(Get(vNav, "SustentoDelComprobanteGET", Params("Consecutivo", 2)).SustentaCreditoTributarioAsBool);
        }

        [Fact]
        public void TipoDeComprobanteFiscalAndDetailImportsReportRowsThatExist() {
            new clsSustentoTributarioED().InstalarTabla();
            new clsSecuencialesTransaccionesED().InstalarTabla();
            Import(new clsTipoDeComprobanteFiscalImpEx(), "01\tFactura\tFactura de venta\t01/01/2015", "02\tNota de crédito\tNota de crédito\t01/01/2015");
            // The first column ties the sustento lines to comprobante 1, whose detail is read at
            // the end; repeating a line reports its code, 02 for sustento and 01 for secuencial,
            // as already existing.
            LibXmlResult vSustento = Import(new clsSustentoTributarioImpEx(), "1\t1\t01", "1\t2\t02", "1\t2\t02");
            LibXmlResult vSecuencial = Import(new clsSecuencialesTransaccionesImpEx(), "2\t1\t01", "2\t1\t01");
            Assert.Equal(new[] { "02" }, AlreadyExisting(vSustento));
            Assert.Equal(new[] { "01" }, AlreadyExisting(vSecuencial));
            TipoDeComprobanteFiscal vRead = Get(new clsTipoDeComprobanteFiscalNav(), "TipoDeComprobanteFiscalGET", Params("ConsecutivoTipoComprobante", 1));
            Assert.Equal("Factura", vRead.Descripcion);
            // Comprobante 1 ends with exactly codes 01 and 02, so the repeated line added no third
            // detail.
            Assert.Equal(new[] { "01", "02" }, vRead.DetailSustentoTributario.Select(d => d.CodigoSustento).ToArray());
        }

        [Fact]
        public void TablaDeRetencionImportFillsDefaultsAndRefusesDatesPastTheLimit() {
            // In this seven-field line, "1,75" is read as 1.75 and the empty end date becomes
            // LibDate.EmptyDate(). S and N become true and false, and CodBIOriginal, which the
            // line does not carry, is filled with "000".
            Import(new clsTablaRetencionImpEx(), "339\tOtras compras\t1,75\t01/01/2020\t\tS\tN");
            TablaDeRetencionISLR vRead = new clsTablaDeRetencionISLRNav().GetData(eProcessMessageType.SpName, "TablaDeRetencionISLRGET", new StringBuilder())
                .Single(r => r.Codigo == "339");
            Assert.Equal(1.75m, vRead.PorcentajeRetencion);
            Assert.Equal(LibDate.EmptyDate(), vRead.FechaDeFinalizacion);
            Assert.True(vRead.IngresaPorcentajeAsBool);
            Assert.False(vRead.UsaNoComprobanteAsBool);
            Assert.Equal("000", vRead.CodBIOriginal);
            ((ILibDataImport)new clsTablaDeRetencionISLRDat()).Import(XElement.Parse("<GpData><GpResult><Codigo>337</Codigo><Concepto>Sin fin</Concepto><PorcentajeRetencion>2</PorcentajeRetencion><FechaDeInicio>01/01/2020</FechaDeInicio><FechaDeFinalizacion/>"
                + "<IngresaPorcentaje>S</IngresaPorcentaje><UsaNoComprobante>N</UsaNoComprobante><CodBIOriginal/><CodRETOriginal/><CodBIVigente/><CodRETVigente/><codAnexoActual/></GpResult></GpData>").CreateReader(), new LibProgressManager(), false);
            // Through the Dat directly, an empty FechaDeFinalizacion element also becomes the
            // empty date.
            Assert.Equal(LibDate.EmptyDate(), new clsTablaDeRetencionISLRNav().GetData(eProcessMessageType.SpName, "TablaDeRetencionISLRGET", new StringBuilder()).Single(r => r.Codigo == "337").FechaDeFinalizacion);

            string vFuture = LibConvert.ToStr(LibDate.Today().AddDays(1));
            // Start and end set to tomorrow make the import throw a CyretraException carrying the
            // demo restriction message, which Import lets through after deleting its file.
            CyretraException vError = Assert.Throws<CyretraException>(() => Import(new clsTablaRetencionImpEx(), "338\tFutura\t2\t" + vFuture + "\t" + vFuture + "\tS\tN"));
            Assert.Contains(LibCyretra.Aos.DefGen.LibDefGen.MessageDateRestrictionDemoProgram(), vError.Message);
        }

        [Fact]
        public void InstallersCreateTheirObjectsAndTheMefPartsAreFound() {
            LibDbo vDbo = new LibDbo();
            // Each installer must return true; Contador and RepresentanteLegal objects are checked
            // under dbo, the others under ComunEc.
            Assert.True(new clsContadorED().InstalarTabla());
            Assert.True(new clsRepresentanteLegalED().InstalarTabla());
            Assert.True(new clsParaisoFiscalED().InstalarTabla());
            Assert.True(new clsSecuencialesTransaccionesED().InstalarTabla());
            Assert.True(new clsSustentoTributarioED().InstalarTabla());
            Assert.True(vDbo.Exists("ComunEc.Gp_ParaisoFiscalINS") && vDbo.Exists("dbo.Gp_ContadorINS") && vDbo.Exists("dbo.Gp_RepresentanteLegalDEL") && vDbo.Exists("dbo.Gv_RepresentanteLegal_B1") && vDbo.Exists("ComunEc.Gp_SustentoTributarioInsDet"));

            CompositionContainer vContainer = new CompositionContainer(new AssemblyCatalog(typeof(clsPaisDIMMED).Assembly));
            // MEF finds exactly two ILibMefDalComponent parts in the assembly; ordering by Table
            // makes the comparison independent of discovery order.
            List<ILibMefDalComponent> vParts = vContainer.GetExportedValues<ILibMefDalComponent>().OrderBy(p => p.Table).ToList();
            Assert.Equal(new[] { "PaisDIMM", "TipoDeComprobanteFiscal" }, vParts.Select(p => p.Table).ToArray());
            Assert.True(vParts.All(p => p.InstallTable()));
            Assert.True(vDbo.Exists("ComunEc.PaisDIMM") && vDbo.Exists("ComunEc.Gp_PaisDIMMGetFk") && vDbo.Exists("ComunEc.TipoDeComprobanteFiscal"));
            Assert.True(new clsTipoDeComprobanteFiscalED().InstalarVistasYSps());
            Assert.True(vDbo.Exists("ComunEc.Gp_TipoDeComprobanteFiscalSCH"));

            // Removing the views and procedures must drop Gp_PaisDIMMINS, and the last line
            // installs them again so they exist when the test ends.
            Assert.True(new clsPaisDIMMED().BorrarVistasYSps());
            Assert.False(vDbo.Exists("ComunEc.Gp_PaisDIMMINS"));
            Assert.True(new clsPaisDIMMED().InstalarVistasYSps());
        }
    }
}
