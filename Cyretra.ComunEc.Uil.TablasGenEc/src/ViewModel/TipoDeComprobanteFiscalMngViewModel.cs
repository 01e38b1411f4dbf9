/*
 * Lists and searches TipoDeComprobanteFiscal records and opens each one in a
 * TipoDeComprobanteFiscalViewModel. Data comes through clsTipoDeComprobanteFiscalNav, and the list
 * prints with a generic report fed by clsTipoDeComprobanteFiscalRpt.
 * InstallOrReInstallDataFromFile separately loads five tab-delimited common-table files in a fixed
 * order. It chooses a first install or a reinstall from the action and reports success only when
 * every import succeeds.
 */
using LibCyretra.Aos.UI.Mvvm;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Report;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.ARRpt.Reports;
using System.IO;
using LibCyretra.Aos.UI.Mvvm.Model;

namespace Cyretra.ComunEc.Uil.TablasGenEc.ViewModel {
    public class TipoDeComprobanteFiscalMngViewModel : LibMngViewModel<TipoDeComprobanteFiscalViewModel, TipoDeComprobanteFiscal> {
        public override string ModuleName { get { return "Tipo De Comprobante Fiscal"; } }
        /// <summary>
        /// The search title is built from ModuleName, giving "Buscar Tipo De Comprobante Fiscal",
        /// and rows are ordered by ConsecutivoTipoComprobante.
        /// </summary>
        public TipoDeComprobanteFiscalMngViewModel() {
            Title = "Buscar " + ModuleName;
            OrderByMember = "ConsecutivoTipoComprobante";
        }
        /// <summary>
        /// A null model is replaced by an empty TipoDeComprobanteFiscal, so the element view model
        /// always receives a model.
        /// </summary>
        protected override TipoDeComprobanteFiscalViewModel CreateNewElement(TipoDeComprobanteFiscal valModel, eAccionSR valAction) {
            if (valModel == null) {
                valModel = new TipoDeComprobanteFiscal();
            }
            return new TipoDeComprobanteFiscalViewModel(valModel, valAction);
        }
#pragma warning disable CS0436
        protected override ILibBusinessComponentWithSearch<System.Collections.Generic.IList<TipoDeComprobanteFiscal>, System.Collections.Generic.IList<TipoDeComprobanteFiscal>> GetBusinessComponent() {
            return new clsTipoDeComprobanteFiscalNav();
        }
#pragma warning restore CS0436
        protected override ILibReportInfo GetDataRetrievesInstance() {
            return new Cyretra.ComunEc.Brl.TablasGenEc.Reportes.clsTipoDeComprobanteFiscalRpt();
        }
        /// <summary>
        /// Lists print with the shared LibGenericList layout, which receives the module name, data
        /// source, grid formats and parameters unchanged.
        /// </summary>
        protected override ILibRpt GetReportForList(string valModuleName, ILibReportInfo valReportInfo, LibCollFieldFormatForGrid valFieldsFormat, LibGpParams valParams) {
            return new LibGenericList(valModuleName, valReportInfo, valFieldsFormat, valParams);
        }
        protected override void InitializeCommands() {
            base.InitializeCommands();
        }
        protected override void InitializeRibbon() {
            base.InitializeRibbon();
            if (RibbonData.TabDataCollection != null && RibbonData.TabDataCollection.Count > 0) {
            }
        }
        /// <summary>
        /// Imports these files from the country's common-tables folder, each with its own ImpEx
        /// class: SecuencialesDeTransacciones, TipoDeComprobanteFiscal, SecuencialesTransacciones,
        /// SustentoTributario and SustentoComprobante. Returns true only if all five imports return
        /// true.
        /// </summary>
        internal bool InstallOrReInstallDataFromFile(eAccionSR valAction) {
            bool vResult = false;
            string fileSecuencialesDeTransacciones;
            fileSecuencialesDeTransacciones = Path.Combine((LibWorkPaths.PathOfCommonTablesForCountry()), "SecuencialesDeTransacciones.txt");
            // Only eAccionSR.Instalar takes the InstallData path; every other action value goes to
            // ReInstallData. This first result is assigned outright and starts the running result.
            if (!(valAction == eAccionSR.Instalar)) {
#pragma warning disable CS0436
                vResult = LibImportExport.ReInstallData(fileSecuencialesDeTransacciones, "Secuenciales De Transacciones", new clsSecuencialesDeTransaccionesImpEx(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.TabDelimited));
#pragma warning restore CS0436
            } else {
#pragma warning disable CS0436
                vResult = LibImportExport.InstallData(fileSecuencialesDeTransacciones, "Secuenciales de Transacciones", new clsSecuencialesDeTransaccionesImpEx(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.TabDelimited));
#pragma warning restore CS0436
            }
            string fileTipoDeComprobanteFiscal;
            fileTipoDeComprobanteFiscal = Path.Combine((LibWorkPaths.PathOfCommonTablesForCountry()), "TipoDeComprobanteFiscal.txt");
            if (!(valAction == eAccionSR.Instalar)) {
#pragma warning disable CS0436
                // The import call sits left of &&, so it runs even after an earlier failure; with
                // vResult first, a false value would skip this file. For example, if the first
                // file fails, vResult is false, this file is still imported, and the final result
                // stays false.
                vResult = LibImportExport.ReInstallData(fileTipoDeComprobanteFiscal, "Tipo de Comprobante Fiscal", new clsTipoDeComprobanteFiscalImpEx(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.TabDelimited)) && vResult;
#pragma warning restore CS0436
            } else {
#pragma warning disable CS0436
                vResult = LibImportExport.InstallData(fileTipoDeComprobanteFiscal, "Tipo de Comprobante Fiscal", new clsTipoDeComprobanteFiscalImpEx(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.TabDelimited)) && vResult;
#pragma warning restore CS0436
            }
            string fileSecuenciales;
            // SecuencialesTransacciones.txt is a separate file from
            // SecuencialesDeTransacciones.txt above and is read with a different ImpEx class.
            fileSecuenciales = Path.Combine((LibWorkPaths.PathOfCommonTablesForCountry()), "SecuencialesTransacciones.txt");
            if (!(valAction == eAccionSR.Instalar)) {
#pragma warning disable CS0436
                vResult = LibImportExport.ReInstallData(fileSecuenciales, "Secuenciales Transacciones", new clsSecuencialesTransaccionesImpEx(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.TabDelimited)) && vResult;
#pragma warning restore CS0436
            } else {
#pragma warning disable CS0436
                vResult = LibImportExport.InstallData(fileSecuenciales, "Secuenciales Transacciones", new clsSecuencialesTransaccionesImpEx(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.TabDelimited)) && vResult;
#pragma warning restore CS0436
            }
            string fileSustentoTributario;
            fileSustentoTributario = Path.Combine((LibWorkPaths.PathOfCommonTablesForCountry()), "SustentoTributario.txt");
            if (!(valAction == eAccionSR.Instalar)) {
#pragma warning disable CS0436
                vResult = LibImportExport.ReInstallData(fileSustentoTributario, "Sustento Tributario", new clsSustentoTributarioImpEx(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.TabDelimited)) && vResult;
#pragma warning restore CS0436
            } else {
#pragma warning disable CS0436
                vResult = LibImportExport.InstallData(fileSustentoTributario, "Sustento Tributario", new clsSustentoTributarioImpEx(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.TabDelimited)) && vResult;
#pragma warning restore CS0436
            }
            string fileSustentoComprobante;
            fileSustentoComprobante = Path.Combine((LibWorkPaths.PathOfCommonTablesForCountry()), "SustentoComprobante.txt");
            if (!(valAction == eAccionSR.Instalar)) {
#pragma warning disable CS0436
                vResult = LibImportExport.ReInstallData(fileSustentoComprobante, "Sustento Comprobante", new clsSustentoDelComprobanteImpEx(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.TabDelimited)) && vResult;
#pragma warning restore CS0436
            } else {
#pragma warning disable CS0436
                vResult = LibImportExport.InstallData(fileSustentoComprobante, "Sustento Comprobante", new clsSustentoDelComprobanteImpEx(), LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.TabDelimited)) && vResult;
#pragma warning restore CS0436
            }
            return vResult;
        } 
    }
}
