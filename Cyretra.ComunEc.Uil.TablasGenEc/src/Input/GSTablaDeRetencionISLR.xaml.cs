/*
 * Edits one TablaDeRetencionISLR record in a WPF form laid out in the gwMain grid.
 * InitializeControl must run first. It stores the record and its ILibView model, sets the action,
 * hands the form's children to the library together with Consultar and Eliminar, and fills the
 * controls. SetFormValuesFromNavigator copies the record's properties into the controls, and
 * SetNavigatorValuesFromForm copies them back into the same record, so both must list the same
 * fields. For Insertar, the model clears the record before the form is filled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Mvvm;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.UI.WpfControls;

namespace Cyretra.ComunEc.Uil.TablasGenEc.Input {
    /// <summary>
    /// Description for GSTablaDeRetencionISLR.
    /// </summary>
    internal partial class GSTablaDeRetencionISLR : UserControl {

        #region Constructores
        public GSTablaDeRetencionISLR() {
            InitializeComponent();
            InitializeEvents();
        }
        #endregion //Constructores

        #region Propiedades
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
        /// Set only inside this class, from the model's MessageName in InitializeControl.
        /// </summary>
        internal string Title {
            get {
                return _Title;
            }
            private set {
                _Title = value;
            }
        }
        internal TablaDeRetencionISLR CurrentInstance {
            get {
                return _CurrentInstance;
            }
            set {
                _CurrentInstance = value;
            }
        }
        internal ILibView CurrentModel {
            get {
                return _CurrentModel;
            }
            set {
                _CurrentModel = value;
            }
        }
        
        #endregion //Propiedades

        #region Funciones Abstractas del Formulario

        /// <summary>
        /// Starts false and is exposed through the CancelValidations property.
        /// </summary>
        private bool _CancelValidations = false;

        internal LibCyretra.Aos.Base.eAccionSR _Action;

        internal string _ExtendedAction;

        internal string _Title;

        private TablaDeRetencionISLR _CurrentInstance;

        /// <summary>
        /// The model that clears _CurrentInstance for Insertar and supplies MessageName for Title.
        /// </summary>
        private ILibView _CurrentModel;

        private string RequiredFields() {
            string result = string.Empty;
            return result;
        }

        /// <summary>
        /// Hands gwMain's Children collection to the library to reset the input values;
        /// SetFormValuesFromNavigator calls it before refilling the form.
        /// </summary>
        internal void ClearControl() {
            LibCyretra.Aos.UI.Wpf.LibApiAwp.ClearInputControls(this.gwMain.Children);
        }

        /// <summary>
        /// Works like ClearControl, but disables the inputs in gwMain's Children instead of
        /// resetting them.
        /// </summary>
        internal void DisableControl() {
            LibCyretra.Aos.UI.Wpf.LibApiAwp.DisableInputControls(this.gwMain.Children);
        }

        /// <summary>
        /// Casts initInstance to TablaDeRetencionISLR, so any other type throws
        /// InvalidCastException. It also reads initModel.MessageName, so initModel must not be
        /// null. The result is always true.
        /// </summary>
        internal bool InitializeControl(object initInstance, ILibView initModel, LibCyretra.Aos.Base.eAccionSR initAction, string initExtendedAction) {
            bool result = true;
            _CurrentInstance = (Cyretra.ComunEc.Ccl.TablasGenEc.TablaDeRetencionISLR)initInstance;
            _CurrentModel = initModel;
            // Title is the caption used when a CyretraException is shown to the user.
            Title = initModel.MessageName;
            Action = initAction;
            ExtendedAction = initExtendedAction;
            // Action and the two actions it is matched against are passed to the library call as
            // ints.
            LibCyretra.Aos.UI.Wpf.LibApiAwp.DisableAllFieldsIfActionIn(this.gwMain.Children, (int)Action, (int)eAccionSR.Consultar, (int)eAccionSR.Eliminar);
            // Only Insertar passes true, which makes the model clear the record so a new entry
            // starts from the model's cleared values; other actions show the record as received.
            if (Action == eAccionSR.Insertar) {
                SetFormValuesFromNavigator(true);
            } else {
                SetFormValuesFromNavigator(false);
            }
            SetLookAndFeelForCurrentRecord();
            return result;
        }

        private void SetLookAndFeelForCurrentRecord() {
            if (Action != eAccionSR.Insertar) {
            } else {
            }
        }

        /// <summary>
        /// Overwrites the record's properties with the current control values. Casting IsChecked to
        /// bool throws InvalidOperationException if a checkbox is left in its null, indeterminate
        /// state.
        /// </summary>
        internal void SetNavigatorValuesFromForm() {
            _CurrentInstance.Codigo = txtCodigo.Text;
            _CurrentInstance.Concepto = txtConcepto.Text;
            _CurrentInstance.PorcentajeRetencion = txtPorcentajeRetencion.Value;
            _CurrentInstance.FechaDeInicio = dtpFechaDeInicio.Date;
            _CurrentInstance.FechaDeFinalizacion = dtpFechaDeFinalizacion.Date;
            _CurrentInstance.IngresaPorcentajeAsBool = (bool)chkIngresaPorcentaje.IsChecked;
            _CurrentInstance.UsaNoComprobanteAsBool = (bool)chkUsaNoComprobante.IsChecked;
            _CurrentInstance.CodBIOriginal = txtCodBIOriginal.Text;
            _CurrentInstance.CodRETOriginal = txtCodRETOriginal.Text;
            _CurrentInstance.CodBIVigente = txtCodBIVigente.Text;
            _CurrentInstance.CodRETVigente = txtCodRETVigente.Text;
            _CurrentInstance.codAnexoActual = txtcodAnexoActual.Text;

        }

        /// <summary>
        /// ClearControl resets the inputs in gwMain before they are filled. RealizaLosCalculos is
        /// called last, so it sees every control already holding the record's values.
        /// </summary>
        internal void SetFormValuesFromNavigator(bool valClearRecord) {
            if (valClearRecord) {
                _CurrentModel.Clear(_CurrentInstance);
            }
            ClearControl();
            this.txtCodigo.Text = _CurrentInstance.Codigo;
            this.txtConcepto.Text = _CurrentInstance.Concepto;
            this.txtPorcentajeRetencion.Value = _CurrentInstance.PorcentajeRetencion;
            this.dtpFechaDeInicio.Date = _CurrentInstance.FechaDeInicio;
            this.dtpFechaDeFinalizacion.Date = _CurrentInstance.FechaDeFinalizacion;
            this.chkIngresaPorcentaje.IsChecked = _CurrentInstance.IngresaPorcentajeAsBool;
            this.chkUsaNoComprobante.IsChecked = _CurrentInstance.UsaNoComprobanteAsBool;
            this.txtCodBIOriginal.Text = _CurrentInstance.CodBIOriginal;
            this.txtCodRETOriginal.Text = _CurrentInstance.CodRETOriginal;
            this.txtCodBIVigente.Text = _CurrentInstance.CodBIVigente;
            this.txtCodRETVigente.Text = _CurrentInstance.CodRETVigente;
            this.txtcodAnexoActual.Text = _CurrentInstance.codAnexoActual;
            this.RealizaLosCalculos();
        }
        #endregion //Funciones Abstractas del Formulario

        #region Codigo de Inicialización de Eventos

        private void InitializeEvents() {
        }

        /// <summary>
        /// A CyretraException is shown with Title as its caption. Any other exception is shown
        /// without a caption, except AccessViolationException.
        /// </summary>
        private void lneConsecutivo_GotFocus(object sender, RoutedEventArgs e) {
            try {
                if (Action == eAccionSR.Insertar) {
     
                }
            } catch (LibCyretra.Aos.Catching.CyretraException exc) {
                LibCyretra.Aos.UI.Wpf.LibExceptionDisplay.Show(exc, Title);
            } catch (Exception exc) {
                // Rethrown with a bare throw, so it keeps its original stack trace and is not
                // displayed as an ordinary error.
                if (exc is System.AccessViolationException) {
                    throw;
                }
                LibCyretra.Aos.UI.Wpf.LibExceptionDisplay.Show(exc);
            }
        }

        /// <summary>
        /// Checks Action against Consultar and Eliminar, the same two actions that
        /// InitializeControl passes to the library with the form's children.
        /// </summary>
        private void RealizaLosCalculos(){
            if ((Action == eAccionSR.Consultar) || (Action == eAccionSR.Eliminar)) {          
            }
        }
        #endregion //Codigo de Inicialización de Eventos

    }
}
