// The shell's part, and no more: it puts the principal and the global values in place, installs
// the tables, and offers each entry point of the plug-ins (menus, MEF parts, wrappers).
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Brl.Contracts;
using LibCyretra.Aos.Dal.Contracts;
using LibCyretra.Aos.UI.Contracts;
using LibCyretra.Aos.UI.Wpf;

namespace Cyretra.Example {
    /// <summary>
    /// Main installs a principal that holds every role, on the thread and as the AppDomain default,
    /// so the plug-ins' PrincipalPermission demands and IsInRole checks pass. It then builds the
    /// global XML documents, makes a MEF container from the listed assemblies, installs the tables
    /// and opens MainWindow with the globals and the UI parts. The same globals dictionary reaches
    /// both the parts and the multi-file menus. Every button action runs inside a handler that
    /// shows any exception instead of ending the application.
    /// </summary>
    static class Program {
        /// <summary>
        /// MEF finds exported parts only in these assemblies; each typeof names one type only to
        /// reach its assembly.
        /// </summary>
        static readonly Assembly[] PlugIns = {
            typeof(Cyretra.ComunEc.Dal.TablasGenEc.clsContadorED).Assembly,
            typeof(Cyretra.ComunEc.Uil.TablasGenEc.clsContadorMenu).Assembly,
            typeof(Cyretra.Nomina.Uil.TablasGob.clsCalendarioSSOMenu).Assembly,
            typeof(Cyretra.Comun.Uil.TablasGen.clsBancoMenu).Assembly,
            typeof(Cyretra.Dna.Wrp.TablasGen.wrpBanco).Assembly
        };

        /// <summary>
        /// WPF windows and Application need a single-threaded apartment; without this attribute,
        /// creating the window fails.
        /// </summary>
        [STAThread]
        static void Main() {
            // The identity must be a CustomIdentity, because data components cast
            // Thread.CurrentPrincipal.Identity to it to read the operator's login.
            IPrincipal vPrincipal = new AdministratorPrincipal(new CustomIdentity("ADMIN"));
            // The AppDomain default covers threads created later, and it can be set only once per
            // AppDomain; the next line covers the thread that is already running.
            AppDomain.CurrentDomain.SetThreadPrincipal(vPrincipal);
            Thread.CurrentPrincipal = vPrincipal;
            Dictionary<string, XmlDocument> vGlobalValues = GlobalValues();
            // One AssemblyCatalog per plug-in assembly, merged so that a single GetExportedValues
            // call sees every part.
            CompositionContainer vContainer = new CompositionContainer(new AggregateCatalog(PlugIns.Select(a => new AssemblyCatalog(a))));
            // Tables are installed before the Application exists, so no screen can open on a
            // missing table.
            Install(vContainer);
            Application vApplication = new Application();
            // Run blocks until the main window closes.
            vApplication.Run(new MainWindow(vGlobalValues, UiParts(vContainer, vGlobalValues)));
        }

        /// <summary>
        /// The application memory info is a single RecordName element whose flags are "S"/"N", the
        /// same form the data layer writes for booleans; the MFC document holds the Compania value.
        /// </summary>
        static Dictionary<string, XmlDocument> GlobalValues() {
            LibXmlMemInfo vMemInfo = new LibXmlMemInfo();
            vMemInfo.LoadXml("<GlobalValues><RecordName><CodigoPais>EC</CodigoPais><CodigoMonedaLocal>USD</CodigoMonedaLocal>"
                + "<NombreMonedaLocal>Dólar</NombreMonedaLocal><HoyCodigoMoneda>USD</HoyCodigoMoneda><UsaMonedaExtranjera>N</UsaMonedaExtranjera>"
                + "<UsaCodigoBancoEnPantalla>S</UsaCodigoBancoEnPantalla><ManejaDebitoBancario>S</ManejaDebitoBancario><ManejaCreditoBancario>S</ManejaCreditoBancario>"
                + "<AccesoCaracteristicaDeContabilidadActiva>N</AccesoCaracteristicaDeContabilidadActiva><ConsecutivoPeriodo>1</ConsecutivoPeriodo></RecordName></GlobalValues>");
            LibXmlMFC vMfc = new LibXmlMFC();
            vMfc.LoadXml("<MFC><Compania>1</Compania></MFC>");
            // UiParts casts these two values back to LibXmlMemInfo and LibXmlMFC, so they must
            // keep those types under these keys.
            return new Dictionary<string, XmlDocument> { { LibGlobalValues.NameAppXmlInfo, vMemInfo }, { LibGlobalValues.NameMFCInfo, vMfc } };
        }

