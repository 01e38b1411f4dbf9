using System.Windows.Controls;
using LibCyretra.Aos.Base;

namespace Cyretra.Contab.Uil.WinCont.Sch {
    /// <summary>
    /// Search panel for ledger accounts (Contab.Gv_Cuenta_B1): code, description and whether the
    /// account has subaccounts. Its filter fields are defined in the markup.
    /// </summary>
    public partial class GSCuentaSch : UserControl {
        /// <summary>
        /// initSoloCuentasDeMovimiento limits the search to accounts without subaccounts and locks
        /// that field; initCodigoFijo locks the code field; initCodigo, when not null, is the code
        /// the search starts with.
        /// </summary>
        public GSCuentaSch(bool initSoloCuentasDeMovimiento, bool initCodigoFijo, string initCodigo) {
            InitializeComponent();
            if (initSoloCuentasDeMovimiento) {
                txtTieneSubCuentas.Text = LibConvert.BoolToSN(false);
                txtTieneSubCuentas.IsEnabled = false;
            }
            if (initCodigo != null) {
                txtCodigo.Text = initCodigo;
            }
            txtCodigo.IsEnabled = !initCodigoFijo;
        }
    }
}
