// Stand-in for the maker's framework (LibCyretra.Aos): the data access classes, over the
// in-memory stand-in of SQL Server (MemDatabase).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using LibCyretra.Aos.Base;

namespace LibCyretra.Aos.Dal {
    public class LibDatabase : IDisposable {
        readonly LibSql _InsSql = new LibSql();

        public LibSql InsSql {
            get { return _InsSql; }
        }

        public string ToSpName(string valSchema, string valName) {
            return valSchema + ".Gp_" + valName;
        }

        /// <summary>Runs the procedure; true when it ends without an error.</summary>
        public bool ExecSpNonQueryNonTransaction(string valSpName, StringBuilder valParams) {
            MemDatabase.Run(valSpName, Text(valParams));
            return true;
        }

        public List<T> LoadFromSp<T>(string valSpName, StringBuilder valParams, int valTimeOut) where T : new() {
            return MemDatabase.Run(valSpName, Text(valParams)).Select(ToEntity<T>).ToList();
        }

        public XmlDocument LoadFromSp(string valSpName, StringBuilder valParams, int valTimeOut) {
            return ToXml(MemDatabase.Run(valSpName, Text(valParams)));
        }

        /// <summary>Free SQL text is not run by the stand-in.</summary>
        public List<T> LoadData<T>(string valSql, int valTimeOut, StringBuilder valParams) {
            throw new NotSupportedException("The database stand-in does not run free SQL text.");
        }

        public XmlDocument LoadData(string valSql, int valTimeOut, StringBuilder valParams) {
            throw new NotSupportedException("The database stand-in does not run free SQL text.");
        }

        /// <summary>The rows of a search procedure, for a list; the document has no children when no row matches.</summary>
        public XmlDocument LoadForConnect(string valSpName, StringBuilder valXmlParamsExpression, int valTimeOut) {
            return LoadFromSp(valSpName, valXmlParamsExpression, valTimeOut);
        }

        public bool ExistsRecord(string valTable, string valField, StringBuilder valParams) {
            return MemDatabase.ExistsRecord(valTable, Text(valParams));
        }

        public bool ExistsValue(string valTable, string valField, string valSqlValue, bool valUnused) {
            return MemDatabase.ExistsValue(valTable, valField, valSqlValue);
        }

        public int NextLngConsecutive(string valTable, string valField, StringBuilder valParams) {
            return MemDatabase.NextConsecutive(valTable, valField, Text(valParams));
        }

        public int NextLngConsecutive(string valTable, string valField, string valParams) {
            return MemDatabase.NextConsecutive(valTable, valField, valParams);
        }

        public int Execute(string valSql) {
            return MemDatabase.Execute(valSql);
        }

        public void Dispose() {
        }

        static string Text(StringBuilder valParams) {
            return valParams == null ? null : valParams.ToString();
        }

        public static XmlDocument ToXml(List<Dictionary<string, object>> valRows) {
            XElement vData = new XElement(LibXml.MainName, valRows.Select(r => new XElement(LibXml.RecordName,
                r.Select(c => new XElement(c.Key, LibXml.ToText(c.Value))))));
            return LibXml.ToXmlDocument(vData);
        }

