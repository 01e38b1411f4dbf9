/*
 * Input window for one "Agente material" record. The caller must build it with an action and then
 * call InitLookAndFeelAndSetValues, which picks the record and binds it to the
 * gucTablaAgenteMaterial control. StoreRecord then inserts, updates or deletes that record through
 * the ILibView model, copying control values into the navigator first. Only element 0 of the
 * record list is ever read or written.
 */
using System;
using System.Collections.Generic;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Dal;
using LibCyretra.Aos.Uil;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.WpfControls;
using System.Windows.Input;
using System.Collections;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Brl.TablasGob;

namespace Cyretra.Nomina.Uil.TablasGob {
	public partial class frmTablaAgenteMaterialInput: LibFrmInputBase {
		/// <summary>
		/// Record list given by the caller. Index 0 holds the record being edited.
		/// </summary>
		IList<TablaAgenteMaterial> insTablaAgenteMaterial;
		/// <summary>
		/// Model that runs the insert, update and delete calls and supplies MessageName for error
		/// messages.
		/// </summary>
		ILibView insModel;

		public frmTablaAgenteMaterialInput(string initRecordUserName, eAccionSR initAction, string initExtendedAction)
			: base(initRecordUserName, initAction,initExtendedAction){
			InitializeComponent();
			try {
				gucTablaAgenteMaterial.Action = initAction;
				gucTablaAgenteMaterial.ExtendedAction = initExtendedAction;
				// Viewing and deleting skip field validation, since no values are saved in those
				// modes.
				gucTablaAgenteMaterial.CancelValidations = (initAction == eAccionSR.Consultar || initAction == eAccionSR.Eliminar);
				if (ExtendedAction.Length > 0) {
					// The leading underscore makes the first letter of the caption the button's
					// WPF access key.
					btnStore.Content = string.Format("_{0}", ExtendedAction);
				} else {
					btnStore.Content = string.Format("_{0}", LibEAccionSR.ToString(Action));
				}
				// In view-only mode the store button is disabled and hidden.
				if (this.Action == eAccionSR.Consultar) {
					this.btnStore.IsEnabled = false;
					this.btnStore.Visibility = System.Windows.Visibility.Hidden;
				}
				InitializeEvents();
			} catch(CyretraException exc) {
				LibExceptionDisplay.Show(exc, this, this.Title);
			} catch(System.Exception exc) {
				// AccessViolationException is rethrown. Every other exception is shown to the
				// user, so constructing the form does not fail.
				if (exc is System.AccessViolationException) {
					throw;
				} else {
					LibExceptionDisplay.Show(exc);
				}
			}
		}

		protected override void OnLoaded() {
			try {
				this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
			} catch(CyretraException exc) {
				LibExceptionDisplay.Show(exc, this, this.Title);
			} catch(System.Exception exc) {
				if (exc is System.AccessViolationException) {
					throw;
				} else {
					LibExceptionDisplay.Show(exc);
				}
			}
			}
		protected override void ResyncListOnClosing() {
			// When the window was opened from a search list, that list is resynced so it shows the
			// saved changes.
			if (this.Owner != null && this.Owner is LibFrmSearch) {
				((LibFrmSearch)this.Owner).ResyncList();
			}
		}
		protected override void ClearAllControls() {
			gucTablaAgenteMaterial.ClearControl();
		}
		protected override void DisableAllFields() {
			gucTablaAgenteMaterial.DisableControl();
		}

