// Stand-in for the maker's framework (LibCyretra.Aos): only the members this tree calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace LibCyretra.Aos.Base {
    public enum eExportDelimiterType { TabDelimited, Tab, TabReturns, ConTabuladores, Pipe, Comma }

    public static class LibEExportDelimiterType {
        public static string ToDelimiter(eExportDelimiterType valType) {
            switch (valType) {
                case eExportDelimiterType.Pipe: return "|";
                case eExportDelimiterType.Comma: return ",";
                default: return "\t";
            }
        }
    }

}

namespace LibCyretra.Aos.UI.Wpf {
    using LibCyretra.Aos.Base;
    using LibCyretra.Aos.Catching;

    /// <summary>
    /// Runs an import class (ILibImpExp) on a delimited file: reads it into records, checks each one,
    /// and saves those that pass. The messages of the records refused are kept in LastErrors.
    /// </summary>
    public static class LibImportExport {
        [ThreadStatic]
        static string _LastErrors;

        public static string LastErrors {
            get { return _LastErrors ?? ""; }
        }

        public static LibXmlResult ImportFile(string valPathFile, ILibImpExp valImpExp, string valSeparator, LibProgressManager valManager, bool valShowMessage) {
            XElement vRecords = XElement.Load(valImpExp.ImportFile(valPathFile, valSeparator));
            XmlDocument vAccepted = new XmlDocument();
            vAccepted.LoadXml("<" + LibXml.MainName + "/>");
            StringBuilder vErrors = new StringBuilder();
            foreach (XElement vRecord in vRecords.Elements()) {
                valImpExp.VerifyIntegrityOfRecord(new XElement(vRecords.Name, vRecord).CreateReader(), vAccepted, vErrors);
            }
            _LastErrors = vErrors.ToString();
            return valImpExp.AddRecord(new XmlNodeReader(vAccepted), valManager, valShowMessage);
        }

        /// <summary>
        /// Writes the rows of the module's table (named as the module, or Tabla + module) to the file,
        /// each value in the column that the import class reads it from; a value that holds the
        /// separator goes in double quotes. The file's folder is created when missing; a module with
        /// no table is refused and nothing is written.
        /// </summary>
        public static int ExportFile(string valPathFile, string valModuleName, ILibImpExp valImpExp, string valSeparator) {
            List<Dictionary<string, object>> vRows = LibCyretra.Aos.Dal.MemDatabase.RowsOfModule(valModuleName);
            if (vRows == null) {
                throw new CyretraException("No hay tabla para exportar " + valModuleName + ".");
            }
            string[] vColumns = ColumnsOf(valImpExp, valSeparator);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(valPathFile)));
            File.WriteAllLines(valPathFile, vRows.Select(r => string.Join(valSeparator, vColumns.Select(c => {
                object vValue;
                string vText = c != null && r.TryGetValue(c, out vValue) ? LibXml.ToText(vValue) : "";
                return vText.Contains(valSeparator) || vText.StartsWith("\"") ? "\"" + vText.Replace("\"", "\"\"") + "\"" : vText;
            }))), Encoding.Default);
            return vRows.Count;
        }

        /// <summary>The field that the import class takes from each column, found by importing one line of numbered marks.</summary>
        static string[] ColumnsOf(ILibImpExp valImpExp, string valSeparator) {
            const int vMaxColumns = 30;
            string vProbe = Path.GetTempFileName();
            try {
                File.WriteAllText(vProbe, string.Join(valSeparator, Enumerable.Range(0, vMaxColumns).Select(i => "#" + i)), Encoding.Default);
                XElement vRecord = XElement.Load(valImpExp.ImportFile(vProbe, valSeparator)).Elements().First();
                string[] vResult = new string[vMaxColumns];
                foreach (XElement vField in vRecord.Elements().Where(e => e.Value.StartsWith("#"))) {
                    vResult[LibConvert.ToInt(vField.Value.Substring(1))] = vField.Name.LocalName;
                }
                return vResult.Take(Array.FindLastIndex(vResult, c => c != null) + 1).ToArray();
            } finally {
                File.Delete(vProbe);
            }
        }

        /// <summary>Installs a table's data from its file; false when the file is not there.</summary>
        public static bool InstallData(string valPathFile, string valTitle, ILibImpExp valImpExp, string valSeparator) {
            if (!File.Exists(valPathFile)) {
                return false;
            }
            ImportFile(valPathFile, valImpExp, valSeparator, new LibProgressManager(), false);
            return true;
        }

        /// <summary>Installs the data again over what the table holds, telling the user when it ends.</summary>
        public static bool ReInstallData(string valPathFile, string valTitle, ILibImpExp valImpExp, string valSeparator) {
            if (!File.Exists(valPathFile)) {
                return false;
            }
            ImportFile(valPathFile, valImpExp, valSeparator, new LibProgressManager(), true);
            return true;
        }
    }
}
