/*
 * Edits one TablaDeRetencionISLR record by wrapping it. Every property reads straight from Model,
 * and its setter writes back only when the new value differs. After writing, most setters set
 * IsDirty and raise a change notification under the matching PropertyName constant. The
 * LibInputViewModel base supplies Model, Action, IsDirty and BusinessComponent. This class adds
 * the record lookup by Consecutivo, the navigation business component and two date validators
 * named by string in LibCustomValidation attributes. Both validators pass for delete and view
 * actions, so those actions never fail on the date limits.
 */
using System;
using LibCyretra.Aos.UI.Mvvm;
using Cyretra.ComunEc.Ccl.TablasGenEc; 
using System.Linq;
using Cyretra.ComunEc.Brl.TablasGenEc;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Mvvm.Messaging;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using LibCyretra.Aos.UI.Mvvm.Validation;
using LibCyretra.Aos.DefGen;
using System.Xml.Linq;
using LibCyretra.Aos.Base.Dal;
using LibCyretra.Aos.UI.Mvvm.Helpers;
using LibCyretra.Aos.UI.Mvvm.Command;

namespace Cyretra.ComunEc.Uil.TablasGenEc.ViewModel{
    public class TablaDeRetencionISLRViewModel:LibInputViewModel<TablaDeRetencionISLR>{
        #region Miembros de LibInputViewModel<TablaDeRetencionISLR>

        public override string ModuleName { get { return "TablaDeRetencionISLR"; } }

