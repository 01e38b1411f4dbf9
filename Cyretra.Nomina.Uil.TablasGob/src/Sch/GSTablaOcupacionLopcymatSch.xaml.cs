/*
 * A search-criteria panel for the occupation table. It holds only the content built from its XAML,
 * and clsTablaOcupacionLopcymatMenu passes a new instance to LibFrmSearch.
 */
using System.Windows;
using System.Windows.Controls;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.WpfControls;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Catching;
using Cyretra.Nomina.Brl.TablasGob;
using Cyretra.Nomina.Ccl.TablasGob;

namespace Cyretra.Nomina.Uil.TablasGob.Sch {
    /// <summary>
    /// Interaction logic for GSTablaOcupacionLopcymatSch.xaml
    /// </summary>
    public partial class GSTablaOcupacionLopcymatSch : UserControl {

        #region Constructors

        /// <summary>
        /// Builds the XAML content; no events are wired here.
        /// </summary>
        public GSTablaOcupacionLopcymatSch() {
            InitializeComponent();
        }

        #endregion


    }
}
