using System;
using System.Xml.Linq;

namespace Cyretra.ComunEc.Ccl.TablasGenEc {
    /// <summary>
    /// Country look-ups by name or by code.
    /// </summary>
    public interface IPaisDIMMPdn {
        XElement BuscaPorNombre(string valNombre);
        XElement BuscaPorCodigo(string valCodigo);
    }
}
