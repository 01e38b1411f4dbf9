using System;

namespace Cyretra.Comun.Ccl.TablasGen {
    /// <summary>
    /// Names shared by the layers for the MonedaLocal table. ModuleName is const because it is
    /// used as a case label.
    /// </summary>
    public static class StaticMonedaLocal {
        public const string ModuleName = "Moneda Local";
        public const string SpPrefixName = "Comun.Gp_MonedaLocal";
        public const string SpSufixSCH = "SCH";
        public const string SpSufixGetFk = "GetFk";
        public const string SpGetPorPais = "MonedaLocalGET";
    }
}
