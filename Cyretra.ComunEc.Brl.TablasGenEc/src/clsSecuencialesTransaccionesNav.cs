/*
 * Navigation component for transaction sequences, driven by the base detail navigator; the class
 * only supplies its data-layer instance.
 */
using System.Collections.Generic;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Dal;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Dal.TablasGenEc;
using System.Security.Permissions;

namespace Cyretra.ComunEc.Brl.TablasGenEc {
    public class clsSecuencialesTransaccionesNav : LibCyretra.Aos.Brl.LibBaseNavDetail<IList<SecuencialesTransacciones>, IList<SecuencialesTransacciones>> {

        #region Constructores
        #endregion //Constructores

        #region Funciones Públicas
        /// <summary>
        /// Returns a new clsSecuencialesTransaccionesDat on each call, so the calls made by the
        /// base class share no data object.
        /// </summary>
        protected override ILibDataDetailComponent<IList<SecuencialesTransacciones>, IList<SecuencialesTransacciones>> GetDataInstance() {
            return new clsSecuencialesTransaccionesDat();
        }
        #endregion //Funciones Públicas
    }//fin de la clase
}//fin del namespace Cyretra.ComunEc.Brl.TablasGenEc
