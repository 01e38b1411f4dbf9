#region Using Directives
using System.Windows;
using System.Windows.Controls;
using LibCyretra.Aos.Uil;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using System.Windows.Markup;
using LibCyretra.Aos.UI.Mvvm.Command;
using LibCyretra.Aos.UI.Mvvm.Messaging;

#endregion

namespace Cyretra.ComunEc.Uil.TablasGenEc.Views{
    public partial class GSTipoDeComprobanteFiscalView: UserControl {
        /// <summary>
        /// Sets no DataContext; the XAML bindings use whatever one the control inherits.
        /// </summary>
        public GSTipoDeComprobanteFiscalView() {
            // Builds the XAML layout; before this runs, fields such as txtCodigo are null.
            InitializeComponent();
        }
    } //End of class GSTipoDeComprobanteFiscalView  
} //End of namespace Cyretra.ComunEc.Uil.TablasGenEc.Views
