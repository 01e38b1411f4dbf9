/*
 * Drives the bank classes the way the screens do, through a table's Ipl (as ILibView), its search
 * list and its Nav, and checks the stored rows. Each test works in its own company (41, 42, 43),
 * so a list searched for that company shows only that test's rows. Nav reads by GET procedure
 * confirm what the Ipl wrote. The last test inserts movements straight through a procedure and
 * checks the recalculated balances and the delete refusal that follow.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Cyretra.Comun.Brl.TablasGen;
using Cyretra.Comun.Ccl.TablasGen;
using Cyretra.Saw.Brl.Banco;
using Cyretra.Saw.Ccl.Banco;
using Cyretra.Saw.Uil.Banco;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.Uil;
using Xunit;

namespace Cyretra.Tests {
    /// <summary>The bank jobs from the classes the screens call: Ipl, search list, Nav.</summary>
    public class BancoTests : HostTest {
        /// <summary>
        /// Searches the list for one exact criterion on the view's company column. It is typed int,
        /// so ToSql leaves the value unquoted: "Saw.Gv_Beneficiario_B1.ConsecutivoCompania = 41". A
        /// null order gives an empty SQLOrderBy. Returns the text of valColumn in each GpResult
        /// row, in row order.
        /// </summary>
        static string[] List(ILibDbSearch valList, int valCompania, string valView, string valColumn) {
            XmlDocument vRows = null;
            valList.GetData("", ref vRows, LibSearchDefaultValues.ToSearchParams(new[] { new LibSearchDefaultValues(valView + ".ConsecutivoCompania", valCompania.ToString(), false, typeof(int)) }, null));
            return vRows.SelectNodes("/GpData/GpResult/" + valColumn).Cast<XmlNode>().Select(n => n.InnerText).ToArray();
        }

        [Fact]
        public void BeneficiarioThroughItsIplAndList() {
            clsBeneficiarioIpl vIpl = new clsBeneficiarioIpl(MemInfo(), Company(41));
            ILibView vView = vIpl;
            string vMessage;
            Beneficiario vRecord = vIpl.ListBeneficiario[0];
            // Clear readies the record with its defaults before the test fills the required
            // fields.
            vView.Clear(vRecord);
            vRecord.Codigo = "PROV1";
            vRecord.NumeroRIF = "0991234567001";
            vRecord.NombreBeneficiario = "Distribuidora Andina";
            Assert.True(vView.InsertRecord(vRecord, out vMessage));
            ILibDbSearch vList = new clsBeneficiarioList(MemInfo(), Company(41));
            Assert.Equal(new[] { "PROV1" }, List(vList, 41, "Saw.Gv_Beneficiario_B1", "Codigo"));

            // The inserted record is expected to be Consecutivo 1 of company 41; Single fails if
            // the GET returns no row or several.
            Beneficiario vStored = new clsBeneficiarioNav().GetData(eProcessMessageType.SpName, "BeneficiarioGET", Params("ConsecutivoCompania", 41, "Consecutivo", 1)).Single();
            vStored.NombreBeneficiario = "Distribuidora Andina S.A.";
            Assert.True(vView.UpdateRecord(vStored, eAccionSR.Modificar, out vMessage));
            vStored = new clsBeneficiarioNav().GetData(eProcessMessageType.SpName, "BeneficiarioGET", Params("ConsecutivoCompania", 41, "Consecutivo", 1)).Single();
            Assert.Equal("Distribuidora Andina S.A.", vStored.NombreBeneficiario);

            // Same Codigo, different RIF: the duplicate is refused by throwing, not by a false
            // return, and the message names the code.
            Beneficiario vTwin = new Beneficiario();
            vView.Clear(vTwin);
            vTwin.Codigo = "PROV1";
            vTwin.NumeroRIF = "0990000000001";
            vTwin.NombreBeneficiario = "Otro";
            CyretraValidationException vError = Assert.Throws<CyretraValidationException>(() => vView.InsertRecord(vTwin, out vMessage));
            Assert.Contains("PROV1", vError.Message);

            Assert.True(vView.DeleteRecord(vStored));
            Assert.Empty(List(vList, 41, "Saw.Gv_Beneficiario_B1", "Codigo"));
        }

        static CuentaBancaria Cuenta(ILibView valView, string valCodigo, int valBanco) {
            CuentaBancaria vResult = new CuentaBancaria();
            valView.Clear(vResult);
            vResult.Codigo = valCodigo;
            // The account number is "2100" plus the code, e.g. "2100C0001"; a bank of 0 builds an
            // account with no bank.
            vResult.NumeroCuenta = "2100" + valCodigo;
            vResult.NombreCuenta = "Cuenta " + valCodigo;
            vResult.CodigoBanco = valBanco;
            vResult.NombreBanco = "Banco Guayaquil";
            vResult.CodigoMoneda = "USD";
            vResult.NombreDeLaMoneda = "Dólar";
            return vResult;
        }

        [Fact]
        public void CuentaBancariaThroughItsIplListAndPickers() {
            // Stores bank 81 through its Nav so that CodigoBanco 81 names a stored bank.
            Assert.True(new clsBancoNav().DoAction(new List<Banco> { new Banco { Consecutivo = 81, Codigo = "0081", Nombre = "Banco Guayaquil" } }, eAccionSR.Insertar).Success);
            clsCuentaBancariaIpl vIpl = new clsCuentaBancariaIpl(MemInfo(), Company(42));
            ILibView vView = vIpl;
            string vMessage;
            // A missing bank is refused by a false return whose message mentions Banco, unlike the
            // duplicate above, which throws.
            Assert.False(vView.InsertRecord(Cuenta(vView, "C0001", 0), out vMessage));
            Assert.Contains("Banco", vMessage);
            Assert.True(vView.InsertRecord(Cuenta(vView, "C0001", 81), out vMessage));
            ILibDbSearch vList = new clsCuentaBancariaList(MemInfo(), Company(42));
            Assert.Equal(new[] { "C0001" }, List(vList, 42, "Saw.Gv_CuentaBancaria_B1", "Codigo"));
            XmlDocument vBancos = null;
            // The picker text splits on the tab separator, and the trailing one adds no entry.
            // With no * the value is matched exactly and quoted as a string:
            // "Comun.Gv_Banco_B1.Codigo = '0081'".
            Assert.True(((ILibDbSearchModule)vList).GetDataFromModule("Banco", ref vBancos, LibSearchDefaultValues.ToSearchParams(new LibSearch().CreateListOfParameter("Comun.Gv_Banco_B1.Codigo=0081" + LibText.ColumnSeparator()), null)));
            Assert.Equal("Banco Guayaquil", vBancos.SelectSingleNode("/GpData/GpResult/Nombre").InnerText);

            CuentaBancaria vStored = new clsCuentaBancariaNav().GetData(eProcessMessageType.SpName, "CuentaBancariaGET", Params("ConsecutivoCompania", 42, "Codigo", "C0001")).Single();
            vStored.NombreSucursal = "Centro";
            Assert.True(vView.UpdateRecord(vStored, eAccionSR.Modificar, out vMessage));
            vStored = new clsCuentaBancariaNav().GetData(eProcessMessageType.SpName, "CuentaBancariaGET", Params("ConsecutivoCompania", 42, "Codigo", "C0001")).Single();
            Assert.True(vView.DeleteRecord(vStored));
            Assert.Empty(List(vList, 42, "Saw.Gv_CuentaBancaria_B1", "Codigo"));
        }

        /// <summary>
        /// Writes one movement directly with Gp_MovimientoBancarioINS, outside the Ipl and outside
        /// a transaction; the type and origin are one character each.
        /// </summary>
        static void Movimiento(int valCompania, string valCuenta, decimal valMonto, string valTipo, string valGeneradoPor) {
            LibGpParams vParams = new LibGpParams();
            vParams.AddInInteger("ConsecutivoCompania", valCompania);
            vParams.AddInString("CodigoCtaBancaria", valCuenta, 5);
            vParams.AddInDecimal("Monto", valMonto, 2);
            vParams.AddInString("TipoDeMovimiento", valTipo, 1);
            vParams.AddInString("GeneradoPor", valGeneradoPor, 1);
            new LibDatabase().ExecSpNonQueryNonTransaction("Saw.Gp_MovimientoBancarioINS", vParams.Get());
        }

        [Fact]
        public void RecalculationSetsEachBalanceFromItsMovementsAndPettyCashIsSeen() {
            ILibView vView = new clsCuentaBancariaIpl(MemInfo(), Company(43));
            string vMessage;
            Assert.True(vView.InsertRecord(Cuenta(vView, "C0010", 81), out vMessage));
            Assert.True(vView.InsertRecord(Cuenta(vView, "C0020", 81), out vMessage));
            Movimiento(43, "C0010", 500m, "I", "");
            Movimiento(43, "C0010", 120.25m, "E", "");
            // GeneradoPor "R" is what makes C0020 answer true to
            // TieneMovimientosBancariosDeReposicionCajaChica below.
            Movimiento(43, "C0020", 80m, "I", "R");
            // A movement of company 44 on the same code; 379.75 shows the recalculation for 43
            // leaves it out.
            Movimiento(44, "C0010", 999m, "I", "");

            ICuentaBancariaPdn vPdn = new clsCuentaBancariaNav();
            Assert.True(vPdn.RecalculaSaldoCuentasBancarias(43));
            IList<CuentaBancaria> vCuentas = new clsCuentaBancariaNav().GetData(eProcessMessageType.SpName, "CuentaBancariaGET", Params("ConsecutivoCompania", 43));
            Assert.Equal(379.75m, vCuentas.Single(c => c.Codigo == "C0010").SaldoDisponible);
            Assert.Equal(80m, vCuentas.Single(c => c.Codigo == "C0020").SaldoDisponible);

            Assert.True(vPdn.TieneMovimientosBancariosDeReposicionCajaChica(43, "C0020"));
            Assert.False(vPdn.TieneMovimientosBancariosDeReposicionCajaChica(43, "C0010"));
            // C0010 has movements, so deleting it throws an alert naming Movimiento Bancario
            // instead of returning false.
            CyretraAlertException vError = Assert.Throws<CyretraAlertException>(() => vView.DeleteRecord(vCuentas.Single(c => c.Codigo == "C0010")));
            Assert.Contains("Movimiento Bancario", vError.Message);
        }
    }
}
