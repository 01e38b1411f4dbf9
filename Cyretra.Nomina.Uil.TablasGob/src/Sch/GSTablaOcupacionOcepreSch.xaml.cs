using System.Windows;
using System.Windows.Controls;
using LibCyretra.Aos.UI.WpfControls;

namespace Cyretra.Nomina.Uil.TablasGob.Sch {
    public partial class GSTablaOcupacionOcepreSch : UserControl {

		/// <summary>
		/// Search criteria panel for occupation codes, covering code, description and sort order.
		/// </summary>
		public GSTablaOcupacionOcepreSch() {
			this.InitializeComponent();
        }
    } // End of class GSTablaOcupacionOcepreSch

} // End of namespace Cyretra.Nomina.Uil.TablasGob.Sch
