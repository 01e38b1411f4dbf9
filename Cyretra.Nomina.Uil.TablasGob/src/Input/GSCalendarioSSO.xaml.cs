/*
 * A WPF user control that edits one CalendarioSSO record: a start date, an end date, a week count
 * and a month picked from the eMes values. The host must call InitializeControl first, because it
 * stores the record, model and action that every other member reads. It then loads the record into
 * the controls, clearing the record through the model first when inserting.
 * SetNavigatorValuesFromForm copies the control values back into that same record object. Each
 * field has a Validating handler that is skipped while CancelValidations is true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.UI.WpfControls;

using LibCyretra.Aos.Catching;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Brl.TablasGob;

namespace Cyretra.Nomina.Uil.TablasGob.Input {
	internal partial class GSCalendarioSSO : System.Windows.Controls.UserControl {
        #region Variables
        /// <summary>
        /// When true, all four Validating handlers return before any check and leave e.Cancel
        /// untouched.
        /// </summary>
        private bool _CancelValidations = false;
        eAccionSR _Action;
        string _ExtendedAction;
        private string _Title;
		CalendarioSSO _CurrentInstance;
		ILibView _CurrentModel;
        #endregion Variables

        #region Properties
        #region Base Properties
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
			set { _ExtendedAction = value; }
		}
		internal string Title {
			get { return _Title; }
			private set { _Title = value; }
		}
		internal CalendarioSSO CurrentInstance {
			get { return _CurrentInstance; }
			set { _CurrentInstance = value; }
		}
		internal ILibView CurrentModel {
			get { return _CurrentModel; }
			set { _CurrentModel = value; }
		}
		#endregion Base Properties
		#endregion Properties

		#region Constructors
		public GSCalendarioSSO() {
			InitializeComponent();
			InitializeEvents();
			// The month combo is filled here, before InitializeControl runs, so
			// SetFormValuesFromNavigator can select the record's month in it.
			cmbMesQueCorresponde.Fill(LibEnumHelper.GetValuesInEnumeration(typeof(eMes)));
		}
		#endregion Constructors

        #region Base Methods
        /// <summary>
        /// Returns the labels of the required fields as one comma-separated display string.
        /// </summary>
        private string RequiredFields() {
            return "Período Desde, Período Hasta, Cantidad de Semanas, Mes";
        }
        internal void ClearControl() {
            LibApiAwp.ClearInputControls(gwMain.Children);
        }
        internal void DisableControl() {
            LibApiAwp.DisableInputControls(gwMain.Children);
        }
        /// <summary>
        /// Always returns true. The cast throws if initInstance is not a CalendarioSSO. Title is
        /// taken from the model's MessageName and becomes the caption for CyretraException
        /// displays.
        /// </summary>
        internal bool InitializeControl(object initInstance, ILibView initModel, eAccionSR initAction, string initExtendedAction) {
            bool result = true;
            _CurrentInstance = (CalendarioSSO)initInstance;
            _CurrentModel = initModel;
            Title = initModel.MessageName;
            Action = initAction;
            ExtendedAction = initExtendedAction;
            // All fields are disabled when the action is Consultar or Eliminar.
            LibApiAwp.DisableAllFieldsIfActionIn(gwMain.Children, (int)_Action, (int)eAccionSR.Consultar, (int)eAccionSR.Eliminar);
            // Only Insertar clears the record through the model before loading, so the form starts
            // from the cleared values. Other actions show the record as it stands.
            if (Action == eAccionSR.Insertar) {
                SetFormValuesFromNavigator(true);
            } else {
                SetFormValuesFromNavigator(false);
            }
            // PeriodoDesde is editable only on Insertar, so the start date of an existing record
            // cannot be changed here.
            LibApiAwp.EnableControl(dtpPeriodoDesde, Action == eAccionSR.Insertar);
            SetLookAndFeelForCurrentRecord();
            return result;
        }
        private void SetLookAndFeelForCurrentRecord() {
        }
        /// <summary>
        /// Reads the controls back into _CurrentInstance. The month is the combo's selected item
        /// converted to int and cast to eMes. A null reference follows if InitializeControl has not
        /// run.
        /// </summary>
        internal void SetNavigatorValuesFromForm() {
            _CurrentInstance.PeriodoDesde = dtpPeriodoDesde.Date;
            _CurrentInstance.PeriodoHasta = dtpPeriodoHasta.Date;
            _CurrentInstance.CantidadDesemanas = LibConvert.ToInt(txtCantidadDesemanas.Text);
            _CurrentInstance.MesQueCorrespondeAsEnum = (eMes)cmbMesQueCorresponde.SelectedItemToInt();
        }
		/// <summary>
		/// The order is: optionally clear the record, clear the controls, write each field from the
		/// record, then run RealizaLosCalculos.
		/// </summary>
		internal void SetFormValuesFromNavigator(bool valClearRecord) {
			if (valClearRecord) {
				_CurrentModel.Clear(_CurrentInstance);
			}
			ClearControl();
            dtpPeriodoDesde.Date = _CurrentInstance.PeriodoDesde;
            dtpPeriodoHasta.Date = _CurrentInstance.PeriodoHasta;
            txtCantidadDesemanas.Text = LibConvert.ToStr(_CurrentInstance.CantidadDesemanas);
            cmbMesQueCorresponde.SelectItem(_CurrentInstance.MesQueCorrespondeAsEnum);
			RealizaLosCalculos();
        }
        /// <summary>
        /// Called once from the constructor, so each handler is attached only once per instance.
        /// </summary>
        private void InitializeEvents() {
            dtpPeriodoDesde.Validating += new EventHandler<DatePickerCancelEventArgs>(dtpPeriodoDesde_Validating);
            dtpPeriodoHasta.Validating += new EventHandler<DatePickerCancelEventArgs>(dtpPeriodoHasta_Validating);
            txtCantidadDesemanas.Validating += new System.ComponentModel.CancelEventHandler(txtCantidadDesemanas_Validating);
            cmbMesQueCorresponde.Validating += new CancelEventHandler(cmbMesQueCorresponde_Validating);
        }
        #endregion Base Methods

        #region Validating Events
        /// <summary>
        /// Builds a fresh clsCalendarioSSOIpl and checks the date against the current Action. On
        /// failure it shows the Ipl's Information text, captioned with the model's MessageName, and
        /// sets e.Cancel.
        /// </summary>
        private void dtpPeriodoDesde_Validating(object sender, DatePickerCancelEventArgs e) {
            try {
                if (CancelValidations) { return; }
                clsCalendarioSSOIpl oIplCalendarioSSO = new clsCalendarioSSOIpl();
                if (!oIplCalendarioSSO.IsValidPeriodoDesde(Action, dtpPeriodoDesde.Date, true)) {
                    LibNotifier.ValidationError(LibApiAwp.GetWindow(sender), oIplCalendarioSSO.Information.ToString(), CurrentModel.MessageName);
                    e.Cancel = true;
                }
            } catch (CyretraException cyretraException) {
                LibExceptionDisplay.Show(cyretraException, Title);
            } catch (Exception exCatch) {
                if (exCatch is AccessViolationException) { throw; }
                LibExceptionDisplay.Show(exCatch);
            }
        }
        private void dtpPeriodoHasta_Validating(object sender, DatePickerCancelEventArgs e) {
            try {
                if (CancelValidations) { return; }
                clsCalendarioSSOIpl oIplCalendarioSSO = new clsCalendarioSSOIpl();
                // Only the end date is passed, so this call by itself does not compare it with the
                // start date.
                if (!oIplCalendarioSSO.IsValidPeriodoHasta(Action, dtpPeriodoHasta.Date, true)) {
                    LibNotifier.ValidationError(LibApiAwp.GetWindow(sender), oIplCalendarioSSO.Information.ToString(), CurrentModel.MessageName);
                    e.Cancel = true;
                }
            } catch (CyretraException cyretraException) {
                LibExceptionDisplay.Show(cyretraException, Title);
            } catch (Exception exCatch) {
                if (exCatch is AccessViolationException) { throw; }
                LibExceptionDisplay.Show(exCatch);
            }
        }
        private void txtCantidadDesemanas_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                if (CancelValidations) { return; }
                clsCalendarioSSOIpl oIplCalendarioSSO = new clsCalendarioSSOIpl();
                // The text goes through the same LibConvert.ToInt conversion that
                // SetNavigatorValuesFromForm applies when saving.
                if (!oIplCalendarioSSO.IsValidCantidadDesemanas(Action, LibConvert.ToInt(txtCantidadDesemanas.Text), true)) {
                    LibNotifier.ValidationError(LibApiAwp.GetWindow(sender), oIplCalendarioSSO.Information.ToString(), CurrentModel.MessageName);
                    e.Cancel = true;
                }
            } catch (CyretraException cyretraException) {
                LibExceptionDisplay.Show(cyretraException, Title);
            } catch (Exception exCatch) {
                if (exCatch is AccessViolationException) { throw; }
                LibExceptionDisplay.Show(exCatch);
            }
        }
        /// <summary>
        /// The month is checked by the combo itself rather than by the Ipl, and this handler never
        /// sets e.Cancel.
        /// </summary>
        private void cmbMesQueCorresponde_Validating(object sender, CancelEventArgs e) {
            try {
                if (CancelValidations) { return; }
                cmbMesQueCorresponde.ValidateTextInCombo();
            } catch (CyretraException cyretraException) {
                LibExceptionDisplay.Show(cyretraException, Title);
            } catch (Exception exCatch) {
                if (exCatch is AccessViolationException) { throw; }
                LibExceptionDisplay.Show(exCatch);
            }
        }
        #endregion //Validating Events
		/// <summary>
		/// Runs last in SetFormValuesFromNavigator, after every field has been loaded.
		/// </summary>
		private void RealizaLosCalculos() {
		}
	} //End of class GSCalendarioSSO
} //End of namespace Cyretra.Nomina.Uil.TablasGob.Input
