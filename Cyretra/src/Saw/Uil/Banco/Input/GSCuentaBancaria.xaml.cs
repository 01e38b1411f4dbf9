/*
 * Edits one bank account record: it copies a CuentaBancaria into WPF controls and copies the
 * edited values back. InitializeControl must run first. It stores the record, the model and the
 * action, loads the controls through SetFormValuesFromNavigator, then hides or disables controls
 * according to global flags read from the model's AppMemoryInfo. Validating handlers on the lookup
 * fields open selection lists through clsCuentaBancariaList and write the chosen row back into the
 * controls. The bank's internal number lives only in _ConsecutivoBanco until
 * SetNavigatorValuesFromForm copies every control back into CurrentInstance.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Xml;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Catching;
using Cyretra.Saw.Ccl.Banco;
using LibCyretra.Aos.Uil;
using LibCyretra.Aos.UI.WpfControls;
using LibCyretra.Aos.DefGen;
using Cyretra.Saw.Brl.Banco;
using System.Windows.Controls.Primitives;

namespace Cyretra.Saw.Uil.Banco.Input {
    internal partial class GSCuentaBancaria : UserControl {
        /// <summary>
        /// When true, each Validating handler returns before doing any check or lookup, so the
        /// caller can clear or leave the form without opening search lists.
        /// </summary>
        internal bool CancelValidations { get; set; }
        /// <summary>
        /// Set by InitializeControl. It decides whether the record is cleared (Insertar), whether
        /// every field is disabled (Consultar, Imprimir) and whether the code is editable.
        /// </summary>
        internal eAccionSR Action { get; set; }
        internal String ExtendedAction { get; set; }
        internal string Title { get; private set; }
        /// <summary>
        /// Every load and save goes through this object; SetFormValuesFromNavigator reads it and
        /// SetNavigatorValuesFromForm overwrites it.
        /// </summary>
        internal CuentaBancaria CurrentInstance { get; set; }
        /// <summary>
        /// Each global-value read casts this to clsCuentaBancariaIpl, so a model of any other type
        /// makes those casts throw InvalidCastException.
        /// </summary>
        internal ILibView CurrentModel { get; set; }

        /// <summary>
        /// Internal number of the selected bank, which no control shows; txtCodigoBancoPant holds
        /// only the display code. It is loaded from CodigoBanco, replaced by each bank lookup, and
        /// written back to CodigoBanco on save.
        /// </summary>
        int _ConsecutivoBanco = 0;

        /// <summary>
        /// The combos are filled from the enum values so that SelectItem can show an enum value and
        /// SelectedItemToInt can cast the selection back to it.
        /// </summary>
        public GSCuentaBancaria() {
            InitializeComponent();
            InitializeEvents();
            cmbStatus.Fill(LibEnumHelper.GetValuesInEnumeration(typeof(eStatusCtaBancaria)));
            cmbTipoCtaBancaria.Fill(LibEnumHelper.GetValuesInEnumeration(typeof(eTipoDeCtaBancaria)));
        }

        private String RequiredFields() {
            return "Código Cuenta Bancaria, Nombre de la Moneda";
        }

        internal void ClearControl() {
            LibApiAwp.ClearInputControls(gwMain.Children);
        }

        internal void DisableControl() {
            LibApiAwp.DisableInputControls(gwMain.Children);
        }

        /// <summary>
        /// Always returns true. Order matters: fields are disabled and values loaded first, then
        /// the global flags hide or lock controls, so those settings win over the loaded state.
        /// </summary>
        internal bool InitializeControl(Object initInstance, ILibView initModel, eAccionSR initAction, String initExtendedAction) {
            bool result = true;
            // Throws InvalidCastException if initInstance is not a CuentaBancaria.
            CurrentInstance = (CuentaBancaria)initInstance;
            CurrentModel = initModel;
            Title = initModel.MessageName;
            this.Action = initAction;
            this.ExtendedAction = initExtendedAction;
            // For Consultar and Imprimir every input in gwMain is disabled before any value is
            // loaded.
            LibApiAwp.DisableAllFieldsIfActionIn(gwMain.Children, (int)this.Action, new int[] { (int)eAccionSR.Consultar, (int)eAccionSR.Imprimir });
            // Insertar passes true, which has the model clear the record to its defaults; the
            // cheque template then gets a default name that the user can change with btnPlantilla.
            if (Action == eAccionSR.Insertar) {
                SetFormValuesFromNavigator(true);
                this.txtNombrePlantillaCheque.Text = "rpxChequeGenerico";
            } else {
                SetFormValuesFromNavigator(false);
            }

            // Global flags are text converted with SNToBool. Without the accounting feature, the
            // ledger-account label and box are hidden and the box disabled, so its Validating
            // lookup cannot be reached by the user.
            if (!((clsCuentaBancariaIpl)CurrentModel).AppMemoryInfo.GlobalValuesGetString("RecordName", "AccesoCaracteristicaDeContabilidadActiva").SNToBool()) {
                lblCuentaContable.Visibility = Visibility.Hidden;
                txtCuentaContable.Visibility = Visibility.Hidden;
                LibApiAwp.EnableControl(txtCuentaContable, false);
            }

            // Only one of the two bank fields is editable: the code when UsaCodigoBancoEnPantalla
            // is set, otherwise the name. Either lookup fills both fields and _ConsecutivoBanco.
            if (((clsCuentaBancariaIpl)CurrentModel).AppMemoryInfo.GlobalValuesGetString("RecordName", "UsaCodigoBancoEnPantalla").SNToBool()) {
                LibApiAwp.EnableControl(txtNombreBanco, false);
                txtNombreBanco.Focusable = false;
            } else {
                LibApiAwp.EnableControl(txtCodigoBancoPant, false);
                txtCodigoBancoPant.Focusable = false;
            }

            if (!((clsCuentaBancariaIpl)CurrentModel).AppMemoryInfo.GlobalValuesGetString("RecordName", "ManejaCreditoBancario").SNToBool()) {
                chkManejaCreditoBancario.Visibility = Visibility.Hidden;
            }

            if (!((clsCuentaBancariaIpl)CurrentModel).AppMemoryInfo.GlobalValuesGetString("RecordName", "ManejaDebitoBancario").SNToBool()) {
                chkManejaDebitoBancario.Visibility = Visibility.Hidden;
                lblImpuestoTransaccionesFinancieras.Visibility = Visibility.Hidden;
            }

            // Without foreign currency the account is forced to the local currency and both
            // currency boxes are locked. SetFormValuesFromNavigator repeats this block so that a
            // reload keeps it.
            if (!((clsCuentaBancariaIpl)CurrentModel).AppMemoryInfo.GlobalValuesGetString("RecordName", "UsaMonedaExtranjera").SNToBool()) {
                this.txtCodigoMoneda.Text = ((clsCuentaBancariaIpl)CurrentModel).AppMemoryInfo.GlobalValuesGetString("RecordName", "CodigoMonedaLocal");
                this.txtNombreDeLaMoneda.Text = ((clsCuentaBancariaIpl)CurrentModel).AppMemoryInfo.GlobalValuesGetString("RecordName", "NombreMonedaLocal");
                this.txtCodigoMoneda.IsEnabled = false;
                this.txtNombreDeLaMoneda.IsEnabled = false;
            }

            if (Action == eAccionSR.Consultar || Action == eAccionSR.Imprimir) {
                btnPlantilla.IsEnabled = false;
            }

            // The debit checkbox gets a wrapping TextBlock as content, so a long title taken from
            // the global values wraps instead of being cut off.
            TextBlock tdhText = new TextBlock();
            tdhText.TextWrapping = TextWrapping.Wrap;
            tdhText.Text = ((clsCuentaBancariaIpl)CurrentModel).AppMemoryInfo.GlobalValuesGetString("RecordName", "TituloDebito");
            chkManejaDebitoBancario.Content = tdhText;

            // The account code is editable only on insert; on any other action the key stays
            // fixed.
            LibApiAwp.EnableControl(this.txtCodigo, Action == eAccionSR.Insertar);
            // The currency code box is always disabled here and changes only through the
            // currency-name lookup or chkEsCajaChica_Checked.
            LibApiAwp.EnableControl(this.txtCodigoMoneda, false);

            // Runs last because it can uncheck and hide the petty-cash box after the record's
            // value was loaded.
            SetLookAndFeelForCurrentRecord();

            return result;
        }

        private bool EsEcuador() {
            return LibProduct.IsEcuadorProduct(LibDefGen.ProgramInfo.ProgramInitials);
        }

        /// <summary>
        /// In the Ecuador product the petty-cash flag is forced off and hidden, so saving stores
        /// false. In any other product the box is only hidden when ServerVersionIs2008OrHigher is
        /// false, and the loaded value is kept.
        /// </summary>
        private void SetLookAndFeelForCurrentRecord() {
            if (!EsEcuador()) {
                if (!((clsCuentaBancariaIpl)CurrentModel).AppMemoryInfo.GlobalValuesGetString("RecordName", "ServerVersionIs2008OrHigher").SNToBool()) {
                    chkEsCajaChica.Visibility = Visibility.Hidden;
                }
            } else {
                chkEsCajaChica.IsChecked = false;
                chkEsCajaChica.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Mirror of SetFormValuesFromNavigator: each control loaded there is read back here, and
        /// the bank number comes from _ConsecutivoBanco rather than from a control. The checkbox
        /// values are read through IsChecked.Value, so those boxes must hold true or false.
        /// </summary>
        internal void SetNavigatorValuesFromForm() {
            CurrentInstance.Codigo = txtCodigo.Text;
            CurrentInstance.StatusAsEnum = (eStatusCtaBancaria)cmbStatus.SelectedItemToInt();
            CurrentInstance.NumeroCuenta = txtNumeroCuenta.Text;
            CurrentInstance.NombreCuenta = txtNombreCuenta.Text;
            CurrentInstance.CodigoBanco = this._ConsecutivoBanco;
            CurrentInstance.CodigoBancoPant = txtCodigoBancoPant.Text;
            CurrentInstance.NombreBanco = txtNombreBanco.Text;
            CurrentInstance.NombreSucursal = txtNombreSucursal.Text;
            CurrentInstance.TipoCtaBancariaAsEnum = (eTipoDeCtaBancaria)cmbTipoCtaBancaria.SelectedItemToInt();
            CurrentInstance.ManejaDebitoBancarioAsBool = chkManejaDebitoBancario.IsChecked.Value;
            CurrentInstance.ManejaCreditoBancarioAsBool = chkManejaCreditoBancario.IsChecked.Value;
            // The balance is shown in a label formatted by ToStr(2) and parsed back with ToDec, so
            // the two formats must stay compatible for the saved balance to be correct.
            CurrentInstance.SaldoDisponible = lneSaldoDisponible.Content.ToString().ToDec();
            CurrentInstance.NombreDeLaMoneda = txtNombreDeLaMoneda.Text;
            CurrentInstance.NombrePlantillaCheque = txtNombrePlantillaCheque.Text;
            CurrentInstance.CuentaContable = txtCuentaContable.Text;
            CurrentInstance.CodigoMoneda = txtCodigoMoneda.Text;
            CurrentInstance.EsCajaChicaAsBool = chkEsCajaChica.IsChecked.Value;
        }
        
        /// <summary>
        /// With valClearRecord true the model first resets CurrentInstance, so the form then shows
        /// a new record's defaults. The controls are always cleared before being refilled, so no
        /// value from a previous record remains.
        /// </summary>
        internal void SetFormValuesFromNavigator(bool valClearRecord) {
            if (valClearRecord) {
                CurrentModel.Clear(CurrentInstance);
            }
            ClearControl();
            this.txtCodigo.Text = CurrentInstance.Codigo;
            this.cmbStatus.SelectItem(CurrentInstance.StatusAsEnum);
            this.txtNumeroCuenta.Text = CurrentInstance.NumeroCuenta;
            this.txtNombreCuenta.Text = CurrentInstance.NombreCuenta;
            this._ConsecutivoBanco = CurrentInstance.CodigoBanco;
            this.txtCodigoBancoPant.Text = CurrentInstance.CodigoBancoPant;
            this.txtNombreBanco.Text = CurrentInstance.NombreBanco;
            this.txtNombreSucursal.Text = CurrentInstance.NombreSucursal;
            this.cmbTipoCtaBancaria.SelectItem(CurrentInstance.TipoCtaBancariaAsEnum);
            this.chkManejaDebitoBancario.IsChecked = CurrentInstance.ManejaDebitoBancarioAsBool;
            this.chkManejaCreditoBancario.IsChecked = CurrentInstance.ManejaCreditoBancarioAsBool;
            this.lneSaldoDisponible.Content = CurrentInstance.SaldoDisponible.ToStr(2);
            this.txtNombreDeLaMoneda.Text = CurrentInstance.NombreDeLaMoneda;
            this.txtNombrePlantillaCheque.Text = CurrentInstance.NombrePlantillaCheque;
            this.txtCuentaContable.Text = CurrentInstance.CuentaContable;
            this.txtCodigoMoneda.Text = CurrentInstance.CodigoMoneda;
            this.chkEsCajaChica.IsChecked = CurrentInstance.EsCajaChicaAsBool;
            // After a clear, the bank display code is emptied even if the reset record carries
            // one, so the user must choose a bank.
            if (valClearRecord) {
                this.txtCodigoBancoPant.Text = "";
            }

            // Same local-currency rule as in InitializeControl. It also applies when the navigator
            // reloads a record later, overriding the currency stored in the record.
            if (!((clsCuentaBancariaIpl)CurrentModel).AppMemoryInfo.GlobalValuesGetString("RecordName", "UsaMonedaExtranjera").SNToBool()) {
                this.txtCodigoMoneda.Text = ((clsCuentaBancariaIpl)CurrentModel).AppMemoryInfo.GlobalValuesGetString("RecordName", "CodigoMonedaLocal");
                this.txtNombreDeLaMoneda.Text = ((clsCuentaBancariaIpl)CurrentModel).AppMemoryInfo.GlobalValuesGetString("RecordName", "NombreMonedaLocal");
                this.txtCodigoMoneda.IsEnabled = false;
                this.txtNombreDeLaMoneda.IsEnabled = false;
            }

            RealizaLosCalculos();
        }
        
        /// <summary>
        /// Each Validating handler below uses e.Cancel to keep focus on a field whose lookup was
        /// cancelled or failed.
        /// </summary>
        void InitializeEvents() {
            txtCodigo.Validating += txtCodigo_Validating;
            cmbStatus.Validating += cmbStatus_Validating;
            txtCodigoBancoPant.Validating += txtCodigoBancoPant_Validating;
            txtNombreBanco.Validating += txtNombreBanco_Validating;
            cmbTipoCtaBancaria.Validating += cmbTipoCtaBancaria_Validating;
            txtNombreDeLaMoneda.Validating += txtNombreDeLaMoneda_Validating;
            txtCuentaContable.Validating += txtCuentaContable_Validating;
            chkEsCajaChica.Click += new RoutedEventHandler(chkEsCajaChica_Click);
        }

        /// <summary>
        /// Only unchecking triggers a check. If the account, identified by company and code,
        /// already has petty-cash replenishment movements, the box is checked again and an error is
        /// shown, so the flag cannot be removed from such an account.
        /// </summary>
        private void chkEsCajaChica_Click(object sender, RoutedEventArgs e) {
            ICuentaBancariaPdn refNavigation;
            if (!this.chkEsCajaChica.IsChecked.Value) {
                refNavigation = new clsCuentaBancariaNav();
            if(refNavigation.TieneMovimientosBancariosDeReposicionCajaChica(this.CurrentInstance.ConsecutivoCompania, this.CurrentInstance.Codigo)){
                this.chkEsCajaChica.IsChecked=true;
                LibNotifier.ValidationError(sender.GetWindow(), "La Cuenta Bancaria debe ser de tipo Caja Chica, ya que tiene movimientos bancarios de Reposición de Caja Chica " +
                                "asociados.", this.CurrentModel.MessageName);
            }
            }
        }

        /// <summary>
        /// Builds a fresh clsCuentaBancariaIpl that shares the current model's AppMemoryInfo and
        /// Mfc and validates the code against the current action. When validation fails, the
        /// message in ipl.Information is shown and focus stays on the field.
        /// </summary>
        void txtCodigo_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                if (CancelValidations) {
                    return;
                }
                clsCuentaBancariaIpl ipl = new clsCuentaBancariaIpl(((clsCuentaBancariaIpl)CurrentModel).AppMemoryInfo, ((clsCuentaBancariaIpl)CurrentModel).Mfc);
                if (!ipl.IsValidCodigo(this.Action, this.txtCodigo.Text, true)) {
                    LibNotifier.ValidationError(sender.GetWindow(), ipl.Information.ToString(), this.CurrentModel.MessageName);
                    e.Cancel = true;
                }
            } catch (CyretraException exc) {
                // Application exceptions are shown with the form title. AccessViolationException
                // is rethrown, and any other exception is shown without a title. The other
                // handlers follow the same pattern.
                LibExceptionDisplay.Show(exc, Title);
            } catch (Exception exc) {
                if (exc is AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(exc);
            }
        }

        void cmbStatus_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                if (CancelValidations) {
                    return;
                }
                // Checks that the typed text matches an item in the combo.
                cmbStatus.ValidateTextInCombo();
            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, Title);
            } catch (Exception exc) {
                if (exc is AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(exc);
            }
        }

        /// <summary>
        /// Lookup by bank display code. The filter is written as "table.column=value" plus the
        /// column separator; for example, typing 01 gives "Comun.Gv_Banco_B1.Codigo=01" followed by
        /// the separator.
        /// </summary>
        void txtCodigoBancoPant_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                if (CancelValidations) {
                    return;
                }
                // Empty text is replaced by "*" before it is used as the filter value, so the
                // lookup still opens with a filter.
                if (this.txtCodigoBancoPant.Text.Len() == 0) {
                    this.txtCodigoBancoPant.Text = "*";
                }
                String parameter;
                String others = "";
                LibSearch search = new LibSearch();
                var valuesToSet = new System.Collections.Generic.List<LibSearchDefaultValues>();
                var valuesToSearch = new System.Collections.Generic.List<LibSearchDefaultValues>();
                parameter = "Comun.Gv_Banco_B1.Codigo=" + this.txtCodigoBancoPant.Text + LibText.ColumnSeparator();
                valuesToSet = search.CreateListOfParameter(parameter);
                valuesToSearch = search.CreateListOfParameter(others);
                var properties = new XmlDocument();
                // On a choice, the first row fills the code, the name and the internal number
                // together, keeping them consistent. If the lookup returns false, focus stays on
                // the field.
                if (clsCuentaBancariaList.ChooseBanco(null, ref properties, valuesToSet, valuesToSearch)) {
                    LibXmlDataParse listRecord = new LibXmlDataParse(properties);
                    this.txtCodigoBancoPant.Text = listRecord.GetString(0, "Codigo");
                    this.txtNombreBanco.Text = listRecord.GetString(0, "Nombre");
                    this._ConsecutivoBanco = listRecord.GetInt(0, "Consecutivo");
                } else {
                    e.Cancel = true;
                }

            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, Title);
            } catch (Exception exc) {
                if (exc is AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(exc);
            }
        }

        /// <summary>
        /// Same lookup as txtCodigoBancoPant_Validating, but filtered by name; both handlers leave
        /// the two bank fields and _ConsecutivoBanco in the same state.
        /// </summary>
        void txtNombreBanco_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                if (CancelValidations) {
                    return;
                }
                if (this.txtNombreBanco.Text.Len() == 0) {
                    this.txtNombreBanco.Text = "*";
                }
                String parameter;
                String others = "";
                LibSearch search = new LibSearch();
                var valuesToSet = new System.Collections.Generic.List<LibSearchDefaultValues>();
                var valuesToSearch = new System.Collections.Generic.List<LibSearchDefaultValues>();
                parameter = "Comun.Gv_Banco_B1.Nombre=" + this.txtNombreBanco.Text + LibText.ColumnSeparator();
                valuesToSet = search.CreateListOfParameter(parameter);
                valuesToSearch = search.CreateListOfParameter(others);
                var properties = new XmlDocument();
                if (clsCuentaBancariaList.ChooseBanco(null, ref properties, valuesToSet, valuesToSearch)) {
                    LibXmlDataParse listRecord = new LibXmlDataParse(properties);
                    this.txtCodigoBancoPant.Text = listRecord.GetString(0, "Codigo");
                    this.txtNombreBanco.Text = listRecord.GetString(0, "Nombre");
                    this._ConsecutivoBanco = listRecord.GetInt(0, "Consecutivo");
                } else {
                    e.Cancel = true;
                }

            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, Title);
            } catch (Exception exc) {
                if (exc is AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(exc);
            }
        }

        void cmbTipoCtaBancaria_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                if (CancelValidations) {
                    return;
                }
                cmbTipoCtaBancaria.ValidateTextInCombo();
            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, Title);
            } catch (Exception exc) {
                if (exc is AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(exc);
            }
        }

        /// <summary>
        /// The currency-name lookup goes through seleccionaMonedaParaCuenta, so a petty-cash
        /// account searches by a fixed currency code instead of the typed name.
        /// </summary>
        void txtNombreDeLaMoneda_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                if (CancelValidations) {
                    return;
                }
                if (this.txtNombreDeLaMoneda.Text.Len() == 0) {
                    this.txtNombreDeLaMoneda.Text = "*";
                }
                XmlDocument listPropertiesRecord;
                bool seEncontroListaMoneda;
                seleccionaMonedaParaCuenta(out listPropertiesRecord, out seEncontroListaMoneda);
                // A chosen currency fills both the name and the otherwise locked code box.
                if (seEncontroListaMoneda) {
                    LibXmlDataParse listRecord = new LibXmlDataParse(listPropertiesRecord);
                    this.txtNombreDeLaMoneda.Text = listRecord.GetString(0, "Nombre");
                    this.txtCodigoMoneda.Text = listRecord.GetString(0, "Codigo");
                } else {
                    e.Cancel = true;
                }
            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, Title);
            } catch (Exception exc) {
                if (exc is AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(exc);
            }
        }

        /// <summary>
        /// Ledger-account lookup. It filters by the typed code and by TieneSubCuentas = N, and
        /// limits the search to the current accounting period.
        /// </summary>
        void txtCuentaContable_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                if (CancelValidations) {
                    return;
                }
                if (this.txtCuentaContable.Text.Len() == 0) {
                    this.txtCuentaContable.Text = "*";
                }
                String parameter;
                String others = "";
                bool tieneSubCuenta = false;
                LibSearch search = new LibSearch();
                var valuesToSet = new System.Collections.Generic.List<LibSearchDefaultValues>();
                var valuesToSearch = new System.Collections.Generic.List<LibSearchDefaultValues>();
                parameter = "Contab.Gv_Cuenta_B1.Codigo=" + this.txtCuentaContable.Text + LibText.ColumnSeparator();
                parameter += "Contab.Gv_Cuenta_B1.TieneSubCuentas=" + LibConvert.BoolToSN(false) + LibText.ColumnSeparator();
                valuesToSet = search.CreateListOfParameter(parameter);
                // The period number comes from the global values and is passed as the extra search
                // condition, e.g. "ConsecutivoPeriodo=3".
                int consecutivoPeriodo=LibConvert.ToInt(((clsCuentaBancariaIpl)CurrentModel).AppMemoryInfo.GlobalValuesGetInt("RecordName", "ConsecutivoPeriodo"));
                others = "ConsecutivoPeriodo=" + consecutivoPeriodo;
                valuesToSearch = search.CreateListOfParameter(others);
                var properties = new XmlDocument();
                if (clsCuentaBancariaList.ChooseCuenta(null, ref properties, valuesToSet, valuesToSearch)) {
                    LibXmlDataParse listRecord = new LibXmlDataParse(properties);
                    this.txtCuentaContable.Text = listRecord.GetString(0, "Codigo");
                    tieneSubCuenta= listRecord.GetBool(0, "TieneSubCuentas");
                    // If the returned row still has subaccounts, the field is emptied, a message
                    // is shown and focus is set back. In this case e.Cancel stays false.
                    if (tieneSubCuenta)
                    {
                        this.txtCuentaContable.Text = "";
                        System.Windows.MessageBox.Show("No puede escoger cuentas contables que sean de Título.");
                        this.txtCuentaContable.Focus();
                    }
                } else {
                    e.Cancel = true;
                }

            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, Title);
            } catch (Exception exc) {
                if (exc is AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(exc);
            }
        }

        /// <summary>
        /// Lookup by currency code that updates only the code box, not the currency name.
        /// </summary>
        void txtCodigoMoneda_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                if (CancelValidations) {
                    return;
                }
                if (this.txtCodigoMoneda.Text.Len() == 0) {
                    this.txtCodigoMoneda.Text = "*";
                }
                String parameter;
                String others = "";
                LibSearch search = new LibSearch();
                var valuesToSet = new System.Collections.Generic.List<LibSearchDefaultValues>();
                var valuesToSearch = new System.Collections.Generic.List<LibSearchDefaultValues>();
                parameter = "Comun.Gv_Moneda_B1.Codigo=" + this.txtCodigoMoneda.Text + LibText.ColumnSeparator();
                valuesToSet = search.CreateListOfParameter(parameter);
                valuesToSearch = search.CreateListOfParameter(others);
                var properties = new XmlDocument();
                if (clsCuentaBancariaList.ChooseMoneda(null, ref properties, valuesToSet, valuesToSearch)) {
                    LibXmlDataParse listRecord = new LibXmlDataParse(properties);
                    this.txtCodigoMoneda.Text = listRecord.GetString(0, "Codigo");
                } else {
                    e.Cancel = true;
                }

            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, Title);
            } catch (Exception exc) {
                if (exc is AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(exc);
            }
        }

        private void RealizaLosCalculos() {
            if (Action != eAccionSR.Consultar && Action != eAccionSR.Imprimir) {
            }
        }

        /// <summary>
        /// Lets the user pick a cheque layout in the Reportes\Original folder under the program
        /// directory, listing only .rpx files whose names contain "Cheque".
        /// </summary>
        private void btnPlantilla_Click(object sender, RoutedEventArgs e) {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.InitialDirectory = System.IO.Path.Combine(LibWorkPaths.ProgramDir, "Reportes");
            openFileDialog.InitialDirectory = System.IO.Path.Combine(openFileDialog.InitialDirectory, "Original");
            openFileDialog.Filter = "rpx de Cheque (*.rpx)|*Cheque*.rpx";
            openFileDialog.FilterIndex = 2;
            openFileDialog.RestoreDirectory = true;

            // Only the file name is kept, without the folder, and a trailing ".rpx" is dropped.
            // For example, rpxChequeBanco.rpx is stored as rpxChequeBanco. The comparison is
            // case-sensitive, so a name ending in ".RPX" is stored whole.
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                if (LibString.Right(openFileDialog.SafeFileName, 4) == ".rpx") {
                    this.txtNombrePlantillaCheque.Text = LibString.Left(openFileDialog.SafeFileName, openFileDialog.SafeFileName.Length - 4);
                } else {
                    this.txtNombrePlantillaCheque.Text = openFileDialog.SafeFileName;
                }               
            }

        }

        /// <summary>
        /// Returns the display code of the bank with the given internal number, taken from the
        /// first row of the lookup. It returns "" on insert or when the lookup returns false.
        /// </summary>
        private string BuscaCodigoBanco(int valConsecutivo) {
            String result = "";
            String parameter;
            string others = "";
            if (Action != eAccionSR.Insertar) {
                LibSearch search = new LibSearch();
                var valuesToSet = new System.Collections.Generic.List<LibSearchDefaultValues>();
                var valuesToSearch = new System.Collections.Generic.List<LibSearchDefaultValues>();
                parameter = "Comun.Gv_Banco_B1.Consecutivo=" + valConsecutivo + LibText.ColumnSeparator();
                valuesToSet = search.CreateListOfParameter(parameter);
                valuesToSearch = search.CreateListOfParameter(others);
                var properties = new XmlDocument();
                if (clsCuentaBancariaList.ChooseBanco(null, ref properties, valuesToSet, valuesToSearch)) {
                    LibXmlDataParse listRecord = new LibXmlDataParse(properties);
                    result = listRecord.GetString(0, "Codigo");
                }
            }
            return result;
        }

        /// <summary>
        /// Both out values are always assigned. seEncontroLaMoneda is false when the lookup was
        /// cancelled or found nothing.
        /// </summary>
        private void seleccionaMonedaParaCuenta(out XmlDocument XmlProperties, out bool seEncontroLaMoneda){
            // Builds the currency search shared by the currency-name handler and the petty-cash
            // checkbox.
            String parameter;
            string others = "";            
            LibSearch search = new LibSearch();
            var valuesToSet = new System.Collections.Generic.List<LibSearchDefaultValues>();
            var valuesToSearch = new System.Collections.Generic.List<LibSearchDefaultValues>();
            parameter = "";
            // A petty-cash account always searches by one fixed currency code; any other account
            // searches by the currency name typed in the box.
            if (chkEsCajaChica.IsChecked.Value)
                parameter = "Comun.Gv_Moneda_B1.Codigo=VEF" + LibText.ColumnSeparator();
            else
                parameter = "Comun.Gv_Moneda_B1.Nombre=" + this.txtNombreDeLaMoneda.Text + LibText.ColumnSeparator();
            valuesToSet = search.CreateListOfParameter(parameter);
            // Only currencies marked active can be chosen.
            others = "Comun.Gv_Moneda_B1.Activa=" + LibConvert.BoolToSN(true);
            valuesToSearch = search.CreateListOfParameter(others);
            XmlProperties = new XmlDocument();
            seEncontroLaMoneda = clsCuentaBancariaList.ChooseMoneda(null, ref XmlProperties, valuesToSet, valuesToSearch);
        }

        /// <summary>
        /// Checking the petty-cash box runs the currency lookup at once and fills the name and code
        /// from the first row. If the lookup returns false, the currency fields keep their previous
        /// values.
        /// </summary>
        private void chkEsCajaChica_Checked(object sender, RoutedEventArgs e) {
            if (this.chkEsCajaChica.IsChecked.Value) {
                XmlDocument listPropertiesRecord;
                bool seEncontroListaMoneda;
                seleccionaMonedaParaCuenta(out listPropertiesRecord, out seEncontroListaMoneda);
                if (seEncontroListaMoneda) {
                    LibXmlDataParse listRecord = new LibXmlDataParse(listPropertiesRecord);
                    this.txtNombreDeLaMoneda.Text = listRecord.GetString(0, "Nombre");
                    this.txtCodigoMoneda.Text = listRecord.GetString(0, "Codigo");
                }
            }
        }
    }
}
