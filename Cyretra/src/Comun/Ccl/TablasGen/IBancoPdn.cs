using System;
using System.Xml.Linq;

namespace Cyretra.Comun.Ccl.TablasGen {
    /// <summary>
    /// Bank look-ups by sequence number or by name; each gives the matching rows as GpData XML.
    /// </summary>
    public interface IBancoPdn {
        XElement BuscaPorConsecutivo(int valConsecutivo);
        XElement BuscaPorNombre(string valNombre);
    }
}
