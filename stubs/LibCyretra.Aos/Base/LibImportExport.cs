// Stand-in for the maker's framework (LibCyretra.Aos): only the members this tree calls.
using System;
using System.IO;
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
