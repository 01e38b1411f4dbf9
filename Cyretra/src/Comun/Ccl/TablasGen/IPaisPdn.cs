using System;
using System.Xml.Linq;

namespace Cyretra.Comun.Ccl.TablasGen {
    /// <summary>
    /// Country look-ups by name or by code; each gives the matching rows as GpData XML.
    /// </summary>
    public interface IPaisPdn {
        XElement BuscaPorNombre(string valNombre);
        XElement BuscaPorCodigo(string valCodigo);
    }
}
