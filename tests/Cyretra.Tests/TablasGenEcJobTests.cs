using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Cyretra.ComunEc.Brl.TablasGenEc;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.Adme.Ccl;
using LibCyretra.Aos.Base;
using Xunit;

namespace Cyretra.Tests {
    /// <summary>Each table's job through its Nav, as the screens call it: insert, read back, list, modify, delete.</summary>
    public class TablasGenEcJobTests : HostTest {
        static void Maintain<T>(ILibBusinessComponentWithSearch<IList<T>, IList<T>> valNav, T valRecord, eProcessMessageType valGetType, string valGet,
                Func<T, StringBuilder> valKey, string valModule, string valListColumn, Action<T> valModify, Func<T, string> valModified) {
            Assert.True(valNav.DoAction(new List<T> { valRecord }, eAccionSR.Insertar).Success);
            IList<T> vRead = valNav.GetData(valGetType, valGet, valKey(valRecord));
            Assert.Single(vRead);
            Assert.Equal(valModified(valRecord), valModified(vRead[0]));

            XmlDocument vList = null;
            Assert.True(valNav.GetDataFromModule(valModule, ref vList, new StringBuilder()));
            string vListed = typeof(T).GetProperty(valListColumn).GetValue(valRecord, null).ToString();
            Assert.Contains(vList.SelectNodes("/GpData/GpResult/" + valListColumn).Cast<XmlNode>(), n => n.InnerText == vListed);

            valModify(vRead[0]);
            Assert.True(valNav.DoAction(vRead, eAccionSR.Modificar).Success);
            IList<T> vModified = valNav.GetData(valGetType, valGet, valKey(valRecord));
            Assert.Equal(valModified(vRead[0]), valModified(vModified[0]));

            Assert.True(valNav.DoAction(vModified, eAccionSR.Eliminar).Success);
            Assert.Empty(valNav.GetData(valGetType, valGet, valKey(valRecord)));
        }

        [Fact]
        public void Contador() {
            Contador vRecord = new Contador();
            vRecord.Clear();
            vRecord.ConsecutivoCompania = 1;
            vRecord.ConsecutivoContador = 1;
            vRecord.NumeroRUC = "0912345678001";
            vRecord.Nombre = "Ana Pérez";
            Maintain(new clsContadorNav(), vRecord, eProcessMessageType.SpName, "ContadorGET",
                r => Params("ConsecutivoCompania", r.ConsecutivoCompania, "ConsecutivoContador", r.ConsecutivoContador),
                "Contador", "Nombre", r => r.Nombre = "Ana Pérez Ruiz", r => r.Nombre);
        }

        [Fact]
        public void RepresentanteLegal() {
            RepresentanteLegal vRecord = new RepresentanteLegal();
            vRecord.Clear();
            vRecord.ConsecutivoCompania = 1;
            vRecord.Consecutivo = 1;
            vRecord.Nombre = "Luis Mora";
            vRecord.TipoIdentificacionDeRepLegAsEnum = eTipoDeIdentificacionCliente.Cedula;
            Maintain(new clsRepresentanteLegalNav(), vRecord, eProcessMessageType.SpName, "RepresentanteLegalGET",
                r => Params("ConsecutivoCompania", r.ConsecutivoCompania, "Consecutivo", r.Consecutivo),
                "Representante Legal", "Nombre", r => r.Lugar = "Quito", r => r.TipoIdentificacionDeRepLegAsEnum + r.Lugar);
        }

        [Fact]
        public void PaisDIMM() {
            PaisDIMM vRecord = new PaisDIMM();
            vRecord.Clear();
            vRecord.Codigo = "J01";
            vRecord.Nombre = "Jamaica";
            Maintain(new clsPaisDIMMNav(), vRecord, eProcessMessageType.SpName, "PaisDIMMGET", r => Params("Codigo", r.Codigo),
                StaticPaisDIMM.ModuleName, "Nombre", r => r.Nombre = "Jamaica (isla)", r => r.Nombre);
        }

        [Fact]
        public void ParaisoFiscal() {
            ParaisoFiscal vRecord = new ParaisoFiscal();
            vRecord.Clear();
            vRecord.Codigo = "P01";
            vRecord.CodigoPaisDIMM = "J01";
            vRecord.Nombre = "Kingston";
            vRecord.FechaInicio = new DateTime(2020, 1, 1);
            vRecord.FechaFin = new DateTime(2021, 6, 30);
            Maintain(new clsParaisoFiscalNav(), vRecord, eProcessMessageType.SpNativeQueryST, "ParaisoFiscalGET",
                r => Params("Codigo", r.Codigo, "CodigoPaisDIMM", r.CodigoPaisDIMM),
                "Paraisos Fiscales", "Nombre", r => r.FechaFin = new DateTime(2022, 6, 30), r => r.Nombre + r.FechaFin.ToString("yyyyMMdd"));
        }

