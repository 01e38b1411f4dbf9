/*
 * A WPF user control with no logic of its own: its constructor only builds the visual tree
 * declared in its XAML through InitializeComponent, so layout and bindings live in the markup.
 */
using System.Windows;
using System.Windows.Controls;
using LibCyretra.Aos.Base;
using System.Windows.Controls.Primitives;
using LibCyretra.Aos.Uil;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.Uil.SearchWpf;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.UI.WpfControls;

namespace Cyretra.Comun.Uil.TablasGen.Sch {
    /// <summary>
    /// Interaction logic for GSBancoSch.xaml
    /// </summary>
    public partial class GSBancoSch : System.Windows.Controls.UserControl {
        public GSBancoSch() {
            InitializeComponent();
        }
    }
}
