/*
 * Code-behind for the accident-type search-criteria control; it only loads the layout defined in
 * its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using LibCyretra.Aos.UI.Wpf;

namespace Cyretra.Nomina.Uil.TablasGob.Sch {
    /// <summary>
    /// Lógica de interacción para GSTablaTipoDeAccidenteSch.xaml
    /// </summary>
    public partial class GSTablaTipoDeAccidenteSch : UserControl {
        public GSTablaTipoDeAccidenteSch() {
            InitializeComponent();
        }
    }
}
