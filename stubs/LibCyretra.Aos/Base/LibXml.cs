// Stand-in for the maker's framework (LibCyretra.Aos): only the members this tree calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace LibCyretra.Aos.Base {
    /// <summary>Rows travel as &lt;GpData&gt;&lt;GpResult&gt;&lt;Column&gt;value&lt;/Column&gt;...&lt;/GpResult&gt;...&lt;/GpData&gt;.</summary>
    public static class LibXml {
        public const string MainName = "GpData";
        public const string RecordName = "GpResult";

        public static XElement ToXElement(this XmlDocument valDocument) {
            if (valDocument == null || valDocument.DocumentElement == null) {
                return null;
            }
            return XElement.Parse(valDocument.OuterXml);
        }

        public static XElement ValueToXElement(object valValue, string valName) {
            return new XElement(MainName, new XElement(RecordName, new XElement(valName, ToText(valValue))));
        }

        /// <summary>The value of the first element named valName, or "" when there is none.</summary>
        public static string GetPropertyString(XElement valElement, string valName) {
            XElement vFound = valElement == null ? null : valElement.DescendantsAndSelf(valName).FirstOrDefault();
            return vFound == null ? "" : vFound.Value;
        }

        /// <summary>The text the framework writes for a value: dates day first, numbers invariant.</summary>
        public static string ToText(object valValue) {
            if (valValue == null) {
                return "";
            }
            if (valValue is DateTime) {
                return LibConvert.ToStr((DateTime)valValue);
            }
            if (valValue is bool) {
                return LibConvert.BoolToSN((bool)valValue);
            }
            return Convert.ToString(valValue, CultureInfo.InvariantCulture);
        }

        public static XmlDocument ToXmlDocument(XElement valElement) {
            XmlDocument vResult = new XmlDocument();
            if (valElement != null) {
                vResult.LoadXml(valElement.ToString(SaveOptions.DisableFormatting));
            }
            return vResult;
        }
    }

    /// <summary>Reads fields of the records (GpResult elements) of an XML document by row and name.</summary>
    public class LibXmlDataParse {
        readonly List<XElement> _Records;

        public LibXmlDataParse(XmlReader valReader) : this(XElement.Load(valReader)) {
        }

        public LibXmlDataParse(XmlDocument valDocument) : this(LibXml.ToXElement(valDocument)) {
        }

        LibXmlDataParse(XElement valRoot) {
            _Records = valRoot == null ? new List<XElement>() : valRoot.DescendantsAndSelf(LibXml.RecordName).ToList();
            if (_Records.Count == 0 && valRoot != null) {
                _Records.Add(valRoot);
            }
        }

        string GetText(int valRow, string valName) {
            if (valRow < 0 || valRow >= _Records.Count) {
                return null;
            }
            XElement vField = _Records[valRow].Element(valName);
            return vField == null ? null : vField.Value;
        }

        public string GetString(int valRow, string valName) {
            return GetString(valRow, valName, "");
        }

        public int GetInt(int valRow, string valName) {
            return GetInt(valRow, valName, 0);
        }

        public bool GetBool(int valRow, string valName) {
            return GetBool(valRow, valName, false);
        }

        public string GetString(int valRow, string valName, string valDefault) {
            return GetText(valRow, valName) ?? valDefault;
        }

        public int GetInt(int valRow, string valName, int valDefault) {
            string vText = GetText(valRow, valName);
            return LibString.IsNullOrEmpty(vText, true) ? valDefault : LibConvert.ToInt(vText);
        }

        public decimal GetDecimal(int valRow, string valName, decimal valDefault) {
            string vText = GetText(valRow, valName);
            return LibString.IsNullOrEmpty(vText, true) ? valDefault : LibConvert.ToDec(vText);
        }

        public DateTime GetDateTime(int valRow, string valName, DateTime valDefault) {
            DateTime vResult;
            return LibConvert.TryToDate(GetText(valRow, valName), out vResult) ? vResult : valDefault;
        }

        public bool GetBool(int valRow, string valName, bool valDefault) {
            string vText = GetText(valRow, valName);
            return LibString.IsNullOrEmpty(vText, true) ? valDefault : LibConvert.SNToBool(vText);
        }
    }

    /// <summary>The outcome of an import: a title and one detail per record that needs telling.</summary>
    public class LibXmlResult {
        readonly XElement _Result = new XElement("LibXmlResult");

        public void AddTitle(string valTitle) {
            _Result.SetAttributeValue("Title", valTitle);
        }

        public void AddDetailWithAttribute(string valKey, string valText) {
            AddDetailWithAttribute(valKey, valText, eXmlResultType.Information);
        }

        public void AddDetailWithAttribute(string valKey, string valText, eXmlResultType valType) {
            _Result.Add(new XElement("Detail", new XAttribute("Key", valKey ?? ""), new XAttribute("Type", valType), valText));
        }

        public IEnumerable<XElement> Details {
            get { return _Result.Elements("Detail"); }
        }

        public override string ToString() {
            return _Result.ToString();
        }
    }

    public class LibResponse {
        public bool Success { get; set; }
    }
}
