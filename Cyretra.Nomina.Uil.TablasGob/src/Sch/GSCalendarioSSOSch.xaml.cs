using System.Windows;
using System.Windows.Controls;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.UI.WpfControls;

namespace Cyretra.Nomina.Uil.TablasGob.Sch {
    public partial class GSCalendarioSSOSch : UserControl {
        /// <summary>
        /// Fills the month filter in code; the items appear in the order they are added.
        /// </summary>
        public GSCalendarioSSOSch() {
            InitializeComponent();
            cmbMesQueCorresponde.Items.Add(new LibGSCmbGenericItem() { Text = "Todos", Value = "" });
            cmbMesQueCorresponde.Items.Add(new LibGSCmbGenericItem() { Text = "Enero", Value = "1" });
            cmbMesQueCorresponde.Items.Add(new LibGSCmbGenericItem() { Text = "Febrero", Value = "2" });
            cmbMesQueCorresponde.Items.Add(new LibGSCmbGenericItem() { Text = "Marzo", Value = "3" });
            cmbMesQueCorresponde.Items.Add(new LibGSCmbGenericItem() { Text = "Abril", Value = "4" });
            cmbMesQueCorresponde.Items.Add(new LibGSCmbGenericItem() { Text = "Mayo", Value = "5" });
            cmbMesQueCorresponde.Items.Add(new LibGSCmbGenericItem() { Text = "Junio", Value = "6" });
            cmbMesQueCorresponde.Items.Add(new LibGSCmbGenericItem() { Text = "Julio", Value = "7" });
            cmbMesQueCorresponde.Items.Add(new LibGSCmbGenericItem() { Text = "Agosto", Value = "8" });
            cmbMesQueCorresponde.Items.Add(new LibGSCmbGenericItem() { Text = "Septiembre", Value = "9" });
            cmbMesQueCorresponde.Items.Add(new LibGSCmbGenericItem() { Text = "Octubre", Value = "10" });
            cmbMesQueCorresponde.Items.Add(new LibGSCmbGenericItem() { Text = "Noviembre", Value = "11" });
            cmbMesQueCorresponde.Items.Add(new LibGSCmbGenericItem() { Text = "Diciembre", Value = "12" });
        }
    }
}
