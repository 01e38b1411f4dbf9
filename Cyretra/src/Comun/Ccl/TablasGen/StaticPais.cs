using System;

namespace Cyretra.Comun.Ccl.TablasGen {
    /// <summary>
    /// Names shared by the layers for the Pais table. ModuleName is const because it is used as
    /// a case label.
    /// </summary>
    public static class StaticPais {
        public const string ModuleName = "País";
        public const string SpPrefixName = "Comun.Gp_Pais";
        public const string SpSufixSCH = "SCH";
        public const string SpSufixGetFk = "GetFk";
        public const string SpInfoBuscaPorNombre = "BuscaPorNombre";
        public const string SpInfoBuscaPorCodigo = "BuscaPorCodigo";
    }
}
