/*
 * Edits one TipoDeComprobanteFiscal record by wrapping it as the Model of a LibInputViewModel.
 * Each editable property writes through to Model only when the value changes, then sets IsDirty
 * and raises a change notice named by the matching constant. Attributes on the properties define
 * grid columns, the required check and a custom date validation. FindCurrentRecord reloads a
 * record by its ConsecutivoTipoComprobante through the stored procedure
 * "TipoDeComprobanteFiscalGET". It uses the business component that GetBusinessComponent supplies,
 * a clsTipoDeComprobanteFiscalNav.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LibCyretra.Aos.UI.Mvvm;
using LibCyretra.Aos.UI.Mvvm.Command;
using Cyretra.ComunEc.Brl.TablasGenEc;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using LibCyretra.Aos.UI.Mvvm.Helpers;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Mvvm.Messaging;
using LibCyretra.Aos.UI.Mvvm.Validation;
using System.ComponentModel.DataAnnotations;
using LibCyretra.Aos.DefGen;

namespace Cyretra.ComunEc.Uil.TablasGenEc.ViewModel {
	public class TipoDeComprobanteFiscalViewModel : LibInputViewModel<TipoDeComprobanteFiscal> {
		/// <summary>
		/// These strings are passed to RaisePropertyChanged, so each must equal its property's name
		/// exactly. Otherwise bound controls miss the update.
		/// </summary>
		public const string CodigoPropertyName = "Codigo";
		public const string DescripcionPropertyName = "Descripcion";
		public const string DescripcionComprobantePropertyName = "DescripcionComprobante";
		public const string FechaDeVigenciaPropertyName = "FechaDeVigencia";
		public const string NombreOperadorPropertyName = "NombreOperador";
		public const string FechaUltimaModificacionPropertyName = "FechaUltimaModificacion";

        public override string ModuleName{
			get{ 
				return "Tipo De Comprobante Fiscal"; 
			} 
		} 

		/// <summary>
		/// This is the key FindCurrentRecord sends to the stored procedure. Its setter only copies
		/// to Model when the value differs and raises no change notice.
		/// </summary>
		public int ConsecutivoTipoComprobante {
			get {
				return Model.ConsecutivoTipoComprobante;
			}
			set {
				if (Model.ConsecutivoTipoComprobante != value) {
					Model.ConsecutivoTipoComprobante = value;
				 }
			}
		}

		[LibGridColum("Tipo De Comprobante Fiscal",MaxLength=2)]
		[LibRequired(ErrorMessage = "El campo Tipo De Comprobante Fiscal es requerido.")]
		public string Codigo {
			get {
				return Model.Codigo;
			}
			set {
				// Comparing first keeps a binding that writes back an unchanged value from marking
				// the record dirty or firing a notification.
				if (Model.Codigo!= value) {
					Model.Codigo = value;
					IsDirty = true;                   
					RaisePropertyChanged(CodigoPropertyName);
				}
			}
		}
		[LibGridColum("Descripcion",MaxLength=60)]
		public string Descripcion {
			get {
				return Model.Descripcion;
			}
			set {
				if (Model.Descripcion!= value) {
					Model.Descripcion = value;
					IsDirty = true;                   
					RaisePropertyChanged(DescripcionPropertyName);
				}
			}
		}
		public string DescripcionComprobante {
			get {
				return Model.DescripcionComprobante;
			}
			set {
				if (Model.DescripcionComprobante!= value) {
					Model.DescripcionComprobante = value;
					IsDirty = true;                   
					RaisePropertyChanged(DescripcionComprobantePropertyName);
				}
			}
		}
		[LibGridColum("Fecha De Vigencia",eGridColumType.Date)]
		[LibCustomValidation("FechaDeVigenciaValidating")]
		public DateTime FechaDeVigencia {
			get {
				return Model.FechaDeVigencia;
			}
			set {
				if (Model.FechaDeVigencia!= value) {
					Model.FechaDeVigencia = value;
					IsDirty = true;                   
					RaisePropertyChanged(FechaDeVigenciaPropertyName);
				}
			}
		}
		public string NombreOperador {
			get {
				return Model.NombreOperador;
			}
			set {
				if (Model.NombreOperador!= value) {
					Model.NombreOperador = value;
					IsDirty = true;                   
					RaisePropertyChanged(NombreOperadorPropertyName);
				}
			}
		}
		public DateTime FechaUltimaModificacion {
			get {
				return Model.FechaUltimaModificacion;
			}
			set {
				if (Model.FechaUltimaModificacion!= value) {
					Model.FechaUltimaModificacion = value;
					IsDirty = true;                   
					RaisePropertyChanged(FechaUltimaModificacionPropertyName);
				}
			}
		}
        /// <summary>
        /// The parameterless form starts a new empty model in Insertar mode.
        /// </summary>
        public TipoDeComprobanteFiscalViewModel() 
		   :this(new TipoDeComprobanteFiscal(),eAccionSR.Insertar){
		}

		public TipoDeComprobanteFiscalViewModel(TipoDeComprobanteFiscal initModel, eAccionSR initAction)
		   :base(initModel, initAction) {
			   // Names the property whose control gets initial focus, here Codigo.
			   DefaultFocusedPropertyName = "Codigo";
		}

		protected override void InitializeLookAndFeel(TipoDeComprobanteFiscal valModel) {
            base.InitializeLookAndFeel(valModel);
        }

        protected override TipoDeComprobanteFiscal FindCurrentRecord(TipoDeComprobanteFiscal valModel) {
            // A null model returns null without calling the business component.
            if (valModel == null) {
                return null;
            } else {
                LibGpParams myParams=new LibGpParams();
                // The parameter name must match the one the stored procedure expects.
                // FirstOrDefault yields null when no row comes back.
                myParams.AddInInteger("ConsecutivoTipoComprobante", valModel.ConsecutivoTipoComprobante);
                return BusinessComponent.GetData(eProcessMessageType.SpName, "TipoDeComprobanteFiscalGET", myParams.Get()).FirstOrDefault();
            }
        }

        protected override ILibBusinessComponentWithSearch<IList<TipoDeComprobanteFiscal>, IList<TipoDeComprobanteFiscal>> GetBusinessComponent() {
            return new clsTipoDeComprobanteFiscalNav();
        }

        private void InitializeDetails() {
        }

        /// <summary>
        /// Checks the date only when the record can be edited. Under Eliminar or Consultar it
        /// returns success at once. Otherwise LibDefGen decides whether FechaDeVigencia exceeds the
        /// allowed entry limit for the current Action, and on failure it builds the message for the
        /// "Fecha De Vigencia" label.
        /// </summary>
        private System.ComponentModel.DataAnnotations.ValidationResult FechaDeVigenciaValidating() {
           var result = ValidationResult.Success;
			if((Action==eAccionSR.Eliminar)||(Action==eAccionSR.Consultar)) {
				return ValidationResult.Success;
			}
			if (LibDefGen.DateIsGreaterThanDateLimitForEnterData(FechaDeVigencia, false, Action)) {
				result=new ValidationResult(LibDefGen.TooltipMessageDateRestrictionDemoProgram("Fecha De Vigencia"));
			}
			return result;
        }

    }
}
