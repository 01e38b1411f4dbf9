/*
 * Code-behind for a WPF search user control. Its only logic is the constructor's call to
 * InitializeComponent, which builds the control from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Mvvm;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.UI.WpfControls;

namespace Cyretra.ComunEc.Uil.TablasGenEc.Sch {
    /// <summary>
    /// Interaction logic for GSSecuencialesDeTransaccionesSch.xaml
    /// </summary>
    public partial class GSSecuencialesDeTransaccionesSch : UserControl {
        public GSSecuencialesDeTransaccionesSch() {
            InitializeComponent();
        }
    }
}
