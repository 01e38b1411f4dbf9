/*
 * Partial class behind a WPF UserControl whose constructor only loads the companion XAML markup,
 * so its visual content comes from that markup rather than from this class.
 */
using System.Windows;
using System.Windows.Controls;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Brl;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.Dto;
using LibCyretra.Aos.Uil;
using LibCyretra.Aos.UI.Mvvm;
using LibCyretra.Aos.UI.Mvvm.Command;
using LibCyretra.Aos.UI.Mvvm.Messaging;
using LibCyretra.Aos.UI.Mvvm.Model;
using LibCyretra.Aos.UI.Mvvm.ViewModel;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.UI.WpfControls;

namespace Cyretra.ComunEc.Uil.TablasGenEc.Sch {
    /// <summary>
    /// Interaction logic for GSTablaDeRetencionISLRSch.xaml
    /// </summary>
    public partial class GSTablaDeRetencionISLRSch : UserControl {        
        public GSTablaDeRetencionISLRSch() {
            // Builds the element tree declared in the XAML; any field naming an element from the
            // markup stays null until this call has run.
            InitializeComponent();
        }
    }
}