        /// <summary>Installs the tables through their installers (ED classes and MEF Dal parts), then the values from the data files.</summary>
        static void Install(CompositionContainer valContainer) {
            new Cyretra.ComunEc.Dal.TablasGenEc.clsContadorED().InstalarTabla();
            new Cyretra.ComunEc.Dal.TablasGenEc.clsRepresentanteLegalED().InstalarTabla();
            // Ordering by Table gives a fixed install order among the MEF parts, which run after
            // the first two ED tables and before the rest.
            foreach (ILibMefDalComponent vPart in valContainer.GetExportedValues<ILibMefDalComponent>().OrderBy(p => p.Table)) {
                vPart.InstallTable();
            }
            new Cyretra.ComunEc.Dal.TablasGenEc.clsParaisoFiscalED().InstalarTabla();
            new Cyretra.ComunEc.Dal.TablasGenEc.clsSecuencialesTransaccionesED().InstalarTabla();
            new Cyretra.ComunEc.Dal.TablasGenEc.clsSustentoTributarioED().InstalarTabla();
            new Cyretra.ComunEc.Dal.TablasGenEc.clsTipoDeComprobanteFiscalED().InstalarVistasYSps();
            // Values from files go last, so the tables they fill already exist.
            foreach (ILibMefInstallValues vValues in valContainer.GetExportedValues<ILibMefInstallValues>()) {
                vValues.InstallFromFile();
            }
        }

        static List<ILibMefUilComponent> UiParts(CompositionContainer valContainer, Dictionary<string, XmlDocument> valGlobalValues) {
            // ToList fixes one set of part instances, so the parts that receive the globals are
            // the same ones the window shows.
            List<ILibMefUilComponent> vResult = valContainer.GetExportedValues<ILibMefUilComponent>().ToList();
            vResult.ForEach(p => {
                p.AppMemoryInfo = (LibXmlMemInfo)valGlobalValues[LibGlobalValues.NameAppXmlInfo];
                p.Mfc = (LibXmlMFC)valGlobalValues[LibGlobalValues.NameMFCInfo];
            });
            return vResult;
        }
    }

    /// <summary>The shell's administrator: the user who holds every role that the plug-ins demand or check.</summary>
    class AdministratorPrincipal : GenericPrincipal {
        /// <summary>
        /// No roles are listed; IsInRole below answers for every role instead.
        /// </summary>
        public AdministratorPrincipal(IIdentity valIdentity) : base(valIdentity, new string[0]) {
        }

        /// <summary>
        /// Any role name, including an empty one, counts as held.
        /// </summary>
        public override bool IsInRole(string valRole) {
            return true;
        }
    }

    /// <summary>One button for each entry point and action; the MEF screens open in a tab, with their ribbon.</summary>
    class MainWindow : Window {
        /// <summary>
        /// Passed unchanged to every ILibMenuMultiFile menu.
        /// </summary>
        readonly IDictionary<string, XmlDocument> _GlobalValues;
        /// <summary>
        /// One tab per MEF part, created the first time that part's button is pressed.
        /// </summary>
        readonly TabControl _Tabs = new TabControl();

