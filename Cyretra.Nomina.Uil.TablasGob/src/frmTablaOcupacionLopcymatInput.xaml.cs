/*
 * A window that inserts, modifies, shows or deletes one Lopcymat occupation record through the
 * hosted gucTablaOcupacionLopcymat control. The constructor passes the action to the control and
 * labels or hides the store button. The caller must then call InitLookAndFeelAndSetValues with a
 * record list and model, which hands the list's first item to the control. StoreRecord, called
 * through the LibFrmInputBase base, copies the control's values into that item and inserts,
 * updates or deletes it through the model, showing model messages as validation errors. Only
 * element 0 of the list is ever used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Cyretra.Nomina.Ccl.TablasGob;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Catching;
using Cyretra.Nomina.Uil.TablasGob.Input;

namespace Cyretra.Nomina.Uil.TablasGob {
    /// <summary>
    /// Lógica de interacción para frmTablaOcupacionLopcymatInput.xaml
    /// </summary>
    public partial class frmTablaOcupacionLopcymatInput : LibFrmInputBase {
        /// <summary>
        /// Index 0 holds the record being edited; unless a fresh list was built for a null
        /// argument, this is the caller's list, so assigning element 0 also changes the caller's
        /// element.
        /// </summary>
        private IList<TablaOcupacionLopcymat> insTablaOcupacionLopcymat;
        private ILibView insModel;

        public frmTablaOcupacionLopcymatInput(string initRecordUserName, eAccionSR initAction, string initExtendedAction)
            : base(initRecordUserName, initAction, initExtendedAction) {
            InitializeComponent();
            try {
                gucTablaOcupacionLopcymat.Action = initAction;
                gucTablaOcupacionLopcymat.ExtendedAction = initExtendedAction;
                // Validations are skipped for Consultar and Eliminar, where every field is
                // read-only.
                gucTablaOcupacionLopcymat.CancelValidations = (initAction == eAccionSR.Consultar || initAction == eAccionSR.Eliminar);
                // The caption is the ExtendedAction when it is non-empty, otherwise the action's
                // name; the leading underscore makes its first letter the WPF access key.
                if (this.ExtendedAction.Length > 0) {
                    btnStore.Content = string.Format("_{0}", this.ExtendedAction);
                } else {
                    btnStore.Content = string.Format("_{0}", LibEAccionSR.ToString(this.Action));
                }
                // Consultar only views, so the store button is disabled and hidden; Hidden still
                // keeps its layout space.
                if (this.Action == eAccionSR.Consultar) {
                    btnStore.IsEnabled = false;
                    btnStore.Visibility = Visibility.Hidden;
                }
                InitializeEvents();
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
        /// Focus goes to the first focusable element, so typing starts in the first field.
        /// </summary>
        protected override void OnLoaded() {
            try {
                MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, this, Title);
            } catch (Exception exc) {
                if (exc is AccessViolationException) {
                    throw;
                } else
                    LibExceptionDisplay.Show(exc);
            }
        }

        /// <summary>
        /// When the window was opened from a search window, that window's list is refreshed on
        /// close so it reflects stored changes.
        /// </summary>
        protected override void ResyncListOnClosing() {
            if (Owner != null && Owner is LibCyretra.Aos.Uil.LibFrmSearch) {
                ((LibCyretra.Aos.Uil.LibFrmSearch)this.Owner).ResyncList();
            }
        }
        protected override void ClearAllControls() {
            this.gucTablaOcupacionLopcymat.ClearControl();
        }

        protected override void DisableAllFields() {
            this.gucTablaOcupacionLopcymat.DisableControl();
        }

        /// <summary>
        /// For Insertar the list must be non-null and hold at least one element, whose first item
        /// is blanked through the model. For other actions a null list is replaced by a list
        /// holding one new record.
        /// </summary>
        public bool InitLookAndFeelAndSetValues(IList<TablaOcupacionLopcymat> refTablaOcupacionLopcymat, ILibView refModel) {
            bool result = true;
            this.insModel = refModel;
            if (this.Action == eAccionSR.Insertar) {
                this.insTablaOcupacionLopcymat = refTablaOcupacionLopcymat;
                this.insModel.Clear(this.insTablaOcupacionLopcymat[0]);
            } else {
                if (refTablaOcupacionLopcymat == null) {
                    this.insTablaOcupacionLopcymat = new List<TablaOcupacionLopcymat> {
                        new TablaOcupacionLopcymat()
                    };
                } else {
                    this.insTablaOcupacionLopcymat = refTablaOcupacionLopcymat;
                }
            }
            // For Insertar the control clears the record again through the model before filling
            // its boxes.
            this.gucTablaOcupacionLopcymat.InitializeControl(this.insTablaOcupacionLopcymat[0], this.insModel, this.Action, this.ExtendedAction);
            SetLookAndFeelForCurrentRecord();
            return result;
        }

        private void SetLookAndFeelForCurrentRecord() {
            // A new record has no last-change data, so the line and its label are hidden.
            // Otherwise they show the operator name and date of the record's last change.
            if (this.Action == eAccionSR.Insertar) {
                this.lneLastModified.Visibility = System.Windows.Visibility.Hidden;
                this.lblTitleLastModified.Visibility = System.Windows.Visibility.Hidden;
            } else {
                lneLastModified.SetContent(this.insTablaOcupacionLopcymat[0].NombreOperador, this.insTablaOcupacionLopcymat[0].FechaUltimaModificacion);
            }
        }
        /// <summary>
        /// Keeps the control's flag in step with the form's, so the description check is skipped
        /// whenever the base form turns validations off.
        /// </summary>
        protected override void SetCancelValidations(bool valValue) {
            base.SetCancelValidations(valValue);
            gucTablaOcupacionLopcymat.CancelValidations = valValue;
        }
        /// <summary>
        /// Returns true only when an insert or update succeeds; Eliminar and unhandled actions
        /// always return false.
        /// </summary>
        protected override bool StoreRecord(bool valStoreAndExit) {
            string resultMessage;
            bool result = false;
            switch (this.Action) {
                case eAccionSR.Insertar:
                    // Writing the control's instance back to element 0 keeps the list and the
                    // control on the same object before it is sent to the model.
                    gucTablaOcupacionLopcymat.SetNavigatorValuesFromForm();
                    this.insTablaOcupacionLopcymat[0] = gucTablaOcupacionLopcymat.CurrentInstance;
                    result = this.insModel.InsertRecord(this.insTablaOcupacionLopcymat[0], out resultMessage);
                    if (result) {
                        // After a successful insert the window stays open whatever valStoreAndExit
                        // says: the record and boxes are cleared and focus returns to the first
                        // field for the next entry.
                        gucTablaOcupacionLopcymat.SetFormValuesFromNavigator(true);
                        MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                    } else {
                        LibNotifier.ValidationError(this, resultMessage, this.insModel.MessageName);
                    }
                    break;
                case eAccionSR.Modificar:
                    gucTablaOcupacionLopcymat.SetNavigatorValuesFromForm();
                    this.insTablaOcupacionLopcymat[0] = gucTablaOcupacionLopcymat.CurrentInstance;
                    result = this.insModel.UpdateRecord(this.insTablaOcupacionLopcymat[0], eAccionSR.Modificar, out resultMessage);
                    if (result) {
                        // On store-and-exit a successful update switches the action to Salir and
                        // closes the window. Without exit, focus returns to the first field even
                        // after a failed update.
                        if (valStoreAndExit) {
                            this.Action = eAccionSR.Salir;
                            this.Close();
                        }
                    } else {
                        LibNotifier.ValidationError(this, resultMessage, this.insModel.MessageName);
                    }
                    if (!valStoreAndExit) {
                        MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                    }
                    break;
                case eAccionSR.Eliminar:
                    gucTablaOcupacionLopcymat.SetNavigatorValuesFromForm();
                    this.insTablaOcupacionLopcymat[0] = gucTablaOcupacionLopcymat.CurrentInstance;
                    // The window closes whether or not the user confirms, and result stays false
                    // either way.
                    if (LibNotifier.Confirm(this, "¿Está seguro de que desea eliminar este registro.?", Title)) {
                        this.insModel.DeleteRecord(this.insTablaOcupacionLopcymat[0]);
                    }
                    this.Close();
                    break;
                default:
                    // Any other action only shows a warning and stores nothing.
                    LibNotifier.Warning(this, "Falta Programarlo para esta acción");
                    break;
            }
            return result;
        }
    }
}
