/*
 * Code-behind for the window that inserts, edits, views or deletes a Contador record, wrapping the
 * gucContador control. The caller builds it with an action and must then call
 * InitLookAndFeelAndSetValues with the record list and model before showing it, because that call
 * stores the list and model the save logic uses. StoreRecord, called by the base class, copies
 * form values into the first list element and passes it to the model's insert, update or delete.
 * On closing, an owning search window is asked to resync its list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Uil;
using Cyretra.ComunEc.Ccl.TablasGenEc;

namespace Cyretra.ComunEc.Uil.TablasGenEc {
    public partial class frmContadorInput : LibFrmInputBase {
        private IList<Contador> insContador;
        ILibView insModel;
        #region Constructor

        public frmContadorInput(string initRecordUserName, eAccionSR initAction, string initExtendedAction)
            : base(initRecordUserName, initAction, initExtendedAction) {
            InitializeComponent();
            try {
                gucContador.Action = initAction;
                gucContador.ExtendedAction = initExtendedAction;
                // Validations are turned off for view and delete, where fields are not edited.
                gucContador.CancelValidations = (initAction == eAccionSR.Consultar || initAction == eAccionSR.Eliminar);
                // The store button shows the extended action when one is given and the action's
                // name otherwise; the leading underscore marks the access key.
                if (ExtendedAction.Length > 0) {
                    btnStore.Content = string.Format("_{0}", ExtendedAction);
                }else{
                    btnStore.Content = string.Format("_{0}", LibEAccionSR.ToString(Action));
                }
                // View mode has nothing to store, so the button is disabled and hidden.
                if (Action == eAccionSR.Consultar) {
                    btnStore.IsEnabled = false;
                    btnStore.Visibility = Visibility.Collapsed;
                }
                InitializeEvents();
            } catch (CyretraException eException) {
                LibExceptionDisplay.Show(eException, this, Title);
            } catch (Exception exg) {
                // Access violations are rethrown; every other exception is displayed and
                // construction carries on.
                if (exg is System.AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(exg);
            }
        }
        #endregion //Constructor
        #region Events

        protected override void OnLoaded() {
            try {
                MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            } catch (CyretraException eException) {
                LibExceptionDisplay.Show(eException, this, Title);
            } catch (Exception ex) {
                if (ex is System.AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(ex);
            }
        }

        protected override void ResyncListOnClosing() {
            // Refreshes the owning search list so it shows the changes made in this window.
            if (!(Owner is null) && Owner is LibFrmSearch) {
                ((LibFrmSearch)Owner).ResyncList();
            }
        }
        #endregion //Events 
        #region Private Methods

        protected override void ClearAllControls() {
            gucContador.ClearControl();
        }

        protected override void DisableAllFields() {
            gucContador.DisableControl();
        }

        public bool InitLookAndFeelAndSetValues(IList<Contador> refContador, ILibView  refModel) {
            // Always returns true; a missing list is signalled by the exception below instead.
            const bool result = true;
            insModel = refModel;
            // For insert, the list must already hold a first element, which the model resets;
            // every other action requires a non-null list.
            if (Action == eAccionSR.Insertar) {
                insContador = refContador;
                insModel.Clear(insContador[0]);
            } else{
                if(refContador==null){
                    throw new ApplicationException("Falta información de inicialización al invocar la ventana de Contador.");
                }
                insContador = refContador;
            }            
            // Only the first element of the list is bound to the control.
            gucContador.InitializeControl(insContador[0], insModel, Action, ExtendedAction);
            SetLookAndFeelForCurrentRecord();
            return result;
        }

        private void SetLookAndFeelForCurrentRecord() {
            // A new record has no last-modified data, so that line and its title are hidden.
            if (Action == eAccionSR.Insertar) {
                lneLastModified.Visibility = Visibility.Collapsed;
                lblTitleLastModified.Visibility = Visibility.Collapsed;
            } else {
                lneLastModified.SetContent(insContador[0].NombreOperador, insContador[0].FechaUltimaModificacion);
            }
        }

        protected override void SetCancelValidations(bool valValue) {
            base.SetCancelValidations(valValue);
            gucContador.CancelValidations = valValue;
        }

        /// <summary>
        /// Each branch first copies form values into the control's navigator and stores the
        /// resulting instance in slot 0, so the model receives the current edits.
        /// </summary>
        protected override bool StoreRecord(bool valStoreAndExit) {
            string mensaje;
            bool result = false;
            switch (Action) {
                case eAccionSR.Insertar:
                    gucContador.SetNavigatorValuesFromForm();
                    insContador[0] = gucContador.CurrentInstance;
                    result = insModel.InsertRecord(insContador[0], out mensaje);
                    if (result) {
                        // After a successful insert, the form is refilled from the navigator and
                        // focus goes back to the first field, leaving the window open for another
                        // entry.
                        gucContador.SetFormValuesFromNavigator(true);
                        MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                    } else {
                        LibNotifier.ValidationError(this, mensaje, insModel.MessageName);
                    }
                    break;
                case eAccionSR.Modificar:
                    gucContador.SetNavigatorValuesFromForm();
                    insContador[0] = gucContador.CurrentInstance;
                    result = insModel.UpdateRecord(insContador[0], eAccionSR.Modificar, out mensaje);
                    if (result) {
                        if (valStoreAndExit) {
                            // On save-and-exit the action becomes FinalizeForced before Close; a
                            // failed update keeps the window open and shows the validation
                            // message.
                            Action = eAccionSR.FinalizeForced;
                            Close();
                        }
                    } else {
                        LibNotifier.ValidationError(this, mensaje, insModel.MessageName);
                    }
                    // Saving without exit keeps the window open and moves focus to the first
                    // field, whether or not the update succeeded.
                    if (!valStoreAndExit) {
                        MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                    }
                    break;
                case eAccionSR.Eliminar:
                    gucContador.SetNavigatorValuesFromForm();
                    insContador[0] = gucContador.CurrentInstance;
                    // The window closes whether or not the user confirms, and result stays false
                    // for a delete.
                    if (LibNotifier.Confirm(this, "¿Está seguro de que desea eliminar este registro.?", Title)) {
                        insModel.DeleteRecord(insContador[0]);
                    }
                    Close();
                    break;
                default:
                    // Any other action only shows a warning, and the method returns false.
                    LibNotifier.Warning(this, "Falta Programarlo para esta acción");
                    break;
            }
            return result;
        }
        #endregion
    }
}
