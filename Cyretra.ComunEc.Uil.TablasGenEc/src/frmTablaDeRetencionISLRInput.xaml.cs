using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Uil;
using Cyretra.ComunEc.Ccl.TablasGenEc;

namespace Cyretra.ComunEc.Uil.TablasGenEc {
    public partial class frmTablaDeRetencionISLRInput : LibFrmInputBase {
        private IList<TablaDeRetencionISLR> insTablaDeRetencionISLR;
        ILibView insModel;
        #region Constructor

        /// <summary>
        /// Input window for one income-tax withholding record. The action is set on
        /// gucTablaDeRetencionISLR before InitLookAndFeelAndSetValues runs, so the user control
        /// knows the mode first.
        /// </summary>
        public frmTablaDeRetencionISLRInput(string initRecordUserName, eAccionSR initAction, string initExtendedAction)
            : base(initRecordUserName, initAction, initExtendedAction) {
            InitializeComponent();
            try {
                gucTablaDeRetencionISLR.Action = initAction;
                gucTablaDeRetencionISLR.ExtendedAction = initExtendedAction;
                // View and delete do not store edited fields, so field validations are cancelled.
                gucTablaDeRetencionISLR.CancelValidations = (initAction == eAccionSR.Consultar || initAction == eAccionSR.Eliminar);
                // A non-empty extended action replaces the standard action name on the button; the
                // leading underscore makes the first letter the access key.
                if (ExtendedAction.Length > 0) {
                    btnStore.Content = string.Format("_{0}", ExtendedAction);
                } else {
                    btnStore.Content = string.Format("_{0}", LibEAccionSR.ToString(Action));
                }
                if (Action == eAccionSR.Consultar) {
                    btnStore.IsEnabled = false;
                    btnStore.Visibility = Visibility.Collapsed;
                }
                InitializeEvents();
            } catch (CyretraException eException) {
                LibExceptionDisplay.Show(eException, this, Title);
            } catch (Exception exg) {
                if (exg is System.AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(exg);
            }
        }
        #endregion //Constructor
        #region Events

        protected override void OnLoaded() {
            try {
                MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            } catch (CyretraException eException) {
                LibExceptionDisplay.Show(eException, this, Title);
            } catch (Exception ex) {
                if (ex is System.AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(ex);
            }
        }

        /// <summary>
        /// Refreshes the list only when the owner is a search window, so it shows changes made
        /// here.
        /// </summary>
        protected override void ResyncListOnClosing() {
            if (!(Owner is null) && Owner is LibFrmSearch) {
                ((LibFrmSearch)Owner).ResyncList();
            }
        }
        #endregion //Events
        #region Private Methods

        protected override void ClearAllControls() {
            gucTablaDeRetencionISLR.ClearControl();
        }

        protected override void DisableAllFields() {
            gucTablaDeRetencionISLR.DisableControl();
        }

        /// <summary>
        /// Must be called after construction and before the window is shown; only the first element
        /// of the list is edited. For Insertar the model clears it into a blank record; other
        /// actions require a non-null list. Always returns true; failures surface as exceptions.
        /// </summary>
        public bool InitLookAndFeelAndSetValues(IList<TablaDeRetencionISLR> refTablaDeRetencionISLR, ILibView refModel) {
            const bool result = true;
            insModel = refModel;
            if (Action == eAccionSR.Insertar) {
                insTablaDeRetencionISLR = refTablaDeRetencionISLR;
                insModel.Clear(insTablaDeRetencionISLR[0]);
            } else {
                if (refTablaDeRetencionISLR == null) {
                    throw new ApplicationException("Falta información de inicialización al invocar la ventana de Tabla de Retención ISLR.");
                }
                insTablaDeRetencionISLR = refTablaDeRetencionISLR;
            }
            gucTablaDeRetencionISLR.InitializeControl(insTablaDeRetencionISLR[0], insModel, Action, ExtendedAction);
            SetLookAndFeelForCurrentRecord();
            return result;
        }

        /// <summary>
        /// A record being inserted has no last-modification data yet, so that row is hidden.
        /// </summary>
        private void SetLookAndFeelForCurrentRecord() {
            if (Action == eAccionSR.Insertar) {
                lneLastModified.Visibility = Visibility.Collapsed;
                lblTitleLastModified.Visibility = Visibility.Collapsed;
            } else {
                lneLastModified.SetContent(insTablaDeRetencionISLR[0].NombreOperador, insTablaDeRetencionISLR[0].FechaUltimaModificacion);
            }
        }

        /// <summary>
        /// Keeps the user control's flag in step with the base form's flag.
        /// </summary>
        protected override void SetCancelValidations(bool valValue) {
            base.SetCancelValidations(valValue);
            gucTablaDeRetencionISLR.CancelValidations = valValue;
        }

        /// <summary>
        /// Each branch first copies the form values into insTablaDeRetencionISLR[0]. A successful
        /// insert clears the form for the next entry; a successful modify closes the window only on
        /// store-and-exit; delete closes the window whether or not the user confirms.
        /// </summary>
        protected override bool StoreRecord(bool valStoreAndExit) {
            string mensaje;
            bool result = false;
            switch (Action) {
                case eAccionSR.Insertar:
                    gucTablaDeRetencionISLR.SetNavigatorValuesFromForm();
                    insTablaDeRetencionISLR[0] = gucTablaDeRetencionISLR.CurrentInstance;
                    result = insModel.InsertRecord(insTablaDeRetencionISLR[0], out mensaje);
                    if (result) {
                        gucTablaDeRetencionISLR.SetFormValuesFromNavigator(true);
                        MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                    } else {
                        LibNotifier.ValidationError(this, mensaje, insModel.MessageName);
                    }
                    break;
                case eAccionSR.Modificar:
                    gucTablaDeRetencionISLR.SetNavigatorValuesFromForm();
                    insTablaDeRetencionISLR[0] = gucTablaDeRetencionISLR.CurrentInstance;
                    result = insModel.UpdateRecord(insTablaDeRetencionISLR[0], eAccionSR.Modificar, out mensaje);
                    if (result) {
                        if (valStoreAndExit) {
                            Action = eAccionSR.FinalizeForced;
                            Close();
                        }
                    } else {
                        LibNotifier.ValidationError(this, mensaje, insModel.MessageName);
                    }
                    if (!valStoreAndExit) {
                        MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                    }
                    break;
                case eAccionSR.Eliminar:
                    gucTablaDeRetencionISLR.SetNavigatorValuesFromForm();
                    insTablaDeRetencionISLR[0] = gucTablaDeRetencionISLR.CurrentInstance;
                    if (LibNotifier.Confirm(this, "¿Está seguro de que desea eliminar este registro.?", Title)) {
                        insModel.DeleteRecord(insTablaDeRetencionISLR[0]);
                    }
                    Close();
                    break;
                default:
                    LibNotifier.Warning(this, "Falta Programarlo para esta acción");
                    break;
            }
            return result;
        }
        #endregion
    }
}
