/*
 * Checks two jobs of the Ecuador tables. The detail Navs of TipoDeComprobanteFiscal insert rows
 * and read them back by their parent consecutive. The Dat imports of five tables keep the stored
 * rows when a file fails or the import is cancelled. ImportKeepsTheTable runs one good import and
 * snapshots the table through its GET procedure, then expects a file with an empty row to throw
 * and a cancelled import to change nothing. Rows builds the XmlReader those imports take, one
 * GpResult per string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Cyretra.ComunEc.Brl.TablasGenEc;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Dal.TablasGenEc;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Dal;
using Xunit;

namespace Cyretra.Tests {
    /// <summary>The detail tables of TipoDeComprobanteFiscal through their detail Navs; the imports of the Ecuador tables.</summary>
    public class TablasGenEcJobTests : HostTest {
        [Fact]
        public void DetailNavsInsertAndReadTheirRows() {
            SustentoTributario vSustento = new SustentoTributario();
            // 800 is only the parent key both detail rows share; each read passes it back as the
            // filter.
            vSustento.ConsecutivoTipoComprobante = 800;
            vSustento.ConsecutivoSustento = 3;
            vSustento.CodigoSustento = "03";
            Assert.True(new clsSustentoTributarioNav().Insert(new List<SustentoTributario> { vSustento }, null).Success);
            // SelDet filters by the parent alone, and the test checks the first row returned.
            Assert.Equal("03", new clsSustentoTributarioNav().GetData(eProcessMessageType.SpName, "SustentoTributarioSelDet", Params("ConsecutivoTipoComprobante", 800))[0].CodigoSustento);

            SecuencialesTransacciones vSecuencial = new SecuencialesTransacciones();
            vSecuencial.ConsecutivoTipoComprobante = 800;
            vSecuencial.ConsecutivoDeTransacciones = 4;
            vSecuencial.CodigoTransacciones = "04";
            Assert.True(new clsSecuencialesTransaccionesNav().Insert(new List<SecuencialesTransacciones> { vSecuencial }, null).Success);
            // This GET needs both the parent and the transaction consecutive.
            Assert.Equal("04", new clsSecuencialesTransaccionesNav().GetData(eProcessMessageType.SpName, "SecuencialesTransaccionesGET", Params("ConsecutivoTipoComprobante", 800, "ConsecutivoDeTransacciones", 4))[0].CodigoTransacciones);
        }

        [Fact]
        public void ImportsKeepTheTableWhenTheFileFailsOrTheUserCancels() {
            // Each string is the inner XML of one GpResult row, holding the fields that table's
            // import reads.
            ImportKeepsTheTable(new clsSecuencialesDeTransaccionesDat(), "SecuencialesDeTransacciones", "<Codigo>01</Codigo><CodigoTipoTransaccion>C</CodigoTipoTransaccion><CodigoDeIdentificacion>R</CodigoDeIdentificacion>");
            ImportKeepsTheTable(new clsSecuencialesTransaccionesDat(), "SecuencialesTransacciones", "<ConsecutivoTipoComprobante>900</ConsecutivoTipoComprobante><ConsecutivoDeTransacciones>90</ConsecutivoDeTransacciones><CodigoTransacciones>01</CodigoTransacciones>");
            ImportKeepsTheTable(new clsSustentoDelComprobanteDat(), "SustentoDelComprobante", "<Codigo>01</Codigo><TipoDeSustento>Crédito tributario</TipoDeSustento><SustentaCreditoTributario>S</SustentaCreditoTributario>");
            ImportKeepsTheTable(new clsSustentoTributarioDat(), "SustentoTributario", "<ConsecutivoTipoComprobante>900</ConsecutivoTipoComprobante><ConsecutivoSustento>90</ConsecutivoSustento><CodigoSustento>01</CodigoSustento>");
            ImportKeepsTheTable(new clsTipoDeComprobanteFiscalDat(), "TipoDeComprobanteFiscal", "<Codigo>01</Codigo><Descripcion>Factura</Descripcion><DescripcionComprobante>Factura</DescripcionComprobante><FechaDeVigencia>01/01/2015</FechaDeVigencia>");
        }

        /// <summary>A file with a row that lacks its fields, and a cancelled import, leave the rows of a good import.</summary>
        static void ImportKeepsTheTable(ILibDataImport valDat, string valTable, string valRow) {
            // The table is read whole through its GET procedure and kept as OuterXml, so the
            // states before and after compare as text.
            Func<string> vRows = () => new LibDatabase().LoadFromSp("ComunEc.Gp_" + valTable + "GET", new StringBuilder(), 30).OuterXml;
            valDat.Import(Rows(valRow), new LibProgressManager(), false);
            string vBefore = vRows();
            // The second, empty GpResult lacks every field; the import must throw and the table
            // must then read exactly as it did before.
            Assert.ThrowsAny<Exception>(() => valDat.Import(Rows(valRow, ""), new LibProgressManager(), false));
            Assert.Equal(vBefore, vRows());
            // Cancellation is already pending when the import starts, and the table must again be
            // unchanged.
            valDat.Import(Rows(valRow), new LibProgressManager { CancellationPending = true }, false);
            Assert.Equal(vBefore, vRows());
        }

        static System.Xml.XmlReader Rows(params string[] valRows) {
            // For example Rows("<Codigo>01</Codigo>", "") yields
            // <GpData><GpResult><Codigo>01</Codigo></GpResult><GpResult></GpResult></GpData>, read
            // through an XmlReader.
            return XElement.Parse("<GpData>" + string.Concat(valRows.Select(r => "<GpResult>" + r + "</GpResult>")) + "</GpData>").CreateReader();
        }
    }
}
