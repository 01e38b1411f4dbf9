// Stand-in for SQL Server behind the maker's framework: a plain in-memory store, one per process.
// Tables are rows of column name -> value, created on first write. A procedure call
// "schema.Gp_<Table><Suffix>" is served by its suffix. The T-SQL of the installers is kept, not run.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Transactions;
using System.Xml.Linq;
using LibCyretra.Aos.Base;

namespace LibCyretra.Aos.Dal {
    internal sealed class MemParam {
        public string Name;
        public string Type;
        public object Value;
    }

    internal sealed class MemTable {
        public readonly List<Dictionary<string, object>> Rows = new List<Dictionary<string, object>>();
        public readonly List<string[]> Keys = new List<string[]>();
    }

    internal static class MemDatabase {
        const string TimeStampColumn = "fldTimeStamp";
        const string TimeStampParam = "TimeStampAsInt";
        static readonly string[] Suffixes = { "UPDFromFile", "SelDet", "DelDet", "InsDet", "GetFk", "INST", "INS", "UPD", "DEL", "GET", "SCH" };
        static readonly string[] NoColumnParams = { TimeStampParam, "SQLWhere", "SQLOrderBy", "UseTopClausule", "XmlData", "XmlDataDetail" };
        static readonly object _Lock = new object();
        static readonly Dictionary<string, MemTable> _Tables = new Dictionary<string, MemTable>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, string> _Objects = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static long _RowVersion;
        static Transaction _Enlisted;

        /// <summary>Joins the caller's ambient transaction once: its rollback puts back the rows as they stood before its first call.</summary>
        static void Enlist() {
            Transaction vTransaction = Transaction.Current;
            if (vTransaction != null && vTransaction != _Enlisted) {
                _Enlisted = vTransaction;
                // Other callers see these changes at once, before and whether or not the
                // transaction commits. SQL Server, under its default isolation level, keeps a
                // session's uncommitted rows from other sessions.
                vTransaction.EnlistVolatile(new MemRollback(_Tables.ToDictionary(t => t.Value, t => Copy(t.Value.Rows))), EnlistmentOptions.None);
            }
        }

        sealed class MemRollback : IEnlistmentNotification {
            readonly Dictionary<MemTable, List<Dictionary<string, object>>> _Rows;

            public MemRollback(Dictionary<MemTable, List<Dictionary<string, object>>> valRows) {
                _Rows = valRows;
            }

            public void Rollback(Enlistment valEnlistment) {
                lock (_Lock) {
                    foreach (MemTable vTable in _Tables.Values) {
                        List<Dictionary<string, object>> vRows;
                        // A table first written after the snapshot is emptied, not removed, and
                        // key lists stay as they are. A SQL Server rollback also undoes tables
                        // created inside the transaction.
                        vTable.Rows.Clear();
                        if (_Rows.TryGetValue(vTable, out vRows)) {
                            vTable.Rows.AddRange(vRows);
                        }
                    }
                }
                valEnlistment.Done();
            }

            public void Prepare(PreparingEnlistment valEnlistment) { valEnlistment.Prepared(); }
            public void Commit(Enlistment valEnlistment) { valEnlistment.Done(); }
            public void InDoubt(Enlistment valEnlistment) { valEnlistment.Done(); }
        }

        #region Objects
        public static bool CreateObject(string valName, string valDefinition) {
            lock (_Lock) {
                _Objects[valName] = valDefinition ?? "";
                return true;
            }
        }

        /// <summary>Records the table's CREATE TABLE text and takes its primary key and unique constraints from it.</summary>
        public static bool CreateTable(string valName, string valDdl) {
            lock (_Lock) {
                MemTable vTable = Table(valName);
                vTable.Keys.Clear();
                // Only PRIMARY KEY and UNIQUE column lists are taken from the text. Column types,
                // NOT NULL, defaults, CHECK and foreign keys are never enforced here, while SQL
                // Server applies them on every insert and update.
                foreach (Match vMatch in Regex.Matches(valDdl ?? "", @"(PRIMARY\s+KEY|UNIQUE)\s*(CLUSTERED|NONCLUSTERED)?\s*\(([^)]*)\)", RegexOptions.IgnoreCase)) {
                    string[] vColumns = vMatch.Groups[3].Value.Split(',')
                        .Select(c => Regex.Replace(c, @"\b(ASC|DESC)\b|[\[\]]", "", RegexOptions.IgnoreCase).Trim())
                        .Where(c => c.Length > 0).ToArray();
                    if (vColumns.Length > 0) {
                        vTable.Keys.Add(vColumns);
                    }
                }
                return CreateObject(valName, valDdl);
            }
        }

