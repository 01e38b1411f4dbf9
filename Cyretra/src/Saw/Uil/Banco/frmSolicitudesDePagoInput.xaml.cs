/*
 * A WPF input window for one payment-request record wraps the user control gucSolicitudesDePago
 * and drives it according to the action it was opened with. The constructor sets the control's
 * action and validation mode and labels the store button. The caller must then call
 * InitLookAndFeelAndSetValues with the record list and the model before any store, because
 * StoreRecord reads element zero of that list and calls into the model. StoreRecord copies the
 * form values into the record, passes it to the model to insert, update or delete it, and shows
 * the model's message when the operation fails. When the window closes, an owning search window is
 * asked to resync its list.
 */
using System;
using System.Windows;
using System.Windows.Input;
using LibCyretra.Aos.Base;
using System.Windows.Controls;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Uil;
using System.Collections.Generic;
using LibCyretra.Aos.DefGen;
using Cyretra.Saw.Ccl.Banco;
using System.Windows.Forms;
using Application = System.Windows.Application;

namespace Cyretra.Saw.Uil.Banco {
    public partial class frmSolicitudesDePagoInput : LibFrmInputBase {
        #region Constructores

        /// <summary>
        /// Holds the records passed in by the caller. Only index 0 is read or replaced, so the list
        /// must contain at least one element.
        /// </summary>
        IList<SolicitudesDePago> _insSolicitudesDePago;
        ILibView _insModel;
       
        public frmSolicitudesDePagoInput(string initRecordUserName, eAccionSR initAction, string initExtendedAction) :
            base(initRecordUserName, initAction, initExtendedAction) {
            InitializeComponent();
            try {
                gucSolicitudesDePago.Action = initAction;
                gucSolicitudesDePago.ExtendedAction = initExtendedAction;
                // Consultar and Eliminar skip validations, while the other actions keep them.
                gucSolicitudesDePago.CancelValidations = (initAction == eAccionSR.Consultar || initAction == eAccionSR.Eliminar);
                
                // The caption uses the extended action text when there is one, and the action's
                // name otherwise. The leading underscore makes the next letter the WPF access key.
                if (ExtendedAction.Length > 0) {
                    btnStore.Content = string.Format("_{0}", ExtendedAction);
                } else {
                    btnStore.Content = string.Format("_{0}", LibEAccionSR.ToString(Action));
                }
                // Consultar stores nothing, so the button is disabled and also hidden. Hidden
                // keeps the button's layout space.
                if (Action == eAccionSR.Consultar) {
                    btnStore.IsEnabled = false;
                    btnStore.Visibility = System.Windows.Visibility.Hidden;
                }
                InitializeEvents();
            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, this, Title);
            } catch (Exception exc) { if (exc is System.AccessViolationException) { throw; } else { LibExceptionDisplay.Show(exc); } }
        }
        #endregion //Constructores
        #region Metodos Generados

        protected override void OnLoaded() {
            try {
                this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                gucSolicitudesDePago.FormatColumnsGridRenglonSolicitudesDePago();
            } catch (CyretraException exc) {
                LibExceptionDisplay.Show(exc, this, Title);
            } catch (Exception exc) { if (exc is System.AccessViolationException) { throw; } else { LibExceptionDisplay.Show(exc); } }
        }

        protected override void ResyncListOnClosing() {
            // When the form was opened from a search window, that window reloads its list so it
            // reflects the changes.
            if (Owner != null && Owner is LibFrmSearch) {
                ((LibFrmSearch)Owner).ResyncList();
            }
        }

        protected override void ClearAllControls() {
            gucSolicitudesDePago.ClearControl();
        }

        protected override void DisableAllFields() {
            gucSolicitudesDePago.DisableControl();
        }

        /// <summary>
        /// For every action, element 0 is read right away, so the list must hold at least one
        /// record. Actions other than Insertar reject a null list with ApplicationException. The
        /// method returns true whenever it returns at all.
        /// </summary>
        public bool InitLookAndFeelAndSetValues(IList<SolicitudesDePago> refSolicitudesDePago, ILibView refModel) {
            bool result = true;
            _insModel = refModel;
            if (Action == eAccionSR.Insertar) {
                _insSolicitudesDePago = refSolicitudesDePago;
            } else {
                if (refSolicitudesDePago == null) {
                    throw new System.ApplicationException("Falta información de inicialización al invocar la ventana de Solicitudes De Pago.");
                }
                _insSolicitudesDePago = refSolicitudesDePago;
            }
            gucSolicitudesDePago.InitializeControl(_insSolicitudesDePago[0], _insModel, Action, ExtendedAction);
            SetLookAndFeelForCurrentRecord();
            return result;
        }

