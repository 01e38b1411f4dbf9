using System.Windows.Controls;

namespace Cyretra.ComunEc.Uil.TablasGenEc.Sch {
    /// <summary>
    /// Search panel for accountants (Contador); its filter fields are defined only in the markup.
    /// </summary>
    public partial class GSContadorSch : UserControl {
        public GSContadorSch() {
            // Loads the XAML layout; txtNumeroRUC, txtNombre and cmbSortOrder stay null until this
            // call returns.
            InitializeComponent();
        }
    }
}
