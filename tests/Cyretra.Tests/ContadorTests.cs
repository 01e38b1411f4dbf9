using System.Collections.Generic;
using System.Xml;
using Cyretra.ComunEc.Brl.TablasGenEc;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using LibCyretra.Aos.Base;
using Xunit;

namespace Cyretra.Tests {
    public class ContadorTests : HostTest {
        [Fact]
        public void ContadorIsInsertedReadListedModifiedAndDeleted() {
            ILibBusinessComponentWithSearch<IList<Contador>, IList<Contador>> vNav = new clsContadorNav();
            Contador vRecord = new Contador();
            vRecord.Clear();
            vRecord.ConsecutivoCompania = 1;
            vRecord.ConsecutivoContador = 1;
            vRecord.NumeroRUC = "0912345678001";
            vRecord.Nombre = "Ana Pérez";
            Assert.True(vNav.DoAction(new List<Contador> { vRecord }, eAccionSR.Insertar).Success);

            IList<Contador> vRead = vNav.GetData(eProcessMessageType.SpName, "ContadorGET", Params("ConsecutivoCompania", 1, "ConsecutivoContador", 1));
            Assert.Equal("Ana Pérez", vRead[0].Nombre);
            Assert.Equal("PRUEBAS", vRead[0].NombreOperador);

            XmlDocument vList = null;
            Assert.True(vNav.GetDataFromModule("Contador", ref vList, Params("ConsecutivoCompania", 1)));
            Assert.Equal("0912345678001", vList.SelectSingleNode("/GpData/GpResult/NumeroRUC").InnerText);

            vRead[0].Nombre = "Ana Pérez Ruiz";
            Assert.True(vNav.DoAction(vRead, eAccionSR.Modificar).Success);
            vRead = vNav.GetData(eProcessMessageType.SpName, "ContadorGET", Params("ConsecutivoCompania", 1, "ConsecutivoContador", 1));
            Assert.Equal("Ana Pérez Ruiz", vRead[0].Nombre);

            Assert.True(vNav.DoAction(vRead, eAccionSR.Eliminar).Success);
            Assert.Empty(vNav.GetData(eProcessMessageType.SpName, "ContadorGET", Params("ConsecutivoCompania", 1, "ConsecutivoContador", 1)));
        }
    }
}
