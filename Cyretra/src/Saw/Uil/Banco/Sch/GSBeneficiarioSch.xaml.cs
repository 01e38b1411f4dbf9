/*
 * Code-behind for the GSBeneficiarioSch user control. Its constructor only loads the XAML content
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Wpf;
using Cyretra.Saw.Ccl.Banco;
using Cyretra.Saw.Brl.Banco;

namespace Cyretra.Saw.Uil.Banco.Sch {
    public partial class GSBeneficiarioSch : UserControl {
        public GSBeneficiarioSch() {
            InitializeComponent();
        }
    }
}
