using System;
using System.Xml.Linq;

namespace Cyretra.Comun.Ccl.TablasGen {
    /// <summary>
    /// City look-up by name; gives the matching row as GpData XML.
    /// </summary>
    public interface ICiudadPdn {
        XElement BuscaCiudad(string valNombre);
    }
}
