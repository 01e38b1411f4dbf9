/*
 * WPF user control code-behind whose constructor only loads the layout declared in XAML.
 */
#region Using Directives

using System.Windows.Controls;

#endregion Using Directives
namespace Cyretra.Saw.Uil.Banco.Sch {
public partial class GSSolicitudesDePagoSch : UserControl {

    public GSSolicitudesDePagoSch() {
        // Must run first so that elements named in the XAML exist.
        InitializeComponent();
    }

}

} // End of namespace Cyretra.Saw.Uil.Banco.Sch