        /// <summary>
        /// An inserted record has no last-modified data yet, so the operator/date line and its
        /// title are hidden. Otherwise they show element 0's operator name and last modification
        /// date.
        /// </summary>
        private void SetLookAndFeelForCurrentRecord() {
            if (Action == eAccionSR.Insertar) {
                lneLastModified.Visibility = System.Windows.Visibility.Hidden;
                lblTitleLastModified.Visibility = System.Windows.Visibility.Hidden;
            } else {
                lneLastModified.SetContent(_insSolicitudesDePago[0].NombreOperador, _insSolicitudesDePago[0].FechaUltimaModificacion);
            }
        }

        /// <summary>
        /// Keeps the form's validation flag and the control's flag in step.
        /// </summary>
        protected override void SetCancelValidations(bool valValue) {
            base.SetCancelValidations(valValue);
            gucSolicitudesDePago.CancelValidations = valValue;
        }

        /// <summary>
        /// The return value is the model's insert or update result. Eliminar and unhandled actions
        /// always return false.
        /// </summary>
        protected override bool StoreRecord(bool valStoreAndExit) {
            string xMessage;
            bool xResult = false;
            switch(Action) {
                case eAccionSR.Insertar:
                    // The control writes the form values into its current instance. That instance
                    // replaces element 0 before the model receives it.
                    gucSolicitudesDePago.SetNavigatorValuesFromForm();
                    _insSolicitudesDePago[0] = gucSolicitudesDePago.CurrentInstance;
                    xResult = _insModel.InsertRecord(_insSolicitudesDePago[0],out xMessage);
                    if (xResult) {
                        // After a successful insert, the form is refilled and the control is
                        // reinitialized with the stored record. The window stays open.
                        gucSolicitudesDePago.SetFormValuesFromNavigator(true);
                        this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                        gucSolicitudesDePago.InitializeControl(_insSolicitudesDePago[0], _insModel, Action, ExtendedAction);
                    } else {
                        LibNotifier.ValidationError(this, xMessage, _insModel.MessageName);
                    }
                    break;
            case eAccionSR.Modificar:
                    gucSolicitudesDePago.SetNavigatorValuesFromForm();
                    _insSolicitudesDePago[0] = gucSolicitudesDePago.CurrentInstance;
                    xResult = _insModel.UpdateRecord(_insSolicitudesDePago[0], eAccionSR.Modificar, out xMessage);
                    if (xResult) {
                        if (valStoreAndExit) {
                            this.Action = eAccionSR.Exit; //Esta porquería es necesaria para saber en tiempo de ejecución que debe salir de la forma.
                            Close();
                        }
                    } else {
                        LibNotifier.ValidationError(this, xMessage, _insModel.MessageName);
                    }
                    // Focus is reset only when the caller chose not to exit. If a store-and-exit
                    // fails, the form stays open without moving focus.
                    if (!valStoreAndExit) {
                        this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                    }
                    break;
                case eAccionSR.Eliminar:
                    gucSolicitudesDePago.SetNavigatorValuesFromForm();
                    _insSolicitudesDePago[0] = gucSolicitudesDePago.CurrentInstance;
                    // The window closes whether or not the user confirms the deletion, and the
                    // deletion does not change the false result.
                    if (LibNotifier.Confirm(this, "¿Está seguro de que desea eliminar este registro.?", Title))
                    {
                        _insModel.DeleteRecord(_insSolicitudesDePago[0]);
                    }
                    Close();
                    break;
                default:
                    // Any other action, such as Consultar, only shows a warning.
                    LibNotifier.Warning(this, "Falta Programarlo para esta acción");
                    break;
            }
            return xResult;
        }
        #endregion //Metodos Generados
    }//End of class frmSolicitudesDePagoInput

}//End of namespace Cyretra.Saw.Uil.Banco
