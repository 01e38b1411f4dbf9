/*
 * A user control whose only code loads its XAML-defined layout through InitializeComponent in the
 * constructor.
 */
using Cyretra.ComunEc.Ccl.TablasGenEc;
using System.Windows;
using System.Windows.Controls;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Base;

namespace Cyretra.ComunEc.Uil.TablasGenEc.Sch {
    public partial class GSParaisoFiscalSch : UserControl {
        public GSParaisoFiscalSch() {
            InitializeComponent();
        }
    }
}
