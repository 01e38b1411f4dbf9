/*
 * Detail navigator for tax-support records; the base class does the work and only needs the data
 * component from GetDataInstance.
 */
using System.Collections.Generic;
using System.Collections;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Dal;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Dal.TablasGenEc;
using System.Security.Permissions;

namespace Cyretra.ComunEc.Brl.TablasGenEc {
    public class clsSustentoTributarioNav : LibCyretra.Aos.Brl.LibBaseNavDetail<IList<SustentoTributario>, IList<SustentoTributario>> {

        #region Constructores
        #endregion //Constructores

        #region Funciones Públicas
        #endregion //Funciones Públicas
        /// <summary>
        /// Creates a fresh clsSustentoTributarioDat each time it is asked, with no caching.
        /// </summary>
        protected override ILibDataDetailComponent<IList<SustentoTributario>, IList<SustentoTributario>> GetDataInstance() {
            return new clsSustentoTributarioDat();
        }

    }//fin de la clase
}//fin del namespace Cyretra.ComunEc.Brl.TablasGenEc
