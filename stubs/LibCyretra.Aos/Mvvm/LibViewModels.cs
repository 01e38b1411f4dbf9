// Stand-in for the maker's framework (LibCyretra.Aos): the view-model side of its MVVM screens,
// without any WPF type, so that it runs where WPF does not.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Input;
using System.Xml;
using LibCyretra.Aos.ARRpt.Reports;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Report;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Mvvm.Command;
using LibCyretra.Aos.UI.Mvvm.Messaging;
using LibCyretra.Aos.UI.Mvvm.Ribbon;
using LibCyretra.Aos.UI.Mvvm.Validation;

namespace LibCyretra.Aos.UI.Mvvm {
    public abstract class LibViewModelBase : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string valPropertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(valPropertyName));
            }
        }
    }

    /// <summary>What the edit window asks of an input view model: its action and its save command.</summary>
    public abstract class LibInputViewModelBase : LibViewModelBase {
        public eAccionSR Action { get; protected set; }

        public RelayCommand SaveCommand { get; protected set; }
    }

    /// <summary>
    /// One record on an input screen. Its properties read and write the model; the attributes on
    /// them (LibRequired, LibCustomValidation) give the field checks; Save hands the model to the
    /// business component for the screen's action.
    /// </summary>
    public abstract class LibInputViewModel<T> : LibInputViewModelBase, IDataErrorInfo where T : class, new() {
        ILibBusinessComponentWithSearch<IList<T>, IList<T>> _BusinessComponent;

        protected LibInputViewModel(T initModel, eAccionSR initAction) {
            Model = initModel ?? new T();
            Action = initAction;
            SaveCommand = new RelayCommand(() => Save(), () => Action != eAccionSR.Consultar && Action != eAccionSR.Ver);
        }

        public abstract string ModuleName { get; }

        public T Model { get; private set; }

        public bool IsDirty { get; set; }

        public string DefaultFocusedPropertyName { get; set; }

        protected ILibBusinessComponentWithSearch<IList<T>, IList<T>> BusinessComponent {
            get { return _BusinessComponent ?? (_BusinessComponent = GetBusinessComponent()); }
        }

        protected abstract T FindCurrentRecord(T valModel);

        protected abstract ILibBusinessComponentWithSearch<IList<T>, IList<T>> GetBusinessComponent();

        protected virtual void InitializeLookAndFeel(T valModel) {
        }

        /// <summary>
        /// Readies the screen: any action but Insertar shows the record as stored now, and refuses
        /// when another user has deleted it.
        /// </summary>
        public void InitializeViewModel() {
            if (Action != eAccionSR.Insertar) {
                T vStored = FindCurrentRecord(Model);
                if (vStored == null) {
                    throw new CyretraAlertException("El registro ha sido modificado o eliminado por otro usuario.");
                }
                Model = vStored;
            }
            InitializeLookAndFeel(Model);
        }

        public string Error {
            get { return string.Join(Environment.NewLine, GetType().GetProperties().Select(p => this[p.Name]).Where(m => !LibString.IsNullOrEmpty(m, true))); }
        }

        /// <summary>The message of the first check of the property that fails, or "".</summary>
        public string this[string valPropertyName] {
            get {
                PropertyInfo vProperty = GetType().GetProperty(valPropertyName);
                if (vProperty == null || Action == eAccionSR.Eliminar || Action == eAccionSR.Consultar) {
                    return "";
                }
                foreach (LibRequiredAttribute vRequired in vProperty.GetCustomAttributes(typeof(LibRequiredAttribute), true)) {
                    if (!vRequired.IsValid(vProperty.GetValue(this, null))) {
                        return vRequired.ErrorMessage;
                    }
                }
                foreach (LibCustomValidationAttribute vCustom in vProperty.GetCustomAttributes(typeof(LibCustomValidationAttribute), true)) {
                    MethodInfo vMethod = GetType().GetMethod(vCustom.MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    ValidationResult vResult = (ValidationResult)vMethod.Invoke(this, null);
                    if (vResult != ValidationResult.Success && vResult != null) {
                        return vResult.ErrorMessage;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Stores the record for the screen's action (Insertar, Modificar or Eliminar); a field
        /// check that fails refuses it with its messages. The list of the module is told to refresh.
        /// </summary>
        public bool Save() {
            string vErrors = Action == eAccionSR.Eliminar ? "" : Error;
            if (!LibString.IsNullOrEmpty(vErrors, true)) {
                throw new CyretraValidationException(vErrors);
            }
            bool vResult = BusinessComponent.DoAction(new List<T> { Model }, Action, null).Success;
            if (vResult) {
                IsDirty = false;
                LibMessages.RefreshList.Send(ModuleName);
            }
            return vResult;
        }
    }

    /// <summary>What the list's view asks of a list screen: its ribbon, the input it opens, and its report.</summary>
    public abstract class LibMngViewModelBase : LibViewModelBase {
        protected LibMngViewModelBase() {
            RibbonData = new LibRibbonData();
        }

        public string Title { get; set; }

        public LibRibbonData RibbonData { get; private set; }

        /// <summary>Raised with the input view model that a command opened, for the view to show it.</summary>
        public event Action<LibInputViewModelBase> InputOpened;

        protected void ShowInput(LibInputViewModelBase valInput) {
            if (InputOpened != null) {
                InputOpened(valInput);
            }
        }

        public abstract ILibRpt ReportOfList();
    }

    /// <summary>
    /// The list screen of a module: searches its rows through the business component, keeps them
    /// as input view models, gives the commands of the ribbon, and the report of the list. It
    /// searches again when a screen tells the module's list to refresh.
    /// </summary>
    public abstract class LibMngViewModel<TViewModel, TModel> : LibMngViewModelBase
        where TViewModel : LibInputViewModel<TModel> where TModel : class, new() {
        protected LibMngViewModel() {
            Items = new ObservableCollection<TViewModel>();
            SearchCriteria = new List<LibSearchDefaultValues>();
            InitializeCommands();
            InitializeRibbon();
            LibMessages.RefreshList.Received += m => {
                if (m == ModuleName) {
                    ExecuteSearchAndInitLookAndFeel();
                }
            };
        }

        public abstract string ModuleName { get; }

        public string OrderByMember { get; set; }

        public ObservableCollection<TViewModel> Items { get; private set; }

        public List<LibSearchDefaultValues> SearchCriteria { get; private set; }

        public TViewModel CurrentItem { get; set; }

        public RelayCommand CreateCommand { get; private set; }
        public RelayCommand ReadCommand { get; private set; }
        public RelayCommand UpdateCommand { get; private set; }
        public RelayCommand DeleteCommand { get; private set; }

        protected abstract TViewModel CreateNewElement(TModel valModel, eAccionSR valAction);

        protected abstract ILibBusinessComponentWithSearch<IList<TModel>, IList<TModel>> GetBusinessComponent();

        protected abstract ILibReportInfo GetDataRetrievesInstance();

        protected abstract ILibRpt GetReportForList(string valModuleName, ILibReportInfo valReportInfo, LibCollFieldFormatForGrid valFieldsFormat, LibGpParams valParams);

        protected virtual bool CanExecuteReadCommand() {
            return CurrentItem != null;
        }

        protected virtual bool HasAccessToModule() {
            return true;
        }

        protected virtual void InitializeCommands() {
            CreateCommand = new RelayCommand(() => ShowInput(Open(null, eAccionSR.Insertar)), HasAccessToModule);
            ReadCommand = new RelayCommand(() => ShowInput(Open(CurrentItem.Model, eAccionSR.Consultar)), CanExecuteReadCommand);
            UpdateCommand = new RelayCommand(() => ShowInput(Open(CurrentItem.Model, eAccionSR.Modificar)), () => HasAccessToModule() && CurrentItem != null);
            DeleteCommand = new RelayCommand(() => ShowInput(Open(CurrentItem.Model, eAccionSR.Eliminar)), () => HasAccessToModule() && CurrentItem != null);
        }

        protected virtual void InitializeRibbon() {
            LibRibbonGroupData vGroup = new LibRibbonGroupData("Administrar");
            vGroup.AddRibbonControlData(new LibRibbonButtonData { Label = "Insertar", Command = CreateCommand });
            vGroup.AddRibbonControlData(new LibRibbonButtonData { Label = "Consultar", Command = ReadCommand });
            vGroup.AddRibbonControlData(new LibRibbonButtonData { Label = "Modificar", Command = UpdateCommand });
            vGroup.AddRibbonControlData(new LibRibbonButtonData { Label = "Eliminar", Command = DeleteCommand });
            LibRibbonTabData vTab = new LibRibbonTabData(ModuleName);
            vTab.GroupDataCollection.Add(vGroup);
            RibbonData.TabDataCollection.Add(vTab);
        }

        /// <summary>Makes the input view model for the action; any action but Insertar reads the record again.</summary>
        public TViewModel Open(TModel valModel, eAccionSR valAction) {
            TViewModel vResult = CreateNewElement(valModel, valAction);
            vResult.InitializeViewModel();
            return vResult;
        }

        /// <summary>The search parameters of the list: its criteria, ordered by OrderByMember.</summary>
        LibGpParams SearchParams() {
            return LibSearchDefaultValues.ToGpParams(SearchCriteria, OrderByMember);
        }

        /// <summary>Loads the rows of the module that match the criteria.</summary>
        public void ExecuteSearchAndInitLookAndFeel() {
            XmlDocument vRows = null;
            GetBusinessComponent().GetDataFromModule(ModuleName, ref vRows, SearchParams().Get());
            Items.Clear();
            foreach (TModel vModel in LibXmlToEntity.ToList<TModel>(vRows)) {
                Items.Add(CreateNewElement(vModel, eAccionSR.Consultar));
            }
            CurrentItem = Items.FirstOrDefault();
        }

        /// <summary>The report of the list as it is searched now.</summary>
        public override ILibRpt ReportOfList() {
            return GetReportForList(ModuleName, GetDataRetrievesInstance(), new LibCollFieldFormatForGrid(typeof(TViewModel)), SearchParams());
        }
    }
}

namespace LibCyretra.Aos.UI.Mvvm.Command {
    public class RelayCommand : ICommand {
        readonly Action _Execute;
        readonly Func<bool> _CanExecute;

        public RelayCommand(Action valExecute, Func<bool> valCanExecute) {
            _Execute = valExecute;
            _CanExecute = valCanExecute;
        }

        /// <summary>The screens ask CanExecute again when they redraw; nothing is raised here.</summary>
        public event EventHandler CanExecuteChanged {
            add { }
            remove { }
        }

        public bool CanExecute(object valParameter) {
            return _CanExecute == null || _CanExecute();
        }

        public void Execute(object valParameter) {
            _Execute();
        }

    }
}

namespace LibCyretra.Aos.UI.Mvvm.Messaging {
    /// <summary>Messages between screens: a list to refresh, an error to show.</summary>
    public static class LibMessages {
        static readonly RefreshListMessage _RefreshList = new RefreshListMessage();
        static readonly RaiseErrorMessage _RaiseError = new RaiseErrorMessage();

        public static RefreshListMessage RefreshList {
            get { return _RefreshList; }
        }

        public static RaiseErrorMessage RaiseError {
            get { return _RaiseError; }
        }
    }

    public class RefreshListMessage {
        public event Action<string> Received;

        public void Send(string valModuleName) {
            if (Received != null) {
                Received(valModuleName);
            }
        }
    }

    public class RaiseErrorMessage {
        public event Action<Exception, string> Received;

        public void ShowError(Exception valException) {
            ShowError(valException, "");
        }

        public void ShowError(Exception valException, string valTitle) {
            if (Received == null) {
                throw new CyretraException(valException.Message, eExceptionManagementType.Uncontrolled, valException);
            }
            Received(valException, valTitle);
        }
    }
}

namespace LibCyretra.Aos.UI.Mvvm.Ribbon {
    public class LibRibbonData {
        public LibRibbonData() {
            TabDataCollection = new ObservableCollection<LibRibbonTabData>();
        }

        public ObservableCollection<LibRibbonTabData> TabDataCollection { get; private set; }

        public void RemoveRibbonControl(string valGroup, string valControl) {
            foreach (LibRibbonGroupData vGroup in TabDataCollection.SelectMany(t => t.GroupDataCollection).Where(g => g.Name == valGroup)) {
                vGroup.ControlDataCollection.Where(c => c.Label == valControl).ToList().ForEach(c => vGroup.ControlDataCollection.Remove(c));
            }
        }
    }

    public class LibRibbonTabData {
        public LibRibbonTabData(string valName) {
            Name = valName;
            GroupDataCollection = new ObservableCollection<LibRibbonGroupData>();
        }

        public string Name { get; private set; }
        public ObservableCollection<LibRibbonGroupData> GroupDataCollection { get; private set; }
    }

    public class LibRibbonGroupData {
        public LibRibbonGroupData(string valName) {
            Name = valName;
            ControlDataCollection = new ObservableCollection<LibRibbonButtonData>();
        }

        public string Name { get; private set; }
        public ObservableCollection<LibRibbonButtonData> ControlDataCollection { get; private set; }

        public void AddRibbonControlData(LibRibbonButtonData valControl) {
            ControlDataCollection.Add(valControl);
        }
    }

    public class LibRibbonButtonData {
        public string Label { get; set; }
        public ICommand Command { get; set; }
        public Uri LargeImage { get; set; }
        public string ToolTipDescription { get; set; }
        public string ToolTipTitle { get; set; }
        public bool IsVisible { get; set; } = true;
    }
}

namespace LibCyretra.Aos.UI.Mvvm.Validation {
    /// <summary>A required field: text must not be blank.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class LibRequiredAttribute : RequiredAttribute {
    }

    /// <summary>A field checked by a method of the view model that returns a ValidationResult.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class LibCustomValidationAttribute : Attribute {
        public LibCustomValidationAttribute(string valMethodName) {
            MethodName = valMethodName;
        }

        public string MethodName { get; private set; }
    }
}

namespace LibCyretra.Aos.UI.Mvvm.Helpers {
    public enum eGridColumType { Text, Date, Decimal, Check }

    public enum eTextAlignment { Left, Center, Right }

    /// <summary>A column of the list grid and of its report.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class LibGridColumAttribute : Attribute {
        public LibGridColumAttribute(string valHeader) : this(valHeader, eGridColumType.Text) {
        }

        public LibGridColumAttribute(string valHeader, eGridColumType valType) {
            Header = valHeader;
            Type = valType;
        }

        public string Header { get; private set; }
        public eGridColumType Type { get; private set; }
        public int Width { get; set; }
        public int WidthForPrinting { get; set; }
        public int MaxLength { get; set; }
        public eTextAlignment Alignment { get; set; }
    }
}
