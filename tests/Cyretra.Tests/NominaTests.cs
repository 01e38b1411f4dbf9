/*
 * Checks the payroll government tables through the classes their screens use. These are the Ipl as
 * ILibView for input, the List for search, the Nav for direct reads and actions, the ImpEx class
 * with LibImportExport for files, and MEF view models for installation. Listed returns one column
 * of every row. RoundTrip exports a table to a temp file, empties it, imports the file back and
 * returns the exported lines, so a test can check both the file's format and that its rows
 * survive. CalendarioSSO periods past the demo date limit are refused by the Ipl and the Nav and
 * left out by the import. The other tests cover required fields, rows an import finds already
 * stored, quoting and the Sunat installer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Cyretra.Nomina.Brl.TablasGob;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Uil.TablasGob;
using Cyretra.Nomina.Uil.TablasGob.ViewModel;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Brl.Contracts;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Uil;
using Xunit;

namespace Cyretra.Tests {
    /// <summary>The payroll tables' jobs from the classes the screens call, and their files.</summary>
    public class NominaTests : HostTest {
        /// <summary>
        /// With no default values the search is unfiltered, and the helper returns the inner text
        /// of one column for every GpResult row, so dates come back as text such as "02/03/2020".
        /// </summary>
        static string[] Listed(ILibDbSearch valList, string valColumn) {
            XmlDocument vRows = null;
            valList.GetData("", ref vRows, LibSearchDefaultValues.ToSearchParams(null, null));
            return vRows.SelectNodes("/GpData/GpResult/" + valColumn).Cast<XmlNode>().Select(n => n.InnerText).ToArray();
        }

        /// <summary>Exports the module's rows to a file, empties the table, and imports the file back.</summary>
        static string[] RoundTrip(string valModule, ILibImpExp valImpExp, string valTable, string valDelimiter) {
            // GetTempFileName creates the empty file the export writes into; the finally block
            // removes it whether or not the round trip succeeds.
            string vFile = Path.GetTempFileName();
            try {
                LibImportExport.ExportFile(vFile, valModule, valImpExp, valDelimiter);
                // The table is emptied between export and import, so whatever rows it holds
                // afterwards can only have come from the file.
                new LibCyretra.Aos.Dal.LibDatabase().Execute("DELETE FROM " + valTable);
                LibImportExport.ImportFile(vFile, valImpExp, valDelimiter, new LibProgressManager(), false);
                // The returned lines are what the export wrote, read with Encoding.Default, the
                // encoding the tests also use for the files they write themselves.
                return File.ReadAllLines(vFile, Encoding.Default);
            } finally {
                File.Delete(vFile);
            }
        }

        [Fact]
        public void CalendarioSSOThroughItsIplListAndFile() {
            clsCalendarioSSOIpl vIpl = new clsCalendarioSSOIpl();
            ILibView vView = vIpl;
            string vMessage;
            CalendarioSSO vRecord = vIpl.ListCalendarioSSO[0];
            vView.Clear(vRecord);
            vRecord.PeriodoDesde = new DateTime(2020, 3, 2);
            vRecord.PeriodoHasta = new DateTime(2020, 3, 29);
            vRecord.CantidadDesemanas = 4;
            vRecord.MesQueCorrespondeAsEnum = eMes.Marzo;
            Assert.True(vView.InsertRecord(vRecord, out vMessage));
            Assert.Contains("02/03/2020", Listed(new clsCalendarioSSOList(), "PeriodoDesde"));

            CalendarioSSO vFuture = new CalendarioSSO();
            vView.Clear(vFuture);
            // A period starting a week from today falls past the demo limit; the Ipl refuses it by
            // returning false with the restriction message, not by throwing.
            vFuture.PeriodoDesde = LibDate.Today().AddDays(7);
            vFuture.PeriodoHasta = LibDate.Today().AddDays(14);
            vFuture.CantidadDesemanas = 1;
            Assert.False(vView.InsertRecord(vFuture, out vMessage));
            Assert.Contains(LibCyretra.Aos.DefGen.LibDefGen.MessageDateRestrictionDemoProgram(), vMessage);

            // The expected comma line is start, end, weeks and month, with Marzo written as 3;
            // after the round trip only the 2020 period exists, because the future one was never
            // inserted.
            Assert.Contains("02/03/2020,29/03/2020,4,3", RoundTrip("CalendarioSSO", new clsCalendarioSSOImpEx(), "Nomina.CalendarioSSO", ","));
            // CalendarioSSOGET with no parameters returns every row, and Single holds only because
            // the table now has that one period.
            CalendarioSSO vStored = new clsCalendarioSSONav().GetData(eProcessMessageType.SpName, "CalendarioSSOGET", new StringBuilder()).Single();
            Assert.Equal(eMes.Marzo, vStored.MesQueCorrespondeAsEnum);
            vStored.CantidadDesemanas = 5;
            Assert.True(vView.UpdateRecord(vStored, eAccionSR.Modificar, out vMessage));
            // The delete uses a fresh read of the row rather than the record held before the
            // update.
            Assert.True(vView.DeleteRecord(new clsCalendarioSSONav().GetData(eProcessMessageType.SpName, "CalendarioSSOGET", new StringBuilder()).Single()));
        }

        [Fact]
        public void CalendarioSSOPeriodsPastTheDemoLimitPassNeitherTheNavNorTheImport() {
            CalendarioSSO vFuture = new CalendarioSSO();
            vFuture.Clear();
            vFuture.PeriodoDesde = new DateTime(2020, 6, 1);
            vFuture.PeriodoHasta = LibDate.Today().AddDays(7);
            vFuture.CantidadDesemanas = 1;
            // Called directly, the Nav throws a CyretraValidationException for a period whose end
            // is a week ahead, even though it starts in 2020.
            CyretraValidationException vError = Assert.Throws<CyretraValidationException>(() => new clsCalendarioSSONav().DoAction(new List<CalendarioSSO> { vFuture }, eAccionSR.Insertar));
            Assert.Contains(LibCyretra.Aos.DefGen.LibDefGen.MessageDateRestrictionDemoProgram(), vError.Message);
            string vFile = Path.GetTempFileName();
            // The same period goes in as a tab-delimited line, its end written with
            // LibConvert.ToStr so the file carries the date in the program's own text form; the
            // import is not expected to throw, only to leave the row out.
            File.WriteAllLines(vFile, new[] { "01/06/2020\t" + LibConvert.ToStr(vFuture.PeriodoHasta) + "\t1\t6" }, Encoding.Default);
            LibImportExport.ImportFile(vFile, new clsCalendarioSSOImpEx(), "\t", new LibProgressManager(), false);
            File.Delete(vFile);
            Assert.DoesNotContain("01/06/2020", Listed(new clsCalendarioSSOList(), "PeriodoDesde"));
        }

        [Fact]
        public void AgenteMaterialThroughItsIplListAndImport() {
            clsTablaAgenteMaterialIpl vIpl = new clsTablaAgenteMaterialIpl();
            ILibView vView = vIpl;
            string vMessage;
            TablaAgenteMaterial vRecord = new TablaAgenteMaterial();
            vView.Clear(vRecord);
            vRecord.Codigo = "AM01";
            // Without Descripcion the insert returns false and the message names the missing
            // description field.
            Assert.False(vView.InsertRecord(vRecord, out vMessage));
            Assert.Contains("Descripción del agente", vMessage);
            vRecord.Descripcion = "Máquinas";
            Assert.True(vView.InsertRecord(vRecord, out vMessage));
            Assert.Contains("AM01", Listed(new clsTablaAgenteMaterialList(), "Codigo"));
            string vFile = Path.GetTempFileName();
            // AM01 is already stored and AM02 is new.
            File.WriteAllLines(vFile, new[] { "AM02\tHerramientas", "AM01\tMáquinas" }, Encoding.Default);
            LibXmlResult vResult = LibImportExport.ImportFile(vFile, new clsTablaAgenteMaterialImpEx(), "\t", new LibProgressManager(), false);
            File.Delete(vFile);
            // The result reports AM01 in a detail whose Key is AM01 and whose text is "Ya existe",
            // and the import still adds AM02, as the next check shows.
            Assert.Contains(vResult.Details, d => (string)d.Attribute("Key") == "AM01" && d.Value == "Ya existe");
            // Sorted because the order of the list is not what is being checked.
            Assert.Equal(new[] { "AM01", "AM02" }, Listed(new clsTablaAgenteMaterialList(), "Codigo").OrderBy(c => c).ToArray());
        }

        [Fact]
        public void NaturalezaDeLaLesionThroughItsIplAndFile() {
            clsTablaNaturalezaDeLaLesionIpl vIpl = new clsTablaNaturalezaDeLaLesionIpl();
            ILibView vView = vIpl;
            string vMessage;
            TablaNaturalezaDeLaLesion vRecord = vIpl.ListTablaNaturalezaDeLaLesion[0];
            vView.Clear(vRecord);
            vRecord.Codigo = "NL01";
            vRecord.Descripcion = "Fractura";
            Assert.True(vView.InsertRecord(vRecord, out vMessage));
            // With a tab delimiter the exported line is the code and the description separated by
            // a tab.
            Assert.Contains("NL01\tFractura", RoundTrip("NaturalezaDeLaLesion", new clsTablaNaturalezaDeLaLesionImpEx(), "Nomina.TablaNaturalezaDeLaLesion", "\t"));
            Assert.Contains("NL01", Listed(new clsTablaNaturalezaDeLaLesionList(), "Codigo"));
        }

        [Fact]
        public void OcupacionLopcymatThroughItsIplAndFile() {
            clsTablaOcupacionLopcymatIpl vIpl = new clsTablaOcupacionLopcymatIpl();
            ILibView vView = vIpl;
            string vMessage;
            TablaOcupacionLopcymat vRecord = vIpl.ListTablaOcupacionLopcymat[0];
            vView.Clear(vRecord);
            vRecord.Codigo = "OL01";
            vRecord.Descripcion = "Albañil";
            Assert.True(vView.InsertRecord(vRecord, out vMessage));
            Assert.Contains("OL01\tAlbañil", RoundTrip("OcupacionLopcymat", new clsTablaOcupacionLopcymatImpEx(), "Nomina.TablaOcupacionLopcymat", "\t"));
            Assert.Contains("OL01", Listed(new clsTablaOcupacionLopcymatList(), "Codigo"));
            // Params builds the Codigo parameter the GET procedure filters on.
            Assert.Equal("Albañil", new clsTablaOcupacionLopcymatNav().GetData(eProcessMessageType.SpName, "TablaOcupacionLopcymatGET", Params("Codigo", "OL01")).Single().Descripcion);
        }

        [Fact]
        public void TipoDeAccidenteThroughItsIplAndFile() {
            clsTablaTipoDeAccidenteIpl vIpl = new clsTablaTipoDeAccidenteIpl();
            ILibView vView = vIpl;
            string vMessage;
            TablaTipoDeAccidente vRecord = vIpl.ListTablaTipoDeAccidente[0];
            vView.Clear(vRecord);
            vRecord.Codigo = "TA01";
            vRecord.Descripcion = "Golpe, contusión por objeto";
            Assert.True(vView.InsertRecord(vRecord, out vMessage));
            // With a comma delimiter, the description containing a comma is written in double
            // quotes, and the read that follows shows the quotes are gone once the file is
            // imported.
            Assert.Contains("TA01,\"Golpe, contusión por objeto\"", RoundTrip("TipoDeAccidente", new clsTablaTipoDeAccidenteImpEx(), "Nomina.TablaTipoDeAccidente", ","));
            TablaTipoDeAccidente vStored = new clsTablaTipoDeAccidenteNav().GetData(eProcessMessageType.SpName, "TablaTipoDeAccidenteGET", Params("Codigo", "TA01")).Single();
            Assert.Equal("Golpe, contusión por objeto", vStored.Descripcion);
            vStored.Descripcion = "Caída de altura";
            Assert.True(vView.UpdateRecord(vStored, eAccionSR.Modificar, out vMessage));
            Assert.True(vView.DeleteRecord(new clsTablaTipoDeAccidenteNav().GetData(eProcessMessageType.SpName, "TablaTipoDeAccidenteGET", Params("Codigo", "TA01")).Single()));
        }

        [Fact]
        public void OcupacionSunatInstallsReinstallsAndKeepsItsRowsWhereOcepreFindsNoFile() {
            CompositionContainer vContainer = new CompositionContainer(new TypeCatalog(typeof(TablaOcupacionOcepreMngViewModel), typeof(TablaOcupacionSunatMngViewModel)));
            // The parts are ordered by type name, so Ocepre comes before Sunat; the array expects
            // Ocepre's InstallFromFile to return false and Sunat's to return true.
            Assert.Equal(new[] { false, true }, vContainer.GetExportedValues<ILibMefInstallValues>().OrderBy(p => p.GetType().Name).Select(p => p.InstallFromFile()).ToArray());
            TablaOcupacionSunatMngViewModel vSunat = new TablaOcupacionSunatMngViewModel();
            // The test calls this before each check of Items, including after the reinstall and
            // after the save.
            vSunat.ExecuteSearchAndInitLookAndFeel();
            Assert.Contains(vSunat.Items, i => i.Codigo == "221101" && i.SectorPrivado && i.SectorPublico);
            Assert.DoesNotContain(vSunat.Items, i => i.Codigo.Length == 4);

            // The row is deleted straight from the Ocepre table; the check after the reinstall
            // expects code 111001 to be listed by the Sunat view model again.
            new LibCyretra.Aos.Dal.LibDatabase().Execute("DELETE FROM Nomina.TablaOcupacionOcepre WHERE Codigo = '111001'");
            vSunat.ReinstallCommand.Execute(null);
            vSunat.ExecuteSearchAndInitLookAndFeel();
            Assert.Contains(vSunat.Items, i => i.Codigo == "111001");

            TablaOcupacionSunatViewModel vNew = vSunat.Open(null, eAccionSR.Insertar);
            vNew.Codigo = "999999";
            // A new item with only a code fails validation on Save; with a description added, Save
            // returns true and the code appears in the refreshed list.
            Assert.Throws<CyretraValidationException>(() => vNew.Save());
            vNew.Descripcion = "Ocupación de prueba";
            Assert.True(vNew.Save());
            vSunat.ExecuteSearchAndInitLookAndFeel();
            Assert.Contains(vSunat.Items, i => i.Codigo == "999999");
        }
    }
}