        public MainWindow(IDictionary<string, XmlDocument> valGlobalValues, List<ILibMefUilComponent> valParts) {
            _GlobalValues = valGlobalValues;
            Title = "Cyretra - tablas";
            Width = 1000;
            Height = 700;
            WrapPanel vButtons = new WrapPanel();
            // The four record actions; tables with extra actions get them through Concat, and some
            // tables get only their own list.
            eAccionSR[] vTable = { eAccionSR.Insertar, eAccionSR.Consultar, eAccionSR.Modificar, eAccionSR.Eliminar };
            Add(vButtons, "Contador", new Cyretra.ComunEc.Uil.TablasGenEc.clsContadorMenu(), vTable);
            Add(vButtons, "Representante Legal", new Cyretra.ComunEc.Uil.TablasGenEc.clsRepresentanteLegalMenu(), vTable);
            Add(vButtons, "Paraísos Fiscales", new Cyretra.ComunEc.Uil.TablasGenEc.clsParaisoFiscalMenu(), vTable.Concat(new[] { eAccionSR.ProcesarImportacion, eAccionSR.ProcesarExportacion }));
            Add(vButtons, "Sustento del Comprobante", new Cyretra.ComunEc.Uil.TablasGenEc.clsSustentoDelComprobanteMenu(), vTable.Concat(new[] { eAccionSR.Importar }));
            Add(vButtons, "Secuenciales de Transacciones", new Cyretra.ComunEc.Uil.TablasGenEc.clsSecuencialesDeTransaccionesMenu(), new[] { eAccionSR.ProcesarImportacion, eAccionSR.ProcesarExportacion });
            Add(vButtons, "Retención ISLR", new Cyretra.ComunEc.Uil.TablasGenEc.clsTablaDeRetencionISLRMenu(), new[] { eAccionSR.Consultar, eAccionSR.Instalar, eAccionSR.ReInstalar });
            Add(vButtons, "Beneficiario", new Cyretra.Saw.Uil.Banco.clsBeneficiarioMenu(), vTable);
            Add(vButtons, "Calendario SSO", new Cyretra.Nomina.Uil.TablasGob.clsCalendarioSSOMenu(), vTable.Concat(new[] { eAccionSR.ImportarDatos, eAccionSR.ExportarDatos }));
            Add(vButtons, "Agente Material", new Cyretra.Nomina.Uil.TablasGob.clsTablaAgenteMaterialMenu(), vTable.Concat(new[] { eAccionSR.Importar }));
            Add(vButtons, "Naturaleza de la Lesión", new Cyretra.Nomina.Uil.TablasGob.clsTablaNaturalezaDeLaLesionMenu(), vTable.Concat(new[] { eAccionSR.Importar, eAccionSR.Exportar }));
            Add(vButtons, "Ocupación Lopcymat", new Cyretra.Nomina.Uil.TablasGob.clsTablaOcupacionLopcymatMenu(), vTable.Concat(new[] { eAccionSR.Importar, eAccionSR.Exportar }));
            Add(vButtons, "Ocupación OCEPRE / SUNAT", new Cyretra.Nomina.Uil.TablasGob.clsTablaOcupacionOcepreMenu(), new[] { eAccionSR.Consultar, eAccionSR.Instalar, eAccionSR.ReInstalar });
            Add(vButtons, "Tipo de Accidente", new Cyretra.Nomina.Uil.TablasGob.clsTablaTipoDeAccidenteMenu(), vTable.Concat(new[] { eAccionSR.Importar, eAccionSR.Exportar }));
            foreach (KeyValuePair<string, IWrpCs> vWrapper in new Dictionary<string, IWrpCs> {
                    { "Banco", new Cyretra.Dna.Wrp.TablasGen.wrpBanco() }, { "Ciudad", new Cyretra.Dna.Wrp.TablasGen.wrpCiudad() },
                    { "País", new Cyretra.Dna.Wrp.TablasGen.wrpPais() }, { "Moneda Local", new Cyretra.Dna.Wrp.TablasGen.wrpMonedaLocal() } }) {
                // Copied to a local so that each closure keeps its own wrapper; vThis likewise
                // passes the action's name, e.g. "Insertar", as a string.
                IWrpCs vTarget = vWrapper.Value;
                foreach (eAccionSR vAction in vTable) {
                    string vThis = vAction.ToString();
                    AddButton(vButtons, vWrapper.Key + ": Execute " + vThis, () => vTarget.Execute(vThis));
                }
                // Choose is called with two empty strings; the string it returns is shown with the
                // wrapper's key as the caption.
                AddButton(vButtons, vWrapper.Key + ": Choose", () => MessageBox.Show(this, vTarget.Choose("", ""), vWrapper.Key));
            }
            // The method groups must match the ChooseFromInterop signature to convert to it.
            AddChoose(vButtons, "Retención ISLR", Cyretra.ComunEc.Uil.TablasGenEc.clsTablaDeRetencionISLRMenu.ChooseFromInterop);
            AddChoose(vButtons, "Ocupación OCEPRE / SUNAT", Cyretra.Nomina.Uil.TablasGob.clsTablaOcupacionOcepreMenu.ChooseFromInterop);
            foreach (ILibMefUilComponent vPart in valParts) {
                ILibMefUilComponent vTarget = vPart;
                TabItem vTab = null;
                // Every click reloads the part. The first click also builds the ribbon and view
                // into a new tab; later clicks find vTab set and only select it.
                AddButton(vButtons, vPart.Name, () => {
                    vTarget.Reload();
                    if (vTab == null) {
                        DockPanel vScreen = new DockPanel();
                        LibRibbon vRibbon = new LibRibbon(vTarget.RibbonTabData);
                        DockPanel.SetDock(vRibbon, Dock.Top);
                        vScreen.Children.Add(vRibbon);
                        // Added last, the view fills the space left under the ribbon, because a
                        // DockPanel fills with its last child by default.
                        vScreen.Children.Add(vTarget.View);
                        vTab = new TabItem { Header = vTarget.Name, Content = vScreen };
                        _Tabs.Items.Add(vTab);
                    }
                    vTab.IsSelected = true;
                });
            }
            // The buttons dock at the top and the tabs take the rest of the window.
            DockPanel vRoot = new DockPanel();
            DockPanel.SetDock(vButtons, Dock.Top);
            vRoot.Children.Add(vButtons);
            vRoot.Children.Add(_Tabs);
            Content = vRoot;
        }

