// Stand-in for the maker's framework (LibCyretra.Aos): only the members this tree calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using LibCyretra.Aos.Base.Report;

namespace LibCyretra.Aos.Base {
    /// <summary>The screen side of a table (Ipl classes): what the input windows ask of it.</summary>
    public interface ILibView : IDisposable {
        void Clear(object refRecord);
        bool InsertRecord(object refRecord, out string outErrorMsg);
        string MessageName { get; }
        bool UpdateRecord(object refRecord, eAccionSR valAction, out string outErrorMsg);
        bool DeleteRecord(object refRecord);
        object NextSequential(string valSequentialName);
        bool SpecializedUpdateRecord(object refRecord, string valAction, out string outErrorMsg);
    }

    /// <summary>A menu entry that needs the shell's global values (program info and company).</summary>
    public interface ILibMenuMultiFile {
        void Ejecuta(eAccionSR valAction, int valUseInterop, IDictionary<string, XmlDocument> refGlobalValues);
    }

    /// <summary>The keys under which the shell hands on its global values.</summary>
    public static class LibGlobalValues {
        public static string NameAppXmlInfo = "AppMemoryInfo";
        public static string NameMFCInfo = "MFC";
    }

    /// <summary>The program's values in memory: &lt;GlobalValues&gt;&lt;RecordName&gt;&lt;Field&gt;value...&lt;/RecordName&gt;&lt;/GlobalValues&gt;.</summary>
    public class LibXmlMemInfo : XmlDocument {
        public string GlobalValuesGetString(string valRecordName, string valField) {
            XmlNode vNode = SelectSingleNode("//" + valRecordName + "/" + valField);
            return vNode == null ? "" : vNode.InnerText;
        }

        public int GlobalValuesGetInt(string valRecordName, string valField) {
            return LibConvert.ToInt(GlobalValuesGetString(valRecordName, valField));
        }
    }

    /// <summary>The company the user works in: &lt;MFC&gt;&lt;Compania&gt;1&lt;/Compania&gt;...&lt;/MFC&gt;.</summary>
    public class LibXmlMFC : XmlDocument {
        public int GetInt(string valKey) {
            XmlNode vNode = SelectSingleNode("//" + valKey);
            return vNode == null ? 0 : LibConvert.ToInt(vNode.InnerText);
        }

        /// <summary>The value as the parameter Consecutivo&lt;key&gt; (e.g. ConsecutivoCompania), as the tables name it.</summary>
        public StringBuilder GetIntAsParam(string valKey) {
            LibGpParams vParams = new LibGpParams();
            vParams.AddInInteger("Consecutivo" + valKey, GetInt(valKey));
            return vParams.Get();
        }
    }

    /// <summary>A criterion of a search: a column (view-qualified or not) and the value it must have.</summary>
    public class LibSearchDefaultValues {
        public LibSearchDefaultValues(string valField, string valValue, bool valUseLike, Type valValueType) {
            Field = valField;
            Value = valValue;
            UseLike = valUseLike;
            ValueType = valValueType;
        }

        public string Field { get; private set; }
        public string Value { get; private set; }
        public bool UseLike { get; private set; }
        public Type ValueType { get; private set; }

        string ToSql() {
            string vValue = ValueType == typeof(string) || ValueType == null ? "'" + (Value ?? "").Replace("'", "''") + (UseLike && !Value.EndsWith("%") ? "%'" : "'") : Value;
            return Field + (UseLike ? " LIKE " : " = ") + vValue;
        }

        /// <summary>The parameters of a search procedure (SCH) for these criteria, ordered by valOrderBy.</summary>
        public static StringBuilder ToSearchParams(IEnumerable<LibSearchDefaultValues> valCriteria, string valOrderBy) {
            return ToGpParams(valCriteria, valOrderBy).Get();
        }

        /// <summary>The same parameters, as the reports of a list take them.</summary>
        public static LibGpParams ToGpParams(IEnumerable<LibSearchDefaultValues> valCriteria, string valOrderBy) {
            LibGpParams vParams = new LibGpParams();
            string vWhere = string.Join(" AND ", (valCriteria ?? Enumerable.Empty<LibSearchDefaultValues>()).Where(c => c != null && !LibString.IsNullOrEmpty(c.Value, true)).Select(c => c.ToSql()));
            vParams.AddInString("SQLWhere", vWhere, 2000);
            vParams.AddInString("SQLOrderBy", valOrderBy ?? "", 500);
            vParams.AddInDateFormat("DateFormat");
            vParams.AddInString("UseTopClausule", "S", 1);
            return vParams;
        }
    }

