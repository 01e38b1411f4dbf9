using System.Collections.Generic;
using System.Windows;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Uil;
using Cyretra.Comun.Ccl.TablasGen;

namespace Cyretra.Comun.Uil.TablasGen {
    /// <summary>
    /// Input window of a bank for the action it is opened with; stores through the ILibView given.
    /// </summary>
    public partial class frmBancoInput : LibFrmInputBase {
        IList<Banco> insBanco;
        ILibView insModel;

        public frmBancoInput(string initRecordUserName, eAccionSR initAction, string initExtendedAction) : base(initRecordUserName, initAction, initExtendedAction) {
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
            gucBanco.DisableControl();
        }

        /// <summary>
        /// refBanco[0] is the record shown; for Insertar the model clears it first. A new record has
        /// no last change to show.
        /// </summary>
        public void InitLookAndFeelAndSetValues(IList<Banco> refBanco, ILibView refModel) {
            insBanco = refBanco;
            insModel = refModel;
            gucBanco.InitializeControl(insBanco[0], insModel, Action);
            if (Action == eAccionSR.Insertar) {
                grdLastMod.Visibility = Visibility.Collapsed;
            } else {
                lneLastModified.SetContent(insBanco[0].NombreOperador, insBanco[0].FechaUltimaModificacion);
            }
        }

        /// <summary>
        /// After an insert the window stays open on a new record; after an update it closes, and
        /// after Eliminar whether or not the deletion is confirmed.
        /// </summary>
        protected override bool StoreRecord(bool valStoreAndExit) {
            string vMessage;
            bool vResult = false;
            gucBanco.SetNavigatorValuesFromForm();
            switch (Action) {
                case eAccionSR.Insertar:
                    vResult = insModel.InsertRecord(insBanco[0], out vMessage);
                    if (vResult) {
                        gucBanco.SetFormValuesFromNavigator(true);
                    }
                    break;
                case eAccionSR.Modificar:
                    vResult = insModel.UpdateRecord(insBanco[0], Action, out vMessage);
                    if (vResult && valStoreAndExit) {
                        Close();
                    }
                    break;
                case eAccionSR.Eliminar:
                    if (LibNotifier.Confirm(this, "¿Está seguro de que desea eliminar este registro?", Title)) {
                        vResult = insModel.DeleteRecord(insBanco[0]);
                    }
                    Close();
                    break;
            }
            return vResult;
        }
    }
}
