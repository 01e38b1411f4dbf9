/*
 * Copies a MonedaLocal record into the window's input fields and back, one control per field.
 * InitializeControl must run before either copy method, since both read the record and model it
 * stores. On Insertar the model clears the record before the fields are filled, so a new currency
 * starts from the cleared values. DisableControl turns the fields off and leaves the record alone.
 */
using System.Windows.Controls;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Wpf;
using Cyretra.Comun.Ccl.TablasGen;

namespace Cyretra.Comun.Uil.TablasGen.Input {
    /// <summary>
    /// The fields of a local currency in its input window, copied to and from the record shown.
    /// </summary>
    internal partial class GSMonedaLocal : UserControl {
        /// <summary>
        /// Set only by InitializeControl, which must run before any copy method.
        /// </summary>
        private MonedaLocal _CurrentInstance;
        private ILibView _CurrentModel;

        public GSMonedaLocal() {
            InitializeComponent();
        }

        internal void DisableControl() {
            gwMain.Children.DisableInputControls();
        }

        internal void InitializeControl(MonedaLocal initInstance, ILibView initModel, eAccionSR initAction) {
            _CurrentInstance = initInstance;
            _CurrentModel = initModel;
            // Only Insertar clears the record. For any other action the record arrives filled and
            // is shown as it is.
            SetFormValuesFromNavigator(initAction == eAccionSR.Insertar);
        }

        internal void SetNavigatorValuesFromForm() {
            _CurrentInstance.CodigoPais = txtCodigoPais.Text;
            _CurrentInstance.FechaDeVigencia = dtpFechaDeVigencia.Date;
            _CurrentInstance.CodigoMoneda = txtCodigoMoneda.Text;
            _CurrentInstance.NombreMoneda = txtNombreMoneda.Text;
            _CurrentInstance.SimboloMoneda = txtSimboloMoneda.Text;
            // The cast drops any fraction of the control's value.
            _CurrentInstance.NumeroDeDecimales = (int)txtNumeroDeDecimales.Value;
            _CurrentInstance.FactorDeConversion = txtFactorDeConversion.Value;
        }

        /// <summary>
        /// valClearRecord has the model clear the record first, for a new one.
        /// </summary>
        internal void SetFormValuesFromNavigator(bool valClearRecord) {
            if (valClearRecord) {
                // The clear must come before the copies below, or the form would show the old
                // values instead of the cleared ones.
                _CurrentModel.Clear(_CurrentInstance);
            }
            txtCodigoPais.Text = _CurrentInstance.CodigoPais;
            dtpFechaDeVigencia.Date = _CurrentInstance.FechaDeVigencia;
            txtCodigoMoneda.Text = _CurrentInstance.CodigoMoneda;
            txtNombreMoneda.Text = _CurrentInstance.NombreMoneda;
            txtSimboloMoneda.Text = _CurrentInstance.SimboloMoneda;
            txtNumeroDeDecimales.Value = _CurrentInstance.NumeroDeDecimales;
            txtFactorDeConversion.Value = _CurrentInstance.FactorDeConversion;
        }
    }
}
