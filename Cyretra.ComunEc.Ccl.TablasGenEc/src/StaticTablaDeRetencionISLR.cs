/*
 * Holds the fixed names for the withholding-rate table: the module name, the stored-procedure
 * prefix and suffixes, the XML element names, and one StaticPropertyInfo for each importable field
 * together with its column number. Every Name matches the property of the same name on
 * TablaDeRetencionISLR.
 */
using System;

namespace Cyretra.ComunEc.Ccl.TablasGenEc {
    /// <summary>
    /// Names shared by the layers for the TablaDeRetencionISLR table. OrdinalPosition is the column
    /// of each field in the import file.
    /// </summary>
    public static class StaticTablaDeRetencionISLR {
        public const string ModuleName = "TablaDeRetencionISLR";
        public const string SpPrefixName = "ComunEc.Gp_TablaDeRetencionISLR";
        public const string SpSufixSCH = "SCH";
        public const string SpSufixGetFk = "GetFk";
        /// <summary>
        /// XmlMainName is the enclosing element and XmlRecordName the element for each row.
        /// </summary>
        public const string XmlMainName = "GpData";
        public const string XmlRecordName = "GpResult";

        /// <summary>
        /// Columns run from 0 to 11 with no gaps. Consecutivo, NombreOperador,
        /// FechaUltimaModificacion and fldTimeStamp have no entry here.
        /// </summary>
        public static readonly StaticPropertyInfo CodigoProperty = new StaticPropertyInfo("Codigo", 0);
        public static readonly StaticPropertyInfo ConceptoProperty = new StaticPropertyInfo("Concepto", 1);
        public static readonly StaticPropertyInfo PorcentajeRetencionProperty = new StaticPropertyInfo("PorcentajeRetencion", 2);
        public static readonly StaticPropertyInfo FechaDeInicioProperty = new StaticPropertyInfo("FechaDeInicio", 3);
        public static readonly StaticPropertyInfo FechaDeFinalizacionProperty = new StaticPropertyInfo("FechaDeFinalizacion", 4);
        /// <summary>
        /// Columns 5 and 6 match the write-only string setters on TablaDeRetencionISLR, which turn
        /// the text into a bool through LibConvert.SNToBool.
        /// </summary>
        public static readonly StaticPropertyInfo IngresaPorcentajeProperty = new StaticPropertyInfo("IngresaPorcentaje", 5);
        public static readonly StaticPropertyInfo UsaNoComprobanteProperty = new StaticPropertyInfo("UsaNoComprobante", 6);
        public static readonly StaticPropertyInfo CodBIOriginalProperty = new StaticPropertyInfo("CodBIOriginal", 7);
        public static readonly StaticPropertyInfo CodRETOriginalProperty = new StaticPropertyInfo("CodRETOriginal", 8);
        public static readonly StaticPropertyInfo CodBIVigenteProperty = new StaticPropertyInfo("CodBIVigente", 9);
        public static readonly StaticPropertyInfo CodRETVigenteProperty = new StaticPropertyInfo("CodRETVigente", 10);
        /// <summary>
        /// The lowercase first letter matches the property name codAnexoActual exactly, so any
        /// lookup by Name has to keep that spelling.
        /// </summary>
        public static readonly StaticPropertyInfo codAnexoActualProperty = new StaticPropertyInfo("codAnexoActual", 11);
    }
}
