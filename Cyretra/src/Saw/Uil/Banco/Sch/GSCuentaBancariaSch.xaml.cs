/*
 * WPF user control with no code-behind logic; its layout comes from XAML.
 */
using System.Windows.Controls;

namespace Cyretra.Saw.Uil.Banco.Sch {
    public partial class GSCuentaBancariaSch:UserControl {
        public GSCuentaBancariaSch() {
            InitializeComponent();
        }
    }
}
