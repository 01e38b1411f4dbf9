using System;

namespace Cyretra.Comun.Ccl.TablasGen {
    /// <summary>
    /// Names shared by the layers for the Ciudad table. ModuleName is const because it is used as
    /// a case label.
    /// </summary>
    public static class StaticCiudad {
        public const string ModuleName = "Ciudad";
        public const string SpPrefixName = "Comun.Gp_Ciudad";
        public const string SpSufixSCH = "SCH";
        public const string SpSufixGetFk = "GetFk";
        public const string SpInfoBuscaCiudad = "BuscaCiudad";
    }
}
