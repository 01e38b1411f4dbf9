/*
 * Input window for a RepresentanteLegal record that hosts gucRepresentanteLegal and routes the
 * store action by eAccionSR. The constructor hands the action to the control, captions the store
 * button and hides that button for Consultar. The caller must then call
 * InitLookAndFeelAndSetValues with the model and a list whose first element is the record.
 * StoreRecord copies the form back into that element and inserts, updates or deletes it through
 * the model, showing the model's validation message on failure.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc;
using Cyretra.ComunEc.Uil.TablasGenEc.Input;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Uil;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Base;

namespace Cyretra.ComunEc.Uil.TablasGenEc {
    public partial class frmRepresentanteLegalInput : LibFrmInputBase {
        /// <summary>
        /// Only element 0 is ever read or replaced, so the list must hold at least one record.
        /// </summary>
        IList<RepresentanteLegal> insRepresentanteLegal;
        ILibView insModel;

        public frmRepresentanteLegalInput(string initRecordUserName, eAccionSR initAction, string initExtendedAction)
            : base(initRecordUserName, initAction, initExtendedAction) {
            InitializeComponent();
            try {
                gucRepresentanteLegal.Action = initAction;
                gucRepresentanteLegal.ExtendedAction = initExtendedAction;
                // Validations are suspended for the two actions that never store edited values.
                gucRepresentanteLegal.CancelValidations = initAction == eAccionSR.Consultar || initAction == eAccionSR.Eliminar;
                // The leading underscore makes the caption's first letter the access key; for
                // example, an extended action "Anular" gives "_Anular", and an empty one falls
                // back to the action's name.
                if (ExtendedAction.Length > 0) {
                    btnStore.Content = string.Format("_{0}", ExtendedAction);
                } else {
                    btnStore.Content = string.Format("_{0}", LibEAccionSR.ToString(Action));
                }
                if (Action == eAccionSR.Consultar) {
                    btnStore.IsEnabled = false;
                    btnStore.Visibility = Visibility.Hidden;
                }
                InitializeEvents();
            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, this, this.Title);
            } catch (System.Exception exc) {
                if (exc is System.AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(exc);
            }
        }
        #region Metodos del SystemForm

        protected override void OnLoaded() {
            try {
                // Focus moves to the first focusable element once the window has loaded.
                this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));

            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, this, this.Title);
            } catch (System.Exception exc) {
                if (exc is System.AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(exc);
            }
        }

        protected override void ResyncListOnClosing() {
            // Only an owning search window is asked to resync its list.
            if (Owner != null && Owner is LibCyretra.Aos.Uil.LibFrmSearch) {
                ((LibCyretra.Aos.Uil.LibFrmSearch)Owner).ResyncList();
            }
        }

        protected override void ClearAllControls() {
            gucRepresentanteLegal.ClearControl();
        }

        protected override void DisableAllFields() {
            gucRepresentanteLegal.DisableControl();
        }


        public bool InitLookAndFeelAndSetValues(IList<RepresentanteLegal> refRepresentanteLegal, ILibView refModel) {
            bool result = true;
            insModel = refModel;
            // For Insertar the model clears element 0 with no null check on the list, while other
            // actions require a non-null list and throw ApplicationException otherwise.
            if (Action == eAccionSR.Insertar) {
                insRepresentanteLegal = refRepresentanteLegal;
                insModel.Clear(insRepresentanteLegal[0]);
            } else {
                if (refRepresentanteLegal == null) {
                    throw new System.ApplicationException("Falta información de inicialización al invocar la ventana de Representante Legal.");
                }
                insRepresentanteLegal = refRepresentanteLegal;
            }
            // The control gets the first record, the model, the action and the extended action,
            // after which the footer is set up.
            gucRepresentanteLegal.InitializeControl(insRepresentanteLegal[0], insModel, Action, this.ExtendedAction);
            SetLookAndFeelForCurrentRecord();
            return result;
        }

        private void SetLookAndFeelForCurrentRecord() {
            if (Action == eAccionSR.Insertar) {
                lneLastModified.Visibility = Visibility.Hidden;
                lblTitleLastModified.Visibility = Visibility.Hidden;
            } else {
                // For existing records, the footer shows the operator and date of the last
                // modification.
                lneLastModified.SetContent(insRepresentanteLegal[0].NombreOperador, insRepresentanteLegal[0].FechaUltimaModificacion);
            }
        }

        protected override void SetCancelValidations(bool valValue) {
            base.SetCancelValidations(valValue);
            // Keeps the hosted control's validation flag matching the form's.
            gucRepresentanteLegal.CancelValidations = valValue;
        }

        protected override bool StoreRecord(bool valStoreAndExit) {
            string outMessage;
            bool result = false;
            switch (Action) {
                case eAccionSR.Insertar:
                    // After a successful insert, the form reloads with a freshly cleared record
                    // and stays open for the next entry, whatever valStoreAndExit says.
                    gucRepresentanteLegal.SetNavigatorValuesFromForm();
                    // The control's current instance is written back into slot 0 before the model
                    // is called.
                    insRepresentanteLegal[0] = gucRepresentanteLegal.CurrentInstance;
                    result = insModel.InsertRecord(insRepresentanteLegal[0], out outMessage);
                    if (result) {
                        gucRepresentanteLegal.SetFormValuesFromNavigator(true);
                        this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                    } else {
                        LibNotifier.ValidationError(this, outMessage, insModel.MessageName);
                    }
                    break;
                case eAccionSR.Modificar:
                    gucRepresentanteLegal.SetNavigatorValuesFromForm();
                    insRepresentanteLegal[0] = gucRepresentanteLegal.CurrentInstance;
                    result = insModel.UpdateRecord(insRepresentanteLegal[0], eAccionSR.Modificar, out outMessage);
                    // The window closes only on a successful update with store-and-exit; otherwise
                    // it stays open, and focus returns to the first field, even after a failed
                    // update.
                    if (result) {
                        if (valStoreAndExit) {
                            Action = eAccionSR.Salir;
                            this.Close();
                        }
                    } else {
                        LibNotifier.ValidationError(this, outMessage, insModel.MessageName);
                    }
                    if (!valStoreAndExit) {
                        this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                    }
                    break;
                case eAccionSR.Eliminar:
                    gucRepresentanteLegal.SetNavigatorValuesFromForm();
                    insRepresentanteLegal[0] = gucRepresentanteLegal.CurrentInstance;
                    // The window closes whether or not deletion is confirmed, and result stays
                    // false because DeleteRecord's outcome is not captured.
                    if (LibNotifier.Confirm(this, "¿Está seguro de que desea eliminar este registro.?", Title)) {
                        insModel.DeleteRecord(insRepresentanteLegal[0]);
                    }
                    this.Close();
                    break;
                default:
                    // Any other action, such as Consultar, only shows a warning and returns false.
                    LibNotifier.Warning(this, "Falta Programarlo para esta acción");
                    break;
            }
            return result;
        }
        #endregion

    }
}
