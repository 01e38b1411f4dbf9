// Stand-in for the maker's WPF windows (LibCyretra.Aos.UI.Wpf): plain WPF windows that do the
// work their callers hand them (store a record, search and choose rows, import and export a file).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Win32;
using LibCyretra.Aos.ARRpt.Reports;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Report;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Mvvm;
using LibCyretra.Aos.UI.Mvvm.Helpers;
using LibCyretra.Aos.UI.Mvvm.Ribbon;
using LibCyretra.Aos.UI.WpfControls;
using LibCyretra.Aos.Uil;

namespace LibCyretra.Aos.UI.Wpf {
    /// <summary>
    /// Base of the input windows. InitializeEvents wires the window's own buttons: btnStore stores
    /// the record (StoreRecord), btnExit closes; Loaded calls OnLoaded and Closing ResyncListOnClosing.
    /// </summary>
    public class LibFrmInputBase : Window {
        protected LibFrmInputBase() : this("", eAccionSR.Consultar, "") {
        }

        protected LibFrmInputBase(string initRecordUserName, eAccionSR initAction, string initExtendedAction) {
            Title = initRecordUserName;
            Action = initAction;
            ExtendedAction = initExtendedAction ?? "";
        }

        public eAccionSR Action { get; set; }

        public string ExtendedAction { get; private set; }

        protected void InitializeEvents() {
            ButtonBase vStore = FindName("btnStore") as ButtonBase;
            ButtonBase vExit = FindName("btnExit") as ButtonBase;
            if (vStore != null) {
                vStore.Click += (s, e) => LibExceptionDisplay.Run(this, Title, () => StoreRecord(true));
            }
            if (vExit != null) {
                vExit.Click += (s, e) => Close();
            }
            Loaded += (s, e) => OnLoaded();
            Closing += (s, e) => ResyncListOnClosing();
            if (Action == eAccionSR.Consultar || Action == eAccionSR.Eliminar) {
                DisableAllFields();
            }
        }

        protected virtual void OnLoaded() {
        }

        protected virtual void ResyncListOnClosing() {
        }

        protected virtual void ClearAllControls() {
        }

        protected virtual void DisableAllFields() {
        }

        protected virtual void SetCancelValidations(bool valValue) {
        }

        protected virtual bool StoreRecord(bool valStoreAndExit) {
            return false;
        }
    }

    public static class LibApiAwp {
        static IEnumerable<Control> InputControls(IEnumerable valChildren) {
            foreach (object vChild in valChildren) {
                if (vChild is TextBox || vChild is ComboBox || vChild is DatePicker || vChild is CheckBox) {
                    yield return (Control)vChild;
                } else if (vChild is DependencyObject) {
                    foreach (Control vControl in InputControls(LogicalTreeHelper.GetChildren((DependencyObject)vChild))) {
                        yield return vControl;
                    }
                }
            }
        }

        public static void ClearInputControls(this UIElementCollection valControls) {
            foreach (Control vControl in InputControls(valControls)) {
                if (vControl is TextBox) ((TextBox)vControl).Text = "";
                else if (vControl is ComboBox) ((ComboBox)vControl).SelectedIndex = -1;
                else if (vControl is DatePicker) ((DatePicker)vControl).SelectedDate = null;
                else if (vControl is CheckBox) ((CheckBox)vControl).IsChecked = false;
            }
        }

        public static void DisableInputControls(this UIElementCollection valControls) {
            foreach (Control vControl in InputControls(valControls)) {
                vControl.IsEnabled = false;
            }
        }

        /// <summary>Disables the controls when the action is one of the ones given.</summary>
        public static void DisableAllFieldsIfActionIn(this UIElementCollection valControls, int valAction, params int[] valActions) {
            if (valActions.Contains(valAction)) {
                DisableInputControls(valControls);
            }
        }

        public static void EnableControl(this Control valControl, bool valEnabled) {
            valControl.IsEnabled = valEnabled;
        }

        public static Window GetWindow(this object valSender) {
            return valSender is DependencyObject ? Window.GetWindow((DependencyObject)valSender) : null;
        }

        public static void SetOwnerToWindow(Window valForm, object valOwner) {
            Window vOwner = valOwner as Window ?? GetWindow(valOwner);
            if (vOwner != null && vOwner != valForm) {
                valForm.Owner = vOwner;
            }
        }
    }