        public static bool ObjectExists(string valName) {
            lock (_Lock) {
                return _Objects.ContainsKey(valName) || _Tables.ContainsKey(valName);
            }
        }

        public static bool DropObject(string valName) {
            lock (_Lock) {
                // Only the stored definition goes. The table's rows and keys stay, so ObjectExists
                // still finds the name. In SQL Server, DROP TABLE removes the table and its data.
                return _Objects.Remove(valName);
            }
        }

        static MemTable Table(string valName) {
            MemTable vResult;
            if (!_Tables.TryGetValue(valName, out vResult)) {
                vResult = new MemTable();
                _Tables.Add(valName, vResult);
            }
            return vResult;
        }

        /// <summary>A view Gv_X_B1 (or Gv_X) reads table X of the same schema.</summary>
        static string TableOfView(string valView) {
            return Regex.Replace(valView, @"\.Gv_(.*?)(_B\d+)?$", ".$1", RegexOptions.IgnoreCase);
        }
        #endregion

        #region Parameters and values
        public static List<MemParam> ParseParams(string valParams) {
            List<MemParam> vResult = new List<MemParam>();
            if (LibString.IsNullOrEmpty(valParams, true)) {
                return vResult;
            }
            foreach (XElement vParam in XElement.Parse(valParams).DescendantsAndSelf("param")) {
                string vType = (string)vParam.Attribute("tipo");
                string vText = (string)vParam.Attribute("valor") ?? "";
                object vValue = vText;
                switch (vType) {
                    case "int": vValue = int.Parse(vText, CultureInfo.InvariantCulture); break;
                    case "timestamp": vValue = long.Parse(vText, CultureInfo.InvariantCulture); break;
                    case "decimal": vValue = decimal.Parse(vText, CultureInfo.InvariantCulture); break;
                    case "datetime": vValue = DateTime.Parse(vText, CultureInfo.InvariantCulture); break;
                }
                vResult.Add(new MemParam { Name = (string)vParam.Attribute("nombre"), Type = vType, Value = vValue });
            }
            return vResult;
        }

        static object ParamValue(List<MemParam> valParams, string valName) {
            MemParam vParam = valParams.FirstOrDefault(p => string.Equals(p.Name, valName, StringComparison.OrdinalIgnoreCase));
            return vParam == null ? null : vParam.Value;
        }

        static List<MemParam> ColumnParams(List<MemParam> valParams) {
            return valParams.Where(p => p.Type != "return" && p.Type != "dateformat"
                && !NoColumnParams.Contains(p.Name, StringComparer.OrdinalIgnoreCase)).ToList();
        }

        static object Get(Dictionary<string, object> valRow, string valColumn) {
            string vKey = valRow.Keys.FirstOrDefault(k => string.Equals(k, valColumn, StringComparison.OrdinalIgnoreCase));
            return vKey == null ? null : valRow[vKey];
        }

        static void Set(Dictionary<string, object> valRow, string valColumn, object valValue) {
            string vKey = valRow.Keys.FirstOrDefault(k => string.Equals(k, valColumn, StringComparison.OrdinalIgnoreCase));
            valRow[vKey ?? valColumn] = valValue;
        }

        static decimal? AsNumber(object valValue) {
            if (valValue is int || valValue is long || valValue is decimal) {
                return Convert.ToDecimal(valValue, CultureInfo.InvariantCulture);
            }
            decimal vNumber;
            string vText = valValue as string;
            if (vText != null && decimal.TryParse(vText.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out vNumber)) {
                return vNumber;
            }
            return null;
        }

