/*
 * A WPF input control for one Ocepre occupation record, holding its code and description. The host
 * form calls InitializeControl with the record, the view model and the action. For Consultar or
 * Eliminar that call disables every field; for Insertar it blanks the record through the model,
 * fills the text boxes, and leaves the code editable only on insert. SetNavigatorValuesFromForm
 * later writes the boxes back into that same record. Leaving the description box asks the business
 * layer whether the text is valid, unless CancelValidations is on.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Brl.TablasGob;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;

namespace Cyretra.Nomina.Uil.TablasGob.Input {
    internal partial class GSTablaOcupacionOcepre : UserControl {
        /// <summary>
        /// Set to true to skip the description check entirely, for example when the view is
        /// read-only.
        /// </summary>
        internal bool CancelValidations { get; set; }
        internal eAccionSR Action { get; set; }
        internal string ExtendedAction { get; set; }
        internal string Title { get; private set; }
        /// <summary>
        /// The record object bound to the boxes; the host reads the edits back from this same
        /// instance after SetNavigatorValuesFromForm.
        /// </summary>
        internal TablaOcupacionOcepre CurrentInstance { get; set; }
        internal ILibView CurrentModel { get; set; }

        public GSTablaOcupacionOcepre() {
            InitializeComponent();
            InitializeEvents();
        }

        private string RequiredFields() {
            return "Descripción de la ocupación Ocepre";
        }
        internal void ClearControl() {
            gwMain.Children.ClearInputControls();
        }

        internal void DisableControl() {
            gwMain.Children.DisableInputControls();
        }

        /// <summary>
        /// CurrentInstance and CurrentModel must be set before SetFormValuesFromNavigator runs,
        /// since it uses both.
        /// </summary>
        internal bool InitializeControl(object initInstance, ILibView initModel, eAccionSR initAction, string initExtendedAction) {
            bool result = true;
            this.CurrentInstance = (TablaOcupacionOcepre)initInstance;
            this.CurrentModel = initModel;
            this.Title = initModel.MessageName;
            this.Action = initAction;
            this.ExtendedAction = initExtendedAction;
            // Consultar and Eliminar turn every input in gwMain read-only.
            this.gwMain.Children.DisableAllFieldsIfActionIn((int)this.Action, (int)eAccionSR.Consultar, (int)eAccionSR.Eliminar);
            // Insertar clears the record through the model first, so no earlier values show; any
            // other action displays the record unchanged.
            if (this.Action == eAccionSR.Insertar) {
                this.SetFormValuesFromNavigator(true);
            } else {
                this.SetFormValuesFromNavigator(false);
            }
            // Only a new record may receive a code; for existing ones it stays locked.
            txtCodigo.EnableControl(this.Action == eAccionSR.Insertar);
            SetLookAndFeelForCurrentRecord();
            return result;
        }
        private void SetLookAndFeelForCurrentRecord() {
            if (this.Action != eAccionSR.Insertar) {
            }
        }
        internal void SetNavigatorValuesFromForm() {
            // Call before storing: until then the typed values exist only in the text boxes.
            this.CurrentInstance.Codigo = txtCodigo.Text;
            this.CurrentInstance.Descripcion = txtDescripcion.Text;
        }
        /// <summary>
        /// With valClearRecord true the model blanks the record first; ClearControl then empties
        /// all inputs before they get the record's values.
        /// </summary>
        internal void SetFormValuesFromNavigator(bool valClearRecord) {
            if (valClearRecord) {
                CurrentModel.Clear(CurrentInstance);
            }
            this.ClearControl();
			txtCodigo.Text = CurrentInstance.Codigo;
			txtDescripcion.Text = CurrentInstance.Descripcion;
            RealizaLosCalculos();
        }

        private void InitializeEvents() {
            txtDescripcion.Validating += new System.ComponentModel.CancelEventHandler(this.txtDescripcion_Validating);
        }
        /// <summary>
        /// An invalid description shows the business object's Information message and sets e.Cancel
        /// so focus stays in the box. A CyretraException is shown with the title and an
        /// AccessViolationException is rethrown. Other exceptions are displayed and focus is
        /// allowed to move on.
        /// </summary>
        private void txtDescripcion_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            clsTablaOcupacionOcepreIpl insTablaOcupacionOcepre;
            try {
                if (CancelValidations) {
                    return;
                }
                // A fresh business object is created for each check and told the current action.
                insTablaOcupacionOcepre = new clsTablaOcupacionOcepreIpl();
                if (!insTablaOcupacionOcepre.IsValidDescripcion(this.Action, txtDescripcion.Text, true)) {
                    LibNotifier.ValidationError(LibApiAwp.GetWindow(sender), insTablaOcupacionOcepre.Information.ToString(), this.CurrentModel.MessageName);
                    e.Cancel = true;
                }
            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, this.Title);
            } catch (Exception exc) {
                if (exc is AccessViolationException) {
                    throw;
                } else {
                    LibExceptionDisplay.Show(exc);
                }
            }
        }

        private void RealizaLosCalculos() {
            if (this.Action != eAccionSR.Consultar && this.Action != eAccionSR.Eliminar) {
            }
        }
    }
}
