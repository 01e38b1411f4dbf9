/*
 * A WPF input window for one bank account record that delegates every save, update and delete to
 * an ILibView model. The constructor sets up the embedded control and the store button from the
 * action; InitLookAndFeelAndSetValues must then be called to hand in the record list and model,
 * since StoreRecord uses both. When the user stores, the form values are copied into the first
 * record of the list and the action picks which model method runs and whether the window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.DefGen;
using Cyretra.Saw.Uil.Banco.Input;
using LibCyretra.Aos.Uil;
using Cyretra.Saw.Ccl.Banco;
using LibCyretra.Aos.UI.WpfControls;
using Cyretra.Saw.Brl.Banco;
using LibCyretra.Aos.Catching;

namespace Cyretra.Saw.Uil.Banco {
    /// <summary>
    /// Interaction logic for frmCuentaBancariaInput.xaml
    /// </summary>
    public partial class frmCuentaBancariaInput : LibFrmInputBase {
        private IList<CuentaBancaria> insCuentaBancaria = null;
	private ILibView insModel = null;

        public frmCuentaBancariaInput(string initRecordUserName, eAccionSR initAction, string initExtendedAction)
            : base(initRecordUserName, initAction, initExtendedAction) {
            InitializeComponent();
            try {
                gucCuentaBancaria.Action = initAction;
                gucCuentaBancaria.ExtendedAction = initExtendedAction;
                // Validations are cancelled for view and delete, where the fields are not edited.
                gucCuentaBancaria.CancelValidations = (initAction == eAccionSR.Consultar || initAction == eAccionSR.Eliminar);
			
				// The leading underscore makes the following letter the button's access key in
				// WPF; an extended action name takes precedence over the plain action name.
				if (ExtendedAction.Length > 0) {
					btnStore.Content = String.Format("_{0}",ExtendedAction);
				}
				else {
					btnStore.Content = String.Format("_{0}",LibEAccionSR.ToString(Action));
				}
				if (Action == eAccionSR.Consultar) {
					btnStore.IsEnabled = false;
					btnStore.Visibility = System.Windows.Visibility.Hidden;
				}
				InitializeEvents();
			}
			catch (CyretraException exc) {
				LibExceptionDisplay.Show(exc, this, Title);
			}
			catch (Exception exc) {
				// AccessViolationException is rethrown instead of shown; every other exception is
				// displayed and the window keeps being built.
				if (exc is System.AccessViolationException) {
					throw;
				}
				LibExceptionDisplay.Show(exc);
			}
		}

        protected override void OnLoaded() {
            try {
                this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, this, Title);
            } catch (Exception exc) {
                if(exc is System.AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(exc);
            }
        }

        /// <summary>
        /// On closing, an owner search window is asked to resync its list so it shows the changes.
        /// </summary>
        protected override void ResyncListOnClosing() {
            if(this.Owner!=null && this.Owner is LibFrmSearch) {
                ((LibFrmSearch)this.Owner).ResyncList();
            }
        }

        protected override void ClearAllControls() {
            gucCuentaBancaria.ClearControl();
        }

        protected override void DisableAllFields() {
            gucCuentaBancaria.DisableControl();
        }

	public bool InitLookAndFeelAndSetValues(IList<CuentaBancaria> refCuentaBancaria, ILibView refModel) {
		bool insResult = true;
		insModel = refModel;
		// On insert the first record is cleared through the model, which also assigns the current
		// company; other actions need an existing list. In both cases the list must hold at least
		// one element, since index 0 is used.
		if (Action == eAccionSR.Insertar) {
			insCuentaBancaria = refCuentaBancaria;
			insModel.Clear(insCuentaBancaria[0]);
		}
		else {
			if (refCuentaBancaria == null)
			throw new ApplicationException("Falta información de inicialización al invocar la ventana de Cuenta Bancaria.");
			insCuentaBancaria = refCuentaBancaria;
		}
		gucCuentaBancaria.InitializeControl(insCuentaBancaria[0], insModel, this.Action, this.ExtendedAction);
		SetLookAndFeelForCurrentRecord();
		return insResult;
	}

        private void SetLookAndFeelForCurrentRecord() {
		// A new record has no operator or modification date yet, so the last-modified line and its
		// label are hidden.
		if (Action == eAccionSR.Insertar) {
			lneLastModified.Visibility = System.Windows.Visibility.Hidden;
			lblTitleLastModified.Visibility = System.Windows.Visibility.Hidden;
		}
		else {
			lneLastModified.SetContent(insCuentaBancaria[0].NombreOperador, insCuentaBancaria[0].FechaUltimaModificacion);
		}
	    }


        protected override void SetCancelValidations(bool valValue) {
            base.SetCancelValidations(valValue);
            gucCuentaBancaria.CancelValidations = valValue;
        }
       /// <summary>
       /// Returns the model's result for insert and update; for delete it always returns false. An
       /// insert keeps the window open and refreshes the form for another entry, an update closes
       /// only when valStoreAndExit is set, and a delete closes whether or not the user confirms.
       /// </summary>
       protected override bool StoreRecord(bool valStoreAndExit) {
            string insErrorMessage;
            bool insResult = false;
            switch(Action) {
                case eAccionSR.Insertar:
						gucCuentaBancaria.SetNavigatorValuesFromForm();
						insCuentaBancaria[0] = gucCuentaBancaria.CurrentInstance;
						insResult = insModel.InsertRecord(insCuentaBancaria[0], out insErrorMessage);
						if (insResult) {
							gucCuentaBancaria.SetFormValuesFromNavigator(true);
							this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
						}
						else {
							LibNotifier.ValidationError(this, insErrorMessage, insModel.MessageName);
						}
						break;
                case eAccionSR.Modificar:
						gucCuentaBancaria.SetNavigatorValuesFromForm();
						insCuentaBancaria[0] = gucCuentaBancaria.CurrentInstance;
						insResult = insModel.UpdateRecord(insCuentaBancaria[0], eAccionSR.Modificar, out insErrorMessage);
						if (insResult) {
							if(valStoreAndExit) {
                                // Action is set to Cerrar before Close.
                                Action = eAccionSR.Cerrar;
								Close();
							}
						}
						else {
							LibNotifier.ValidationError(this, insErrorMessage, insModel.MessageName);
						}
						if(!valStoreAndExit) {
							this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
						}
						break;
                case eAccionSR.Eliminar:
						// The record is refreshed from the form before deleting, so the model
						// receives the values on screen.
						gucCuentaBancaria.SetNavigatorValuesFromForm();
						insCuentaBancaria[0] = gucCuentaBancaria.CurrentInstance;
						if (LibNotifier.Confirm(this, "¿Está seguro de que desea eliminar este registro.?", Title)) {
							insModel.DeleteRecord(insCuentaBancaria[0]);
						}
						Close();
						break;
                default:
                    LibNotifier.Warning(this, "Falta Programarlo para esta acción");
                    break;
            }
            return insResult;
        }

	}
}