        /// <summary>
        /// One button per action. A menu that is not an ILibMenuMultiFile is cast to ILibMenu, and
        /// a failed cast is shown by the button's handler. Both calls pass 0 as their second
        /// argument.
        /// </summary>
        void Add(Panel valPanel, string valTitle, object valMenu, IEnumerable<eAccionSR> valActions) {
            foreach (eAccionSR vAction in valActions) {
                eAccionSR vThis = vAction;
                AddButton(valPanel, valTitle + ": " + vAction, () => {
                    if (valMenu is ILibMenuMultiFile) {
                        ((ILibMenuMultiFile)valMenu).Ejecuta(vThis, 0, _GlobalValues);
                    } else {
                        ((ILibMenu)valMenu).Ejecuta(vThis, 0);
                    }
                });
            }
        }

        delegate bool ChooseFromInterop(ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria);

        void AddChoose(Panel valPanel, string valTitle, ChooseFromInterop valChoose) {
            AddButton(valPanel, valTitle + ": Choose", () => {
                XmlDocument vXmlDocument = null;
                // When the call returns true, the XML of the document it filled is shown; when it
                // returns false, an empty message is shown.
                MessageBox.Show(this, valChoose(ref vXmlDocument, new List<LibSearchDefaultValues>(), new List<LibSearchDefaultValues>()) ? vXmlDocument.InnerXml : "", valTitle);
            });
        }

        /// <summary>
        /// Exceptions from the action are caught here and shown through LibExceptionDisplay, so a
        /// failing screen leaves the window running.
        /// </summary>
        void AddButton(Panel valPanel, string valText, Action valAction) {
            Button vButton = new Button { Content = valText, Margin = new Thickness(3) };
            vButton.Click += (s, e) => {
                try {
                    valAction();
                } catch (Exception vException) {
                    LibExceptionDisplay.Show(vException);
                }
            };
            valPanel.Children.Add(vButton);
        }
    }
}
