/*
 * Runs the Ecuador general tables end to end through the classes their screens use. Ipl classes
 * insert, update and delete; List classes run stored-procedure searches and feed list reports; Nav
 * classes read stored rows back; ImpExp classes write and read tab-separated files; manager view
 * models are also found as MEF parts. Most tests follow the same cycle: write a row, read it back
 * by another path to prove it was stored, change it, delete it, and check that a search no longer
 * returns it. Searches return an XmlDocument whose rows sit under /GpData/GpResult, and Column
 * turns one child element of those rows into strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Cyretra.ComunEc.Brl.TablasGenEc;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Dal.TablasGenEc;
using Cyretra.ComunEc.Uil.TablasGenEc;
using Cyretra.ComunEc.Uil.TablasGenEc.ViewModel;
using LibCyretra.Aos.ARRpt.Reports;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Brl.Contracts;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Uil;
using Xunit;

namespace Cyretra.Tests {
    /// <summary>The Ecuador tables' jobs from the classes the screens call: Ipl, search list, view models, MEF parts.</summary>
    public class TablasGenEcScreenTests : HostTest {
        /// <summary>
        /// Runs the named search procedure on a List class and returns the document that GetData
        /// fills through its ref argument. The criteria become search parameters with null as the
        /// second argument. With no criteria, only an empty parameter set is passed.
        /// </summary>
        static XmlDocument Search(ILibDbSearch valList, string valQuery, params LibSearchDefaultValues[] valCriteria) {
            // Starts as null because GetData assigns it through ref; if the list never assigns it,
            // the caller gets null.
            XmlDocument vRows = null;
            valList.GetData(valQuery, ref vRows, LibSearchDefaultValues.ToSearchParams(valCriteria, null));
            return vRows;
        }

        /// <summary>
        /// Takes the inner text of every element with this name under /GpData/GpResult, in document
        /// order. An absent column or an empty result gives an empty array, which is what
        /// Assert.Empty and DoesNotContain check after a delete.
        /// </summary>
        static string[] Column(XmlDocument valRows, string valColumn) {
            return valRows.SelectNodes("/GpData/GpResult/" + valColumn).Cast<XmlNode>().Select(n => n.InnerText).ToArray();
        }

        /// <summary>
        /// Builds the generic list report for the module from the list's own data-retrieval
        /// instance and joins one of its columns with commas. Callers therefore test membership
        /// with Contains on a single string.
        /// </summary>
        static string ReportColumn(ILibDbSearch valList, string valModule, string valColumn) {
            return string.Join(",", Column(new LibGenericList(valModule, valList.GetDataRetrievesInstance(), new LibCollFieldFormatForGrid(), null).Data(), valColumn));
        }

        [Fact]
        public void ContadorThroughItsIplListAndReport() {
            // The Ipl is built for company 31, and the assertion after Clear shows that new
            // records are stamped with that company.
            clsContadorIpl vIpl = new clsContadorIpl(MemInfo(), Company(31));
            ILibView vView = vIpl;
            string vMessage;
            // The test works on the record at index 0 of the Ipl's own list; Clear resets that
            // object in place.
            Contador vRecord = vIpl.ListContador[0];
            vView.Clear(vRecord);
            Assert.Equal(31, vRecord.ConsecutivoCompania);
            // Clear also fills the next free sequential for the company, which here is the first
            // one, 1.
            Assert.Equal(1, vRecord.ConsecutivoContador);
            vRecord.NumeroRUC = "1712345678001";
            vRecord.Nombre = "Carla Ortiz";
            Assert.True(vView.InsertRecord(vRecord, out vMessage));
            // After one row with sequential 1 is inserted, NextSequential gives 1 + 1 = 2, so it
            // reads stored rows rather than the working record.
            Assert.Equal(2, vView.NextSequential("ConsecutivoContador"));

            ILibDbSearch vList = new clsContadorList(MemInfo(), Company(31));
            // The company filter names the column as the search view qualifies it, passes the
            // value as text and declares its type as int.
            XmlDocument vRows = Search(vList, "dbo.Gp_ContadorSCH", new LibSearchDefaultValues("dbo.Gv_Contador_B1.ConsecutivoCompania", "31", false, typeof(int)));
            Assert.Equal(new[] { "Carla Ortiz" }, Column(vRows, "Nombre"));
            // The report gets its data through its own retrieval instance, so finding the name
            // here shows that the list and its report read the same rows.
            Assert.Contains("Carla Ortiz", ReportColumn(vList, "Contador", "Nombre"));

            // Reads the row by its key, company plus sequential, so the update works on the stored
            // copy and not on the object the Ipl inserted.
            Contador vStored = new clsContadorNav().GetData(eProcessMessageType.SpName, "ContadorGET", Params("ConsecutivoCompania", 31, "ConsecutivoContador", 1)).Single();
            vStored.NumeroRNC = "RNC-1";
            Assert.True(vView.UpdateRecord(vStored, eAccionSR.Modificar, out vMessage));
            // Only this second read proves that the change reached storage.
            vStored = new clsContadorNav().GetData(eProcessMessageType.SpName, "ContadorGET", Params("ConsecutivoCompania", 31, "ConsecutivoContador", 1)).Single();
            Assert.Equal("RNC-1", vStored.NumeroRNC);
            Assert.True(vView.DeleteRecord(vStored));
            // This search has no company criterion, so the absence check covers every company's
            // rows.
            Assert.DoesNotContain("Carla Ortiz", Column(Search(vList, "dbo.Gp_ContadorSCH"), "Nombre"));
        }

        [Fact]
        public void RepresentanteLegalThroughItsIplAndList() {
            clsRepresentanteLegalIpl vIpl = new clsRepresentanteLegalIpl(MemInfo(), Company(32));
            ILibView vView = vIpl;
            string vMessage;
            // The working record comes from the Ipl's list, as in the Contador test.
            RepresentanteLegal vRecord = vIpl.ListRepresentanteLegal[0];
            vView.Clear(vRecord);
            vRecord.Nombre = "Pedro Páez";
            Assert.True(vView.InsertRecord(vRecord, out vMessage));
            vView.Clear(vRecord);
            // Clearing again after the insert gives 2, so Clear recomputes Consecutivo from the
            // stored rows: one row with 1 gives 2.
            Assert.Equal(2, vRecord.Consecutivo);

            ILibDbSearch vList = new clsRepresentanteLegalList(MemInfo(), Company(32));
            XmlDocument vRows = Search(vList, "dbo.Gp_RepresentanteLegalSCH", new LibSearchDefaultValues("dbo.Gv_RepresentanteLegal_B1.ConsecutivoCompania", "32", false, typeof(int)));
            // The stored row keeps Consecutivo 1 even though the working record now reads 2, so
            // the search reflects storage, not the Ipl's object.
            Assert.Equal(new[] { "1" }, Column(vRows, "Consecutivo"));
            Assert.Contains("Pedro", ReportColumn(vList, "Representante Legal", "Nombre"));

            RepresentanteLegal vStored = new clsRepresentanteLegalNav().GetData(eProcessMessageType.SpName, "RepresentanteLegalGET", Params("ConsecutivoCompania", 32, "Consecutivo", 1)).Single();
            vStored.Lugar = "Quito";
            Assert.True(vView.UpdateRecord(vStored, eAccionSR.Modificar, out vMessage));
            vStored = new clsRepresentanteLegalNav().GetData(eProcessMessageType.SpName, "RepresentanteLegalGET", Params("ConsecutivoCompania", 32, "Consecutivo", 1)).Single();
            Assert.Equal("Quito", vStored.Lugar);
            Assert.True(vView.DeleteRecord(vStored));
            // Unlike the Contador check, this post-delete search is limited to company 32 and
            // expects no rows at all.
            Assert.Empty(Column(Search(vList, "dbo.Gp_RepresentanteLegalSCH", new LibSearchDefaultValues("dbo.Gv_RepresentanteLegal_B1.ConsecutivoCompania", "32", false, typeof(int))), "Consecutivo"));
        }

        [Fact]
        public void ParaisoFiscalThroughItsIplListAndFile() {
            // This Ipl takes no company, its procedures sit in the ComunEc schema, and the GET
            // reads below key a row by Codigo plus CodigoPaisDIMM.
            ILibView vView = new clsParaisoFiscalIpl();
            string vMessage;
            ParaisoFiscal vRecord = new ParaisoFiscal();
            vView.Clear(vRecord);
            vRecord.Codigo = "X09";
            vRecord.CodigoPaisDIMM = "136";
            vRecord.Nombre = "Gran Caimán";
            vRecord.FechaInicio = new DateTime(2018, 1, 1);
            vRecord.FechaFin = new DateTime(2019, 12, 31);
            Assert.True(vView.InsertRecord(vRecord, out vMessage));
            ILibDbSearch vList = new clsParaisoFiscalList();
            // The name criterion passes true where the company filters pass false, and the leading
            // word alone finds the row.
            Assert.Contains("X09", Column(Search(vList, "ComunEc.Gp_ParaisoFiscalSCH", new LibSearchDefaultValues("Nombre", "Gran", true, typeof(string))), "Codigo"));

            // GetTempFileName creates an empty file on disk, which the export then fills and
            // File.Delete later removes.
            string vFile = Path.GetTempFileName();
            // ExportFile returns more than zero when rows were written, and the tab separator is
            // the one the expected line below uses.
            Assert.True(LibImportExport.ExportFile(vFile, "ParaisoFiscal", new clsParaisoFiscalImpExp(), "\t") > 0);
            // Each exported line holds code, name, country code and the two dates as
            // day/month/year. Encoding.Default is passed when reading so the accented name
            // compares equal.
            Assert.Contains("X09\tGran Caimán\t136\t01/01/2018\t31/12/2019", File.ReadAllLines(vFile, Encoding.Default));
            // These reads use SpNativeQueryST, unlike the SpName reads of the company-scoped
            // tables.
            vRecord = new clsParaisoFiscalNav().GetData(eProcessMessageType.SpNativeQueryST, "ParaisoFiscalGET", Params("Codigo", "X09", "CodigoPaisDIMM", "136")).Single();
            vRecord.Nombre = "Islas Caimán";
            Assert.True(vView.UpdateRecord(vRecord, eAccionSR.Modificar, out vMessage));
            vRecord = new clsParaisoFiscalNav().GetData(eProcessMessageType.SpNativeQueryST, "ParaisoFiscalGET", Params("Codigo", "X09", "CodigoPaisDIMM", "136")).Single();
            Assert.Equal("Islas Caimán", vRecord.Nombre);
            // The row is deleted before the earlier file is imported, so the import has to
            // recreate it. The final read checks that it came back with the end date from the
            // file, not the edited name.
            Assert.True(vView.DeleteRecord(vRecord));
            LibImportExport.ImportFile(vFile, new clsParaisoFiscalImpExp(), "\t", new LibProgressManager(), false);
            // Exporting again after the import checks that the table still yields rows before the
            // temp file is removed.
            Assert.True(LibImportExport.ExportFile(vFile, "ParaisoFiscal", new clsParaisoFiscalImpExp(), "\t") > 0);
            File.Delete(vFile);
            Assert.Equal(new DateTime(2019, 12, 31), new clsParaisoFiscalNav().GetData(eProcessMessageType.SpNativeQueryST, "ParaisoFiscalGET", Params("Codigo", "X09", "CodigoPaisDIMM", "136")).Single().FechaFin);
        }

        [Fact]
        public void PaisDIMMThroughItsMefPartAndViewModels() {
            // A container built from just these two types yields the parts that export
            // ILibMefInstallValues, and every InstallFromFile must return true. The later check
            // for code 593 finds a row this test never inserts.
            CompositionContainer vContainer = new CompositionContainer(new TypeCatalog(typeof(PaisDIMMMngViewModel), typeof(TablaDeRetencionISLRMngViewModel)));
            Assert.True(vContainer.GetExportedValues<ILibMefInstallValues>().All(p => p.InstallFromFile()));

            PaisDIMMMngViewModel vMng = new PaisDIMMMngViewModel();
            // The first ribbon group must hold exactly these two controls; sorting the labels
            // makes the check independent of their order.
            Assert.Equal(new[] { "Consultar", "Reinstalar" }, vMng.RibbonData.TabDataCollection[0].GroupDataCollection[0].ControlDataCollection.Select(c => c.Label).OrderBy(l => l).ToArray());
            // Opening with a null model and Insertar gives a new view model. After Save, the row
            // is already in the manager's Items without a new search.
            PaisDIMMViewModel vNew = vMng.Open(null, eAccionSR.Insertar);
            vNew.Codigo = "099";
            vNew.Nombre = "Bermudas";
            Assert.True(vNew.Save());
            Assert.Contains(vMng.Items, i => i.Codigo == "593");
            Assert.Contains(vMng.Items, i => i.Nombre == "Bermudas");
            vMng.CurrentItem = vMng.Items.Single(i => i.Codigo == "099");
            // The edit view model is opened on the selected item's model, so Save changes that
            // row.
            PaisDIMMViewModel vEdit = vMng.Open(vMng.CurrentItem.Model, eAccionSR.Modificar);
            vEdit.Nombre = "Islas Bermudas";
            Assert.True(vEdit.Save());
            // Delete uses the same Open-then-Save path as insert and update, with the Eliminar
            // action.
            Assert.True(vMng.Open(vEdit.Model, eAccionSR.Eliminar).Save());
            // Items are reloaded explicitly before the absence check.
            vMng.ExecuteSearchAndInitLookAndFeel();
            Assert.DoesNotContain(vMng.Items, i => i.Codigo == "099");
            // The added criterion narrows ReportOfList to code 593, whose single row carries the
            // name checked below.
            vMng.SearchCriteria.Add(new LibSearchDefaultValues("Codigo", "593", false, typeof(string)));
            Assert.Equal(new[] { "Ecuador" }, Column(vMng.ReportOfList().Data(), "Nombre"));
        }

        [Fact]
        public void TablaDeRetencionISLRInstallsReinstallsAndKeepsItsRowsFromTheIpl() {
            TablaDeRetencionISLRMngViewModel vMng = new TablaDeRetencionISLRMngViewModel();
            // Emptying the table with SQL first means the install starts from nothing, so the
            // three codes below come only from its file.
            new LibDatabase().Execute("DELETE FROM ComunEc.TablaDeRetencionISLR");
            Assert.True(((ILibMefInstallValues)vMng).InstallFromFile());
            vMng.ExecuteSearchAndInitLookAndFeel();
            // The exact order of the three codes is part of the check, and Items[1] is the row
            // with code 312.
            Assert.Equal(new[] { "303", "312", "332" }, vMng.Items.Select(i => i.Codigo).ToArray());
            Assert.Equal(1.75m, vMng.Items[1].PorcentajeRetencion);

            // Reinstall is disabled outside advanced mode. The flag is static, so finally resets
            // it even if Execute throws, which leaves other tests in normal mode.
            Assert.False(vMng.ReinstallCommand.CanExecute(null));
            LibDefGen.ProgramIsInAdvancedWay = true;
            try {
                vMng.ReinstallCommand.Execute(null);
            } finally {
                LibDefGen.ProgramIsInAdvancedWay = false;
            }
            vMng.ExecuteSearchAndInitLookAndFeel();
            // After the reinstall there are still three rows, not six, so reinstalling replaces
            // the rows instead of adding to them.
            Assert.Equal(3, vMng.Items.Count);

            clsTablaDeRetencionISLRIpl vIpl = new clsTablaDeRetencionISLRIpl();
            ILibView vView = vIpl;
            string vMessage;
            TablaDeRetencionISLR vRecord = vIpl.ListTablaDeRetencionISLR[0];
            vView.Clear(vRecord);
            vRecord.Codigo = "340";
            vRecord.Concepto = "Otras retenciones";
            vRecord.FechaDeInicio = new DateTime(2020, 1, 1);
            vRecord.FechaDeFinalizacion = new DateTime(2020, 12, 31);
            Assert.True(vView.InsertRecord(vRecord, out vMessage));
            Assert.Contains("340", Column(Search(new clsTablaDeRetencionISLRList(), "ComunEc.Gp_TablaDeRetencionISLRSCH"), "Codigo"));
            // The manager's list report searches with the same procedure that the List class uses.
            Assert.Equal("ComunEc.Gp_TablaDeRetencionISLRSCH", ((LibGenericList)vMng.ReportOfList()).SpSearchName);
            // GET is called with an empty parameter builder and the row is picked by Codigo in
            // memory, so each call reads the whole table.
            Func<TablaDeRetencionISLR> vStored = () => new clsTablaDeRetencionISLRNav().GetData(eProcessMessageType.SpName, "TablaDeRetencionISLRGET", new StringBuilder()).Single(r => r.Codigo == "340");
            vRecord = vStored();
            vRecord.PorcentajeRetencion = 8;
            Assert.True(vView.UpdateRecord(vRecord, eAccionSR.Modificar, out vMessage));
            // The int 8 assigned above is widened to decimal, so it reads back as 8m.
            Assert.Equal(8m, vStored().PorcentajeRetencion);
            Assert.True(vView.DeleteRecord(vStored()));
            Assert.DoesNotContain("340", Column(Search(new clsTablaDeRetencionISLRList(), "ComunEc.Gp_TablaDeRetencionISLRSCH"), "Codigo"));
        }

        [Fact]
        public void TipoDeComprobanteFiscalThroughItsViewModels() {
            TipoDeComprobanteFiscalMngViewModel vMng = new TipoDeComprobanteFiscalMngViewModel();
            TipoDeComprobanteFiscalViewModel vNew = null;
            // CreateCommand hands out the new view model only through InputOpened, so the handler
            // must be attached before Execute; without it vNew stays null.
            vMng.InputOpened += v => vNew = (TipoDeComprobanteFiscalViewModel)v;
            vMng.CreateCommand.Execute(null);
            vNew.Codigo = "41";
            vNew.Descripcion = "Comprobante de venta emitido por reembolso";
            // Both detail lists are filled on the model before Save.
            vNew.Model.DetailSustentoTributario.Add(new SustentoTributario { ConsecutivoSustento = 1, CodigoSustento = "01" });
            vNew.Model.DetailSecuencialesTransacciones.Add(new SecuencialesTransacciones { ConsecutivoDeTransacciones = 2, CodigoTransacciones = "02" });
            Assert.True(vNew.Save());
            TipoDeComprobanteFiscalViewModel vStored = vMng.Items.Single(i => i.Codigo == "41");
            TipoDeComprobanteFiscalViewModel vEdit = vMng.Open(vStored.Model, eAccionSR.Modificar);
            // The reopened edit holds exactly one row in each detail list, so Save stored the
            // header together with its details.
            Assert.Equal("01", vEdit.Model.DetailSustentoTributario.Single().CodigoSustento);
            Assert.Equal("02", vEdit.Model.DetailSecuencialesTransacciones.Single().CodigoTransacciones);
            vEdit.Descripcion = "Reembolso";
            Assert.True(vEdit.Save());
            Assert.True(vMng.Open(vEdit.Model, eAccionSR.Eliminar).Save());
            vMng.ExecuteSearchAndInitLookAndFeel();
            Assert.DoesNotContain(vMng.Items, i => i.Codigo == "41");
        }

        [Fact]
        public void SustentoDelComprobanteThroughItsIplAndList() {
            clsSustentoDelComprobanteIpl vIpl = new clsSustentoDelComprobanteIpl();
            ILibView vView = vIpl;
            string vMessage;
            SustentoDelComprobante vRecord = vIpl.ListSustentoDelComprobante[0];
            // The value is taken before Clear and must equal the Consecutivo that Clear assigns,
            // so the test holds whatever rows already exist.
            int vNext = (int)vView.NextSequential("Consecutivo");
            vView.Clear(vRecord);
            Assert.Equal(vNext, vRecord.Consecutivo);
            vRecord.Codigo = "77";
            vRecord.TipoDeSustento = "Reembolso como intermediario";
            Assert.True(vView.InsertRecord(vRecord, out vMessage));
            Assert.Contains("77", Column(Search(new clsSustentoDelComprobanteList(), "ComunEc.Gp_SustentoDelComprobanteSCH"), "Codigo"));
            Assert.Contains("77", ReportColumn(new clsSustentoDelComprobanteList(), "SustentoDelComprobante", "Codigo"));

            Func<SustentoDelComprobante> vStored = () => new clsSustentoDelComprobanteNav().GetData(eProcessMessageType.SpName, "SustentoDelComprobanteGET", Params("Consecutivo", vNext)).Single();
            vRecord = vStored();
            vRecord.TipoDeSustento = "Reembolso";
            Assert.True(vView.UpdateRecord(vRecord, eAccionSR.Modificar, out vMessage));
            Assert.Equal("Reembolso", vStored().TipoDeSustento);
            // A SustentoTributario row that points at this Consecutivo puts the record in use. The
            // Insert call passes null as its second argument.
            new clsSustentoTributarioNav().Insert(new List<SustentoTributario> { new SustentoTributario { ConsecutivoTipoComprobante = 801, ConsecutivoSustento = vNext, CodigoSustento = "77" } }, null);
            // A delete of a record still in use throws CyretraAlertException instead of returning
            // false.
            Assert.Throws<CyretraAlertException>(() => vView.DeleteRecord(vStored()));
            // Emptying the whole SustentoTributario table removes the reference, and the same
            // delete then succeeds.
            new LibDatabase().Execute("DELETE FROM ComunEc.SustentoTributario");
            Assert.True(vView.DeleteRecord(vStored()));
        }

        [Fact]
        public void SecuencialesDeTransaccionesThroughItsIplAndFile() {
            clsSecuencialesDeTransaccionesIpl vIpl = new clsSecuencialesDeTransaccionesIpl();
            ILibView vView = vIpl;
            string vMessage;
            SecuencialesDeTransacciones vRecord = vIpl.ListSecuencialesDeTransacciones[0];
            vView.Clear(vRecord);
            vRecord.Codigo = "99";
            vRecord.CodigoTipoTransaccion = "V";
            vRecord.CodigoDeIdentificacion = "F";
            Assert.True(vView.InsertRecord(vRecord, out vMessage));

            string vFile = Path.GetTempFileName();
            // Here the module name has spaces and the export count is not checked; only the
            // written line is.
            LibImportExport.ExportFile(vFile, "Secuenciales De Transacciones", new clsSecuencialesDeTransaccionesImpEx(), "\t");
            Assert.Contains("99\tV\tF", File.ReadAllLines(vFile));
            // The file is imported back while the row still exists. If that left a duplicate, the
            // Single calls below would throw on two rows with code 99.
            LibImportExport.ImportFile(vFile, new clsSecuencialesDeTransaccionesImpEx(), "\t", new LibProgressManager(), false);
            File.Delete(vFile);
            // GET takes an empty parameter builder, and each call of this delegate rereads every
            // row.
            Func<IList<SecuencialesDeTransacciones>> vRows = () => new clsSecuencialesDeTransaccionesNav().GetData(eProcessMessageType.SpName, "SecuencialesDeTransaccionesGET", new StringBuilder());
            vRecord = vRows().Single(r => r.Codigo == "99");
            vRecord.CodigoTipoTransaccion = "C";
            Assert.True(vView.UpdateRecord(vRecord, eAccionSR.Modificar, out vMessage));
            Assert.Equal("C", vRows().Single(r => r.Codigo == "99").CodigoTipoTransaccion);
            Assert.True(vView.DeleteRecord(vRows().Single(r => r.Codigo == "99")));
            Assert.DoesNotContain(vRows(), r => r.Codigo == "99");
        }

        [Fact]
        public void ViewModelChecksGiveTheirMessages() {
            PaisDIMMViewModel vPais = new PaisDIMMMngViewModel().Open(null, eAccionSR.Insertar);
            // The indexer returns a field's validation message by property name. An empty Codigo
            // gives the required-field text, and Save then throws CyretraValidationException.
            Assert.Equal("El campo Código es requerido.", vPais["Codigo"]);
            Assert.Throws<CyretraValidationException>(() => vPais.Save());

            TablaDeRetencionISLRViewModel vIslr = new TablaDeRetencionISLRMngViewModel().Open(null, eAccionSR.Insertar);
            // An end date one day after today breaks the date restriction. The expected text comes
            // from the same LibDefGen helper, given the field's display name.
            vIslr.FechaDeFinalizacion = LibDate.Today().AddDays(1);
            Assert.Equal(LibDefGen.TooltipMessageDateRestrictionDemoProgram("Fecha De Finalizacion"), vIslr["FechaDeFinalizacion"]);
        }
    }
}
