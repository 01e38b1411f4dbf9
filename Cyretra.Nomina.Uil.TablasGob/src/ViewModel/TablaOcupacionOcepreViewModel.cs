/*
 * Binds one OCEPRE occupation record to an input screen, exposing its code, description, private
 * and public sector flags, operator name and last-change date as properties that read and write
 * through to the TablaOcupacionOcepre model. Each setter writes only on a real change, then sets
 * IsDirty and raises notification under the matching constant. The sector flags map to the model's
 * SectorPrivadoAsBool and SectorPublicoAsBool members. FindCurrentRecord re-reads a record by
 * Codigo through a stored procedure, and IsVisibleSegunPais asks a fresh business component, on
 * each read, whether the country-dependent field is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Mvvm;
using LibCyretra.Aos.UI.Mvvm.Helpers;
using LibCyretra.Aos.UI.Mvvm.Validation;
using LibCyretra.Aos.Uil;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Brl.TablasGob;
using Cyretra.Nomina.Uil.TablasGob.ViewModel;

namespace Cyretra.Nomina.Uil.TablasGob.ViewModel{
    public class TablaOcupacionOcepreViewModel : LibInputViewModel<Cyretra.Nomina.Ccl.TablasGob.TablaOcupacionOcepre> {
        #region Constantes
        #region Propiedad Codigo
        /// <summary>
        /// These strings must equal the property names, since the setters raise notifications with
        /// them and the constructor and FindCurrentRecord use CodigoPropertyName.
        /// </summary>
        public const string CodigoPropertyName = "Codigo";
        #endregion //CodigoPropertyName

        #region Propiedad Descripcion
        public const string DescripcionPropertyName = "Descripcion";
        #endregion //DescripcionPropertyName
        #region Propiedad SectorPrivado
        public const string SectorPrivadoPropertyName = "SectorPrivado";
        #endregion //SectorPrivadoPropertyName

        #region Propiedad SectorPublico
        public const string SectorPublicoPropertyName = "SectorPublico";
        #endregion //SectorPublicoPropertyName

        #region Propiedad NombreOperador
        public const string NombreOperadorPropertyName = "NombreOperador";
        #endregion //NombreOperadorPropertyName

        #region Propiedad FechaUltimaModificacion
        public const string FechaUltimaModificacionPropertyName = "FechaUltimaModificacion";
        #endregion //FechaUltimaModificacionPropertyName
        #endregion //Constantes

        #region Propiedades
        public override string ModuleName {
            get { return "Ocupación OCEPRE"; }
        }

        #region Propiedad Codigo
        /// <summary>
        /// In the grid Codigo takes width 100 and 10 in print, while Descripcion below takes 250
        /// and 50.
        /// </summary>
        [LibGridColum("Código", Width = 100, WidthForPrinting = 10)]
        public string Codigo {
            get { return Model.Codigo; }
            set {
                if(Model.Codigo != value) {
                    Model.Codigo = value;
                    IsDirty = true;
                    RaisePropertyChanged(CodigoPropertyName); 
                }
            }
        }                       
        #endregion //Codigo

        #region Propiedad Descripcion
        [LibGridColum("Descripción", Width = 250, WidthForPrinting = 50)]
        [LibRequired(ErrorMessage = "El campo Descripción es requerido.")]
        public string Descripcion {
            // Descripcion is the only property here marked with LibRequired.
            get { return Model.Descripcion; }
            set {
                if(Model.Descripcion != value) {
                    Model.Descripcion = value;
                    IsDirty = true;
                    RaisePropertyChanged(DescripcionPropertyName); 
                }
            }
        }                       
        #endregion //Descripcion
        #region Propiedad SectorPrivado
        /// <summary>
        /// The guard compares bools from Model.SectorPrivadoAsBool, so setting true on a record
        /// that already reads true leaves IsDirty unchanged and raises nothing.
        /// </summary>
        public bool SectorPrivado {
            get { return Model.SectorPrivadoAsBool; }
            set {
                if(Model.SectorPrivadoAsBool != value) {
                    Model.SectorPrivadoAsBool = value;
                    IsDirty = true;
                    RaisePropertyChanged(SectorPrivadoPropertyName); 
                }
            }
        }                       
        #endregion //SectorPrivado

        #region Propiedad SectorPublico
        /// <summary>
        /// Independent of SectorPrivado: nothing in this class keeps the two flags from both being
        /// true or both false.
        /// </summary>
        public bool SectorPublico {
            get { return Model.SectorPublicoAsBool; }
            set {
                if(Model.SectorPublicoAsBool != value) {
                    Model.SectorPublicoAsBool = value;
                    IsDirty = true;
                    RaisePropertyChanged(SectorPublicoPropertyName); 
                }
            }
        }                       
        #endregion //SectorPublico
        #region Propiedad NombreOperador
        public string NombreOperador {
            get { return Model.NombreOperador; }
            set {
                if(Model.NombreOperador != value) {
                    Model.NombreOperador = value;
                    IsDirty = true;
                    RaisePropertyChanged(NombreOperadorPropertyName); 
                }
            }
        }                       
        #endregion //NombreOperador

        #region Propiedad FechaUltimaModificacion
        public DateTime FechaUltimaModificacion {
            get { return Model.FechaUltimaModificacion; }
            set {
                if(Model.FechaUltimaModificacion != value) {
                    Model.FechaUltimaModificacion = value;
                    IsDirty = true;
                    RaisePropertyChanged(FechaUltimaModificacionPropertyName); 
                }
            }
        }                       
        #endregion //FechaUltimaModificacion
        #region Propiedad IsVisibleSegunPais
        /// <summary>
        /// Read-only and recomputed on every get; no RaisePropertyChanged in this class names it,
        /// so a binding keeps the value it read when it last evaluated the property.
        /// </summary>
        public bool IsVisibleSegunPais {
            get { return ElCampoEsVisibleSegunPais(); }
        }
        #endregion //IsVisibleSegunPais
        #endregion //Propiedades

        #region Constructores
        /// <summary>
        /// The parameterless form starts from an empty TablaOcupacionOcepre with
        /// eAccionSR.Insertar.
        /// </summary>
        public TablaOcupacionOcepreViewModel() : this(new Cyretra.Nomina.Ccl.TablasGob.TablaOcupacionOcepre(), eAccionSR.Insertar) {                  
        }

        public TablaOcupacionOcepreViewModel(Cyretra.Nomina.Ccl.TablasGob.TablaOcupacionOcepre initModel, eAccionSR initAction) : base(initModel, initAction) {
            // Codigo is named as the field that gets focus first.
            DefaultFocusedPropertyName = CodigoPropertyName;            
        }
        #endregion //Constructores

        #region Metodos Generados
        protected override void InitializeLookAndFeel(TablaOcupacionOcepre valModel) {
            base.InitializeLookAndFeel(valModel);            
        }

        /// <summary>
        /// A null model gives null without a query. Otherwise TablaOcupacionOcepreGET is called
        /// with Codigo as its only parameter, and FirstOrDefault turns an empty result into null.
        /// </summary>
        protected override TablaOcupacionOcepre FindCurrentRecord(TablaOcupacionOcepre valModel) {
            if (valModel == null){
                return null;
            }
            LibGpParams myParams = new LibGpParams();
            // Codigo is passed with 10 as the third argument, where the IESS view model passes 13.
            myParams.AddInString(CodigoPropertyName, valModel.Codigo, 10);
            return BusinessComponent.GetData(eProcessMessageType.SpName,"TablaOcupacionOcepreGET",myParams.Get()).FirstOrDefault();
        }

        /// <summary>
        /// A new clsTablaOcupacionOcepreNav is created on every call.
        /// </summary>
        protected override LibCyretra.Aos.Base.ILibBusinessComponentWithSearch<IList<TablaOcupacionOcepre>, IList<TablaOcupacionOcepre>> GetBusinessComponent() {
            return new clsTablaOcupacionOcepreNav();
        }
        #endregion //Metodos Generados

        #region Metodos de Propiedades
        #region Metodos de Propiedad IsVisibleSegunPais
        /// <summary>
        /// Each call builds a new clsTablaOcupacionOcepreNav, casts it to ITablaOcupacionOceprePdn
        /// to reach ElCampoEsVisibleSegunPais, and returns that answer unchanged.
        /// </summary>
        private  bool ElCampoEsVisibleSegunPais() {
            return ((ITablaOcupacionOceprePdn)new clsTablaOcupacionOcepreNav()).ElCampoEsVisibleSegunPais();
        }
        #endregion //Metodos de Propiedad IsVisibleSegunPais
        #endregion //Metodos de Propiedades

    } //End of class TablaOcupacionOcepreViewModel

} //End of namespace Cyretra.Nomina.Uil.TablasGob.ViewModel
