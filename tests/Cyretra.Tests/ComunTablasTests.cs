/*
 * Drives four common tables, Banco, Ciudad, Pais and MonedaLocal, against the database through the
 * two classes their windows use. Each test clears a record from the Ipl's list and inserts it
 * through ILibView. It then checks that a second insert with the same key throws a
 * CyretraValidationException naming that key. Next it finds the row through the List class with
 * the Search helper, updates it, reads it again and deletes it. The Ipl and the List are separate
 * objects that share only the stored rows, so every check after a write reads through a fresh
 * search. Each test runs under HostTest's all-roles principal, and the assembly turns test
 * parallelization off, so tests that use the same database run one at a time.
 */
using System;
using System.Linq;
using System.Xml;
using Cyretra.Comun.Ccl.TablasGen;
using Cyretra.Comun.Uil.TablasGen;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Uil;
using Xunit;

namespace Cyretra.Tests {
    /// <summary>
    /// The maintenance that the wrappers' Execute opens, through the classes its windows call: the
    /// Ipl as the input window calls it, the list as the search window calls it.
    /// </summary>
    public class ComunTablasTests : HostTest {
        /// <summary>The rows the list's search finds where valColumn is valValue.</summary>
        static XmlDocument Search(ILibDbSearch valList, string valColumn, string valValue) {
            // GetData receives this by ref and the helper returns what it holds afterwards; the
            // tests take an absent row to be a document with no /GpData/GpResult node.
            XmlDocument vRows = null;
            // The filter is a single default search value on a view-qualified column, so
            // Search(vList, "Comun.Gv_Banco_B1.Codigo", "0032") asks only for the bank whose
            // Codigo is 0032; the empty first argument, false and typeof(string) are passed as
            // they stand.
            valList.GetData("", ref vRows, LibSearchDefaultValues.ToSearchParams(new[] { new LibSearchDefaultValues(valColumn, valValue, false, typeof(string)) }, null));
            return vRows;
        }

        [Fact]
        public void BancoThroughItsIplAndList() {
            clsBancoIpl vIpl = new clsBancoIpl();
            // The Ipl is used through ILibView because that is the interface the input window
            // calls for clear, insert, update and delete.
            ILibView vView = vIpl;
            string vMessage;
            // The record comes from the Ipl's own list, and Clear resets it before the test sets
            // only the fields the insert needs.
            Banco vRecord = vIpl.ListBanco[0];
            vView.Clear(vRecord);
            vRecord.Codigo = "0032";
            vRecord.Nombre = "Banco de Machala";
            Assert.True(vView.InsertRecord(vRecord, out vMessage));
            // A second insert with the same Codigo must throw rather than return false, and its
            // message must carry the repeated code.
            Assert.Contains("0032", Assert.Throws<CyretraValidationException>(() => vView.InsertRecord(new Banco { Codigo = "0032", Nombre = "Otro" }, out vMessage)).Message);

            clsBancoList vList = new clsBancoList();
            // Single also asserts that the search found exactly one row for the code.
            Banco vStored = vList.GetDataOfRow(Search(vList, "Comun.Gv_Banco_B1.Codigo", "0032")).Single();
            vStored.Nombre = "Banco de Machala S.A.";
            Assert.True(vView.UpdateRecord(vStored, eAccionSR.Modificar, out vMessage));
            vStored = vList.GetDataOfRow(Search(vList, "Comun.Gv_Banco_B1.Codigo", "0032")).Single();
            Assert.Equal("Banco de Machala S.A.", vStored.Nombre);
            Assert.True(vView.DeleteRecord(vStored));
            // After the delete the same search must come back with no result node at all.
            Assert.Null(Search(vList, "Comun.Gv_Banco_B1.Codigo", "0032").SelectSingleNode("/GpData/GpResult"));
        }

