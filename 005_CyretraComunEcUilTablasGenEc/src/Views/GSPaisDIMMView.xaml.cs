using System.Windows.Controls;

namespace Cyretra.ComunEc.Uil.TablasGenEc.Views {
    public partial class GSPaisDIMMView : UserControl {
        /// <summary>
        /// Loads the XAML, whose text boxes bind Codigo and Nombre of the DataContext.
        /// </summary>
        public GSPaisDIMMView() {
            InitializeComponent();
        }
    }
}
