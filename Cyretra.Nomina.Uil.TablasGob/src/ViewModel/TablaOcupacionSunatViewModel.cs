/*
 * A view model for an input form over a TablaOcupacionOcepre record, where each bound property
 * reads and writes straight through to the model. Each setter acts only when the value really
 * changes: it writes the model, sets IsDirty and raises a change notification using the matching
 * name constant. Record reload and business operations both go through clsTablaOcupacionOcepreNav,
 * and FindCurrentRecord fetches a record again by its code through a stored procedure. The
 * country-based visibility flag asks a new business object each time it is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Brl.TablasGob;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Brl;
using LibCyretra.Aos.UI.Mvvm;
using LibCyretra.Aos.UI.Mvvm.Messaging.FrameWork;
using LibCyretra.Aos.UI.Mvvm.Validation;
using LibCyretra.Aos.Base.Dlg;
using LibCyretra.Aos.UI.Mvvm.Command;

using LibCyretra.Aos.UI.Mvvm.Helpers;
using LibCyretra.Aos.Cnf;

namespace Cyretra.Nomina.Uil.TablasGob.ViewModel {
    public class TablaOcupacionSunatViewModel : LibInputViewModel<TablaOcupacionOcepre> {
        #region Constantes

        /// <summary>
        /// These strings must match the property names exactly, because RaisePropertyChanged and
        /// DefaultFocusedPropertyName take them as plain strings; FindCurrentRecord also uses
        /// CodigoPropertyName as the stored procedure parameter name.
        /// </summary>
        public const string CodigoPropertyName = "Codigo";
        public const string DescripcionPropertyName = "Descripcion";
        public const string SectorPrivadoPropertyName = "SectorPrivado";
        public const string SectorPublicoPropertyName = "SectorPublico";
        public const string NombreOperadorPropertyName = "NombreOperador";
        public const string FechaUltimaModificacionPropertyName = "FechaUltimaModificacion";

        #endregion //Constantes
        #region Propiedades

        public override string ModuleName {
            get { return "Ocupación SUNAT"; }
        }


        [LibGridColum("Código", Width = 100, WidthForPrinting = 10)]
        public string Codigo {
            get { return Model.Codigo; }
            set {
                if (Model.Codigo != value) {
                    Model.Codigo = value;
                    IsDirty = true;
                    RaisePropertyChanged(CodigoPropertyName);
                }
            }

        }

        [LibGridColum("Descripción", Width = 600, WidthForPrinting = 50)]
        [LibRequired(ErrorMessage = "El campo Descripción es requerido.")]
        public string Descripcion {
            get { return Model.Descripcion; }
            set {
                if (Model.Descripcion != value) {
                    Model.Descripcion = value;
                    IsDirty = true;
                    RaisePropertyChanged(DescripcionPropertyName);
                }
            }

        }

        /// <summary>
        /// Reads and writes go through the model's SectorPrivadoAsBool rather than another member,
        /// so the check column binds to a bool.
        /// </summary>
        [LibGridColum("S. Privado", eGridColumType.Check, Width = 75)]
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

        /// <summary>
        /// Mirrors SectorPrivado, using the model's SectorPublicoAsBool so the check column binds
        /// to a bool.
        /// </summary>
        [LibGridColum("S. Público", eGridColumType.Check, Width = 75)]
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

        
        /// <summary>
        /// Unlike the fields above, this property has no LibGridColum attribute, so it is not
        /// declared as a grid column here, though changing it still marks the form dirty.
        /// </summary>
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
		
        /// <summary>
        /// Computed on every read, and each read creates a new business object; no setter in this
        /// class raises a change notification for it.
        /// </summary>
        public bool IsVisibleSegunPais {
            get {
                return ElCampoEsVisibleSegunPais();
            }
        }
        #endregion //Propiedades

        #region Constructores

        /// <summary>
        /// The parameterless form starts from a new, empty model in insert mode.
        /// </summary>
        public TablaOcupacionSunatViewModel():this(new TablaOcupacionOcepre(), eAccionSR.Insertar) {
        }

        public TablaOcupacionSunatViewModel(TablaOcupacionOcepre initModel, eAccionSR initAction):base(initModel, initAction) {
            // Input focus starts on the code field.
            base.DefaultFocusedPropertyName = CodigoPropertyName;
        }
		
		/// <summary>
		/// Only calls the base implementation and adds no look-and-feel setup of its own.
		/// </summary>
		protected override void InitializeLookAndFeel(TablaOcupacionOcepre valModel) {
            base.InitializeLookAndFeel(valModel);
        }

        #endregion //Constructores

        #region Metodos Generados
        protected override TablaOcupacionOcepre FindCurrentRecord(TablaOcupacionOcepre valModel){
            // A null model returns null without calling the business component.
            if(valModel == null) {
                return null;
            } else {
                LibGpParams myParams = new LibGpParams();
                // The code is sent as an input string parameter limited to 10 characters;
                // FirstOrDefault gives the first returned row, or null when no row matches.
                myParams.AddInString(TablaOcupacionSunatViewModel.CodigoPropertyName, valModel.Codigo, 10);
                return BusinessComponent.GetData(eProcessMessageType.SpName, "TablaOcupacionOcepreGET", myParams.Get()).FirstOrDefault();
            }
        }

        protected override ILibBusinessComponentWithSearch<IList<TablaOcupacionOcepre>, IList<TablaOcupacionOcepre>> GetBusinessComponent() {
            // Each call creates a new navigator instance instead of sharing one.
            return new clsTablaOcupacionOcepreNav();
        }

        private bool ElCampoEsVisibleSegunPais() {
            ITablaOcupacionOceprePdn myObjBR = new clsTablaOcupacionOcepreNav();
            return myObjBR.ElCampoEsVisibleSegunPais();
        }
        #endregion //Metodos Generados

    } //End of class TablaOcupacionSunatViewModel

} //End of namespace Cyretra.Nomina.Uil.TablasGob.ViewModel
