/*
 * Code-behind for a WPF user control whose constructor only calls InitializeComponent, which loads
 * the layout declared in the matching XAML file.
 */
using System.Windows;
using System.Windows.Controls;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Mvvm;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.UI.WpfControls;

namespace Cyretra.ComunEc.Uil.TablasGenEc.Sch {
    /// <summary>
    /// Interaction logic for GSSustentoDelComprobanteSch.xaml
    /// </summary>
    public partial class GSSustentoDelComprobanteSch : UserControl {
        public GSSustentoDelComprobanteSch() {
            InitializeComponent();
        }
    }
}
