/*
 * Provides the editable view model for one "País" record. It sits over a PaisDIMM model held by
 * the LibInputViewModel base. Each bound property reads from and writes to that model, and it
 * marks the form dirty and raises change notification only when the value actually changes.
 * FindCurrentRecord reloads the stored copy by its Codigo through the PaisDIMMGET procedure.
 * GetBusinessComponent supplies the clsPaisDIMMNav component that the base uses for data access.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Report;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Mvvm.Messaging;
using LibCyretra.Aos.UI.Mvvm;
using LibCyretra.Aos.UI.Mvvm.Dialog;
using LibCyretra.Aos.UI.Mvvm.Command;
using LibCyretra.Aos.UI.Mvvm.Validation;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc.Reportes;
using LibCyretra.Aos.Brl.Report;
using LibCyretra.Aos.UI.Mvvm.Report;
using LibCyretra.Aos.Brl;
using LibCyretra.Aos.UI.Mvvm.Helpers;
using LibCyretra.Aos.ARRpt.Reports;
using LibCyretra.Aos.DefGen;

namespace Cyretra.ComunEc.Uil.TablasGenEc.ViewModel {
    public class PaisDIMMViewModel:LibInputViewModel<Cyretra.ComunEc.Ccl.TablasGenEc.PaisDIMM> {
        #region Constantes
        /// <summary>
        /// Property-name strings passed to RaisePropertyChanged and to DefaultFocusedPropertyName.
        /// They must stay identical to the property names below, or bindings and focus will not
        /// find them.
        /// </summary>
        public const string CodigoPropertyName = "Codigo";
        public const string NombrePropertyName = "Nombre";
        public const string NombreOperadorPropertyName = "NombreOperador";
        public const string FechaUltimaModificacionPropertyName = "FechaUltimaModificacion";
        #endregion // Constantes

        #region Constructores
        /// <summary>
        /// A parameterless instance starts as an insert of a fresh, empty PaisDIMM.
        /// </summary>
        public PaisDIMMViewModel()
            : this(new Cyretra.ComunEc.Ccl.TablasGenEc.PaisDIMM(), eAccionSR.Insertar) {
        }
        #endregion // Constructores 

        #region Propiedades

        public override string ModuleName {
            get { return "País"; }
        }

        /// <summary>
        /// The LibGridColum and LibRequired attributes drive the grid column caption and the
        /// required-field validation message. Codigo is also the lookup key used by
        /// FindCurrentRecord.
        /// </summary>
        [LibGridColum("Código")]
        [LibRequired(ErrorMessage = "El campo Código es requerido.")]
        public string Codigo {
            get {
                return Model.Codigo;
            }
            set {
                // Compares before assigning, so re-setting the same text does not flag the record
                // as modified or fire a redundant notification. The other properties follow the
                // same pattern.
                if (Model.Codigo != value) {
                    Model.Codigo = value;
                    IsDirty = true;
                    RaisePropertyChanged(CodigoPropertyName);
                }
            }
        }

        [LibGridColum("Nombre", Width = 250, WidthForPrinting = 50)]
        [LibRequired(ErrorMessage = "El campo Nombre es requerido.")]
        public string Nombre {
            get {
                return Model.Nombre;
            }
            set {
                if (Model.Nombre != value) {
                    Model.Nombre = value;
                    IsDirty = true;
                    RaisePropertyChanged(NombrePropertyName);
                }
            }
        }

        public string NombreOperador {
            get {
                return Model.NombreOperador;
            }
            set {
                if (Model.NombreOperador != value) {
                    Model.NombreOperador = value;
                    IsDirty = true;
                    RaisePropertyChanged(NombreOperadorPropertyName);
                }
            }
        }

        /// <summary>
        /// The DateTime comparison is by value, so assigning an identical timestamp leaves IsDirty
        /// unchanged.
        /// </summary>
        public DateTime FechaUltimaModificacion {
            get {
                return Model.FechaUltimaModificacion;
            }
            set {
                if (Model.FechaUltimaModificacion != value) {
                    Model.FechaUltimaModificacion = value;
                    IsDirty = true;
                    RaisePropertyChanged(FechaUltimaModificacionPropertyName);
                }
            }
        }

        #endregion //Propiedades

        #region Metodos Generados

        public PaisDIMMViewModel(Cyretra.ComunEc.Ccl.TablasGenEc.PaisDIMM initModel, LibCyretra.Aos.Base.eAccionSR initAction)
            : base(initModel, initAction) {
            // The form opens with the cursor in Codigo, the key field.
            DefaultFocusedPropertyName = CodigoPropertyName;
        }

        /// <summary>
        /// Only delegates to the base; no PaisDIMM-specific look-and-feel setup is applied.
        /// </summary>
        protected override void InitializeLookAndFeel(Cyretra.ComunEc.Ccl.TablasGenEc.PaisDIMM valModel) {
            base.InitializeLookAndFeel(valModel);
        }

        protected override Cyretra.ComunEc.Ccl.TablasGenEc.PaisDIMM FindCurrentRecord(Cyretra.ComunEc.Ccl.TablasGenEc.PaisDIMM valModel) {
            // A null model yields null without touching the business component.
            if (valModel == null) {
                return null;
            }
            LibGpParams myGp = new LibGpParams();
            // Codigo is sent as an input string parameter with a declared size of 3 under the name
            // "Codigo".
            myGp.AddInString(CodigoPropertyName, valModel.Codigo, 3);
            // FirstOrDefault returns the first matching row, or null when the procedure returns no
            // rows.
            return BusinessComponent.GetData(eProcessMessageType.SpName, "PaisDIMMGET", myGp.Get()).FirstOrDefault();
        }

        protected override LibCyretra.Aos.Base.ILibBusinessComponentWithSearch<IList<Cyretra.ComunEc.Ccl.TablasGenEc.PaisDIMM>, IList<Cyretra.ComunEc.Ccl.TablasGenEc.PaisDIMM>> GetBusinessComponent() {
            return new clsPaisDIMMNav();
        }
        #endregion //Metodos Generados
    }
}
