using System;

namespace Cyretra.ComunEc.Ccl.TablasGenEc {
    /// <summary>
    /// Names shared by the layers for the SecuencialesDeTransacciones table. OrdinalPosition is the
    /// column of each field in the import file.
    /// </summary>
    public static class StaticSecuencialesDeTransacciones {
        public const string ModuleName = "SecuencialesDeTransacciones";
        public const string SpPrefixName = "ComunEc.Gp_SecuencialesDeTransacciones";
        public const string SpSufixSCH = "SCH";
        public const string SpSufixGetFk = "GetFk";
        public const string XmlMainName = "GpData";
        public const string XmlRecordName = "GpResult";

        public static readonly StaticPropertyInfo CodigoProperty = new StaticPropertyInfo("Codigo", 0);
        public static readonly StaticPropertyInfo CodigoTipoTransaccionProperty = new StaticPropertyInfo("CodigoTipoTransaccion", 1);
        public static readonly StaticPropertyInfo CodigoDeIdentificacionProperty = new StaticPropertyInfo("CodigoDeIdentificacion", 2);
    }
}
