using System.Collections.Generic;
using Cyretra.ComunEc.Brl.TablasGenEc;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using LibCyretra.Aos.Base;
using Xunit;

namespace Cyretra.Tests {
    /// <summary>The detail tables of TipoDeComprobanteFiscal through their detail Navs.</summary>
    public class TablasGenEcJobTests : HostTest {
        [Fact]
        public void DetailNavsInsertAndReadTheirRows() {
            SustentoTributario vSustento = new SustentoTributario();
            vSustento.ConsecutivoTipoComprobante = 800;
            vSustento.ConsecutivoSustento = 3;
            vSustento.CodigoSustento = "03";
            Assert.True(new clsSustentoTributarioNav().Insert(new List<SustentoTributario> { vSustento }, null).Success);
            Assert.Equal("03", new clsSustentoTributarioNav().GetData(eProcessMessageType.SpName, "SustentoTributarioSelDet", Params("ConsecutivoTipoComprobante", 800))[0].CodigoSustento);

            SecuencialesTransacciones vSecuencial = new SecuencialesTransacciones();
            vSecuencial.ConsecutivoTipoComprobante = 800;
            vSecuencial.ConsecutivoDeTransacciones = 4;
            vSecuencial.CodigoTransacciones = "04";
            Assert.True(new clsSecuencialesTransaccionesNav().Insert(new List<SecuencialesTransacciones> { vSecuencial }, null).Success);
            Assert.Equal("04", new clsSecuencialesTransaccionesNav().GetData(eProcessMessageType.SpName, "SecuencialesTransaccionesGET", Params("ConsecutivoTipoComprobante", 800, "ConsecutivoDeTransacciones", 4))[0].CodigoTransacciones);
        }
    }
}