        [Fact]
        public void SecuencialesDeTransacciones() {
            SecuencialesDeTransacciones vRecord = new SecuencialesDeTransacciones();
            vRecord.Clear();
            vRecord.Consecutivo = 901;
            vRecord.Codigo = "91";
            vRecord.CodigoTipoTransaccion = "V";
            vRecord.CodigoDeIdentificacion = "R";
            Maintain(new clsSecuencialesDeTransaccionesNav(), vRecord, eProcessMessageType.SpName, "SecuencialesDeTransaccionesGET",
                r => Params("Consecutivo", r.Consecutivo), StaticSecuencialesDeTransacciones.ModuleName, "Codigo",
                r => r.CodigoTipoTransaccion = "C", r => r.Codigo + r.CodigoTipoTransaccion);
        }

        [Fact]
        public void SustentoDelComprobante() {
            SustentoDelComprobante vRecord = new SustentoDelComprobante();
            vRecord.Clear();
            vRecord.Consecutivo = 901;
            vRecord.Codigo = "91";
            vRecord.TipoDeSustento = "Crédito tributario para declaración de IVA";
            vRecord.SustentaCreditoTributarioAsBool = true;
            Maintain(new clsSustentoDelComprobanteNav(), vRecord, eProcessMessageType.SpName, "SustentoDelComprobanteGET",
                r => Params("Consecutivo", r.Consecutivo), "SustentoDelComprobante", "Codigo",
                r => r.SustentaCreditoTributarioAsBool = false, r => r.Codigo + r.SustentaCreditoTributarioAsBool);
        }

        [Fact]
        public void TablaDeRetencionISLR() {
            TablaDeRetencionISLR vRecord = new TablaDeRetencionISLR();
            vRecord.Clear();
            vRecord.Codigo = "303";
            vRecord.Concepto = "Honorarios profesionales";
            vRecord.PorcentajeRetencion = 10;
            vRecord.FechaDeInicio = new DateTime(2020, 1, 1);
            vRecord.FechaDeFinalizacion = new DateTime(2020, 12, 31);
            vRecord.IngresaPorcentajeAsBool = true;
            Maintain(new clsTablaDeRetencionISLRNav(), vRecord, eProcessMessageType.SpName, "TablaDeRetencionISLRGET",
                r => Params("Consecutivo", r.Consecutivo), StaticTablaDeRetencionISLR.ModuleName, "Codigo",
                r => r.PorcentajeRetencion = 8, r => r.Codigo + r.PorcentajeRetencion.ToString("0.00") + r.IngresaPorcentajeAsBool);
        }

        [Fact]
        public void TipoDeComprobanteFiscalWithItsDetails() {
            TipoDeComprobanteFiscal vRecord = new TipoDeComprobanteFiscal();
            vRecord.Clear();
            vRecord.Codigo = "91";
            vRecord.Descripcion = "Factura";
            vRecord.DescripcionComprobante = "Factura de venta";
            vRecord.FechaDeVigencia = new DateTime(2020, 1, 1);
            SustentoTributario vSustento = new SustentoTributario();
            vSustento.ConsecutivoSustento = 1;
            vSustento.CodigoSustento = "01";
            vRecord.DetailSustentoTributario.Add(vSustento);
            SecuencialesTransacciones vSecuencial = new SecuencialesTransacciones();
            vSecuencial.ConsecutivoDeTransacciones = 2;
            vSecuencial.CodigoTransacciones = "02";
            vRecord.DetailSecuencialesTransacciones.Add(vSecuencial);
            Maintain(new clsTipoDeComprobanteFiscalNav(), vRecord, eProcessMessageType.SpName, "TipoDeComprobanteFiscalGET",
                r => Params("ConsecutivoTipoComprobante", r.ConsecutivoTipoComprobante), "Tipo De Comprobante Fiscal", "Codigo",
                r => r.Descripcion = "Factura electrónica",
                r => r.Codigo + r.Descripcion + string.Join(",", r.DetailSustentoTributario.Select(d => d.CodigoSustento)) + string.Join(",", r.DetailSecuencialesTransacciones.Select(d => d.CodigoTransacciones)));
        }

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
