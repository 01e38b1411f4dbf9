/*
 * Holds only the XAML-defined layout of a search user control; the constructor just loads it.
 */
using System.Windows;
using System.Windows.Controls;
using Cyretra.Nomina.Ccl.TablasGob;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Base;

namespace Cyretra.Nomina.Uil.TablasGob.Sch {
    public partial class GSTablaAgenteMaterialSch : UserControl {
        public GSTablaAgenteMaterialSch() {
            InitializeComponent();
        }
    }
}
