/*
 * Exposes one IESS occupation record to an input screen as bindable properties that read and write
 * straight through to the wrapped TablaOcupacionIESS model. Every setter follows one pattern: it
 * compares the new value with the model's, and only on a change writes it, sets IsDirty and raises
 * the change notification under the matching PropertyName constant. The constructors hand the
 * model and the action to the base class. FindCurrentRecord re-reads a record from the store by
 * its Codigo, through a stored procedure call on the business component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Mvvm;
using LibCyretra.Aos.UI.Mvvm.Helpers;
using LibCyretra.Aos.Uil;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Brl.TablasGob;
using Cyretra.Nomina.Uil.TablasGob.ViewModel;
using LibCyretra.Aos.UI.Mvvm.Validation;
using LibCyretra.Aos.Catching;

namespace Cyretra.Nomina.Uil.TablasGob.ViewModel{
    public class TablaOcupacionIESSViewModel : LibInputViewModel<Cyretra.Nomina.Ccl.TablasGob.TablaOcupacionIESS> {
        #region Constantes
        #region Propiedad Codigo
        /// <summary>
        /// The constant strings match the property names exactly, because the setters pass them to
        /// RaisePropertyChanged and the constructor uses CodigoPropertyName to choose the focused
        /// field; FindCurrentRecord also uses CodigoPropertyName as the procedure parameter name.
        /// </summary>
        public const string CodigoPropertyName = "Codigo";
        #endregion //CodigoPropertyName

        #region Propiedad Descripcion
        public const string DescripcionPropertyName = "Descripcion";
        #endregion //DescripcionPropertyName

        #region Propiedad NombreOperador
        public const string NombreOperadorPropertyName = "NombreOperador";
        #endregion //NombreOperadorPropertyName

        #region Propiedad FechaUltimaModificacion
        public const string FechaUltimaModificacionPropertyName = "FechaUltimaModificacion";
        #endregion //FechaUltimaModificacionPropertyName
        #endregion //Constantes

        #region Propiedades
        public override string ModuleName {
            get { return "Ocupación IESS";}
        }

        #region Propiedad Codigo
        [LibGridColum("Código", WidthForPrinting = 10)]
        public string Codigo {
            get { return Model.Codigo; }
            set {
                // Equal values are ignored, so assigning the same Codigo again leaves IsDirty as
                // it was and raises no notification.
                if(Model.Codigo != value) {
                    Model.Codigo = value;
                    IsDirty = true;
                    RaisePropertyChanged(CodigoPropertyName); 
                }
            }
        }                       
        #endregion //Codigo

        #region Propiedad Descripcion
        /// <summary>
        /// Only Descripcion carries LibRequired in this class; Codigo has a grid column but no such
        /// attribute.
        /// </summary>
        [LibGridColum("Descripción", Width = 600, WidthForPrinting = 60)]
        [LibRequired(ErrorMessage = "El campo Descripción es requerido.")]
        public string Descripcion {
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

        #endregion //Propiedades

        #region Constructores
        /// <summary>
        /// The parameterless form starts from an empty TablaOcupacionIESS with eAccionSR.Insertar.
        /// </summary>
        public TablaOcupacionIESSViewModel() : this(new Cyretra.Nomina.Ccl.TablasGob.TablaOcupacionIESS(), eAccionSR.Insertar) {                  
        }

        public TablaOcupacionIESSViewModel(Cyretra.Nomina.Ccl.TablasGob.TablaOcupacionIESS initModel, eAccionSR initAction) : base(initModel, initAction) {
            // Codigo is named as the field that gets focus first.
            DefaultFocusedPropertyName = CodigoPropertyName;            
        }
        #endregion //Constructores

        #region Metodos Generados
        protected override void InitializeLookAndFeel(TablaOcupacionIESS valModel) {
            base.InitializeLookAndFeel(valModel);            
        }

        /// <summary>
        /// A null model gives null without a query. Otherwise the TablaOcupacionIESSGET procedure
        /// is called with Codigo as its only parameter, and FirstOrDefault yields null when no row
        /// comes back, so callers get null both for a missing model and for a missing record.
        /// </summary>
        protected override TablaOcupacionIESS FindCurrentRecord(TablaOcupacionIESS valModel) {
            if (valModel == null){
                return null;
            }
            LibGpParams myParams = new LibGpParams();
            // Codigo is passed as an input string with 13 as the third argument; the OCEPRE view
            // model passes 10 in the same call.
            myParams.AddInString(CodigoPropertyName, valModel.Codigo, 13);
            return BusinessComponent.GetData(eProcessMessageType.SpName,"TablaOcupacionIESSGET",myParams.Get()).FirstOrDefault();
        }

        /// <summary>
        /// A new clsTablaOcupacionIESSNav is created on every call; nothing here caches it.
        /// </summary>
        protected override LibCyretra.Aos.Base.ILibBusinessComponentWithSearch<IList<TablaOcupacionIESS>, IList<TablaOcupacionIESS>> GetBusinessComponent() {
            return new clsTablaOcupacionIESSNav();
        }
        #endregion //Metodos Generados
    } //End of class TablaOcupacionIESSViewModel

} //End of namespace Cyretra.Nomina.Uil.TablasGob.ViewModel
