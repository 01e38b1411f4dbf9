/*
 * Edits one ParaisoFiscal record in a WPF user control whose inputs sit in the gwMain grid.
 * InitializeControl receives the record, its view model and the action, and loads the record's
 * values into the controls. For Insertar it clears the record through the model first.
 * SetNavigatorValuesFromForm copies the control values back into the same instance field. The
 * constructor hooks Validating handlers for the code, country code and name boxes, and
 * CancelValidations lets callers switch off all three.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Uil;

namespace Cyretra.ComunEc.Uil.TablasGenEc.Input {

internal partial class GSParaisoFiscal : UserControl {
	#region Variables de la Clase
    /// <summary>
    /// When true, each Validating handler returns at once without checking anything, so the input
    /// is accepted as it is.
    /// </summary>
    private bool _CancelValidations = false;
    internal bool CancelValidations {
        get {
            return _CancelValidations;
        }
        set {
            _CancelValidations = value;
        }
    }

	/// <summary>
	/// Set by InitializeControl and passed to the validators, and it decides which fields are
	/// enabled.
	/// </summary>
	internal eAccionSR _Action;
	internal eAccionSR Action {
		get {
			return _Action;
		}
		set {
			_Action = value;
		}
	}

	internal string _ExtendedAction = string.Empty;
	internal string ExtendedAction {
		get {
			return _ExtendedAction;
		}
		set {
			_ExtendedAction = value;
		}
	}

	/// <summary>
	/// Filled from the model's MessageName and used as the caption when a CyretraException is
	/// shown.
	/// </summary>
	internal string _Title;
	internal string Title {
		get {
			return _Title;
		}
		private set {
			_Title = value;
		}
	}

	/// <summary>
	/// The record the form reads from and writes to, set by InitializeControl from its initInstance
	/// argument.
	/// </summary>
	Cyretra.ComunEc.Ccl.TablasGenEc.ParaisoFiscal _CurrentInstance;
	#endregion //Variables de la Clase
	#region Propiedades
	internal Cyretra.ComunEc.Ccl.TablasGenEc.ParaisoFiscal CurrentInstance {
		get {
			return _CurrentInstance;
		}
		set {
			_CurrentInstance = value;
		}
	}
	ILibView _CurrentModel;
	internal ILibView CurrentModel {
		get {
			return _CurrentModel;
		}
		set {
			_CurrentModel = value;
		}
	}
	#endregion //Propiedades

   #region Constructores
   public GSParaisoFiscal() {
       // InitializeEvents must run after InitializeComponent, because it subscribes to the text
       // boxes that InitializeComponent creates.
       InitializeComponent();
       InitializeEvents();
   }
   #endregion //Constructores

  #region Metodos Generados

   private string RequiredFields(){
           string result = "Código, Nombre";
           return result;
   }

   internal void ClearControl() {
      LibApiAwp.ClearInputControls(gwMain.Children);
   }
   #endregion //Metodos Generados
   internal void DisableControl() {
      LibApiAwp.DisableInputControls(gwMain.Children);
   }
   /// <summary>
	/// Inicializar Control
	/// </summary>
	internal bool InitializeControl(object initInstance, ILibView initModel, eAccionSR initAction, string initExtendedAction) {
		bool valResult = true;
		// The cast throws if initInstance is not a ParaisoFiscal, and initModel must not be null
		// because MessageName is read from it next.
		_CurrentInstance = (Cyretra.ComunEc.Ccl.TablasGenEc.ParaisoFiscal)initInstance;
		_CurrentModel = initModel;
		Title = initModel.MessageName;
		Action = initAction;
		ExtendedAction = initExtendedAction;
		// Passes the current action together with Consultar and Eliminar, so the grid's fields are
		// disabled when the form only shows or deletes a record.
		LibApiAwp.DisableAllFieldsIfActionIn(this.gwMain.Children, (int)Action, (int)eAccionSR.Consultar , (int)eAccionSR.Eliminar);
		// Insertar starts from a cleared record, and any other action shows the values already in
		// the record.
		if( Action == eAccionSR.Insertar){
			   SetFormValuesFromNavigator(true);
		} else {
			   SetFormValuesFromNavigator(false);			   
		}
       // The two code boxes can be edited only while inserting, so an existing record keeps its
       // codes.
       LibApiAwp.EnableControl(txtCodigo, Action == eAccionSR.Insertar);		
       LibApiAwp.EnableControl(txtCodigoPaisDIMM, Action == eAccionSR.Insertar);		
		SetLookAndFeelForCurrentRecord();
		return valResult;
	}
	
   /// <summary>
	/// Hace todas las modificaciones de la apariencia visial, respecto al valor de un campo
	/// </summary>
   private void SetLookAndFeelForCurrentRecord() {
		/* Set some fields depending on a fields value */
		if (Action != eAccionSR.Insertar){
		}
		
	}	
	
   /// <summary>
	/// Metodo para volcar información desde el formulario a la instancia en el Navegador
	/// </summary>
   internal void SetNavigatorValuesFromForm() {
		// Copies the controls into the record with no checks of its own: the three text boxes go
		// to string fields and the pickers' Date values go to FechaInicio and FechaFin.
		_CurrentInstance.Codigo =  txtCodigo.Text;
		_CurrentInstance.CodigoPaisDIMM =  txtCodigoPaisDIMM.Text;
		_CurrentInstance.Nombre =  txtNombre.Text;
		_CurrentInstance.FechaInicio =  dtpFechaInicio.Date;
		_CurrentInstance.FechaFin =  dtpFechaFin.Date;
	 }
	
	/// <summary>
	/// Carga la informacion de navegador a los controles en el formulario
	/// </summary>
	/// <param name="valClearRecord">Borra el contenido del strucutura de datos</param>
   internal void SetFormValuesFromNavigator(bool valClearRecord) {
		// The record is cleared through the model before it is read, so an insert shows the
		// cleared values and not those of the previous record.
		if (valClearRecord) {
           _CurrentModel.Clear(_CurrentInstance);
         }
         ClearControl();
			txtCodigo.Text =  _CurrentInstance.Codigo;
			txtCodigoPaisDIMM.Text =  _CurrentInstance.CodigoPaisDIMM;
			txtNombre.Text =  _CurrentInstance.Nombre;
			dtpFechaInicio.Date =  _CurrentInstance.FechaInicio;
			dtpFechaFin.Date =  _CurrentInstance.FechaFin;
			RealizaLosCalculos();
	 }
   private void InitializeEvents() {
        // Only these three text boxes are validated, and the two date pickers have no handler.
        txtCodigo.Validating +=new CancelEventHandler(txtCodigo_Validating);
        txtCodigoPaisDIMM.Validating +=new CancelEventHandler(txtCodigoPaisDIMM_Validating);
        txtNombre.Validating +=new CancelEventHandler(txtNombre_Validating);
    }
    private void txtCodigo_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
        try {
            if (CancelValidations) {
               return;
            }
            clsParaisoFiscalIpl iplImpl = new clsParaisoFiscalIpl();
            // On failure the validator's Information text is shown under the model's message name,
            // and e.Cancel reports the rejection to whoever raised the event.
            if (!iplImpl.IsValidCodigo(Action, txtCodigo.Text, true)) {
                LibNotifier.ValidationError(LibApiAwp.GetWindow(sender), iplImpl.Information.ToString(), _CurrentModel.MessageName);
                e.Cancel = true;
            }
        } catch (CyretraException exc) {
            LibExceptionDisplay.Show(exc,Title);
        } catch (Exception exc) {
            // AccessViolationException is rethrown. Every other exception is shown and swallowed,
            // and a CyretraException is shown with the form's Title.
            if(exc is AccessViolationException){
               throw;
            }
            LibExceptionDisplay.Show(exc);
        }
    }

    private void txtCodigoPaisDIMM_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
        try {
            if (CancelValidations) {
               return;
            }
                 // An empty box is replaced by "*" before the lookup, so the lookup still gets a
                 // value to filter on.
                 if (LibString.Len(txtCodigoPaisDIMM.Text) == 0) {
                    txtCodigoPaisDIMM.Text = "*";
                 }
            string valFilter = "";
            //	Definimos los filtros especiales para las busquedas
            LibSearch search = new LibSearch();
            List<LibSearchDefaultValues> listFilter;
            List<LibSearchDefaultValues> otherFields;
         //	No usar operador Like, por la forma en que aqui se maneja el filtro
            string valCodigoFilter = @"ComunEc.Gv_PaisDIMM_B1.Codigo=" + txtCodigoPaisDIMM.Text + LibText.ColumnSeparator();
               listFilter = search.CreateListOfParameter(valCodigoFilter);
               otherFields = search.CreateListOfParameter(valFilter);
            XmlDocument response = new XmlDocument();
            // When the lookup succeeds, the Codigo of the first returned row replaces the typed
            // text, or an empty string if that column is missing. When it fails, the event is
            // cancelled and the typed value or "*" stays in the box.
            if (clsParaisoFiscalList.ChoosePaisDIMM(null, ref response, listFilter, otherFields)) {
               LibXmlDataParse xmlRecord = new LibXmlDataParse(response);
               txtCodigoPaisDIMM.Text = xmlRecord.GetString(0, "Codigo", "");}
            else {
               e.Cancel = true;
            }		
        } catch (CyretraException exc) {
            LibExceptionDisplay.Show(exc,Title);
        } catch (Exception exc) {
            if(exc is AccessViolationException){
               throw;
            }
            LibExceptionDisplay.Show(exc);
        }
    }
    private void txtNombre_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
        try {
            if (CancelValidations) {
               return;
            }
            clsParaisoFiscalIpl iplImpl = new clsParaisoFiscalIpl();
            // Works like the code check, but asks the validator about the name for the current
            // action.
            if (!iplImpl.IsValidNombre(Action, txtNombre.Text, true)) {
                LibNotifier.ValidationError(LibApiAwp.GetWindow(sender), iplImpl.Information.ToString(), _CurrentModel.MessageName);
                e.Cancel = true;
            }
        } catch (CyretraException exc) {
            LibExceptionDisplay.Show(exc,Title);
        } catch (Exception exc) {
            if(exc is AccessViolationException){
               throw;
            }
            LibExceptionDisplay.Show(exc);
        }
    }



	   /// <summary>
   	   /// Para el manejo de variables que se calculan
   	   /// </summary>
	   private void RealizaLosCalculos() {
		if (Action == eAccionSR.Consultar || Action == eAccionSR.Eliminar) {
		}
	}

}
}