        /// <summary>SQL Server's equality: numbers by value, dates by day, text without case and trailing blanks.</summary>
        static int Compare(object valLeft, object valRight) {
            // Two texts that both read as numbers are compared by value here, so '10' sorts after
            // '9'. SQL Server compares two character values as text, which puts '10' first.
            decimal? vLeftNumber = AsNumber(valLeft), vRightNumber = AsNumber(valRight);
            if (vLeftNumber.HasValue && vRightNumber.HasValue) {
                return vLeftNumber.Value.CompareTo(vRightNumber.Value);
            }
            if (valLeft is DateTime || valRight is DateTime) {
                return LibConvert.ToDate(LibXml.ToText(valLeft)).CompareTo(LibConvert.ToDate(LibXml.ToText(valRight)));
            }
            return string.Compare(LibXml.ToText(valLeft).TrimEnd(), LibXml.ToText(valRight).TrimEnd(), StringComparison.OrdinalIgnoreCase);
        }

        static bool Matches(Dictionary<string, object> valRow, IEnumerable<MemParam> valFilter) {
            return valFilter.All(p => Compare(Get(valRow, p.Name), p.Value) == 0);
        }

        static SqlException SqlError(int valNumber, string valMessage) {
            return SqlExceptionFactory.Create(valNumber, valMessage);
        }
        #endregion

        #region Procedures
        /// <summary>Runs the procedure and gives its rows (copies), or an empty list for a procedure that returns none.</summary>
        public static List<Dictionary<string, object>> Run(string valSpName, string valParams) {
            List<MemParam> vParams = ParseParams(valParams);
            lock (_Lock) {
                Enlist();
                if (string.Equals(valSpName, "Lib.Gp_List", StringComparison.OrdinalIgnoreCase)) {
                    return List(vParams);
                }
                Match vName = Regex.Match(valSpName ?? "", @"^(\w+)\.Gp_(\w+)$");
                string vSuffix = vName.Success ? Suffixes.FirstOrDefault(s => vName.Groups[2].Value.EndsWith(s, StringComparison.Ordinal)) : null;
                if (vSuffix == null || vName.Groups[2].Value.Length == vSuffix.Length) {
                    throw SqlError(2812, "No se encontró el procedimiento almacenado '" + valSpName + "'.");
                }
                string vTableName = vName.Groups[1].Value + "." + vName.Groups[2].Value.Substring(0, vName.Groups[2].Value.Length - vSuffix.Length);
                MemTable vTable = Table(vTableName);
                List<MemParam> vColumns = ColumnParams(vParams);
                switch (vSuffix) {
                    case "UPDFromFile":
                        // A row loaded from a data file is refused when its Codigo already stands in the table.
                        if (vTable.Rows.Any(r => Compare(Get(r, "Codigo"), ParamValue(vColumns, "Codigo")) == 0)) {
                            throw SqlError(2627, "Infracción de la restricción PRIMARY KEY o UNIQUE (Codigo). No se puede insertar una clave duplicada.");
                        }
                        Insert(vTable, vColumns);
                        break;
                    case "INS":
                        Insert(vTable, vColumns);
                        break;
                    case "INST":
                        Upsert(vTable, vColumns);
                        break;
                    case "UPD":
                        Update(vTable, vColumns, ParamValue(vParams, TimeStampParam));
                        break;
                    case "DEL":
                        Delete(vTable, vColumns, ParamValue(vParams, TimeStampParam));
                        break;
                    case "DelDet":
                        vTable.Rows.RemoveAll(r => Matches(r, vColumns));
                        break;
                    case "InsDet":
                        vTable.Rows.RemoveAll(r => Matches(r, vColumns));
                        InsertDetails(vTable, vColumns, (string)ParamValue(vParams, "XmlDataDetail"));
                        break;
                    case "GET":
                    case "SelDet":
                        return Copy(vTable.Rows.Where(r => Matches(r, vColumns)));
                    case "GetFk":
                        return GetFk(vTable, vColumns, (string)ParamValue(vParams, "XmlData"));
                    case "SCH":
                        return Search(vTable, vColumns, (string)ParamValue(vParams, "SQLWhere"), (string)ParamValue(vParams, "SQLOrderBy"), (string)ParamValue(vParams, "UseTopClausule"));
                }
                return new List<Dictionary<string, object>>();
            }
        }

