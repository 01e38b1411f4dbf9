/*
 * A WPF input control that shows and edits one agent-material record's code and description. A
 * host form first calls InitializeControl with the record, the view model and the action. That
 * call locks every field for Consultar or Eliminar, fills the text boxes from the record, and lets
 * the code be typed only on insert. Before the form stores the record, SetNavigatorValuesFromForm
 * copies the boxes back into the same record object. Leaving the description box runs a
 * business-layer check unless CancelValidations is set, and a failed check keeps focus in the box.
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
    internal partial class GSTablaAgenteMaterial : UserControl {
        /// <summary>
        /// When true, the description check returns at once, so no validation message is shown and
        /// focus is never held.
        /// </summary>
        internal bool CancelValidations { get; set; }
        internal eAccionSR Action { get; set; }
        internal string ExtendedAction { get; set; }
        internal string Title { get; private set; }
        /// <summary>
        /// The record shown by the boxes; SetNavigatorValuesFromForm writes into this same object,
        /// so whoever passed it in sees the edits.
        /// </summary>
        internal TablaAgenteMaterial CurrentInstance { get; set; }
        internal ILibView CurrentModel { get; set; }

        public GSTablaAgenteMaterial() {
            InitializeComponent();
            InitializeEvents();
        }

        private string RequiredFields() {
            return "Descripción del agente";
        }
        internal void ClearControl() {
            gwMain.Children.ClearInputControls();
        }

        internal void DisableControl() {
            gwMain.Children.DisableInputControls();
        }

        /// <summary>
        /// The record and model are stored before the boxes are filled, because
        /// SetFormValuesFromNavigator reads both.
        /// </summary>
        internal bool InitializeControl(object initInstance, ILibView initModel, eAccionSR initAction, string initExtendedAction) {
            bool result = true;
            this.CurrentInstance = (TablaAgenteMaterial)initInstance;
            this.CurrentModel = initModel;
            this.Title = initModel.MessageName;
            this.Action = initAction;
            this.ExtendedAction = initExtendedAction;
            // Every input inside gwMain is disabled when the action is Consultar or Eliminar,
            // making those views read-only.
            this.gwMain.Children.DisableAllFieldsIfActionIn((int)this.Action, (int)eAccionSR.Consultar, (int)eAccionSR.Eliminar);
            // For Insertar the record is first reset through the model's Clear, so the form starts
            // blank; other actions show the record's current values.
            if (this.Action == eAccionSR.Insertar) {
                this.SetFormValuesFromNavigator(true);
            } else {
                this.SetFormValuesFromNavigator(false);
            }
            // The code identifies an existing record, so it can be edited only while inserting.
            txtCodigo.EnableControl(this.Action == eAccionSR.Insertar);
            SetLookAndFeelForCurrentRecord();
            return result;
        }
        private void SetLookAndFeelForCurrentRecord() {
            if (this.Action != eAccionSR.Insertar) {
            }
        }
        internal void SetNavigatorValuesFromForm() {
            // Edits live only in the text boxes until this runs, so the host must call it before
            // storing.
            this.CurrentInstance.Codigo = txtCodigo.Text;
            this.CurrentInstance.Descripcion = txtDescripcion.Text;
        }
        /// <summary>
        /// When valClearRecord is true the model resets the record before display; the boxes are
        /// then emptied and refilled from the record.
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
        /// On failure the business object's Information text is shown and e.Cancel keeps focus
        /// here. A CyretraException is shown under the control's title and an
        /// AccessViolationException is rethrown. Any other exception is shown without cancelling,
        /// so focus may leave.
        /// </summary>
        private void txtDescripcion_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            clsTablaAgenteMaterialIpl insTablaAgenteMaterial;
            try {
                if (CancelValidations) {
                    return;
                }
                // A new business object is built on each check; it judges the text against the
                // current action.
                insTablaAgenteMaterial = new clsTablaAgenteMaterialIpl();
                if (!insTablaAgenteMaterial.IsValidDescripcion(this.Action, txtDescripcion.Text, true)) {
                    LibNotifier.ValidationError(LibApiAwp.GetWindow(sender), insTablaAgenteMaterial.Information.ToString(), this.CurrentModel.MessageName);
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
