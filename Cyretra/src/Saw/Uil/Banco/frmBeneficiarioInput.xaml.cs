/*
 * A WPF input window for one Beneficiario record that hands field editing to the gucBeneficiario
 * user control and persistence to an ILibView model. The constructor sets up the control and the
 * store button from the action. The caller must then call InitLookAndFeelAndSetValues with the
 * record list and model before StoreRecord can work, because that call sets both fields.
 * StoreRecord copies form values back into the first list element and then inserts, updates or
 * deletes it through the model, depending on the action.
 */
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Uil;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyretra.Saw.Ccl.Banco;

namespace Cyretra.Saw.Uil.Banco {
    public partial class frmBeneficiarioInput : LibFrmInputBase {
        #region Variables
        /// <summary>
        /// Only index 0 is ever read or replaced, so the list must hold at least one element.
        /// </summary>
        IList<Beneficiario> insBeneficiario;
        ILibView insModel;
        #endregion //Variables

        #region Metodos Generados
        public frmBeneficiarioInput(string initRecordUserName, eAccionSR initAction, string initExtendedAction) : base(initRecordUserName, initAction, initExtendedAction) {
            InitializeComponent();
            try {
                gucBeneficiario.Action = initAction;
                gucBeneficiario.ExtendedAction = initExtendedAction;
                // Viewing or deleting saves no edited values, so field validation is switched off
                // for those actions.
                gucBeneficiario.CancelValidations = initAction == eAccionSR.Consultar || initAction == eAccionSR.Eliminar;
                // A non-empty ExtendedAction overrides the action name on the button; for example,
                // "Aprobar" gives "_Aprobar", and the underscore makes the next letter the access
                // key.
                if(ExtendedAction.Length> 0) {
                    btnStore.Content = string.Format("_{0}", ExtendedAction);
                } else {
                    btnStore.Content = string.Format("_{0}", LibEAccionSR.ToString(Action));
                }
                // In Consultar mode the window is read-only, so the store button is both disabled
                // and hidden.
                if(Action == eAccionSR.Consultar) {
                    btnStore.IsEnabled = false;
                    btnStore.Visibility = Visibility.Collapsed;
                }
                InitializeEvents();
            } catch(CyretraException exg) {
                LibExceptionDisplay.Show(exg, this, Title);
            } catch(Exception ex) {
                // AccessViolationException is rethrown; every other exception is displayed and
                // construction carries on.
                if(ex is AccessViolationException) {
                    throw;
                } else {
                    LibExceptionDisplay.Show(ex);
                }
            }
        }

        protected override void OnLoaded() {
            try {
                // Puts focus on the first focusable control once the window has loaded.
                this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            } catch(CyretraException exg) {
                LibExceptionDisplay.Show(exg, this, Title);
            } catch(Exception ex) {
                if(ex is AccessViolationException) {
                    throw;
                } else {
                    LibExceptionDisplay.Show(ex);
                }
            }
        }

        protected override void ResyncListOnClosing() {
            // Only a LibFrmSearch owner has its list refreshed; any other owner, or none, is left
            // alone.
            if(Owner !=null && Owner is LibFrmSearch) {
                ((LibFrmSearch)Owner).ResyncList();
            }
        }

        protected override void ClearAllControls() {
            gucBeneficiario.ClearControl();
        }

        protected override void DisableAllFields() {
            gucBeneficiario.DisableControl();
        }

        public bool InitLookAndFeelAndSetValues(IList<Beneficiario> refBeneficiario, ILibView refModel) {
            bool result = true;
            insModel = refModel;
            // For an insert, the model's Clear resets the caller's first element before it is
            // shown.
            if(Action == eAccionSR.Insertar) {
                insBeneficiario = refBeneficiario;
                insModel.Clear(insBeneficiario[0]);
            } else {
                if(refBeneficiario == null) {
                    throw new ApplicationException("Falta información de inicialización al invocar la ventana de Beneficiario.");
                }
                insBeneficiario = refBeneficiario;
            }
            // This must run after insModel and insBeneficiario are set, because the control is
            // initialised with both.
            gucBeneficiario.InitializeControl(insBeneficiario[0], insModel, Action, ExtendedAction);
            SetLookAndFeelForCurrentRecord();
            // The result is always true; failures surface only as exceptions.
            return result;
        }

        void SetLookAndFeelForCurrentRecord() {
            if(Action == eAccionSR.Insertar) {
                // A new record has no last-modified data, so that line and its title are hidden.
                lneLastModified.Visibility = Visibility.Collapsed;
                lblTitleLastModified.Visibility = Visibility.Collapsed;
            } else {
                lneLastModified.SetContent(insBeneficiario[0].NombreOperador, insBeneficiario[0].FechaUltimaModificacion);
            }
        }

        protected override void SetCancelValidations(bool valValue) {
            base.SetCancelValidations(valValue);
            // Keeps the user control's validation flag in step with the form's flag.
            gucBeneficiario.CancelValidations = valValue;
        }

        /// <summary>
        /// Returns true only when an insert or update succeeds; the delete and default branches
        /// return false.
        /// </summary>
        protected override bool StoreRecord(bool valStoreAndExit) {
            string mess;
            bool executeStore = false;
            switch(Action) {
                case eAccionSR.Insertar:
                    // Form values are pushed into the control's instance first, and that instance
                    // then replaces index 0, so the model receives the edited record.
                    gucBeneficiario.SetNavigatorValuesFromForm();
                    insBeneficiario[0] = gucBeneficiario.CurrentInstance;
                    executeStore = insModel.InsertRecord(insBeneficiario[0], out mess);
                    if(executeStore) {
                        // After a successful insert the window stays open and the form is reloaded
                        // from the control's instance.
                        gucBeneficiario.SetFormValuesFromNavigator(true);
                        this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                    } else {
                        LibNotifier.ValidationError(this, mess, insModel.MessageName);
                    }
                    break;
                case eAccionSR.Modificar:
                    gucBeneficiario.SetNavigatorValuesFromForm();
                    insBeneficiario[0] = gucBeneficiario.CurrentInstance;
                    executeStore = insModel.UpdateRecord(insBeneficiario[0], eAccionSR.Modificar, out mess);
                    if(executeStore) {
                        // Store-and-exit closes the window only after a successful update; a
                        // failed update keeps it open and shows the error.
                        if(valStoreAndExit) {
                            Action = eAccionSR.Cerrar;
                            Close();
                        }
                    } else {
                        LibNotifier.ValidationError(this, mess, insModel.MessageName);
                    }
                    // Focus returns to the first field whenever the window stays open, whether or
                    // not the update succeeded.
                    if(!valStoreAndExit) {
                        this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                    }
                    break;
                case eAccionSR.Eliminar:
                    gucBeneficiario.SetNavigatorValuesFromForm();
                    insBeneficiario[0] = gucBeneficiario.CurrentInstance;
                    // The window closes whether or not the user confirms, and executeStore stays
                    // false either way.
                    if(LibNotifier.Confirm(this, "¿Está seguro de que desea eliminar este registro.?", Title)) {
                        insModel.DeleteRecord(insBeneficiario[0]);
                    }
                    Close();
                    break;
                default:
                    // Any other action, such as Consultar, only shows a warning and returns false.
                    LibNotifier.Warning(this, "Falta Programarlo para esta acción");
                    break;
            }
            return executeStore;
        }
        #endregion //Metodos Generados

    }//End of class frmBeneficiarioInput

}//End of namespace Cyretra.Saw.Uil.Banco