        #endregion        
        #region Propiedades   
        /// <summary>
        /// Unlike the other setters, this one neither sets IsDirty nor raises a change
        /// notification, so changing the key alone leaves the dirty state and bound views as they
        /// were.
        /// </summary>
        public int Consecutivo {
            get { return Model.Consecutivo; }
            set {
                if (Model.Consecutivo != value) {
                    Model.Consecutivo = value;
                }
            }
        }
        /// <summary>
        /// This constant feeds the grid attribute, the change notification and
        /// DefaultFocusedPropertyName, so renaming the property means keeping this string in step.
        /// </summary>
        public const string CodigoPropertyName = "Codigo";
        /// <summary>
        /// The first argument reuses the property-name constant, while the percentage and date
        /// columns pass display text instead; input is capped at 5 characters.
        /// </summary>
        [LibGridColum(CodigoPropertyName, MaxLength = 5)]
        public string Codigo {
            get { return Model.Codigo; }
            set {
                // String != compares content, so assigning an equal string leaves IsDirty
                // untouched and raises no notification.
                if(Model.Codigo != value) {                    
                    Model.Codigo = value;
                    IsDirty = true;
                    RaisePropertyChanged(CodigoPropertyName);
                }
            }
        }
        public const string ConceptoPropertyName = "Concepto";
        /// <summary>
        /// Column drawn 400 wide and capped at 400 characters of input.
        /// </summary>
        [LibGridColum(ConceptoPropertyName, Width = 400, MaxLength = 400)]
        public string Concepto {
            get { return Model.Concepto; }
            set {
                if(Model.Concepto != value) {                    
                    Model.Concepto = value;
                    IsDirty = true;
                    RaisePropertyChanged(ConceptoPropertyName);
                }
            }
        }
        public const string PorcentajeRetencionPropertyName = "PorcentajeRetencion";
        [LibGridColum("% Retención", eGridColumType.Decimal, Alignment = eTextAlignment.Right)]
        public decimal PorcentajeRetencion {
            get { return Model.PorcentajeRetencion; }
            set {
                if(Model.PorcentajeRetencion != value) {                    
                    Model.PorcentajeRetencion = value;
                    IsDirty = true;
                    RaisePropertyChanged(PorcentajeRetencionPropertyName);
                }
            }
        }
        public const string FechaDeInicioPropertyName = "FechaDeInicio";
        /// <summary>
        /// The validator is linked only by the string FechaDeInicioValidating, so renaming that
        /// method without updating this attribute breaks the link.
        /// </summary>
        [LibGridColum("Fecha De Inicio", eGridColumType.Date)]
        [LibCustomValidation("FechaDeInicioValidating")]
        public DateTime FechaDeInicio {
            get { return Model.FechaDeInicio; }
            set {
                // DateTime comparison includes the time of day, so the same date with a different
                // time still counts as a change and marks the record dirty.
                if (Model.FechaDeInicio != value) {
                    Model.FechaDeInicio = value;
                    IsDirty = true;
                    RaisePropertyChanged(FechaDeInicioPropertyName);
                }
            }
        }        
        public const string FechaDeFinalizacionPropertyName = "FechaDeFinalizacion";
        [LibGridColum("Fecha De Finalizacion", eGridColumType.Date)]
        [LibCustomValidation("FechaDeFinalizacionValidating")]
        public DateTime FechaDeFinalizacion {
            get { return Model.FechaDeFinalizacion; }
            set {
                if (Model.FechaDeFinalizacion != value) {
                    Model.FechaDeFinalizacion = value;
                    IsDirty = true;
                    RaisePropertyChanged(FechaDeFinalizacionPropertyName);
                }
            }
        }
        public const string IngresaPorcentajePropertyName = "IngresaPorcentaje";
        /// <summary>
        /// Binds to the model's IngresaPorcentajeAsBool member rather than IngresaPorcentaje
        /// itself, so bindings see a bool; UsaNoComprobante below follows the same pattern.
        /// </summary>
        public bool IngresaPorcentaje {
            get { return Model.IngresaPorcentajeAsBool; }
            set {
                if (Model.IngresaPorcentajeAsBool != value) {
                    Model.IngresaPorcentajeAsBool = value;
                    IsDirty = true;
                    RaisePropertyChanged(IngresaPorcentajePropertyName);
                }
            }
        }
        public const string UsaNoComprobantePropertyName = "UsaNoComprobante";
        public bool UsaNoComprobante {
            get { return Model.UsaNoComprobanteAsBool; }
            set {
                if (Model.UsaNoComprobanteAsBool != value) {
                    Model.UsaNoComprobanteAsBool = value;
                    IsDirty = true;
                    RaisePropertyChanged(UsaNoComprobantePropertyName);
                }
            }
        }
        public const string CodBIOriginalPropertyName = "CodBIOriginal";
        public string CodBIOriginal {
            get { return Model.CodBIOriginal; }
            set {
                if (Model.CodBIOriginal != value) {
                    Model.CodBIOriginal = value;
                    IsDirty = true;
                    RaisePropertyChanged(CodBIOriginalPropertyName);
                }
            }
        }
        public const string CodRETOriginalPropertyName = "CodRETOriginal";
        public string CodRETOriginal {
            get { return Model.CodRETOriginal; }
            set {
                if (Model.CodRETOriginal != value) {
                    Model.CodRETOriginal = value;
                    IsDirty = true;
                    RaisePropertyChanged(CodRETOriginalPropertyName);
                }
            }
        }
        public const string CodBIVigentePropertyName = "CodBIVigente";
        public string CodBIVigente {
            get { return Model.CodBIVigente; }
            set {
                if (Model.CodBIVigente != value) {
                    Model.CodBIVigente = value;
                    IsDirty = true;
                    RaisePropertyChanged(CodBIVigentePropertyName);
                }
            }
        }
        public const string CodRETVigentePropertyName = "CodRETVigente";
        public string CodRETVigente {
            get { return Model.CodRETVigente; }
            set {
                if (Model.CodRETVigente != value) {
                    Model.CodRETVigente = value;
                    IsDirty = true;
                    RaisePropertyChanged(CodRETVigentePropertyName);
                }
            }
        }
        public const string codAnexoActualPropertyName = "codAnexoActual";
        public string codAnexoActual {
            get { return Model.codAnexoActual; }
            set {
                if (Model.codAnexoActual != value) {
                    Model.codAnexoActual = value;
                    IsDirty = true;
                    RaisePropertyChanged(codAnexoActualPropertyName);
                }
            }
        }
        public const string NombreOperadorPropertyName = "NombreOperador";
        public string NombreOperador {
            get { return Model.NombreOperador; }
            set {
                if (Model.NombreOperador != value) {
                    Model.NombreOperador = value;
                    IsDirty = true;
                    RaisePropertyChanged(NombreOperadorPropertyName);
                }
            }
        }
        public const string FechaUltimaModificacionPropertyName = "FechaUltimaModificacion";
        public DateTime FechaUltimaModificacion {
            get { return Model.FechaUltimaModificacion; }
            set {
                if (Model.FechaUltimaModificacion != value) {
                    Model.FechaUltimaModificacion = value;
                    IsDirty = true;
                    RaisePropertyChanged(FechaUltimaModificacionPropertyName);
                }
            }
        } 
        #endregion //Propiedades
        #region Constructores
        /// <summary>
        /// A new record starts from an empty model in insert mode.
        /// </summary>
        public TablaDeRetencionISLRViewModel()
            :this(new TablaDeRetencionISLR(),eAccionSR.Insertar) {
        }
        public TablaDeRetencionISLRViewModel(TablaDeRetencionISLR initModel, eAccionSR initAction) 
            :base (initModel, initAction) {
            // Puts the initial focus on Codigo when the form opens.
            DefaultFocusedPropertyName = CodigoPropertyName;
        }
        protected override void InitializeLookAndFeel(TablaDeRetencionISLR valModel) {
            base.InitializeLookAndFeel(valModel);
        }
        /// <summary>
        /// Re-reads the stored record by key. A null model returns null. Otherwise it calls the
        /// TablaDeRetencionISLRGET stored procedure filtered only by Consecutivo and returns the
        /// first row, or null when none matches. For example, a model with Consecutivo 7 and an
        /// edited Codigo yields the stored row 7, unaffected by the edit.
        /// </summary>
        protected override TablaDeRetencionISLR FindCurrentRecord(TablaDeRetencionISLR valModel) {
            if (valModel == null) {
                return null;
            } else {
                LibGpParams vFilter = new LibGpParams();
                vFilter.AddInInteger("Consecutivo", valModel.Consecutivo);
                return BusinessComponent.GetData(eProcessMessageType.SpName, "TablaDeRetencionISLRGET", vFilter.Get()).FirstOrDefault();
            }
        }
        /// <summary>
        /// Each call builds a fresh clsTablaDeRetencionISLRNav; nothing is cached between calls.
        /// </summary>
        protected override ILibBusinessComponentWithSearch<IList<TablaDeRetencionISLR>, IList<TablaDeRetencionISLR>> GetBusinessComponent() {
            return new clsTablaDeRetencionISLRNav();
        } 
        #endregion //Constructores