        [Fact]
        public void CiudadThroughItsIplAndList() {
            clsCiudadIpl vIpl = new clsCiudadIpl();
            ILibView vView = vIpl;
            string vMessage;
            Ciudad vRecord = vIpl.ListCiudad[0];
            vView.Clear(vRecord);
            vRecord.NombreCiudad = "Loja";
            Assert.True(vView.InsertRecord(vRecord, out vMessage));
            // The second city carries only NombreCiudad, so the refusal rests on the repeated name
            // alone.
            Assert.Contains("Loja", Assert.Throws<CyretraValidationException>(() => vView.InsertRecord(new Ciudad { NombreCiudad = "Loja" }, out vMessage)).Message);

            clsCiudadList vList = new clsCiudadList();
            Ciudad vStored = vList.GetDataOfRow(Search(vList, "Comun.Gv_Ciudad_B1.NombreCiudad", "Loja")).Single();
            // The stored row is saved unchanged, so an update that alters nothing must still
            // report success.
            Assert.True(vView.UpdateRecord(vStored, eAccionSR.Modificar, out vMessage));
            vStored = vList.GetDataOfRow(Search(vList, "Comun.Gv_Ciudad_B1.NombreCiudad", "Loja")).Single();
            Assert.True(vView.DeleteRecord(vStored));
            Assert.Null(Search(vList, "Comun.Gv_Ciudad_B1.NombreCiudad", "Loja").SelectSingleNode("/GpData/GpResult"));
        }

        [Fact]
        public void PaisThroughItsIplAndList() {
            clsPaisIpl vIpl = new clsPaisIpl();
            ILibView vView = vIpl;
            string vMessage;
            Pais vRecord = vIpl.ListPais[0];
            vView.Clear(vRecord);
            vRecord.Codigo = "PER";
            vRecord.Nombre = "Peru";
            Assert.True(vView.InsertRecord(vRecord, out vMessage));
            Assert.Contains("PER", Assert.Throws<CyretraValidationException>(() => vView.InsertRecord(new Pais { Codigo = "PER", Nombre = "Otro" }, out vMessage)).Message);

            clsPaisList vList = new clsPaisList();
            Pais vStored = vList.GetDataOfRow(Search(vList, "Comun.Gv_Pais_B1.Codigo", "PER")).Single();
            // The accented name checks that the non-ASCII character survives the update and the
            // read back.
            vStored.Nombre = "Perú";
            Assert.True(vView.UpdateRecord(vStored, eAccionSR.Modificar, out vMessage));
            vStored = vList.GetDataOfRow(Search(vList, "Comun.Gv_Pais_B1.Codigo", "PER")).Single();
            Assert.Equal("Perú", vStored.Nombre);
            Assert.True(vView.DeleteRecord(vStored));
            Assert.Null(Search(vList, "Comun.Gv_Pais_B1.Codigo", "PER").SelectSingleNode("/GpData/GpResult"));
        }

        [Fact]
        public void MonedaLocalThroughItsIplAndList() {
            clsMonedaLocalIpl vIpl = new clsMonedaLocalIpl();
            ILibView vView = vIpl;
            string vMessage;
            MonedaLocal vRecord = vIpl.ListMonedaLocal[0];
            vView.Clear(vRecord);
            vRecord.CodigoPais = "XPE";
            vRecord.FechaDeVigencia = new DateTime(1991, 7, 1);
            vRecord.CodigoMoneda = "PEN";
            vRecord.NombreMoneda = "Nuevo Sol";
            vRecord.SimboloMoneda = "S/.";
            vRecord.FactorDeConversion = 1000000;
            Assert.True(vView.InsertRecord(vRecord, out vMessage));
            // The twin repeats country, date and currency code but differs in name and factor; the
            // refusal names Fecha de Vigencia, so the duplicate check covers the date.
            MonedaLocal vTwin = new MonedaLocal { CodigoPais = "XPE", FechaDeVigencia = new DateTime(1991, 7, 1), CodigoMoneda = "PEN", NombreMoneda = "Sol", FactorDeConversion = 1 };
            Assert.Contains("Fecha de Vigencia", Assert.Throws<CyretraValidationException>(() => vView.InsertRecord(vTwin, out vMessage)).Message);

            clsMonedaLocalList vList = new clsMonedaLocalList();
            MonedaLocal vStored = vList.GetDataOfRow(Search(vList, "Comun.Gv_MonedaLocal_B1.CodigoPais", "XPE")).Single();
            // The factor of 1000000 must come back intact as the decimal 1000000m.
            Assert.Equal(1000000m, vStored.FactorDeConversion);
            vStored.SimboloMoneda = "S/";
            Assert.True(vView.UpdateRecord(vStored, eAccionSR.Modificar, out vMessage));
            vStored = vList.GetDataOfRow(Search(vList, "Comun.Gv_MonedaLocal_B1.CodigoPais", "XPE")).Single();
            Assert.Equal("S/", vStored.SimboloMoneda);
            Assert.True(vView.DeleteRecord(vStored));
            Assert.Null(Search(vList, "Comun.Gv_MonedaLocal_B1.CodigoPais", "XPE").SelectSingleNode("/GpData/GpResult"));
        }
    }
}