        /// <summary>Each column goes to the writable property of the same name; the others are left out.</summary>
        public static T ToEntity<T>(Dictionary<string, object> valRow) where T : new() {
            T vResult = new T();
            foreach (KeyValuePair<string, object> vColumn in valRow) {
                PropertyInfo vProperty = typeof(T).GetProperty(vColumn.Key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (vProperty != null && vProperty.CanWrite && vColumn.Value != null) {
                    vProperty.SetValue(vResult, ToType(vColumn.Value, vProperty.PropertyType), null);
                }
            }
            return vResult;
        }

        static object ToType(object valValue, Type valType) {
            string vText = LibXml.ToText(valValue);
            if (valType == typeof(string)) return vText;
            if (valType == typeof(int)) return LibConvert.ToInt(vText);
            if (valType == typeof(long)) return Convert.ToInt64(LibConvert.ToDec(vText));
            if (valType == typeof(decimal)) return LibConvert.ToDec(vText);
            if (valType == typeof(bool)) return LibConvert.SNToBool(vText);
            if (valType == typeof(DateTime)) return valValue is DateTime ? valValue : LibConvert.ToDate(vText);
            if (valType.IsEnum) return Enum.ToObject(valType, LibConvert.ToInt(vText));
            return Convert.ChangeType(valValue, valType, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>The caller's transaction; the stand-in runs each call at once.</summary>
    public class LibTrn : LibDatabase {
        public bool ExecSpNonQuery(string valSpName, StringBuilder valParams) {
            return ExecSpNonQueryNonTransaction(valSpName, valParams);
        }
    }

    public enum eDboType { Table, View, StoredProcedure }

    /// <summary>T-SQL text pieces for the installers, and SQL literals.</summary>
    public class LibSql {
        public string CreateTable(string valTable, string valSchema) {
            return "CREATE TABLE " + valSchema + "." + valTable;
        }

        public string NumericTypeForDb(int valPrecision, int valScale) {
            return " numeric(" + valPrecision + "," + valScale + ")";
        }

        public string VarCharTypeForDb(int valLength) {
            return " varchar(" + valLength + ")";
        }

        public string CharTypeForDb(int valLength) {
            return " char(" + valLength + ")";
        }

        public string DateTypeForDb() {
            return " smalldatetime";
        }

        public string TimeStampTypeForDb() {
            return " timestamp";
        }

        public string BigintTypeForDb() {
            return " bigint";
        }

        public string XmlTypeForDb() {
            return " xml";
        }

        /// <summary>A value as a SQL literal: numbers as they are, text quoted with its quotes doubled.</summary>
        public string ToSqlValue(object valValue) {
            if (valValue is int || valValue is long || valValue is decimal) {
                return Convert.ToString(valValue, CultureInfo.InvariantCulture);
            }
            return "'" + LibXml.ToText(valValue).Replace("'", "''") + "'";
        }
    }

    /// <summary>Creates and finds tables; the stand-in keeps the CREATE TABLE text and the keys it names.</summary>
    public class LibDbo {
        public bool Create(string valName, string valDdl) {
            return MemDatabase.CreateTable(valName, valDdl);
        }

        public bool Create(string valName, string valDdl, bool valUnused) {
            return Create(valName, valDdl);
        }

        public bool Create(string valName, string valDdl, bool valUnused, eDboType valType) {
            return Create(valName, valDdl);
        }

        public bool Exists(string valName) {
            return MemDatabase.ObjectExists(valName);
        }

        public bool Exists(string valName, eDboType valType) {
            return Exists(valName);
        }
    }

    public class LibViews : IDisposable {
        public bool Create(string valName, string valSql) {
            return MemDatabase.CreateObject(valName, valSql);
        }

        public bool Create(string valName, string valSql, bool valUnused) {
            return Create(valName, valSql);
        }

        public bool Create(string valName, string valSql, bool valUnused, bool valUnused2) {
            return Create(valName, valSql);
        }

        public bool Drop(string valName) {
            return MemDatabase.DropObject(valName);
        }

        public void Dispose() {
        }
    }

    public class LibStoredProc : IDisposable {
        public bool CreateStoredProcedure(string valName, string valParameters, string valBody) {
            return MemDatabase.CreateObject(valName, valParameters + Environment.NewLine + valBody);
        }

        public bool CreateStoredProcedure(string valName, string valParameters, string valBody, bool valUnused) {
            return CreateStoredProcedure(valName, valParameters, valBody);
        }

        public bool Drop(string valName) {
            return MemDatabase.DropObject(valName);
        }

        public void Dispose() {
        }
    }

    /// <summary>Base of the installers (ED classes).</summary>
    public class LibED {
        readonly LibSql _InsSql = new LibSql();
        readonly LibDbo _insDbo = new LibDbo();

        public string DbSchema { get; set; }

        protected LibSql InsSql {
            get { return _InsSql; }
        }

        protected LibDbo insDbo {
            get { return _insDbo; }
        }
    }

    public static class LibTpvCreator {
        /// <summary>A SELECT of the enumeration's members: DbValue (the member's number) and StrValue (its description).</summary>
        public static string SqlViewStandardEnum(Type valEnumType, LibSql valInsSql) {
            return string.Join(" UNION ALL ", Enum.GetValues(valEnumType).Cast<Enum>().Select(e =>
                "SELECT " + valInsSql.ToSqlValue(LibConvert.EnumToDbValue(Convert.ToInt32(e))) + " AS DbValue, " + valInsSql.ToSqlValue(LibEnumHelper.GetDescription(e)) + " AS StrValue"));
        }
    }

    /// <summary>Base of the data components (Dat classes).</summary>
    public abstract class LibData : LibMRO {
        public string DbSchema { get; set; }

        public int CmdTimeOut {
            get { return 30; }
        }

        protected abstract bool Validate(eAccionSR valAction, out string outErrorMessage);

        protected virtual bool ExecuteProcessBeforeInsert() {
            return true;
        }

        protected virtual bool ExecuteProcessBeforeUpdate() {
            return true;
        }
    }
}

namespace LibCyretra.Aos.Dal.Contracts {
    /// <summary>A table installer that the shell finds through MEF.</summary>
    public interface ILibMefDalComponent {
        string DbSchema { get; }
        string Name { get; }
        string Table { get; }
        bool InstallTable();
    }

    public interface ILibMefDalComponentMetadata {
        Type ComponentType { get; }
    }

    [System.ComponentModel.Composition.MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class LibMefDalComponentMetadataAttribute : System.ComponentModel.Composition.ExportAttribute, ILibMefDalComponentMetadata {
        public LibMefDalComponentMetadataAttribute(Type valComponentType) : base(typeof(ILibMefDalComponent)) {
            ComponentType = valComponentType;
        }

        public Type ComponentType { get; private set; }
    }
}