    public static class LibNotifier {
        public static void ValidationError(Window valOwner, string valMessage, string valTitle) {
            Show(valOwner, valMessage, valTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public static bool Confirm(Window valOwner, string valMessage, string valTitle) {
            return Show(valOwner, valMessage, valTitle, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        public static void Success(Window valOwner, string valMessage) {
            Show(valOwner, valMessage, "", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static void Warning(Window valOwner, string valMessage) {
            Show(valOwner, valMessage, "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        static MessageBoxResult Show(Window valOwner, string valMessage, string valTitle, MessageBoxButton valButtons, MessageBoxImage valImage) {
            return valOwner == null ? MessageBox.Show(valMessage, valTitle, valButtons, valImage) : MessageBox.Show(valOwner, valMessage, valTitle, valButtons, valImage);
        }
    }

    public static class LibExceptionDisplay {
        public static void Show(Exception valException) {
            MessageBox.Show(valException.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static void Show(CyretraException valException, string valTitle) {
            Show(valException, null, valTitle);
        }

        /// <summary>The owner is any object (a window, or null from an outside program).</summary>
        public static void Show(CyretraException valException, object valOwner, string valTitle) {
            LibNotifier.ValidationError(valOwner as Window, valException.Message, valTitle);
        }

        /// <summary>
        /// Runs a window's work and shows its error as the forms do: a CyretraException with the
        /// window as owner, any other exception shown, an access violation thrown on.
        /// </summary>
        internal static void Run(Window valOwner, string valTitle, Action valAction) {
            try {
                valAction();
            } catch (CyretraException vException) {
                Show(vException, valOwner, valTitle);
            } catch (Exception vException) {
                if (vException is AccessViolationException) {
                    throw;
                }
                Show(vException);
            }
        }
    }

    /// <summary>
    /// The import and export window: imports the file with the import class, or exports the rows of
    /// the module's table to the file in the same columns the import class reads.
    /// </summary>
    public class LibFrmImportExport {
        readonly bool _IsImport;
        readonly string _Path;
        readonly string _Title;
        readonly string _ModuleName;
        readonly ILibImpExp _ImpExp;
        readonly string _Delimiter;

        public LibFrmImportExport(bool valIsImport, string valPath, string valTitle, string valModuleName, ILibImpExp valImpExp, bool valIsExport, string valDelimiter) {
            _IsImport = valIsImport && !valIsExport;
            _Path = valPath;
            _Title = valTitle;
            _ModuleName = valModuleName;
            _ImpExp = valImpExp;
            _Delimiter = valDelimiter;
        }

        public void StartInstallProcess() {
            LibExceptionDisplay.Run(null, _Title, () => {
                string vPath = ChooseFile();
                if (vPath == null) {
                    return;
                }
                if (_IsImport) {
                    LibXmlResult vResult = LibImportExport.ImportFile(vPath, _ImpExp, _Delimiter, new LibProgressManager(), true);
                    LibNotifier.Warning(null, vResult.ToString() + LibImportExport.LastErrors);
                } else {
                    LibImportExport.ExportFile(vPath, _ModuleName, _ImpExp, _Delimiter);
                    LibNotifier.Warning(null, "Exportación de " + _Title + " terminada.");
                }
            });
        }

        /// <summary>The file chosen in an open (import) or save (export) dialog that starts at the menu's path; null when cancelled.</summary>
        string ChooseFile() {
            FileDialog vDialog = _IsImport ? (FileDialog)new OpenFileDialog() : new SaveFileDialog();
            vDialog.Title = _Title;
            vDialog.InitialDirectory = Path.GetDirectoryName(_Path);
            vDialog.FileName = Path.GetFileName(_Path);
            return vDialog.ShowDialog() == true ? vDialog.FileName : null;
        }
    }
}

namespace LibCyretra.Aos.Uil {
    using LibCyretra.Aos.UI.Wpf;

    /// <summary>
    /// Base of the search and picker windows: the search panel above a row of buttons and the grid
    /// of rows. Buscar reads the panel's criteria each time; Escoger or a double click chooses.
    /// </summary>
    public abstract class LibFrmSearchBase : Window {
        readonly UserControl _SearchPanel;
        readonly DataGrid _Grid = new DataGrid { IsReadOnly = true, AutoGenerateColumns = true };
        readonly DockPanel _Buttons = new DockPanel();

        protected LibFrmSearchBase(string valTitle, UserControl valSearchPanel) {
            Title = valTitle;
            _SearchPanel = valSearchPanel;
            AddButton("_Buscar", ResyncList);
            AddButton("_Escoger", Choose);
            _Grid.MouseDoubleClick += (s, e) => LibExceptionDisplay.Run(this, Title, Choose);
            DockPanel vRoot = new DockPanel();
            DockPanel.SetDock(_SearchPanel, Dock.Top);
            DockPanel.SetDock(_Buttons, Dock.Top);
            vRoot.Children.Add(_SearchPanel);
            vRoot.Children.Add(_Buttons);
            vRoot.Children.Add(_Grid);
            Content = vRoot;
        }

        protected void AddButton(string valText, Action valAction) {
            Button vButton = new Button { Content = valText };
            vButton.Click += (s, e) => LibExceptionDisplay.Run(this, Title, valAction);
            _Buttons.Children.Add(vButton);
        }

        /// <summary>The panel's criteria as they stand now.</summary>
        protected IEnumerable<LibSearchDefaultValues> PanelCriteria() {
            return GSSearchFields.Criteria(_SearchPanel);
        }

        /// <summary>Searches again with the criteria as they stand now.</summary>
        public void ResyncList() {
            _Grid.ItemsSource = Search();
        }

        protected abstract List<LibRowView> Search();

        protected abstract void Choose(LibRowView valRow);

        void Choose() {
            LibRowView vRow = _Grid.SelectedItem as LibRowView;
            if (vRow != null) {
                Choose(vRow);
            }
        }
    }

    /// <summary>
    /// The search window: its panel gives the criteria, its Entity loads the rows of DbQuery with the
    /// panel's and the fixed criteria, and a chosen row goes to Entity.DoAction with CurrentAction.
    /// Imprimir shows the rows of the list's report for the same criteria.
    /// </summary>
    public class LibFrmSearch : LibFrmSearchBase {
        public LibFrmSearch(string valTitle, UserControl valSearchPanel) : base(valTitle, valSearchPanel) {
            FixedCriteria = new List<LibSearchDefaultValues>();
            AddButton("_Imprimir", Print);
        }

        public string DbQuery { get; set; }
        public bool LeaveOpenOnSelect { get; set; }
        public ILibDbSearch Entity { get; set; }
        public eAccionSR CurrentAction { get; set; }
        public List<LibSearchDefaultValues> FixedCriteria { get; set; }

        IEnumerable<LibSearchDefaultValues> Criteria() {
            return FixedCriteria.Concat(PanelCriteria());
        }

        protected override List<LibRowView> Search() {
            XmlDocument vRows = null;
            Entity.GetData(DbQuery, ref vRows, LibSearchDefaultValues.ToSearchParams(Criteria(), null));
            return LibRowView.From(vRows);
        }

        protected override void Choose(LibRowView valRow) {
            Entity.DoAction(this, CurrentAction, "", valRow.ToDocument());
            if (!LeaveOpenOnSelect) {
                Close();
            }
        }

        /// <summary>The list's report (the one whose search procedure is DbQuery) for the criteria as they stand now.</summary>
        void Print() {
            ILibReportInfo vInfo = Entity.GetDataRetrievesInstance();
            string vModule = vInfo.PropertiesForReportList.Where(p => p.Value["SpSearchName"] == DbQuery).Select(p => p.Key).FirstOrDefault() ?? Title;
            LibReportWindow.Show(this, Title, new LibGenericList(vModule, vInfo, new LibCollFieldFormatForGrid(), LibSearchDefaultValues.ToGpParams(Criteria(), null)));
        }
    }

    /// <summary>The rows of a report in a plain window: the report engine is not rebuilt.</summary>
    static class LibReportWindow {
        public static void Show(Window valOwner, string valTitle, ILibRpt valReport) {
            Window vWindow = new Window { Title = valTitle, Owner = valOwner, Width = 800, Height = 600 };
            vWindow.Content = new DataGrid { IsReadOnly = true, ItemsSource = LibRowView.From(valReport.Data()) };
            vWindow.Show();
        }
    }

    /// <summary>A row of a search result, shown in a grid and handed on as GpData/GpResult.</summary>
    public class LibRowView {
        readonly XElement _Row;
        readonly IList<string> _Columns;

        LibRowView(XElement valRow, IList<string> valColumns) {
            _Row = valRow;
            _Columns = valColumns;
        }

        /// <summary>The rows; valColumns, when given, are the only columns shown.</summary>
        public static List<LibRowView> From(XmlDocument valRows, IList<string> valColumns = null) {
            XElement vRoot = LibXml.ToXElement(valRows);
            return vRoot == null ? new List<LibRowView>() : vRoot.Elements(LibXml.RecordName).Select(r => new LibRowView(r, valColumns)).ToList();
        }

        public XmlDocument ToDocument() {
            return LibXml.ToXmlDocument(new XElement(LibXml.MainName, _Row));
        }

        public string Fila {
            get { return string.Join("  |  ", _Row.Elements().Where(e => e.Name != "ColControl" && (_Columns == null || _Columns.Contains(e.Name.LocalName))).Select(e => e.Value)); }
        }
    }

    /// <summary>Picks a record of a module in a search window and gives its row.</summary>
    public static class LibFkRetrieval {
        public static bool ChooseRecord(Window valOwner, UserControl valSearchPanel, ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria,
                List<LibSearchDefaultValues> valFixedCriteria, string valTitle, ILibDbSearchModule valModule) {
            return Choose(valOwner, valSearchPanel, ref refXmlDocument, valSearchCriteria, valFixedCriteria, valTitle, valModule.GetDataFromModule, null);
        }

        public static bool ChooseRecord(Window valOwner, UserControl valSearchPanel, ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria,
                List<LibSearchDefaultValues> valFixedCriteria, string valTitle, ILibModuleSource valModule) {
            return Choose(valOwner, valSearchPanel, ref refXmlDocument, valSearchCriteria, valFixedCriteria, valTitle, valModule.GetDataFromModule, null);
        }

        internal static bool Choose(Window valOwner, UserControl valSearchPanel, ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria,
                List<LibSearchDefaultValues> valFixedCriteria, string valTitle, LibModuleLoader valLoader, IList<string> valColumns) {
            LibFkPicker vPicker = new LibFkPicker(valTitle, valSearchPanel, valLoader, (valSearchCriteria ?? new List<LibSearchDefaultValues>()).Concat(valFixedCriteria ?? new List<LibSearchDefaultValues>()).ToList(), valColumns);
            if (valOwner != null) {
                vPicker.Owner = valOwner;
            }
            if (vPicker.ShowDialog() == true) {
                refXmlDocument = vPicker.Chosen;
                return true;
            }
            return false;
        }
    }

    /// <summary>Picks a record of a business component's module; TFkViewModel names the columns of the picker.</summary>
    public static class LibFKRetrievalHelper {
        public static bool ChooseRecord<TFkViewModel>(string valTitle, ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria,
                List<LibSearchDefaultValues> valFixedCriteria, ILibModuleSource valModule) {
            return LibFkRetrieval.Choose(null, new UserControl(), ref refXmlDocument, valSearchCriteria, valFixedCriteria, valTitle, valModule.GetDataFromModule,
                new LibCyretra.Aos.ARRpt.Reports.LibCollFieldFormatForGrid(typeof(TFkViewModel)).Columns);
        }
    }

    delegate bool LibModuleLoader(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression);

    /// <summary>Picks a row of a module: the rows of the loader for the given and the panel's criteria.</summary>
    class LibFkPicker : LibFrmSearchBase {
        readonly LibModuleLoader _Loader;
        readonly List<LibSearchDefaultValues> _Criteria;
        readonly IList<string> _Columns;

        public LibFkPicker(string valModuleName, UserControl valSearchPanel, LibModuleLoader valLoader, List<LibSearchDefaultValues> valCriteria, IList<string> valColumns)
            : base(valModuleName, valSearchPanel) {
            _Loader = valLoader;
            _Criteria = valCriteria;
            _Columns = valColumns;
            Loaded += (s, e) => LibExceptionDisplay.Run(this, Title, ResyncList);
        }

        public XmlDocument Chosen { get; private set; }

        protected override List<LibRowView> Search() {
            XmlDocument vRows = null;
            _Loader(Title, ref vRows, LibSearchDefaultValues.ToSearchParams(_Criteria.Concat(PanelCriteria()), null));
            return LibRowView.From(vRows, _Columns);
        }

        protected override void Choose(LibRowView valRow) {
            Chosen = valRow.ToDocument();
            DialogResult = true;
        }
    }

    /// <summary>The window of an MVVM list module: the ribbon of its view model above its list view.</summary>
    public class LibSearchView : Window {
        public LibSearchView(LibMngViewModelBase valViewModel) {
            Title = valViewModel.Title;
            DataContext = valViewModel;
            DockPanel vRoot = new DockPanel();
            LibRibbon vRibbon = new LibRibbon(valViewModel.RibbonData.TabDataCollection);
            DockPanel.SetDock(vRibbon, Dock.Top);
            vRoot.Children.Add(vRibbon);
            vRoot.Children.Add(new GSSearchView { DataContext = valViewModel });
            Content = vRoot;
        }
    }
}

namespace LibCyretra.Aos.UI.WpfControls {
    using LibCyretra.Aos.UI.Wpf;

    /// <summary>
    /// The list view of an MVVM module: Imprimir (the list's report as searched now) above the grid
    /// of its rows, whose selection is the view model's CurrentItem. It shows in an edit window the
    /// input view model that a command of its view model opens.
    /// </summary>
    public class GSSearchView : ContentControl {
        public GSSearchView() {
            DataGrid vGrid = new DataGrid { IsReadOnly = true };
            vGrid.SetBinding(ItemsControl.ItemsSourceProperty, "Items");
            vGrid.SetBinding(Selector.SelectedItemProperty, new System.Windows.Data.Binding("CurrentItem") { Mode = System.Windows.Data.BindingMode.TwoWay });
            Button vPrint = new Button { Content = "_Imprimir", HorizontalAlignment = HorizontalAlignment.Left };
            vPrint.Click += (s, e) => LibExceptionDisplay.Run(Window.GetWindow(this), "Imprimir", () =>
                LibReportWindow.Show(Window.GetWindow(this), ViewModel.Title, ViewModel.ReportOfList()));
            DataContextChanged += (s, e) => {
                if (e.OldValue is LibMngViewModelBase) {
                    ((LibMngViewModelBase)e.OldValue).InputOpened -= ShowInput;
                }
                if (e.NewValue is LibMngViewModelBase) {
                    ((LibMngViewModelBase)e.NewValue).InputOpened += ShowInput;
                }
            };
            DockPanel vRoot = new DockPanel();
            DockPanel.SetDock(vPrint, Dock.Top);
            vRoot.Children.Add(vPrint);
            vRoot.Children.Add(vGrid);
            Content = vRoot;
        }

        LibMngViewModelBase ViewModel {
            get { return (LibMngViewModelBase)DataContext; }
        }

        void ShowInput(LibInputViewModelBase valInput) {
            new LibFrmInputViewModel(ViewModel.Title, valInput) { Owner = Window.GetWindow(this) }.ShowDialog();
        }
    }
}

namespace LibCyretra.Aos.UI.Wpf {
    /// <summary>The buttons of a view model's ribbon: one for each visible button, bound to its command.</summary>
    public class LibRibbon : WrapPanel {
        public LibRibbon(IEnumerable<LibRibbonTabData> valTabs) {
            foreach (LibRibbonButtonData vData in valTabs.SelectMany(t => t.GroupDataCollection).SelectMany(g => g.ControlDataCollection).Where(c => c.IsVisible)) {
                Children.Add(new Button { Content = vData.Label, Command = new LibRequeryCommand(vData.Command), Margin = new Thickness(2) });
            }
        }

        /// <summary>A ribbon command, asked again whether it can run whenever WPF suggests it (after input); its errors are shown.</summary>
        class LibRequeryCommand : ICommand {
            readonly ICommand _Command;

            public LibRequeryCommand(ICommand valCommand) {
                _Command = valCommand;
            }

            public event EventHandler CanExecuteChanged {
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }

            public bool CanExecute(object valParameter) {
                return _Command != null && _Command.CanExecute(valParameter);
            }

            public void Execute(object valParameter) {
                LibExceptionDisplay.Run(null, "", () => _Command.Execute(valParameter));
            }
        }
    }

    /// <summary>
    /// The edit window of an input view model (the tree holds no view for one): a field for each
    /// public settable property that the view model's class declares, labelled with its LibGridColum
    /// header, bound both ways and disabled for Consultar and Eliminar. The button named as the
    /// action runs SaveCommand and shows its refusals without closing; Salir closes.
    /// </summary>
    public class LibFrmInputViewModel : Window {
        public LibFrmInputViewModel(string valTitle, LibInputViewModelBase valViewModel) {
            Title = valTitle;
            DataContext = valViewModel;
            bool vEnabled = valViewModel.Action != eAccionSR.Consultar && valViewModel.Action != eAccionSR.Eliminar;
            StackPanel vFields = new StackPanel { Margin = new Thickness(5) };
            foreach (PropertyInfo vProperty in valViewModel.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(p => p.GetSetMethod() != null)) {
                LibGridColumAttribute vColumn = (LibGridColumAttribute)Attribute.GetCustomAttribute(vProperty, typeof(LibGridColumAttribute));
                DependencyProperty vValue;
                Control vField = FieldFor(vProperty.PropertyType, out vValue);
                vField.IsEnabled = vEnabled;
                vField.SetBinding(vValue, new System.Windows.Data.Binding(vProperty.Name) {
                    Mode = System.Windows.Data.BindingMode.TwoWay, UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged });
                DockPanel vRow = new DockPanel { Margin = new Thickness(2) };
                vRow.Children.Add(new Label { Content = vColumn == null ? vProperty.Name : vColumn.Header, Width = 200 });
                vRow.Children.Add(vField);
                vFields.Children.Add(vRow);
            }
            Button vSave = new Button { Content = valViewModel.Action.ToString(), IsEnabled = valViewModel.SaveCommand.CanExecute(null), Margin = new Thickness(2) };
            vSave.Click += (s, e) => LibExceptionDisplay.Run(this, Title, () => {
                valViewModel.SaveCommand.Execute(null);
                Close();
            });
            Button vExit = new Button { Content = "Salir", Margin = new Thickness(2) };
            vExit.Click += (s, e) => Close();
            StackPanel vButtons = new StackPanel { Orientation = Orientation.Horizontal };
            vButtons.Children.Add(vSave);
            vButtons.Children.Add(vExit);
            vFields.Children.Add(vButtons);
            Content = vFields;
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        /// <summary>The field for a property's type: check box, combo of an enumeration's values, date picker, else text box.</summary>
        static Control FieldFor(Type valType, out DependencyProperty outValue) {
            if (valType == typeof(bool)) {
                outValue = ToggleButton.IsCheckedProperty;
                return new CheckBox();
            }
            if (valType.IsEnum) {
                outValue = Selector.SelectedItemProperty;
                return new ComboBox { ItemsSource = Enum.GetValues(valType) };
            }
            if (valType == typeof(DateTime)) {
                outValue = DatePicker.SelectedDateProperty;
                return new DatePicker();
            }
            outValue = TextBox.TextProperty;
            return new TextBox { MinWidth = 200 };
        }
    }
}

namespace LibCyretra.Aos.UI.Contracts {
    /// <summary>A screen module that the shell finds through MEF and shows in its window.</summary>
    public interface ILibMefUilComponent {
        string Name { get; }
        Uri Image { get; }
        ObservableCollection<LibRibbonTabData> RibbonTabData { get; }
        ContentControl View { get; }
        bool IsInitialized { get; }
        LibXmlMemInfo AppMemoryInfo { get; set; }
        LibXmlMFC Mfc { get; set; }
        void InitializeIfNecessary();
        void Reload();
    }

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class LibMefUilComponentMetadataAttribute : ExportAttribute {
        public LibMefUilComponentMetadataAttribute(Type valComponentType, string valGroup) : base(typeof(ILibMefUilComponent)) {
            ComponentType = valComponentType;
            Group = valGroup;
        }

        public Type ComponentType { get; private set; }
        public string Group { get; private set; }
    }
}
