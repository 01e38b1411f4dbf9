/*
 * Code-behind for the Naturaleza de la lesión search control; it only loads the XAML-defined
 * layout.
 */
using System.Windows;
using System.Windows.Controls;
using LibCyretra.Aos.UI.WpfControls;
using LibCyretra.Aos.Base;

namespace Cyretra.Nomina.Uil.TablasGob.Sch {
    public partial class GSTablaNaturalezaDeLaLesionSch : UserControl {
        public GSTablaNaturalezaDeLaLesionSch() {
            InitializeComponent();
        }
    }
}
