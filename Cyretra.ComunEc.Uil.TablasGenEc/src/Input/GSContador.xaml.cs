/*
 * Edits one Contador record through three text boxes. InitializeControl must run first. It stores
 * the record, model, action and title, locks the inputs for view and delete, and fills the boxes
 * through SetFormValuesFromNavigator. Before a save, SetNavigatorValuesFromForm writes the boxes
 * back into that same record object. Unless CancelValidations is set, a fresh clsContadorIpl
 * checks the RUC and name boxes when they validate.
 */
using System;
using System.Windows.Controls;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Wpf;
using Cyretra.ComunEc.Ccl.TablasGenEc;

namespace Cyretra.ComunEc.Uil.TablasGenEc.Input {
    internal partial class GSContador : UserControl {

        #region Variables y Properties
        /// <summary>
        /// Set from outside; while true both Validating handlers return at once and accept any
        /// text.
        /// </summary>
        internal bool CancelValidations { get; set; }
        internal eAccionSR Action { get; set; }
        internal string ExtendedAction { get; set; }
        internal string Title { get; private set; }
        internal Contador CurrentInstance { get; set; }
        internal ILibView CurrentModel { get; set; }
        #endregion Variables y Properties

        #region Constructores
        public GSContador() {
            this.InitializeComponent();
            this.InitializeEvents();
        }
        #endregion Constructores

        #region Methods
        internal void ClearControl() {
            LibApiAwp.ClearInputControls(this.gwMain.Children);
        }

        internal void DisableControl() {
            LibApiAwp.DisableInputControls(this.gwMain.Children);
        }

        /// <summary>
        /// Binds the form to a record and its model; Consultar and Eliminar show it read-only.
        /// </summary>
        internal bool InitializeControl(object initInstance, ILibView initModel, eAccionSR initAction, string initExtendedAction) {
            // The record is held by reference, so later writes from the form change the caller's
            // object; an instance that is not a Contador makes this cast throw.
            this.CurrentInstance = (Contador)initInstance;
            this.CurrentModel = initModel;
            this.Title = initModel.MessageName;
            this.Action = initAction;
            this.ExtendedAction = initExtendedAction;
            LibApiAwp.DisableAllFieldsIfActionIn(gwMain.Children, (int)this.Action, (int)eAccionSR.Consultar, (int)eAccionSR.Eliminar);
            // Only Insertar has the model blank the record before it is shown; every other action
            // displays the record as received.
            SetFormValuesFromNavigator(this.Action == eAccionSR.Insertar);
            return true;
        }

        /// <summary>
        /// Copies control values back into the record before it is saved.
        /// </summary>
        internal void SetNavigatorValuesFromForm() {
            // Only these three fields are copied back; every other field of the record keeps the
            // value it had when the form was opened.
            CurrentInstance.NumeroRUC = this.txtNumeroRUC.Text;
            CurrentInstance.Nombre = this.txtNombre.Text;
            CurrentInstance.NumeroRNC = this.txtNumeroRNC.Text;
        }

        internal void SetFormValuesFromNavigator(bool valClearRecord) {
            if (valClearRecord) {
                CurrentModel.Clear(CurrentInstance);
            }
            // All inputs under gwMain are cleared first, so any control there other than the three
            // filled below is left empty.
            ClearControl();
            this.txtNumeroRUC.Text = CurrentInstance.NumeroRUC;
            this.txtNombre.Text = CurrentInstance.Nombre;
            this.txtNumeroRNC.Text = CurrentInstance.NumeroRNC;
        }
        #endregion Methods

        #region Events
        private void InitializeEvents() {
            // Only the RUC and name boxes get a Validating handler; NumeroRNC is copied back
            // without a check in this control.
            this.txtNumeroRUC.Validating += new System.ComponentModel.CancelEventHandler(txtNumeroRUC_Validating);
            this.txtNombre.Validating += new System.ComponentModel.CancelEventHandler(txtNombre_Validating);
        }

        /// <summary>
        /// Skipped while CancelValidations is set; the check runs on its own Ipl so the model's
        /// messages stay untouched.
        /// </summary>
        private void txtNumeroRUC_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                if (this.CancelValidations) {
                    return;
                }
                // CurrentModel must be a clsContadorIpl; any other ILibView makes these casts
                // throw, and the generic handler below shows that error instead of validating.
                clsContadorIpl clsIpl = new clsContadorIpl(((clsContadorIpl)this.CurrentModel).AppMemoryInfo, ((clsContadorIpl)this.CurrentModel).Mfc);
                if (!clsIpl.IsValidNumeroRUC(this.Action, this.txtNumeroRUC.Text, true)) {
                    LibNotifier.ValidationError(LibApiAwp.GetWindow(sender), clsIpl.Information.ToString(), this.CurrentModel.MessageName);
                    e.Cancel = true;
                }
            } catch (CyretraException ex) {
                LibExceptionDisplay.Show(ex, this.Title);
            } catch (Exception ex) {
                // AccessViolationException is rethrown to the caller instead of being displayed.
                if (ex is AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(ex);
            }
        }

        /// <summary>
        /// Same flow as txtNumeroRUC_Validating, but the name is checked with IsValidNombre.
        /// </summary>
        private void txtNombre_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                if (this.CancelValidations) {
                    return;
                }
                clsContadorIpl clsIpl = new clsContadorIpl(((clsContadorIpl)this.CurrentModel).AppMemoryInfo, ((clsContadorIpl)this.CurrentModel).Mfc);
                if (!clsIpl.IsValidNombre(this.Action, this.txtNombre.Text, true)) {
                    LibNotifier.ValidationError(LibApiAwp.GetWindow(sender), clsIpl.Information.ToString(), this.CurrentModel.MessageName);
                    e.Cancel = true;
                }
            } catch (CyretraException ex) {
                LibExceptionDisplay.Show(ex, this.Title);
            } catch (Exception ex) {
                if (ex is AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(ex);
            }
        }
        #endregion Events
    }
}
