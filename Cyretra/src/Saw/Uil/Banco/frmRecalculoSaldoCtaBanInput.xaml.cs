/*
 * Recalculates the balances of every bank account of one company from a WPF input dialog. The
 * company number comes in through the constructor and is kept in a field. The store button hands
 * it to a new bank account navigator, then reports success or a warning to the user. Exceptions
 * are shown to the user rather than propagated, except access violations, which are rethrown. On
 * closing, a search window that owns the dialog is asked to resync its list.
 */
namespace Cyretra.Saw.Uil.Banco
{
    public partial class frmRecalculoSaldoCtaBanInput : LibCyretra.Aos.UI.Wpf.LibFrmInputBase
    {

        /// <summary>
        /// Company number set once in the constructor and passed unchanged to every recalculation
        /// request.
        /// </summary>
        private int ConsecutivoCompania;

        public frmRecalculoSaldoCtaBanInput(string initRecordUserName, LibCyretra.Aos.Base.eAccionSR initAction, string initExtendedAction, int Compania)
            : base(initRecordUserName, initAction, initExtendedAction) {
            this.InitializeComponent();
            // ConsecutivoCompania is assigned before InitializeEvents, so it is already set even
            // if event setup throws and the error is only displayed.
            try {
                ConsecutivoCompania = Compania;
                this.InitializeEvents();
            } catch (LibCyretra.Aos.Catching.CyretraException exc) {
                LibCyretra.Aos.UI.Wpf.LibExceptionDisplay.Show(exc, this, this.Title);
            } catch (System.Exception ex) {
                // Only AccessViolationException escapes; every other exception is displayed and
                // the dialog is still constructed.
                if (ex is System.AccessViolationException) {
                    throw;
                }
                LibCyretra.Aos.UI.Wpf.LibExceptionDisplay.Show(ex);
            }
        }
        private void btnStore_Click(object sender, System.Windows.RoutedEventArgs e) {
            try {
                bool result = false;
                // A fresh navigator is created on each click and used only through the
                // ICuentaBancariaPdn interface.
                Cyretra.Saw.Ccl.Banco.ICuentaBancariaPdn myCuentaBancaria = new Cyretra.Saw.Brl.Banco.clsCuentaBancariaNav();
                result = myCuentaBancaria.RecalculaSaldoCuentasBancarias(ConsecutivoCompania) ;
                // A false result is a reported failure without an exception; the user gets a
                // warning and may retry.
                if (!result) {
                    LibCyretra.Aos.UI.Wpf.LibNotifier.Warning(this, "No se pudo realizar el Recálculo de Saldos de Cuentas Bancarias.");
                    return;
                }
                LibCyretra.Aos.UI.Wpf.LibNotifier.Success(this, "Recálculo de Saldos de Cuentas Bancarias exitoso.");
               // Reached only if the recalculation succeeded. On a failure or an exception the
               // dialog stays open and the user is told.
               this.Close();
            } catch (LibCyretra.Aos.Catching.CyretraException exc) {
                LibCyretra.Aos.UI.Wpf.LibExceptionDisplay.Show(exc, this, this.Title);
            } catch (System.Exception ex) {
                if (ex is System.AccessViolationException) {
                    throw;
                }
                LibCyretra.Aos.UI.Wpf.LibExceptionDisplay.Show(ex);
            }
        }
        protected override void OnLoaded() {
            try {
                // Puts keyboard focus on the first focusable control in tab order once the window
                // has loaded.
                this.MoveFocus(new System.Windows.Input.TraversalRequest(System.Windows.Input.FocusNavigationDirection.First));
            } catch (LibCyretra.Aos.Catching.CyretraException exc) {
                LibCyretra.Aos.UI.Wpf.LibExceptionDisplay.Show(exc, this, this.Title);
            } catch (System.Exception ex) {
                if (ex is System.AccessViolationException) {
                    throw;
                }
                LibCyretra.Aos.UI.Wpf.LibExceptionDisplay.Show(ex);
            }
        }
        protected override void ResyncListOnClosing() {
            // Any other owner, or no owner, is left untouched.
            if (this.Owner != null && this.Owner is LibCyretra.Aos.Uil.LibFrmSearch) {
                ((LibCyretra.Aos.Uil.LibFrmSearch)this.Owner).ResyncList();
            }
        }
    }
}
