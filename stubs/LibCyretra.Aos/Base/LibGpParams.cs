// Stand-in for the maker's framework (LibCyretra.Aos): only the members this tree calls.
using System;
using System.Globalization;
using System.Text;
using System.Xml.Linq;

namespace LibCyretra.Aos.Base {
    /// <summary>
    /// Parameters of a procedure call, kept as XML: &lt;GpParams&gt;&lt;param nombre="" tipo="" valor=""/&gt;...&lt;/GpParams&gt;.
    /// </summary>
    public class LibGpParams {
        public const string ReturnName = "ReturnValue";
        readonly XElement _Params = new XElement("GpParams");

        void Add(string valName, string valType, string valValue) {
            _Params.Add(new XElement("param", new XAttribute("nombre", valName), new XAttribute("tipo", valType), new XAttribute("valor", valValue ?? "")));
        }

        public void AddReturn() {
            Add(ReturnName, "return", "");
        }

        /// <summary>A varchar parameter: the value is cut to valLength, as the database would.</summary>
        public void AddInString(string valName, string valValue, int valLength) {
            Add(valName, "string", LibString.Mid(valValue, 0, valLength));
        }

        public void AddInInteger(string valName, int valValue) {
            Add(valName, "int", valValue.ToString(CultureInfo.InvariantCulture));
        }

        public void AddInDateTime(string valName, DateTime valValue) {
            Add(valName, "datetime", valValue.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
        }

        public void AddInTimestamp(string valName, long valValue) {
            Add(valName, "timestamp", valValue.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>The session's date format for SET DATEFORMAT: day first.</summary>
        public void AddInDateFormat(string valName) {
            Add(valName, "dateformat", "dmy");
        }

        public void AddInEnum(string valName, string valDbValue) {
            Add(valName, "string", valDbValue);
        }

        public void AddInDecimal(string valName, decimal valValue, int valDecimals) {
            Add(valName, "decimal", Math.Round(valValue, valDecimals).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>Booleans go to the database as the char 'S' or 'N'.</summary>
        public void AddInBoolean(string valName, bool valValue) {
            Add(valName, "string", LibConvert.BoolToSN(valValue));
        }

        public void AddInXml(string valName, XElement valValue) {
            Add(valName, "xml", valValue == null ? "" : valValue.ToString(SaveOptions.DisableFormatting));
        }

        public StringBuilder Get() {
            return new StringBuilder(_Params.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>A parameter list that holds the one string parameter.</summary>
        public StringBuilder ToXmlParamStr(string valName, string valValue, int valLength) {
            LibGpParams vParams = new LibGpParams();
            vParams.AddInString(valName, valValue, valLength);
            return vParams.Get();
        }
    }
}
