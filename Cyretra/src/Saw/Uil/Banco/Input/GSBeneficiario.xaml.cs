/*
 * A WPF user control edits one Beneficiario record: InitializeControl stores the record, the model
 * and the action, then fills the inputs. SetNavigatorValuesFromForm later copies the inputs back
 * into the same record. Each input has a Validating handler. The three text handlers build a
 * clsBeneficiarioIpl from the model and cancel the event when its check fails. Setting
 * CancelValidations turns all four handlers off.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Wpf;
using Cyretra.Saw.Ccl.Banco;
using Cyretra.Saw.Brl.Banco;
using Cyretra.Saw.Uil.Banco;

namespace Cyretra.Saw.Uil.Banco.Input {
    internal partial class GSBeneficiario : UserControl {
        #region Variables
        /// <summary>
        /// When true, each of the four Validating handlers returns before any check, so e.Cancel is
        /// never set and no message is shown.
        /// </summary>
        private bool _CancelValidations = false;
        internal eAccionSR _Action;
        internal string _ExtendedAction;
        internal string _Title;
        private Beneficiario _CurrentInstance;
        /// <summary>
        /// Supplies MessageName and Clear. The text handlers also cast it to clsBeneficiarioIpl to
        /// get AppMemoryInfo and Mfc, so it must be that type when validation runs.
        /// </summary>
        private ILibView _CurrentModel;
        #endregion //Variables
        #region Propiedades

        internal bool CancelValidations {
            get { return _CancelValidations; }
            set { _CancelValidations = value; }
        }

        internal eAccionSR Action {
            get { return _Action; }
            set { _Action = value; }
        }

        internal string ExtendedAction {
            get { return _ExtendedAction; }
            set { _ExtendedAction = value;}
        }

        internal string Title {
            get { return _Title; }
            private set { _Title = value; }
        }

        internal Beneficiario CurrentInstance {
            get { return _CurrentInstance; }
            set { _CurrentInstance = value; }

        }

        internal ILibView CurrentModel {
            get { return _CurrentModel; }
            set { _CurrentModel = value; }
        }

        #endregion //Propiedades

        #region Constructores
        public GSBeneficiario() {
            InitializeComponent();
            InitializeEvents();
            // The combo items are filled here, before InitializeControl, so they exist when
            // SetFormValuesFromNavigator calls SelectItem with the record's type.
            cmbTipoDeBeneficiario.Fill(LibEnumHelper.GetValuesInEnumeration(typeof(eTipoDeBeneficiario)));
        }
        #endregion //Constructores
        #region Funciones Heredadas

        #endregion //Funciones Heredadas
        #region Funciones Locales
        private string RequiredFields() {
            return "Codigo, NumeroRIF, NombreBeneficiario, Tipo de Beneficiario";
        }

        internal void ClearControl() {
            this.gwMain.Children.ClearInputControls();
        }

        internal void DisableControl() {
            this.gwMain.Children.DisableInputControls();
        }

        /// <summary>
        /// Must run before SetFormValuesFromNavigator, SetNavigatorValuesFromForm or any
        /// validation, since they read CurrentInstance, CurrentModel and Action. initInstance must
        /// be a Beneficiario or the cast throws. Result is never set to false, so the method
        /// returns true unless it throws.
        /// </summary>
        internal bool InitializeControl(object initInstance, ILibView initModel, eAccionSR initAction, string initExtendedAction) {
            bool Result = true;
            CurrentInstance = (Beneficiario)initInstance;
            CurrentModel = initModel;
            Title = initModel.MessageName;
            Action = initAction;
            ExtendedAction = initExtendedAction;
            // Fields are disabled only when Action is Eliminar or Consultar.
            this.gwMain.Children.DisableAllFieldsIfActionIn((int)Action, new int[] { (int)eAccionSR.Eliminar, (int)eAccionSR.Consultar });
            // For Insertar the record is first reset through the model's Clear, so a new entry
            // starts from cleared values. Every other action shows the record as it was passed in.
            if (this.Action == eAccionSR.Insertar) {
                SetFormValuesFromNavigator(true);
            } else {
                SetFormValuesFromNavigator(false);
            }
            SetLookAndFeelForCurrentRecord();
            return Result;
        }

        private void SetLookAndFeelForCurrentRecord() { 
            if (this.Action != eAccionSR.Insertar) {
            }
        }

        /// <summary>
        /// Writes into the same object the form was loaded from, so the caller sees the edits
        /// through its own reference. The combo selection becomes an int and is then cast to
        /// eTipoDeBeneficiario.
        /// </summary>
        internal void SetNavigatorValuesFromForm() {
            this.CurrentInstance.Codigo = txtCodigo.Text;
            this.CurrentInstance.NumeroRIF = txtNumeroRIF.Text;
            this.CurrentInstance.NombreBeneficiario = txtNombreBeneficiario.Text;
            this.CurrentInstance.TipoDeBeneficiarioAsEnum = (eTipoDeBeneficiario)cmbTipoDeBeneficiario.SelectedItemToInt();
        }

        internal void SetFormValuesFromNavigator(bool valClearRecord) {
            if (valClearRecord) {
                this._CurrentModel.Clear(CurrentInstance);
            }
            // All input controls are cleared first, then the four known fields are set from
            // CurrentInstance.
            ClearControl();
            this.txtCodigo.Text = CurrentInstance.Codigo;
            this.txtNumeroRIF.Text = CurrentInstance.NumeroRIF;
            this.txtNombreBeneficiario.Text = CurrentInstance.NombreBeneficiario;
            cmbTipoDeBeneficiario.SelectItem(CurrentInstance.TipoDeBeneficiarioAsEnum);
            RealizaLosCalculos();
        }
        #endregion //Funciones Locales

		/// <summary>
		/// Attaches one handler per input. A handler that sets e.Cancel to true rejects the value
		/// it is validating.
		/// </summary>
		private void InitializeEvents() {
			txtCodigo.Validating += new CancelEventHandler(txtCodigo_Validating);
			txtNumeroRIF.Validating += new CancelEventHandler(txtNumeroRIF_Validating);
			txtNombreBeneficiario.Validating += new CancelEventHandler(txtNombreBeneficiario_Validating);
			cmbTipoDeBeneficiario.Validating += new CancelEventHandler(cmbTipoDeBeneficiario_Validating);
        }

		private void txtCodigo_Validating(object sender, CancelEventArgs e) {
			try {
                if (this.CancelValidations) {
                    return;
                }
                // A fresh validator is built on every call from the model's AppMemoryInfo and Mfc.
                // If CurrentModel is not a clsBeneficiarioIpl, the cast throws
                // InvalidCastException, which the general catch displays without cancelling.
                clsBeneficiarioIpl xiBeneficiario = new clsBeneficiarioIpl(((clsBeneficiarioIpl)CurrentModel).AppMemoryInfo, ((clsBeneficiarioIpl)CurrentModel).Mfc);
				// On failure, the validator's Information text becomes the message, captioned with
				// the model's MessageName, and e.Cancel is set.
				if (!(xiBeneficiario.IsValidCodigo(Action, this.txtCodigo.Text, true))) {
					LibNotifier.ValidationError(LibApiAwp.GetWindow(sender), xiBeneficiario.Information.ToString(), _CurrentModel.MessageName);
					e.Cancel = true;
				}
			} catch (CyretraException exc) {
                // CyretraException is shown with the form title as caption; in either catch
                // e.Cancel stays false, so the user can still leave.
                LibExceptionDisplay.Show(exc, Title);
			} catch (Exception exc) {
				// AccessViolationException is rethrown instead of displayed. Any other exception
				// is shown without the form title as caption.
				if (exc is System.AccessViolationException) {
					throw;
				}
                LibExceptionDisplay.Show(exc);
			}
		}

		private void txtNumeroRIF_Validating(object sender, CancelEventArgs e) {
			try {
                if (this.CancelValidations) {
                    return;
                }
                clsBeneficiarioIpl xiBeneficiario = new clsBeneficiarioIpl(((clsBeneficiarioIpl)CurrentModel).AppMemoryInfo, ((clsBeneficiarioIpl)CurrentModel).Mfc);
				// Same flow as txtCodigo_Validating, using IsValidNumeroRIF on the RIF text.
				if (!(xiBeneficiario.IsValidNumeroRIF(Action, this.txtNumeroRIF.Text, true))) {
					LibNotifier.ValidationError(LibApiAwp.GetWindow(sender), xiBeneficiario.Information.ToString(), _CurrentModel.MessageName);
					e.Cancel = true;
				}
			} catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, Title);
			} catch (Exception exc) {
				if (exc is System.AccessViolationException) {
					throw;
				}
                LibExceptionDisplay.Show(exc);
			}
		}

		private void txtNombreBeneficiario_Validating(object sender, CancelEventArgs e) {
			try {
                if (this.CancelValidations) {
                    return;
                }
                clsBeneficiarioIpl xiBeneficiario = new clsBeneficiarioIpl(((clsBeneficiarioIpl)CurrentModel).AppMemoryInfo, ((clsBeneficiarioIpl)CurrentModel).Mfc);
				// Same flow again, using IsValidNombreBeneficiario on the name text.
				if (!(xiBeneficiario.IsValidNombreBeneficiario(Action, this.txtNombreBeneficiario.Text, true))) {
					LibNotifier.ValidationError(LibApiAwp.GetWindow(sender), xiBeneficiario.Information.ToString(), _CurrentModel.MessageName);
					e.Cancel = true;
				}
			} catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, Title);
			} catch (Exception exc) {
				if (exc is System.AccessViolationException) {
					throw;
				}
                LibExceptionDisplay.Show(exc);
			}
		}

       

		private void cmbTipoDeBeneficiario_Validating(object sender, CancelEventArgs e) {
			try {
                if (this.CancelValidations) {
                    return;
                }
                // No clsBeneficiarioIpl check is made and e.Cancel is never set here. Only an
                // exception thrown by ValidateTextInCombo is reported.
                cmbTipoDeBeneficiario.ValidateTextInCombo();
			} catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, Title);
			} catch (Exception exc) {
				if (exc is System.AccessViolationException) {
					throw;
				}
                LibExceptionDisplay.Show(exc);
			}
		}

		private void RealizaLosCalculos() {
			if (this.Action != eAccionSR.Eliminar && this.Action != eAccionSR.Consultar) {
			}
		}
	}
}
