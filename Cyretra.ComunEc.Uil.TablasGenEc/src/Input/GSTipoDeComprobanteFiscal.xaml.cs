using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.UI.WpfControls;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.DefGen;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc;
using System.ComponentModel;
namespace Cyretra.ComunEc.Uil.TablasGenEc.Input {
    /// <summary>
    /// Interaction logic for GSTipoDeComprobanteFiscal.xaml
    /// </summary>
    internal partial class GSTipoDeComprobanteFiscal : UserControl {
        #region Fields

        /// <summary>
        /// While true, the code field's Validating handler returns at once and accepts any input.
        /// </summary>
        bool _CancelValidations = false;
        internal LibCyretra.Aos.Base.eAccionSR _Action;
        internal string _ExtendedAction;
        internal string _Title;
        TipoDeComprobanteFiscal _CurrentInstance;
        private ILibView _CurrentModel;

        #endregion Fields 

        #region Properties

        internal bool CancelValidations {
            get { return _CancelValidations; }
            set { _CancelValidations = value; }
        }

        internal LibCyretra.Aos.Base.eAccionSR Action {
            get { return _Action; }
            set { _Action = value; }
        }

        internal string ExtendedAction {
            get { return _ExtendedAction; }
            set { _ExtendedAction = value; }
        }

        /// <summary>
        /// This property retrieves the string name of this form
        /// </summary>
        internal string Title {
            get { return _Title; }
            private set { _Title = value; }
        }


        /// <summary>
        /// This property retrieves the Navigator Object that is running this form
        /// </summary>
        internal TipoDeComprobanteFiscal CurrentInstance {
            get { return _CurrentInstance; }
            set { _CurrentInstance = value; }
        }

        internal ILibView CurrentModel {
            get { return _CurrentModel; }
            set { _CurrentModel = value; }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// This is the class constructor
        /// </summary>
        public GSTipoDeComprobanteFiscal() {
            InitializeComponent();
            InitializeEvents();
        }

        #endregion Constructors 
        #region Methods

        #region RequiredFields
        // Esta funcion retorna una cadena con los campos requeridos
        private String RequiredFields() {
            return "Tipo De Comprobante Fiscal";
        }
        #endregion RequiredFields

        /// <summary>
        /// This method clears all controls in the form
        /// </summary>
        internal void ClearControl() {
            LibApiAwp.ClearInputControls(gwMain.Children);
        }

        internal void DisableControl() {
            LibApiAwp.DisableInputControls(gwMain.Children);
        }

        /// <summary>
        /// This method initializes the form
        /// </summary>
        /// <param name="initInstance">The object data that will be shown</param>
        /// <param name="initAction">A valid Cyretra.eActionSR value</param>
        /// <param name="initExtendedAction">A string cotaining extended action</param>
        /// <returns>Success of operation</returns>
        internal bool InitializeControl(object initInstance, ILibView initModel, LibCyretra.Aos.Base.eAccionSR initAction, String initExtendedAction) {
            // Always returns true. Failures surface as exceptions, for example when initInstance
            // is not a TipoDeComprobanteFiscal.
            bool result = true;
            _CurrentInstance = (TipoDeComprobanteFiscal)initInstance;
            _CurrentModel = initModel;
            // initModel must not be null, because its MessageName becomes the title used in error
            // messages.
            Title = initModel.MessageName;
            Action = initAction;
            ExtendedAction = initExtendedAction;
            // For Eliminar and Consultar every input is disabled, so the record is read only.
            LibApiAwp.DisableAllFieldsIfActionIn(gwMain.Children, (int)Action, (int)LibCyretra.Aos.Base.eAccionSR.Eliminar, (int)LibCyretra.Aos.Base.eAccionSR.Consultar);

            // On insert the model clears the instance before the controls are filled, so a new
            // record never shows the values it was passed with.
            if (Action == LibCyretra.Aos.Base.eAccionSR.Insertar) {
                SetFormValuesFromNavigator(true);
            } else {
                SetFormValuesFromNavigator(false);
            }
            SetLookAndFeelForCurrentRecord();
            return result;
        }

        #region SetLookAndFeelForCurrentRecord
        /// <summary>
        /// This method sets the color of the record loaded into the form
        /// </summary>
        private void SetLookAndFeelForCurrentRecord() {
            if ((Action != eAccionSR.Insertar))
            {
            }
        }
        #endregion SetLookAndFeelForCurrentRecord



        /// <summary>
        /// This method sets all controls that has setter and getter values from the navigator form
        /// </summary>
        internal void SetNavigatorValuesFromForm() {
            // Only code, description and validity date are copied back. The other entity fields
            // are left untouched by this form.
            _CurrentInstance.Codigo = txtCodigo.Text;
			_CurrentInstance.Descripcion = txtDescripcion.Text;
			_CurrentInstance.FechaDeVigencia = dtpFechaDeVigencia.Date;
        }

        internal void SetFormValuesFromNavigator(bool valClearRecord) {
            if (valClearRecord) {
                _CurrentModel.Clear(_CurrentInstance);
            }
            // Controls are cleared first so that any control not set below does not keep the
            // previous record's value.
            ClearControl();
            txtCodigo.Text = _CurrentInstance.Codigo;
            txtDescripcion.Text = _CurrentInstance.Descripcion;
            dtpFechaDeVigencia.Date = _CurrentInstance.FechaDeVigencia;
            RealizaLosCalculos();
        }

        /// <summary>
        /// Initializes all events and event handlers used to validate input in property setters
        /// </summary>
        private void InitializeEvents() {
            // The code field is the only one with a Validating handler. The other fields rely on
            // their bindings.
            txtCodigo.Validating += txtCodigo_Validating;
        }

        #region Validating
        private void txtCodigo_Validating(object sender, CancelEventArgs e) {
            try {
                if (CancelValidations) {
                    return;
                }
                // A fresh business object for each check. Its Information text holds the reason
                // the code was rejected.
                var myBizObject=new clsTipoDeComprobanteFiscalIpl();
                if (!myBizObject.IsValidCodigo(Action,txtCodigo.Text, true)) {
                    LibNotifier.ValidationError(LibApiAwp.GetWindow(sender), myBizObject.Information.ToString(), _CurrentModel.MessageName);
                    // Cancelling marks the entered code as rejected.
                    e.Cancel = true;
                }
            } catch (CyretraException ex) {
                LibExceptionDisplay.Show(ex, Title);
            } catch (Exception ex) {
                if (ex is AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(ex);
            }
        }

        #endregion Validating
        #region RealizaLosCalculos
        ///<summary>
        ///Aqui se realizan todos los calculos.
        /// </summary>
        private void RealizaLosCalculos() {
            if (Action != eAccionSR.Eliminar && Action != eAccionSR.Consultar) {
            }
        }
        #endregion RealizaLosCalculos
        #endregion Methods 
    }
}
