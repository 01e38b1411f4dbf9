using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Cyretra.ComunEc.Uil.TablasGenEc.Views
{
    /// <summary>
    /// Lógica de interacción para GSTablaDeRetencionISLRView.xaml
    /// </summary>
    public partial class GSTablaDeRetencionISLRView : UserControl
    {
        #region Constructors

        public GSTablaDeRetencionISLRView()
        {
            // Loads the XAML layout; the named label, text, date and check controls are null until
            // this returns.
            InitializeComponent();
        }
        #endregion //Constructors
    }
}