		public bool InitLookAndFeelAndSetValues(IList<TablaAgenteMaterial> refTablaAgenteMaterial, ILibView refModel) {
			// result is never set to false, so this method always returns true unless it throws.
			bool result = true;
			insModel = refModel;
			// Insertar expects a non-empty list, because element 0 is read directly and reset by
			// insModel.Clear. A null or empty list throws here.
			if (this.Action == eAccionSR.Insertar) {
				insTablaAgenteMaterial = refTablaAgenteMaterial;
				insModel.Clear(insTablaAgenteMaterial[0]);
			} else {
				// For the other actions, a null list is replaced by one blank record, so index 0
				// always exists.
				if (refTablaAgenteMaterial == null) {
					insTablaAgenteMaterial = new List<TablaAgenteMaterial>();
					insTablaAgenteMaterial.Add(new TablaAgenteMaterial());
				} else {
					insTablaAgenteMaterial = refTablaAgenteMaterial;
				}
			}
			gucTablaAgenteMaterial.InitializeControl(insTablaAgenteMaterial[0], insModel, this.Action, ExtendedAction);
			SetLookAndFeelForCurrentRecord();
			return result;
		}
		private void SetLookAndFeelForCurrentRecord(){
			if (this.Action == eAccionSR.Insertar) {
				// A new record has no last-modified data, so the label and its title are hidden.
				lneLastModified.Visibility = System.Windows.Visibility.Hidden;
				lblTitleLastModified.Visibility= System.Windows.Visibility.Hidden;
			} else {
				lneLastModified.SetContent( insTablaAgenteMaterial[0].NombreOperador, insTablaAgenteMaterial[0].FechaUltimaModificacion);
			}
		}
		protected override void SetCancelValidations(bool valValue) {
			base.SetCancelValidations(valValue);
			// Keeps the control's validation flag in step with the form's.
			gucTablaAgenteMaterial.CancelValidations = valValue;
		}

		protected override bool StoreRecord(bool valStoreAndExit) {
			string error;
			bool result = false;
			switch (this.Action) {
				case eAccionSR.Insertar:
					// Control values are pushed into the navigator before CurrentInstance is read.
					// Without this the old values would be saved.
					gucTablaAgenteMaterial.SetNavigatorValuesFromForm();
					insTablaAgenteMaterial[0] = gucTablaAgenteMaterial.CurrentInstance;
					result = insModel.InsertRecord(insTablaAgenteMaterial[0],out error);
					if (result) {
						// After a successful insert the form is refreshed from the navigator and
						// stays open for the next entry.
						gucTablaAgenteMaterial.SetFormValuesFromNavigator(true);
						this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
					} else {
						LibNotifier.ValidationError(this, error, insModel.MessageName);
					}
					break;
				case eAccionSR.Modificar:
					gucTablaAgenteMaterial.SetNavigatorValuesFromForm();
					insTablaAgenteMaterial[0] = gucTablaAgenteMaterial.CurrentInstance;
					result = insModel.UpdateRecord(insTablaAgenteMaterial[0], eAccionSR.Modificar, out error);
					if (result) {
						if (valStoreAndExit) {
							// Action is set to Cerrar before Close, so the window leaves the
							// Modificar state when it closes.
							this.Action = eAccionSR.Cerrar;
							this.Close();
						}
					} else {
						LibNotifier.ValidationError(this, error, insModel.MessageName);
					}
					// When not exiting, focus returns to the first field whether or not the update
					// succeeded.
					if (!valStoreAndExit) {
						this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
					}
					break;
				case eAccionSR.Eliminar:
					gucTablaAgenteMaterial.SetNavigatorValuesFromForm();
					insTablaAgenteMaterial[0] = gucTablaAgenteMaterial.CurrentInstance;
					// The window closes whether or not the delete is confirmed, and result stays
					// false for deletes.
					if (LibNotifier.Confirm(this, "¿Está seguro de que desea eliminar este registro.?", this.Title)) {
						insModel.DeleteRecord(insTablaAgenteMaterial[0]);
					}
					this.Close();
					break;
				default:
					// Any other action only shows a warning and returns false.
					LibNotifier.Warning(this, "Falta Programarlo para esta acción");
					break;
			}

			return result;
		}
		} // End of class frmTablaAgenteMaterialInput
} // End of namespace Cyretra.Nomina.Uil.TablasGob
