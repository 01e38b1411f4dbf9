/*
 * Binds one TablaTipoDeAccidente record to a form of two text boxes, code and description, inside
 * the gwMain grid. The hosting window calls InitializeControl first; it stores the record, the
 * ILibView model and the action, loads the record's values into the boxes and sets which boxes can
 * be edited. SetNavigatorValuesFromForm later copies the typed text back into that same record.
 * When the description box is left, its Validating handler asks clsTablaTipoDeAccidenteIpl whether
 * the text is valid and cancels the move when it is not.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Cyretra.Nomina.Uil.TablasGob;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Uil;
using Cyretra.Nomina.Ccl.TablasGob;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Base.Brl;
using LibCyretra.Aos.UI.WpfControls;
using LibCyretra.Aos.Uil.Brl;

namespace Cyretra.Nomina.Uil.TablasGob.Input {
    internal partial class GSTablaTipoDeAccidente : System.Windows.Controls.UserControl {

        #region Variables

        /// <summary>
        /// When true, the description check returns at once, so focus can leave the box whatever it
        /// holds.
        /// </summary>
        private bool _CancelValidations;
        internal bool CancelValidations {
            get {
                return _CancelValidations;
            }
            set {
                _CancelValidations = value;
            }
        }

        internal LibCyretra.Aos.Base.eAccionSR _Action;
        internal LibCyretra.Aos.Base.eAccionSR Action {
            get {
                return _Action;
            }
            set {
                _Action = value;
            }
        }

        internal string _ExtendedAction;
        internal string ExtendedAction {
            get {
                return _ExtendedAction;
            }
            set {
                _ExtendedAction = value;
            }
        }

        internal string _Title;
        internal string Title {
            get { return _Title; }
            private set { _Title = value; }
        }

        private TablaTipoDeAccidente _CurrentInstance;
        internal TablaTipoDeAccidente CurrentInstance {
            get {
                return _CurrentInstance;
            }
            set {
                _CurrentInstance = value;
            }
        }

        private ILibView _CurrentModel;
        internal ILibView CurrentModel {
            get {
                return _CurrentModel;
            }
            set {
                _CurrentModel = value;
            }
        }
        #endregion //Variables
        public GSTablaTipoDeAccidente() {
            InitializeComponent();
            InitializeEvents();
        }

        private string RequiredFields() {
            return "Descripción del accidente";
        }

        internal void ClearControl() {
            LibApiAwp.ClearInputControls(gwMain.Children);
        }

        internal void DisableControl() {
            LibApiAwp.DisableInputControls(gwMain.Children);
        }

        /// <summary>
        /// Must run before any member that reads CurrentInstance or CurrentModel, and the cast
        /// throws if initInstance is not a TablaTipoDeAccidente. It returns true in every path
        /// shown.
        /// </summary>
        internal bool InitializeControl(object initInstance, ILibView initModel, eAccionSR initAction, string initExtendedAction) {
            bool result = true;
            _CurrentInstance = (TablaTipoDeAccidente)initInstance;
            _CurrentModel = initModel;
            Title = initModel.MessageName;
            Action = initAction;
            ExtendedAction = initExtendedAction;

            // For a query or a delete, every input is disabled and the form is read-only.
            LibApiAwp.DisableAllFieldsIfActionIn(gwMain.Children, (int)Action, (int)eAccionSR.Consultar, (int)eAccionSR.Eliminar);

            // Only an insert first clears the record through the model, so the boxes show blank
            // values; every other action shows the stored values.
            if(Action == eAccionSR.Insertar) {
                SetFormValuesFromNavigator(true);
            } else {
                SetFormValuesFromNavigator(false);
            }
            
            // The code can be typed only while inserting, so an existing record's code is not
            // changed here.
            LibApiAwp.EnableControl(txtCodigo, Action == eAccionSR.Insertar);
            SetLookAndFeelForCurrentRecord();
            return result;
        }

        private void SetLookAndFeelForCurrentRecord() {
        }

        /// <summary>
        /// Writes the text straight into CurrentInstance with no validation, so callers decide when
        /// the values are ready to save.
        /// </summary>
        internal void SetNavigatorValuesFromForm() {
            _CurrentInstance.Codigo = txtCodigo.Text;
            _CurrentInstance.Descripcion = txtDescripcion.Text;
        }

        internal void SetFormValuesFromNavigator(bool valClearRecord) {
            if(valClearRecord) {
                this.CurrentModel.Clear(_CurrentInstance);
            }
            ClearControl();
            txtCodigo.Text = _CurrentInstance.Codigo;
            txtDescripcion.Text = _CurrentInstance.Descripcion;

            RealizaLosCalculos();
        }

        private void InitializeEvents() {
            this.txtDescripcion.Validating += new System.ComponentModel.CancelEventHandler(this.txtDescripcion_Validating);
        }

        /// <summary>
        /// Setting e.Cancel keeps focus in the description box until the text passes. The error
        /// text is the logic object's Information, which the check fills.
        /// </summary>
        private void txtDescripcion_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            clsTablaTipoDeAccidenteIpl ilogic;
            try {
                if (CancelValidations) {
                    return;
                }
                ilogic = new clsTablaTipoDeAccidenteIpl();
                if (!ilogic.IsValidDescripcion(Action, txtDescripcion.Text, true)) {
                    LibNotifier.ValidationError(LibApiAwp.GetWindow(sender), ilogic.Information.ToString(), this.CurrentModel.MessageName);
                    e.Cancel = true;
                }
            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, this.Title);
            } catch (Exception exc) {
                if (exc is AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(exc);
            }
        }

        private void RealizaLosCalculos() {
        }
    }
}
