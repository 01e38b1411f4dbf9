using System.Windows.Controls;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Wpf;
using Cyretra.Saw.Ccl.Banco;

namespace Cyretra.Saw.Uil.Banco.Input {
    /// <summary>
    /// Body of the payment-request window. The entity holds only who changed the request last and
    /// when, which the window shows itself, so this control edits no field of it.
    /// </summary>
    internal partial class GSSolicitudesDePago : UserControl {
        #region Propiedades
        internal bool CancelValidations { get; set; }
        internal eAccionSR Action { get; set; }
        internal string ExtendedAction { get; set; }
        internal SolicitudesDePago CurrentInstance { get; private set; }
        private ILibView CurrentModel { get; set; }
        #endregion //Propiedades

        #region Constructores
        public GSSolicitudesDePago() {
            InitializeComponent();
        }
        #endregion //Constructores

        #region Funciones Locales
        internal void ClearControl() {
            this.gwMain.Children.ClearInputControls();
        }

        internal void DisableControl() {
            this.gwMain.Children.DisableInputControls();
        }

        /// <summary>
        /// The columns of the lines grid share its width.
        /// </summary>
        internal void FormatColumnsGridRenglonSolicitudesDePago() {
            grdRenglonSolicitudesDePago.ColumnWidth = new DataGridLength(1, DataGridLengthUnitType.Star);
        }

        internal bool InitializeControl(object initInstance, ILibView initModel, eAccionSR initAction, string initExtendedAction) {
            bool Result = true;
            CurrentInstance = (SolicitudesDePago)initInstance;
            CurrentModel = initModel;
            Action = initAction;
            ExtendedAction = initExtendedAction;
            // Eliminar and Consultar lock every field, so delete and view are read-only.
            this.gwMain.Children.DisableAllFieldsIfActionIn((int)Action, new int[] { (int)eAccionSR.Eliminar, (int)eAccionSR.Consultar });
            // Insertar asks the model to reset the instance, so the form opens on an empty record.
            SetFormValuesFromNavigator(Action == eAccionSR.Insertar);
            return Result;
        }

        /// <summary>
        /// The entity has no field that this control edits, so nothing is copied.
        /// </summary>
        internal void SetNavigatorValuesFromForm() {
        }

        internal void SetFormValuesFromNavigator(bool valClearRecord) {
            if (valClearRecord) {
                CurrentModel.Clear(CurrentInstance);
            }
            ClearControl();
        }
        #endregion //Funciones Locales
    }
}