        static List<Dictionary<string, object>> Copy(IEnumerable<Dictionary<string, object>> valRows) {
            return valRows.Select(r => new Dictionary<string, object>(r, StringComparer.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>Refuses valRow when another row than valReplaced has the same values in a key.</summary>
        static void CheckKeys(MemTable valTable, Dictionary<string, object> valRow, Dictionary<string, object> valReplaced) {
            foreach (string[] vKey in valTable.Keys) {
                if (valTable.Rows.Any(r => r != valReplaced && vKey.All(c => Compare(Get(r, c), Get(valRow, c)) == 0))) {
                    throw SqlError(2627, "Infracción de la restricción PRIMARY KEY o UNIQUE (" + string.Join(", ", vKey) + "). No se puede insertar una clave duplicada.");
                }
            }
        }

        static void Insert(MemTable valTable, List<MemParam> valColumns) {
            Dictionary<string, object> vRow = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (MemParam vColumn in valColumns) {
                vRow[vColumn.Name] = vColumn.Value;
            }
            CheckKeys(valTable, vRow, null);
            vRow[TimeStampColumn] = ++_RowVersion;
            valTable.Rows.Add(vRow);
        }

        /// <summary>Updates the row with the same primary key (the first key of the table, else the first column), or inserts it.</summary>
        static void Upsert(MemTable valTable, List<MemParam> valColumns) {
            string[] vKey = valTable.Keys.Count > 0 ? valTable.Keys[0] : new[] { valColumns[0].Name };
            Dictionary<string, object> vRow = valTable.Rows.FirstOrDefault(r => Matches(r, valColumns.Where(c => vKey.Contains(c.Name, StringComparer.OrdinalIgnoreCase))));
            if (vRow == null) {
                Insert(valTable, valColumns);
            } else {
                Write(valTable, vRow, valColumns);
            }
        }

        static void Write(MemTable valTable, Dictionary<string, object> valRow, List<MemParam> valColumns) {
            Dictionary<string, object> vNew = new Dictionary<string, object>(valRow, StringComparer.OrdinalIgnoreCase);
            foreach (MemParam vColumn in valColumns) {
                Set(vNew, vColumn.Name, vColumn.Value);
            }
            CheckKeys(valTable, vNew, valRow);
            foreach (KeyValuePair<string, object> vColumn in vNew) {
                valRow[vColumn.Key] = vColumn.Value;
            }
            valRow[TimeStampColumn] = ++_RowVersion;
        }

        /// <summary>The row is found by the row version it was read with; none means another user changed or deleted it.</summary>
        static void Update(MemTable valTable, List<MemParam> valColumns, object valTimeStamp) {
            Dictionary<string, object> vRow = valTable.Rows.FirstOrDefault(r => Compare(Get(r, TimeStampColumn), valTimeStamp) == 0);
            if (vRow == null) {
                throw SqlError(50000, "El registro ha sido modificado o eliminado por otro usuario.");
            }
            Write(valTable, vRow, valColumns);
        }

        static void Delete(MemTable valTable, List<MemParam> valColumns, object valTimeStamp) {
            List<Dictionary<string, object>> vRows = valTable.Rows.Where(r => Matches(r, valColumns)
                && (valTimeStamp == null || Compare(Get(r, TimeStampColumn), valTimeStamp) == 0)).ToList();
            if (vRows.Count == 0) {
                throw SqlError(50000, "El registro ha sido modificado o eliminado por otro usuario.");
            }
            vRows.ForEach(r => valTable.Rows.Remove(r));
        }

        /// <summary>Each GpDetail... element of the XML is one row, under the master key given as parameters.</summary>
        static void InsertDetails(MemTable valTable, List<MemParam> valMasterKey, string valXml) {
            if (LibString.IsNullOrEmpty(valXml, true)) {
                return;
            }
            foreach (XElement vDetail in XElement.Parse(valXml).Descendants().Where(e => e.Name.LocalName.StartsWith("GpDetail", StringComparison.Ordinal))) {
                List<MemParam> vColumns = vDetail.Elements().Select(e => new MemParam { Name = e.Name.LocalName, Type = "string", Value = e.Value }).ToList();
                vColumns.RemoveAll(c => valMasterKey.Any(k => string.Equals(k.Name, c.Name, StringComparison.OrdinalIgnoreCase)) || string.Equals(c.Name, TimeStampColumn, StringComparison.OrdinalIgnoreCase));
                Insert(valTable, valMasterKey.Concat(vColumns).ToList());
            }
        }

        static List<Dictionary<string, object>> GetFk(MemTable valTable, List<MemParam> valColumns, string valXml) {
            if (LibString.IsNullOrEmpty(valXml, true)) {
                return Copy(valTable.Rows.Where(r => Matches(r, valColumns)));
            }
            List<List<MemParam>> vKeys = XElement.Parse(valXml).DescendantsAndSelf(LibXml.RecordName)
                .Select(k => k.Elements().Select(e => new MemParam { Name = e.Name.LocalName, Value = e.Value }).ToList()).ToList();
            return Copy(valTable.Rows.Where(r => vKeys.Any(k => Matches(r, k))));
        }

        static List<Dictionary<string, object>> Search(MemTable valTable, List<MemParam> valColumns, string valWhere, string valOrderBy, string valUseTop) {
            IEnumerable<Dictionary<string, object>> vRows = Where(valTable.Rows.Where(r => Matches(r, valColumns)), valWhere);
            vRows = OrderBy(vRows, valOrderBy);
            if (valUseTop == "S") {
                vRows = vRows.Take(500);
            }
            List<Dictionary<string, object>> vResult = Copy(vRows);
            vResult.ForEach(r => r["ColControl"] = "COLPIVOTE");
            return vResult;
        }

        /// <summary>Lib.Gp_List: SELECT campos FROM nombreVista WHERE filtro ORDER BY orden.</summary>
        static List<Dictionary<string, object>> List(List<MemParam> valParams) {
            // The view's own definition is never applied, and its rows are the stored rows of the
            // table of that name. A SQL Server view may join, filter or compute columns.
            MemTable vTable = Table(TableOfView((string)ParamValue(valParams, "nombreVista")));
            string[] vFields = ((string)ParamValue(valParams, "campos") ?? "*").Split(',').Select(f => f.Trim()).ToArray();
            IEnumerable<Dictionary<string, object>> vRows = OrderBy(Where(vTable.Rows, (string)ParamValue(valParams, "filtro")), (string)ParamValue(valParams, "orden"));
            if (vFields.Contains("*")) {
                return Copy(vRows);
            }
            // A field the table lacks comes back as null in every row. SQL Server refuses such a
            // query with error 207, invalid column name.
            return vRows.Select(r => vFields.ToDictionary(f => f, f => Get(r, f), StringComparer.OrdinalIgnoreCase)).ToList();
        }
        #endregion

        #region Criteria
        /// <summary>A WHERE text of "column = literal" or "column LIKE literal" joined by AND.</summary>
        static IEnumerable<Dictionary<string, object>> Where(IEnumerable<Dictionary<string, object>> valRows, string valWhere) {
            if (LibString.IsNullOrEmpty(valWhere, true)) {
                return valRows;
            }
            var vConditions = Regex.Split(valWhere, @"\s+AND\s+", RegexOptions.IgnoreCase).Select(c => {
                // Only comparisons with =, <>, <, >, <=, >= or LIKE are read. A condition with IN,
                // IS NULL or BETWEEN raises error 102 here, though SQL Server runs it.
                Match vMatch = Regex.Match(c.Trim().Trim('(', ')'), @"^([\w\.\[\]]+)\s*(=|<>|>=|<=|>|<|\bLIKE\b)\s*(.+)$", RegexOptions.IgnoreCase);
                if (!vMatch.Success) {
                    throw SqlError(102, "Sintaxis incorrecta cerca de '" + c + "'.");
                }
                return new { Column = vMatch.Groups[1].Value.Split('.').Last().Trim('[', ']'), Op = vMatch.Groups[2].Value.ToUpperInvariant(), Value = Literal(vMatch.Groups[3].Value) };
            }).ToList();
            return valRows.Where(r => vConditions.All(c => Test(Get(r, c.Column), c.Op, c.Value))).ToList();
        }

        static bool Test(object valValue, string valOp, object valLiteral) {
            if (valOp == "LIKE") {
                // Only % and _ act as wildcards, because Regex.Escape turns brackets into plain
                // characters. In SQL Server, LIKE '[ab]%' matches text that starts with a or b;
                // here it matches only text that starts with the three characters [ab].
                string vPattern = "^" + Regex.Escape(LibXml.ToText(valLiteral)).Replace("%", ".*").Replace("_", ".") + "$";
                return Regex.IsMatch(LibXml.ToText(valValue).TrimEnd(), vPattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            int vCompare = Compare(valValue, valLiteral);
            switch (valOp) {
                case "=": return vCompare == 0;
                case "<>": return vCompare != 0;
                case ">": return vCompare > 0;
                case "<": return vCompare < 0;
                case ">=": return vCompare >= 0;
                default: return vCompare <= 0;
            }
        }

        /// <summary>A SQL literal: 'text' (quotes doubled inside) or a number.</summary>
        public static object Literal(string valText) {
            // A bare NULL comes back as the text NULL. So "col = NULL" matches a column that holds
            // that word in any case, while SQL Server with ANSI_NULLS on matches no row.
            string vText = valText.Trim();
            if (vText.StartsWith("N'")) {
                vText = vText.Substring(1);
            }
            if (vText.Length >= 2 && vText[0] == '\'' && vText[vText.Length - 1] == '\'') {
                return vText.Substring(1, vText.Length - 2).Replace("''", "'");
            }
            return vText;
        }

        static IEnumerable<Dictionary<string, object>> OrderBy(IEnumerable<Dictionary<string, object>> valRows, string valOrderBy) {
            if (LibString.IsNullOrEmpty(valOrderBy, true)) {
                return valRows;
            }
            IOrderedEnumerable<Dictionary<string, object>> vResult = null;
            foreach (string vPart in valOrderBy.Split(',')) {
                string[] vWords = vPart.Trim().Split(' ');
                string vColumn = vWords[0].Split('.').Last().Trim('[', ']');
                bool vDescending = vWords.Length > 1 && vWords[1].Equals("DESC", StringComparison.OrdinalIgnoreCase);
                Comparer<object> vComparer = Comparer<object>.Create(Compare);
                if (vResult == null) {
                    vResult = vDescending ? valRows.OrderByDescending(r => Get(r, vColumn), vComparer) : valRows.OrderBy(r => Get(r, vColumn), vComparer);
                } else {
                    vResult = vDescending ? vResult.ThenByDescending(r => Get(r, vColumn), vComparer) : vResult.ThenBy(r => Get(r, vColumn), vComparer);
                }
            }
            return vResult;
        }
        #endregion

        #region Direct table access
        /// <summary>
        /// The rows of the table that a module names (its spaces left out): the table of that name,
        /// or Tabla + name, in any schema; null when there is no such table.
        /// </summary>
        public static List<Dictionary<string, object>> RowsOfModule(string valModuleName) {
            string vName = valModuleName.Replace(" ", "");
            lock (_Lock) {
                string vTable = _Tables.Keys.FirstOrDefault(t => t.EndsWith("." + vName, StringComparison.OrdinalIgnoreCase))
                    ?? _Tables.Keys.FirstOrDefault(t => t.EndsWith(".Tabla" + vName, StringComparison.OrdinalIgnoreCase));
                return vTable == null ? null : Copy(_Tables[vTable].Rows);
            }
        }

        public static bool ExistsRecord(string valTable, string valParams) {
            List<MemParam> vFilter = ColumnParams(ParseParams(valParams));
            lock (_Lock) {
                return Table(valTable).Rows.Any(r => Matches(r, vFilter));
            }
        }

        public static bool ExistsValue(string valTable, string valField, string valSqlValue) {
            lock (_Lock) {
                return Table(valTable).Rows.Any(r => Compare(Get(r, valField), Literal(valSqlValue)) == 0);
            }
        }

        /// <summary>ISNULL(MAX(field), 0) + 1 over the rows that match the parameters.</summary>
        public static int NextConsecutive(string valTable, string valField, string valParams) {
            List<MemParam> vFilter = ColumnParams(ParseParams(valParams));
            lock (_Lock) {
                return Table(valTable).Rows.Where(r => Matches(r, vFilter))
                    .Select(r => (int)(AsNumber(Get(r, valField)) ?? 0)).DefaultIfEmpty(0).Max() + 1;
            }
        }

        /// <summary>Only DELETE FROM table [WHERE ...] is understood.</summary>
        public static int Execute(string valSql) {
            Match vMatch = Regex.Match(valSql ?? "", @"^\s*DELETE\s+(?:FROM\s+)?([\w\.]+)(?:\s+WHERE\s+(.+))?\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!vMatch.Success) {
                throw new NotSupportedException("The database stand-in runs only DELETE FROM <table> [WHERE ...].");
            }
            lock (_Lock) {
                Enlist();
                MemTable vTable = Table(vMatch.Groups[1].Value);
                List<Dictionary<string, object>> vRows = Where(vTable.Rows, vMatch.Groups[2].Success ? vMatch.Groups[2].Value : null).ToList();
                vRows.ForEach(r => vTable.Rows.Remove(r));
                return vRows.Count;
            }
        }
        #endregion
    }

    /// <summary>SqlException has no public constructor: this builds one as the client library does.</summary>
    internal static class SqlExceptionFactory {
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static SqlException Create(int valNumber, string valMessage) {
            ConstructorInfo vErrorCtor = typeof(SqlError).GetConstructors(AnyInstance).OrderByDescending(c => c.GetParameters().Length).First();
            object[] vArgs = vErrorCtor.GetParameters().Select(p => ErrorArgument(p, valNumber, valMessage)).ToArray();
            SqlError vError = (SqlError)vErrorCtor.Invoke(vArgs);
            SqlErrorCollection vErrors = (SqlErrorCollection)typeof(SqlErrorCollection).GetConstructors(AnyInstance).First(c => c.GetParameters().Length == 0).Invoke(null);
            typeof(SqlErrorCollection).GetMethod("Add", AnyInstance).Invoke(vErrors, new object[] { vError });
            MethodInfo vCreate = typeof(SqlException).GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
                .Where(m => m.Name == "CreateException" && m.GetParameters().Length >= 2 && m.GetParameters()[0].ParameterType == typeof(SqlErrorCollection))
                .OrderBy(m => m.GetParameters().Length).First();
            object[] vCreateArgs = vCreate.GetParameters().Select((p, i) => i == 0 ? vErrors : (p.ParameterType == typeof(string) ? "stand-in" : (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null))).ToArray();
            return (SqlException)vCreate.Invoke(null, vCreateArgs);
        }

        static object ErrorArgument(ParameterInfo valParameter, int valNumber, string valMessage) {
            Type vType = valParameter.ParameterType;
            string vName = valParameter.Name.ToLowerInvariant();
            if (vType == typeof(int)) {
                return vName.Contains("infonumber") || vName == "number" ? valNumber : 0;
            }
            if (vType == typeof(byte)) {
                // Every error gets class 14 and state 1 here. SQL Server reports 2627 at level 14,
                // but 2812 at level 16 and 102 at level 15, so code that reads SqlException.Class
                // sees other values.
                return vName.Contains("class") ? (byte)14 : (byte)1;
            }
            if (vType == typeof(string)) {
                return vName.Contains("message") || vName == "errormessage" ? valMessage : "";
            }
            return vType.IsValueType ? Activator.CreateInstance(vType) : null;
        }
    }
}
