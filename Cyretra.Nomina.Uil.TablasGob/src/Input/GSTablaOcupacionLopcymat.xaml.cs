/*
 * Binds the code and description text boxes of one occupation record to the TablaOcupacionLopcymat
 * instance held in CurrentInstance. The host calls InitializeControl first, which fixes the
 * record, model and mode. SetNavigatorValuesFromForm then copies the boxes into the record before
 * it is stored, and SetFormValuesFromNavigator copies the record back, optionally blanking it
 * first. The description is checked as the user leaves its box unless CancelValidations is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using Cyretra.Nomina.Ccl.TablasGob;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Wpf;

namespace Cyretra.Nomina.Uil.TablasGob.Input {
    /// <summary>
    /// Input fields of one Lopcymat occupation (code and description), hosted by
    /// frmTablaOcupacionLopcymatInput.
    /// </summary>
    internal partial class GSTablaOcupacionLopcymat : UserControl {
        #region Propiedades
        internal bool CancelValidations { get; set; }
        internal eAccionSR Action { get; set; }
        internal string ExtendedAction { get; set; }
        internal string Title { get; private set; }
        internal TablaOcupacionLopcymat CurrentInstance { get; set; }
        internal ILibView CurrentModel { get; set; }
        #endregion //Propiedades

        #region Constructores
        public GSTablaOcupacionLopcymat() {
            InitializeComponent();
            InitializeEvents();
        }
        #endregion //Constructores

        #region Metodos Base
        internal void ClearControl() {
            LibApiAwp.ClearInputControls(gwMain.Children);
        }

        internal void DisableControl() {
            LibApiAwp.DisableInputControls(gwMain.Children);
        }

        /// <summary>
        /// The instance must be a TablaOcupacionLopcymat or the cast throws. Fields are disabled
        /// for Consultar and Eliminar before values are loaded, and for Insertar the record is
        /// cleared first. The code box is editable only on insert, so an existing record's key
        /// cannot be changed. Always returns true.
        /// </summary>
        internal bool InitializeControl(object initInstance, ILibView initModel, eAccionSR initAction, string initExtendedAction) {
            bool result = true;
            CurrentInstance = (TablaOcupacionLopcymat)initInstance;
            CurrentModel = initModel;
            Title = initModel.MessageName;
            Action = initAction;
            ExtendedAction = initExtendedAction;
            LibApiAwp.DisableAllFieldsIfActionIn(gwMain.Children, (int)Action, (int)eAccionSR.Consultar, (int)eAccionSR.Eliminar);
            SetFormValuesFromNavigator(Action == eAccionSR.Insertar);
            LibApiAwp.EnableControl(txtCodigo, Action == eAccionSR.Insertar);
            return result;
        }

        internal void SetNavigatorValuesFromForm() {
            CurrentInstance.Codigo = txtCodigo.Text;
            CurrentInstance.Descripcion = txtDescripcion.Text;
        }

        /// <summary>
        /// Clearing the controls before assigning leaves no value from an earlier record in the
        /// boxes. Passing true also blanks the record through the model, as after a successful
        /// insert.
        /// </summary>
        internal void SetFormValuesFromNavigator(bool valClearRecord) {
            if (valClearRecord) {
                CurrentModel.Clear(CurrentInstance);
            }
            ClearControl();
            txtCodigo.Text = CurrentInstance.Codigo;
            txtDescripcion.Text = CurrentInstance.Descripcion;
        }

        private void InitializeEvents() {
            txtDescripcion.Validating += new CancelEventHandler(txtDescripcion_Validating);
        }
        #endregion //Metodos Base

        #region Validating Events
        /// <summary>
        /// A new validator is built for each check and called with true, so the message names only
        /// the description. When the check fails, e.Cancel is set to reject the value.
        /// </summary>
        private void txtDescripcion_Validating(object sender, CancelEventArgs e) {
            clsTablaOcupacionLopcymatIpl insTablaOcupacionLopcymat;
            try {
                if (CancelValidations) {
                    return;
                }
                insTablaOcupacionLopcymat = new clsTablaOcupacionLopcymatIpl();
                if (!insTablaOcupacionLopcymat.IsValidDescripcion(Action, txtDescripcion.Text, true)) {
                    LibNotifier.ValidationError(LibApiAwp.GetWindow(sender), insTablaOcupacionLopcymat.Information.ToString(), CurrentModel.MessageName);
                    e.Cancel = true;
                }
            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, Title);
            } catch (Exception exc) {
                if (exc is AccessViolationException) {
                    throw;
                } else {
                    LibExceptionDisplay.Show(exc);
                }
            }
        }
        #endregion //Validating Events
    }
}
