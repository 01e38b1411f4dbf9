using System;

namespace Cyretra.ComunEc.Ccl.TablasGenEc {
    /// <summary>
    /// Tax-haven services offered to other modules.
    /// </summary>
    public interface IParaisoFiscalPdn {
        bool InsertDefaultRecord();
    }
}
