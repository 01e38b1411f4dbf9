/*
 * A WPF user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using LibCyretra.Aos.Base;

namespace Cyretra.Comun.Uil.TablasGen.Sch {
    public partial class GSMonedaSch : UserControl {
        public GSMonedaSch() {
            InitializeComponent();
        }
    }
}