    /// <summary>
    /// Builds search criteria from text: "field=value" pairs, each ended by LibText.ColumnSeparator();
    /// a * in a value stands for any text.
    /// </summary>
    public class LibSearch {
        public List<LibSearchDefaultValues> CreateListOfParameter(string valParameters) {
            return (valParameters ?? "").Split(new[] { LibText.ColumnSeparator() }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)
                .Select(p => new LibSearchDefaultValues(p[0].Trim(), p[1].Trim().Replace("*", "%"), p[1].Contains("*"), typeof(string))).ToList();
        }
    }

    public static class LibText {
        public static string ColumnSeparator() {
            return "\t";
        }
    }

    public class LibEAccionSR {
        public static string ToString(eAccionSR valAction) {
            return valAction.ToString();
        }

        /// <summary>The action named by the text (its name or its number).</summary>
        public int ToInt(string valAction) {
            eAccionSR vResult;
            return Enum.TryParse(valAction, true, out vResult) ? (int)vResult : LibConvert.ToInt(valAction);
        }
    }

    /// <summary>Access rights come from the roles of the thread principal: "&lt;module&gt;.&lt;action&gt;".</summary>
    public static class LibSecurityManager {
        public static bool CurrentUserHasAccessTo(string valModule, string valAction) {
            return Thread.CurrentPrincipal != null && Thread.CurrentPrincipal.IsInRole(valModule + "." + valAction);
        }
    }

    /// <summary>Rows (GpResult elements) mapped to entities by element name, as the database rows are.</summary>
    public static class LibXmlToEntity {
        public static List<T> ToList<T>(XmlDocument valDocument) where T : new() {
            XElement vRoot = LibXml.ToXElement(valDocument);
            if (vRoot == null) {
                return new List<T>();
            }
            return vRoot.Descendants(LibXml.RecordName).Select(r => LibCyretra.Aos.Dal.LibDatabase.ToEntity<T>(
                r.Elements().ToDictionary(e => e.Name.LocalName, e => (object)e.Value, StringComparer.OrdinalIgnoreCase))).ToList();
        }
    }
}

namespace LibCyretra.Aos.Uil {
    using LibCyretra.Aos.Base;

    public interface ILibDbSearch {
        void DoAction(object refCallingForm, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow);
        bool GetData(string valQuery, ref XmlDocument refResulset, StringBuilder valXmlParamsExpression);
        ILibReportInfo GetDataRetrievesInstance();
    }

    /// <summary>A search entity that also lists the rows of the modules its pickers ask for.</summary>
    public interface ILibDbSearchModule : ILibDbSearch {
        bool GetDataFromModule(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression);
    }
}

namespace LibCyretra.Aos.Base {
    /// <summary>A business class that lists the rows of its modules (the Navs).</summary>
    public interface ILibModuleSource {
        bool GetDataFromModule(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression);
    }

    /// <summary>Base of the search lists.</summary>
    public class LibUic : LibMRO {
    }

    /// <summary>Base of the search lists that need the program's values and the company.</summary>
    public class LibUicMF : LibUic {
        public LibUicMF(LibXmlMemInfo initAppMemoryInfo, LibXmlMFC initMfc) {
            AppMemoryInfo = initAppMemoryInfo;
            Mfc = initMfc;
        }

        public LibXmlMemInfo AppMemoryInfo { get; private set; }
        public LibXmlMFC Mfc { get; private set; }
    }

    /// <summary>Base of the screen classes (Ipl) that need the program's values and the company.</summary>
    public class LibMROMF : LibMRO {
        public LibMROMF(LibXmlMemInfo initAppMemoryInfo, LibXmlMFC initMfc) {
            AppMemoryInfo = initAppMemoryInfo;
            Mfc = initMfc;
        }

        public LibXmlMemInfo AppMemoryInfo { get; private set; }
        public LibXmlMFC Mfc { get; private set; }
    }
}