        #region PrivateMethods
        /// <summary>
        /// Runs the ProximoConsecutivo query with no parameters, reads the Consecutivo property
        /// from the returned XML and converts that text to an int.
        /// </summary>
        private int GenerarProximoConsecutivo() {
            int consecutivo = 0;
            XElement vData = GetBusinessComponent().QueryInfo(eProcessMessageType.QueryId, "ProximoConsecutivo", null);
            consecutivo = LibConvert.ToInt(LibXml.GetPropertyString(vData, "Consecutivo"));
            return consecutivo;
        }

        #endregion
        #region Validaciones

        /// <summary>
        /// Returns Success unless FechaDeInicio is past the limit for entering data. In that case
        /// the message is built around the label "Fecha De Inicio".
        /// </summary>
        ValidationResult FechaDeInicioValidating() {
            ValidationResult vResult = ValidationResult.Success;
            // The limit applies only to actions other than delete and view, so a stored date
            // beyond the limit can still be opened or deleted.
            if ((Action == eAccionSR.Eliminar)||(Action == eAccionSR.Ver)) {
                return ValidationResult.Success;
            }
            if (LibDefGen.DateIsGreaterThanDateLimitForEnterData(FechaDeInicio, false, Action)) {
                vResult = new ValidationResult(LibDefGen.TooltipMessageDateRestrictionDemoProgram("Fecha De Inicio"));
            }
            return vResult;
        }

        /// <summary>
        /// Same rule as FechaDeInicioValidating, applied to FechaDeFinalizacion. Each date is
        /// checked on its own against the limit, not against the other date.
        /// </summary>
        ValidationResult FechaDeFinalizacionValidating() {
            ValidationResult vResult = ValidationResult.Success;
            if ((Action == eAccionSR.Eliminar) || (Action == eAccionSR.Ver)) {
                return ValidationResult.Success;
            }
            if (LibDefGen.DateIsGreaterThanDateLimitForEnterData(FechaDeFinalizacion, false, Action)) {
                vResult = new ValidationResult(LibDefGen.TooltipMessageDateRestrictionDemoProgram("Fecha De Finalizacion"));
            }
            return vResult;
        }
        #endregion        



    }
}
