/*
 * Edits one SustentoDelComprobante record through a code text box, a support-type text box and a
 * tax-credit check box. InitializeControl must run first, because it stores the record, model,
 * action and title that the other members read. It disables every input when the action is
 * Consultar or Eliminar, then fills the controls from the record. For Insertar, the model clears
 * the record first. SetNavigatorValuesFromForm copies the control values back into that same
 * CurrentInstance.
 */
using System;
using System.Windows.Controls;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Wpf;

namespace Cyretra.ComunEc.Uil.TablasGenEc.Input {
    internal partial class GSSustentoDelComprobante : UserControl {
        internal bool CancelValidations { get; set; }
        internal eAccionSR Action { get; set; }
        internal string ExtendedAction { get; set; }
        internal string Title { get; private set; }
        internal SustentoDelComprobante CurrentInstance { get; set; }
        internal ILibView CurrentModel { get; set; }

        public GSSustentoDelComprobante() {
            InitializeComponent();
            InitializeEvents();
        }

        private string RequiredFields() {
            string result = "";
            return result;
        }


        internal void ClearControl() {
            LibApiAwp.ClearInputControls(gwMain.Children);
        }

        internal void DisableControl() {
            LibApiAwp.DisableInputControls(gwMain.Children);
        }

        internal bool InitializeControl(object initInstance, ILibView initModel, eAccionSR initAction, string initExtendedAction) {
            bool result = true;
            // The cast throws InvalidCastException when initInstance is not a
            // SustentoDelComprobante.
            CurrentInstance = (SustentoDelComprobante)initInstance;
            CurrentModel = initModel;
            Title = initModel.MessageName;
            Action = initAction;
            ExtendedAction = initExtendedAction;

            // The current action is compared as an int against Consultar and Eliminar, so only
            // those two actions get read-only fields.
            LibApiAwp.DisableAllFieldsIfActionIn(gwMain.Children, (int)Action, (int)eAccionSR.Consultar, (int)eAccionSR.Eliminar);
            // Passing true makes the model reset the record before display, so a new entry starts
            // from whatever CurrentModel.Clear leaves in it.
            if (Action == eAccionSR.Insertar) {
                SetFormValuesFromNavigator(true);
            } else {
                SetFormValuesFromNavigator(false);
            }
            SetLookAndFeelForCurrentRecord();
            return result;
        }

        private void SetLookAndFeelForCurrentRecord() {
            if (Action == eAccionSR.Insertar) {
            }
        }

        internal void SetNavigatorValuesFromForm() {
            CurrentInstance.Codigo = txtCodigo.Text;
            CurrentInstance.TipoDeSustento = txtTipoDeSustento.Text;
            // IsChecked is a nullable bool, and Value throws InvalidOperationException if the
            // check box is ever in the indeterminate (null) state.
            CurrentInstance.SustentaCreditoTributarioAsBool = chkSustentaCreditoTributario.IsChecked.Value;
        }

        internal void SetFormValuesFromNavigator(bool valClearRecord) {
            if (valClearRecord) {
                CurrentModel.Clear(CurrentInstance);
            }
            // Inputs are cleared before being refilled, so no value from an earlier record remains
            // in a control.
            ClearControl();
            txtCodigo.Text = CurrentInstance.Codigo;
            txtTipoDeSustento.Text = CurrentInstance.TipoDeSustento;
            chkSustentaCreditoTributario.IsChecked = CurrentInstance.SustentaCreditoTributarioAsBool;
            RealizaLosCalculos();
        }

        private void InitializeEvents() {
        }

        private void txtConsecutivo_GotFocus(object sender, System.Windows.RoutedEventArgs e) {
            try {
                if (Action == eAccionSR.Insertar) {
                }
            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, Title);
            } catch (System.Exception exc) {
                // AccessViolationException is rethrown rather than displayed, and every other
                // exception is shown to the user.
                if (exc is System.AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(exc);
            }
        }

        private void RealizaLosCalculos() {
            if (Action != eAccionSR.Consultar && Action != eAccionSR.Eliminar) {
            }
        }
    }//end of class
} //end of namespace
