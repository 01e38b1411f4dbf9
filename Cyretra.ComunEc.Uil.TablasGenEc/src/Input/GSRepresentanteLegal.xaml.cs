/*
 * A WPF user control that edits one RepresentanteLegal record. InitializeControl receives the
 * record, its ILibView model and the action. It disables every field for Consultar or Eliminar,
 * then copies the record into the controls through SetFormValuesFromNavigator, which first resets
 * the record through the model on Insertar. SetNavigatorValuesFromForm copies the edits back into
 * that same instance, so the caller reads the result from the object it passed in. Validating
 * handlers on the name box and the identification-type combo run unless CancelValidations is set.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.ComponentModel;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.UI.WpfControls;
using Cyretra.ComunEc.Ccl.TablasGenEc;

namespace Cyretra.ComunEc.Uil.TablasGenEc.Input {
    internal partial class GSRepresentanteLegal:UserControl {

        #region Variables y Properties
       
        /// <summary>
        /// When true, both Validating handlers return at once without checking anything, so focus
        /// can leave a field whatever it holds.
        /// </summary>
        internal bool CancelValidations { get; set; }
        internal eAccionSR Action { get; set; }
        internal string ExtendedAction { get; set; }
        internal string Title { get; private set; }
        /// <summary>
        /// Both SetFormValuesFromNavigator and SetNavigatorValuesFromForm read and write through
        /// this field, so InitializeControl must have set it before either is called.
        /// </summary>
        private RepresentanteLegal _CurrentInstance;
        internal RepresentanteLegal CurrentInstance {
            get { return _CurrentInstance; }
            set { _CurrentInstance = value; }
        }
        private ILibView _CurrentModel;
        internal ILibView CurrentModel {
            get { return _CurrentModel; }
            set { _CurrentModel = value; }
        }
        #endregion Variables y Properties

        #region Constructores
        public GSRepresentanteLegal() {
            this.InitializeComponent();
            this.InitializeEvents();
            // The combo is filled with every value of eTipoDeIdentificacionCliente at
            // construction. SelectItem and SelectedItemToInt later map between these items and the
            // record's enum property.
            this.cmbTipoIdentificacionDeRepLeg.Fill(LibEnumHelper.GetValuesInEnumeration(typeof(Cyretra.Adme.Ccl.eTipoDeIdentificacionCliente)));
        }

        private string RequiredFields() {
            return "Nombre";
        }
        #endregion Constructores

        #region Methods
        internal void ClearControl() {
            LibApiAwp.ClearInputControls( this.gwMain.Children);
        }

        internal void DisableControl() {
            LibApiAwp.DisableInputControls(this.gwMain.Children);
        }


        /// <summary>
        /// Model and action are stored before the fields are disabled and filled, because
        /// SetFormValuesFromNavigator uses _CurrentModel and the handlers use Action. Returns true
        /// on every path. The cast throws InvalidCastException if initInstance is not a
        /// RepresentanteLegal.
        /// </summary>
        internal bool InitializeControl(object initInstance, ILibView initModel, eAccionSR initAction, string initExtendedAction) {
            bool result = true;
            this.CurrentInstance = (RepresentanteLegal)initInstance;
            this.CurrentModel = initModel;
            this.Title = initModel.MessageName;
            this.Action = initAction;
            this.ExtendedAction = initExtendedAction;
            // The action and the two blocking actions are passed as ints. Every input under gwMain
            // is disabled when Action equals either one, which makes the form read-only for
            // viewing and deleting.
            LibApiAwp.DisableAllFieldsIfActionIn(gwMain.Children, (int)this.Action, (int)eAccionSR.Consultar, (int)eAccionSR.Eliminar);
            // Only Insertar passes true, which resets the record through the model before it is
            // shown. Every other action shows the record exactly as it was passed in.
            if (this.Action == eAccionSR.Insertar) {
                SetFormValuesFromNavigator(true);
            } else {
                SetFormValuesFromNavigator(false);
            }
            SetLookAndFeelForCurrentRecord();
            return result;
        }

        private void SetLookAndFeelForCurrentRecord() {
            switch (this.Action) {
                case eAccionSR.Insertar:
                    break;
                case eAccionSR.Modificar:
                    break;
                default:
                    break;
            }
        }

        internal void SetNavigatorValuesFromForm() {
            _CurrentInstance.Nombre=this.txtNombre.Text;
            _CurrentInstance.NoDeIdentificacion=this.txtNoDeIdentificacion.Text;
            _CurrentInstance.Lugar=this.txtLugar.Text;
            _CurrentInstance.CorreoElectronico=this.txtCorreoElectronico.Text;
            // The selected item is converted to an int and cast back to
            // eTipoDeIdentificacionCliente, so the combo's items must come from that enum, as the
            // constructor arranges.
            _CurrentInstance.TipoIdentificacionDeRepLegAsEnum = (Cyretra.Adme.Ccl.eTipoDeIdentificacionCliente)cmbTipoIdentificacionDeRepLeg.SelectedItemToInt();
        }

        internal void SetFormValuesFromNavigator(bool valClearRecord) {
            // Clearing goes through the model's Clear on the instance itself, not only on the
            // controls, so the caller's object is reset as well.
            if (valClearRecord) {
                _CurrentModel.Clear(_CurrentInstance);
            }
            // Controls are emptied before being assigned, so none keeps a value left over from a
            // previous record.
            ClearControl();
            this.txtNombre.Text=_CurrentInstance.Nombre;
            this.txtNoDeIdentificacion.Text=_CurrentInstance.NoDeIdentificacion;
            this.txtLugar.Text=_CurrentInstance.Lugar;
            this.txtCorreoElectronico.Text=_CurrentInstance.CorreoElectronico;
            this.cmbTipoIdentificacionDeRepLeg.SelectItem(_CurrentInstance.TipoIdentificacionDeRepLegAsEnum);
            RealizaLosCalculos();
        }
        #endregion Methods

        #region Events
        /// <summary>
        /// Only txtNombre and the combo get Validating handlers. The other text boxes are copied
        /// into the record without any check.
        /// </summary>
        private void InitializeEvents() {
            this.txtNombre.Validating += new System.ComponentModel.CancelEventHandler(txtNombre_Validating);
            this.cmbTipoIdentificacionDeRepLeg.Validating += new System.ComponentModel.CancelEventHandler(cmbTipoIdentificacionDeRepLeg_Validating);
        }

        private void txtNombre_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                if (this.CancelValidations) {
                    return;
                }
                // A new clsRepresentanteLegalIpl is built from the current model's AppMemoryInfo
                // and Mfc, and the validation runs on that new object. The casts throw
                // InvalidCastException if CurrentModel is some other ILibView.
                clsRepresentanteLegalIpl clsIpl = new clsRepresentanteLegalIpl(((clsRepresentanteLegalIpl)this.CurrentModel).AppMemoryInfo,((clsRepresentanteLegalIpl)this.CurrentModel).Mfc);
                
// Passing true clears earlier validation info first, so the notifier shows only this field's
// message. Setting e.Cancel keeps the focus in the box.
if (!clsIpl.IsValidNombre(this.Action, this.txtNombre.Text,true)) {
                    LibNotifier.ValidationError(LibApiAwp.GetWindow(sender),clsIpl.Information.ToString(),this._CurrentModel.MessageName);
                    e.Cancel=true;
                }
            } catch (CyretraException ex) {
                LibExceptionDisplay.Show(ex, this.Title);
            } catch (Exception ex) {
                if (ex is AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(ex);
            }
        }

        private void cmbTipoIdentificacionDeRepLeg_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                if (this.CancelValidations) {
                    return;
                }
                // The combo's text is checked by the library control. This handler never sets
                // e.Cancel, so focus can leave the combo in any case.
                cmbTipoIdentificacionDeRepLeg.ValidateTextInCombo();
            } catch (CyretraException ex) {
                LibExceptionDisplay.Show(ex, this.Title);
            } catch (Exception ex) {
                if (ex is AccessViolationException) {
                    throw;
                }
                LibExceptionDisplay.Show(ex);
            }
        }

       
        private void RealizaLosCalculos(){
            if(Action!= eAccionSR.Consultar && Action!= eAccionSR.Eliminar){
            
            }
        }
        #endregion Events


    }
}
