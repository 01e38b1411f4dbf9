using System.Windows.Controls;

namespace Cyretra.ComunEc.Uil.TablasGenEc.Sch {
    /// <summary>
    /// Search panel for DIMM countries (PaisDIMM); its filter fields are defined only in the markup.
    /// </summary>
    public partial class GSPaisDIMMSch : UserControl {
        public GSPaisDIMMSch() {
            // Loads the XAML layout; txtCodigo, txtNombre and cmbSortOrder stay null until this
            // call returns.
            InitializeComponent();
        }
    }
}
