/*
 * A WPF user control for viewing and editing one TablaNaturalezaDeLaLesion record with a code box
 * and a description box. InitializeControl must run first, because it stores the record and the
 * ILibView model that the other members read. SetFormValuesFromNavigator copies the record into
 * the boxes, and SetNavigatorValuesFromForm copies the box texts back into the same record. The
 * description is checked on each Validating event of its box, using a new
 * clsTablaNaturalezaDeLaLesionIpl.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.UI.WpfControls;
using System.ComponentModel;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Brl.TablasGob;

namespace Cyretra.Nomina.Uil.TablasGob.Input {
    /// <summary>
    /// Interaction logic for GSTablaNaturalezaDeLaLesion.xaml
    /// </summary>
    internal partial class GSTablaNaturalezaDeLaLesion : System.Windows.Controls.UserControl {
        /// <summary>
        /// When true, txtDescripcion_Validating returns before doing any check, so the description
        /// is accepted as it is.
        /// </summary>
        bool _CancelValidations;
        internal bool CancelValidations {
            get { return _CancelValidations; }
            set { _CancelValidations = value; }
        }
        internal eAccionSR _Action;
        internal eAccionSR Action  {
            get { return _Action; }
            set { _Action = value; }
        }
        internal string _ExtendedAction;
        internal string ExtendedAction  {
            get { return _ExtendedAction; }
            set { _ExtendedAction = value; }
        }
        internal string _Title;
        internal string Title  {
            get { return _Title; }
            private set { _Title = value; }
        }

        TablaNaturalezaDeLaLesion _CurrentInstance;
        internal TablaNaturalezaDeLaLesion CurrentInstance  {
            get { return _CurrentInstance; }
            set { _CurrentInstance = value; }
        }
        ILibView _CurrentModel;
        internal ILibView CurrentModel  {
            get { return _CurrentModel; }
            set { _CurrentModel = value; }
        }

        public GSTablaNaturalezaDeLaLesion() {
            InitializeComponent();
            InitializeEvents();
        }

        string RequiredFields() {
            return "Descripción de la naturaleza";
        }

        internal void ClearControl() {
            LibApiAwp.ClearInputControls(gwMain.Children);
        }

        internal void DisableControl() {
            LibApiAwp.DisableInputControls(gwMain.Children);
        }

        /// <summary>
        /// The cast of initInstance throws InvalidCastException for any other type, and a null
        /// initModel fails when MessageName is read. The method returns true on every path that
        /// finishes.
        /// </summary>
        internal bool InitializeControl(object initInstance, ILibView initModel, eAccionSR initAction, string initExtendedAction) {
            bool retval = true;
            _CurrentInstance = (TablaNaturalezaDeLaLesion)initInstance;
            _CurrentModel = initModel;
            Title = initModel.MessageName;
            Action = initAction;
            ExtendedAction = initExtendedAction;
            // The Consultar and Eliminar actions are passed here, so viewing and deleting get the
            // restricted field handling.
            LibApiAwp.DisableAllFieldsIfActionIn(gwMain.Children, (int)Action, (int)eAccionSR.Consultar, (int)eAccionSR.Eliminar);
            // Only an insert asks the model to clear the record before it is loaded, so a new
            // record starts blank and other actions show the stored values.
            if (Action == eAccionSR.Insertar) {
                SetFormValuesFromNavigator(true);
            } else {
                SetFormValuesFromNavigator(false);
            }
            // The code can be edited only while inserting, so an existing record keeps its code.
            LibApiAwp.EnableControl(txtCodigo, Action == eAccionSR.Insertar);
            SetLookAndFeelForCurrentRecord();
            return retval;
        }

        void SetLookAndFeelForCurrentRecord() {
        }

        /// <summary>
        /// Writes the raw box texts into the record without validating them. Callers check the
        /// record separately, for example through the model's insert or update.
        /// </summary>
        internal void SetNavigatorValuesFromForm() {
            _CurrentInstance.Codigo = txtCodigo.Text;
            _CurrentInstance.Descripcion = txtDescripcion.Text;
        }

        /// <summary>
        /// The boxes are cleared before the values are copied, so a null Codigo or Descripcion
        /// leaves its box empty.
        /// </summary>
        internal void SetFormValuesFromNavigator(bool valClearRecord) {
            if (valClearRecord) {
                _CurrentModel.Clear(_CurrentInstance);
            }
            ClearControl();
            txtCodigo.Text = _CurrentInstance.Codigo;
            txtDescripcion.Text = _CurrentInstance.Descripcion;
            RealizaLosCalculos();
        }

        private void InitializeEvents() {
            txtDescripcion.Validating += new System.ComponentModel.CancelEventHandler(txtDescripcion_Validating);
        }

        /// <summary>
        /// It passes true to IsValidDescripcion so that earlier messages are discarded and the
        /// notifier shows only this field's error. Setting e.Cancel reports the failure back to
        /// whatever raised the event.
        /// </summary>
        private void txtDescripcion_Validating(object sender, CancelEventArgs e) {
            try {
                if (CancelValidations) {
                    return;
                }
                clsTablaNaturalezaDeLaLesionIpl mClsIpl = new clsTablaNaturalezaDeLaLesionIpl();
                if (!mClsIpl.IsValidDescripcion(Action, txtDescripcion.Text, true)) {
                    LibNotifier.ValidationError(LibApiAwp.GetWindow(sender), mClsIpl.Information.ToString(), _CurrentModel.MessageName);
                    e.Cancel = true;
                }
            } catch (LibCyretra.Aos.Catching.CyretraException exc) {
                LibExceptionDisplay.Show(exc, this.Title);
            } catch (Exception exc) {
                // AccessViolationException is rethrown instead of being shown like the other
                // exceptions.
                if (exc is System.AccessViolationException) {
                    throw;
                } else {
                    LibExceptionDisplay.Show(exc);
                }
            }
        }

        private void RealizaLosCalculos() {
            if (Action == eAccionSR.Anular || Action == eAccionSR.Eliminar) {
                return;
            }

        }// RealizaLosCalculos
    }
}
