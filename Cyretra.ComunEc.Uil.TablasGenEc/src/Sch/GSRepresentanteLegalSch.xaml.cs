/*
 * Code-behind for a WPF user control that adds no logic of its own beyond loading its XAML-defined
 * layout when the control is constructed.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using LibCyretra.Aos.UI.Mvvm.Command;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.UI.Mvvm.Messaging;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Mvvm.View;
using LibCyretra.Aos.Dal.Business;
using System.Windows.Threading;
using LibCyretra.Aos.UI.Mvvm.ViewModel;
using Cyretra.ComunEc.Uil.TablasGenEc.Sch;


namespace Cyretra.ComunEc.Uil.TablasGenEc.Sch
{
    /// <summary>
    /// Interaction logic for GSRepresentanteLegalSch.xaml
    /// </summary>
    public partial class GSRepresentanteLegalSch : UserControl
    {
        /// <summary>
        /// A parameterless constructor lets the control be created from XAML markup as well as from
        /// code.
        /// </summary>
        public GSRepresentanteLegalSch()
        {
            // Builds the element tree from the matching XAML, so named elements are only usable
            // after this call returns.
            InitializeComponent();
        }

    }
}
