using System;

namespace Cyretra.Comun.Ccl.TablasGen {
    /// <summary>
    /// Names shared by the layers for the Banco table. ModuleName is const because it is used as
    /// a case label.
    /// </summary>
    public static class StaticBanco {
        public const string ModuleName = "Banco";
        public const string SpPrefixName = "Comun.Gp_Banco";
        public const string SpSufixSCH = "SCH";
        public const string SpSufixGetFk = "GetFk";
        public const string SpInfoBuscaPorConsecutivo = "BuscaPorConsecutivo";
        public const string SpInfoBuscaPorNombre = "BuscaPorNombre";
    }
}
