using System.Collections.Generic;
using System.Windows;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Uil;
using Cyretra.Comun.Ccl.TablasGen;

namespace Cyretra.Comun.Uil.TablasGen {
    /// <summary>
    /// Input window of a country for the action it is opened with; stores through the ILibView given.
    /// </summary>
    public partial class frmPaisInput : LibFrmInputBase {
        IList<Pais> insPais;
        ILibView insModel;

        public frmPaisInput(string initRecordUserName, eAccionSR initAction, string initExtendedAction) : base(initRecordUserName, initAction, initExtendedAction) {
            InitializeComponent();
            btnStore.Content = string.Format("_{0}", ExtendedAction.Length > 0 ? ExtendedAction : LibEAccionSR.ToString(Action));
            if (Action == eAccionSR.Consultar) {
                btnStore.Visibility = Visibility.Collapsed;
            }
            InitializeEvents();
        }

        protected override void ResyncListOnClosing() {
            if (Owner is LibFrmSearch) {
                ((LibFrmSearch)Owner).ResyncList();
            }
        }

        protected override void DisableAllFields() {
            gucPais.DisableControl();
        }

        /// <summary>
        /// refPais[0] is the record shown; for Insertar the model clears it first. A new record has
        /// no last change to show.
        /// </summary>
        public void InitLookAndFeelAndSetValues(IList<Pais> refPais, ILibView refModel) {
            insPais = refPais;
            insModel = refModel;
            gucPais.InitializeControl(insPais[0], insModel, Action);
            if (Action == eAccionSR.Insertar) {
                grdLastMod.Visibility = Visibility.Collapsed;
            } else {
                lneLastModified.SetContent(insPais[0].NombreOperador, insPais[0].FechaUltimaModificacion);
            }
        }

        /// <summary>
        /// After an insert the window stays open on a new record; after an update it closes, and
        /// after Eliminar whether or not the deletion is confirmed.
        /// </summary>
        protected override bool StoreRecord(bool valStoreAndExit) {
            string vMessage;
            bool vResult = false;
            gucPais.SetNavigatorValuesFromForm();
            switch (Action) {
                case eAccionSR.Insertar:
                    vResult = insModel.InsertRecord(insPais[0], out vMessage);
                    if (vResult) {
                        gucPais.SetFormValuesFromNavigator(true);
                    }
                    break;
                case eAccionSR.Modificar:
                    vResult = insModel.UpdateRecord(insPais[0], Action, out vMessage);
                    if (vResult && valStoreAndExit) {
                        Close();
                    }
                    break;
                case eAccionSR.Eliminar:
                    if (LibNotifier.Confirm(this, "¿Está seguro de que desea eliminar este registro?", Title)) {
                        vResult = insModel.DeleteRecord(insPais[0]);
                    }
                    Close();
                    break;
            }
            return vResult;
        }
    }
}
