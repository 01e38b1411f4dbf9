/*
 * Runs a WPF input window for a single TablaNaturalezaDeLaLesion record and saves it through an
 * ILibView model. The constructor sets the action on the gucTablaNaturalezaDeLaLesion control and
 * labels the store button; InitLookAndFeelAndSetValues has to follow, because it supplies insModel
 * and the list whose element 0 the control edits. StoreRecord copies the form into element 0 and
 * sends that record to the model's insert, update or delete, showing failures titled with
 * MessageName. Exceptions raised while constructing or loading are displayed, not thrown, apart
 * from AccessViolationException.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Cyretra.Nomina.Ccl.TablasGob;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Uil;

namespace Cyretra.Nomina.Uil.TablasGob {
    /// <summary>
    /// Input window of the injury-kind table. It stores its record through the ILibView it is
    /// given.
    /// </summary>
    public partial class frmTablaNaturalezaDeLaLesionInput : LibFrmInputBase {
        #region Variables
        /// <summary>
        /// Assigned in InitLookAndFeelAndSetValues; each StoreRecord branch replaces its element 0
        /// with the control's current instance.
        /// </summary>
        private IList<TablaNaturalezaDeLaLesion> insTablaNaturalezaDeLaLesion;
        /// <summary>
        /// Stays null until InitLookAndFeelAndSetValues runs, so storing before that call throws
        /// NullReferenceException.
        /// </summary>
        private ILibView insModel;
        #endregion //Variables

        #region Constructores
        /// <summary>
        /// Validations are off for view and delete, which change no field.
        /// </summary>
        public frmTablaNaturalezaDeLaLesionInput(string initRecordUserName, eAccionSR initAction, string initExtendedAction)
            : base(initRecordUserName, initAction, initExtendedAction) {
            // Being outside the try, a XAML loading failure in InitializeComponent propagates to
            // the caller rather than being displayed.
            InitializeComponent();
            try {
                gucTablaNaturalezaDeLaLesion.Action = initAction;
                gucTablaNaturalezaDeLaLesion.ExtendedAction = initExtendedAction;
                gucTablaNaturalezaDeLaLesion.CancelValidations = (initAction == eAccionSR.Consultar || initAction == eAccionSR.Eliminar);
                // The button text is the extended action when one is given, otherwise the action's
                // own text, prefixed with an underscore so its first letter becomes the WPF access
                // key; for example "Eliminar" gives "_Eliminar" and Alt+E.
                if (ExtendedAction.Length > 0) {
                    btnStore.Content = string.Format("_{0}", ExtendedAction);
                } else {
                    btnStore.Content = string.Format("_{0}", LibEAccionSR.ToString(Action));
                }
                // View mode both disables and hides the store button, so it cannot be clicked.
                if (Action == eAccionSR.Consultar) {
                    btnStore.IsEnabled = false;
                    btnStore.Visibility = Visibility.Hidden;
                }
                InitializeEvents();
            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, this, Title);
            } catch (Exception exc) {
                // Only AccessViolationException escapes; any other exception is displayed and the
                // window is still created with the setup done before the failure.
                if (exc is AccessViolationException) {
                    throw;
                } else {
                    LibExceptionDisplay.Show(exc);
                }
            }
        }
        #endregion //Constructores

        #region Metodos Base
        protected override void OnLoaded() {
            try {
                // Sends keyboard focus to the first focusable element when the window loads.
                MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, this, Title);
            } catch (Exception exc) {
                if (exc is AccessViolationException) {
                    throw;
                } else {
                    LibExceptionDisplay.Show(exc);
                }
            }
        }

        /// <summary>
        /// Refreshes the search list that opened this window, if there is one.
        /// </summary>
        protected override void ResyncListOnClosing() {
            if (Owner != null && Owner is LibFrmSearch) {
                ((LibFrmSearch)Owner).ResyncList();
            }
        }

        protected override void ClearAllControls() {
            gucTablaNaturalezaDeLaLesion.ClearControl();
        }

        protected override void DisableAllFields() {
            gucTablaNaturalezaDeLaLesion.DisableControl();
        }

        /// <summary>
        /// Only element 0 of the list is used. On insert the list must hold at least one entry,
        /// which the model clears; for other actions a null list is replaced by one blank record.
        /// Always returns true.
        /// </summary>
        public bool InitLookAndFeelAndSetValues(IList<TablaNaturalezaDeLaLesion> refTablaNaturalezaDeLaLesion, ILibView refModel) {
            bool result = true;
            insModel = refModel;
            // On insert element 0 is cleared by the model's Clear; a null or empty list throws at
            // index 0 here, before the control is initialized.
            if (Action == eAccionSR.Insertar) {
                insTablaNaturalezaDeLaLesion = refTablaNaturalezaDeLaLesion;
                insModel.Clear(insTablaNaturalezaDeLaLesion[0]);
            } else {
                if (refTablaNaturalezaDeLaLesion == null) {
                    insTablaNaturalezaDeLaLesion = new List<TablaNaturalezaDeLaLesion>();
                    insTablaNaturalezaDeLaLesion.Add(new TablaNaturalezaDeLaLesion());
                } else {
                    insTablaNaturalezaDeLaLesion = refTablaNaturalezaDeLaLesion;
                }
            }
            // The control is handed element 0 and the model rather than the list itself.
            gucTablaNaturalezaDeLaLesion.InitializeControl(insTablaNaturalezaDeLaLesion[0], insModel, Action, ExtendedAction);
            SetLookAndFeelForCurrentRecord();
            return result;
        }

        private void SetLookAndFeelForCurrentRecord() {
            // A new record has its last-modified line and title hidden; any other action shows
            // element 0's operator name and last-change date, which are a blank record's defaults
            // when a null list was given.
            if (Action == eAccionSR.Insertar) {
                lneLastModified.Visibility = Visibility.Hidden;
                lblTitleLastModified.Visibility = Visibility.Hidden;
            } else {
                lneLastModified.SetContent(insTablaNaturalezaDeLaLesion[0].NombreOperador, insTablaNaturalezaDeLaLesion[0].FechaUltimaModificacion);
            }
        }

        protected override void SetCancelValidations(bool valValue) {
            // Setting the base flag and the control's flag from one value keeps them equal after
            // the call.
            base.SetCancelValidations(valValue);
            gucTablaNaturalezaDeLaLesion.CancelValidations = valValue;
        }

        /// <summary>
        /// Each branch first copies the control's values into slot 0, so the model acts on what is
        /// on screen. Insert stays open and clears the form for the next entry; Modificar closes
        /// only when valStoreAndExit is true; Eliminar closes whether or not the user confirms.
        /// Returns the insert or update result.
        /// </summary>
        protected override bool StoreRecord(bool valStoreAndExit) {
            string resultMessage;
            bool result = false;
            switch (Action) {
                case eAccionSR.Insertar:
                    // The form values are pushed into the control's instance first, and only then
                    // is CurrentInstance read into slot 0.
                    gucTablaNaturalezaDeLaLesion.SetNavigatorValuesFromForm();
                    insTablaNaturalezaDeLaLesion[0] = gucTablaNaturalezaDeLaLesion.CurrentInstance;
                    result = insModel.InsertRecord(insTablaNaturalezaDeLaLesion[0], out resultMessage);
                    if (result) {
                        // On success the form is refreshed from the navigator with true and focus
                        // returns to the first field for the next entry.
                        gucTablaNaturalezaDeLaLesion.SetFormValuesFromNavigator(true);
                        MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                    } else {
                        // Nothing is cleared on failure, so the user can correct the entered
                        // values shown with the model's message.
                        LibNotifier.ValidationError(this, resultMessage, insModel.MessageName);
                    }
                    break;
                case eAccionSR.Modificar:
                    gucTablaNaturalezaDeLaLesion.SetNavigatorValuesFromForm();
                    insTablaNaturalezaDeLaLesion[0] = gucTablaNaturalezaDeLaLesion.CurrentInstance;
                    result = insModel.UpdateRecord(insTablaNaturalezaDeLaLesion[0], eAccionSR.Modificar, out resultMessage);
                    if (result) {
                        if (valStoreAndExit) {
                            // Setting Action to Salir before Close means closing code that reads
                            // Action sees Salir, not Modificar.
                            Action = eAccionSR.Salir;
                            Close();
                        }
                    } else {
                        LibNotifier.ValidationError(this, resultMessage, insModel.MessageName);
                    }
                    // Focus moves back whenever the window stays open; with valStoreAndExit true
                    // and a failed update it stays open without moving focus.
                    if (!valStoreAndExit) {
                        MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                    }
                    break;
                case eAccionSR.Eliminar:
                    gucTablaNaturalezaDeLaLesion.SetNavigatorValuesFromForm();
                    insTablaNaturalezaDeLaLesion[0] = gucTablaNaturalezaDeLaLesion.CurrentInstance;
                    if (LibNotifier.Confirm(this, "¿Está seguro de que desea eliminar este registro.?", Title)) {
                        // The delete result is ignored, so this branch returns false whether the
                        // delete ran or the user declined.
                        insModel.DeleteRecord(insTablaNaturalezaDeLaLesion[0]);
                    }
                    Close();
                    break;
                default:
                    // Every other action, Consultar among them, only warns and returns false.
                    LibNotifier.Warning(this, "Falta Programarlo para esta acción");
                    break;
            }
            return result;
        }
        #endregion //Metodos Base
    }
}
