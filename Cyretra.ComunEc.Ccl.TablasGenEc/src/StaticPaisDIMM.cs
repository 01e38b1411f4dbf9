using System;

namespace Cyretra.ComunEc.Ccl.TablasGenEc {
    /// <summary>
    /// Names shared by the layers for the PaisDIMM table. ModuleName is const because it is used
    /// as a case label.
    /// </summary>
    public static class StaticPaisDIMM {
        public const string ModuleName = "País";
        public const string SpPrefixName = "ComunEc.Gp_PaisDIMM";
        public const string SpSufixSCH = "SCH";
        public const string SpSufixGetFk = "GetFk";
        public const string SpInfoBuscaPorNombre = "BuscaPorNombre";
        public const string SpInfoBuscaPorCodigo = "BuscaPorCodigo";

        public static readonly StaticPropertyInfo CodigoProperty = new StaticPropertyInfo("Codigo", 0);
        public static readonly StaticPropertyInfo NombreProperty = new StaticPropertyInfo("Nombre", 1);
    }
}
