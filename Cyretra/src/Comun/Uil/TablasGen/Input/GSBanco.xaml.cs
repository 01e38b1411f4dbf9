using System.Windows.Controls;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Wpf;
using Cyretra.Comun.Ccl.TablasGen;

namespace Cyretra.Comun.Uil.TablasGen.Input {
    /// <summary>
    /// The fields of a bank in its input window, copied to and from the record shown.
    /// </summary>
    internal partial class GSBanco : UserControl {
        private Banco _CurrentInstance;
        private ILibView _CurrentModel;

        public GSBanco() {
            InitializeComponent();
        }

        internal void DisableControl() {
            gwMain.Children.DisableInputControls();
        }

        internal void InitializeControl(Banco initInstance, ILibView initModel, eAccionSR initAction) {
            _CurrentInstance = initInstance;
            _CurrentModel = initModel;
            SetFormValuesFromNavigator(initAction == eAccionSR.Insertar);
        }

        internal void SetNavigatorValuesFromForm() {
            _CurrentInstance.Codigo = txtCodigo.Text;
            _CurrentInstance.Nombre = txtNombre.Text;
        }

        /// <summary>
        /// valClearRecord has the model clear the record first, for a new one.
        /// </summary>
        internal void SetFormValuesFromNavigator(bool valClearRecord) {
            if (valClearRecord) {
                _CurrentModel.Clear(_CurrentInstance);
            }
            txtCodigo.Text = _CurrentInstance.Codigo;
            txtNombre.Text = _CurrentInstance.Nombre;
        }
    }
}
