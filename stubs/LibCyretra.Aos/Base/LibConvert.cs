// Stand-in for the maker's framework (LibCyretra.Aos): only the members this tree calls.
using System;
using System.Globalization;
using System.Xml.Linq;

namespace LibCyretra.Aos.Base {
    /// <summary>Conversions between the text of files, XML and database values; dates are written day first.</summary>
    public static class LibConvert {
        public const string DateFormat = "dd/MM/yyyy";
        static readonly string[] DateFormats = { "dd/MM/yyyy", "d/M/yyyy", "dd/MM/yyyy HH:mm:ss", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyyMMdd" };

        /// <summary>The date as the database keeps it: the time of day is dropped.</summary>
        public static DateTime DateToDbValue(DateTime valDate) {
            return valDate.Date;
        }

        public static int DbValueToEnum(string valDbValue) {
            return ToInt(valDbValue);
        }

        public static string EnumToDbValue(int valEnumValue) {
            return valEnumValue.ToString(CultureInfo.InvariantCulture);
        }

        public static bool SNToBool(this string valValue) {
            string vValue = LibString.Trim(valValue).ToUpperInvariant();
            return vValue == "S" || vValue == "TRUE" || vValue == "1";
        }

        public static string BoolToSN(bool valValue) {
            return valValue ? "S" : "N";
        }

        public static int ToInt(string valValue) {
            decimal vResult;
            return decimal.TryParse(LibString.Trim(valValue), NumberStyles.Any, CultureInfo.InvariantCulture, out vResult) ? (int)vResult : 0;
        }

        public static int ToInt(int valValue) {
            return valValue;
        }

        public static string ToStr(this decimal valValue, int valDecimals) {
            return Math.Round(valValue, valDecimals).ToString("F" + valDecimals, CultureInfo.InvariantCulture);
        }

        public static decimal ToDec(this string valValue) {
            string vValue = LibString.Trim(valValue);
            if (vValue.Contains(",") && !vValue.Contains(".")) {
                vValue = vValue.Replace(",", ".");
            }
            decimal vResult;
            return decimal.TryParse(vValue, NumberStyles.Any, CultureInfo.InvariantCulture, out vResult) ? vResult : 0;
        }

        public static bool TryToDate(string valValue, out DateTime refDate) {
            return DateTime.TryParseExact(LibString.Trim(valValue), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out refDate);
        }

        /// <summary>Text that is no date gives the empty date.</summary>
        public static DateTime ToDate(string valValue) {
            DateTime vResult;
            return TryToDate(valValue, out vResult) ? vResult : LibDate.EmptyDate();
        }

        public static DateTime ToDate(XElement valElement) {
            return valElement == null ? LibDate.EmptyDate() : ToDate(valElement.Value);
        }

        public static string ToStr(DateTime valDate) {
            return valDate.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        public static string ToStr(int valValue) {
            return valValue.ToString(CultureInfo.InvariantCulture);
        }

    }

    public static class LibDate {
        public static DateTime Today() {
            return DateTime.Today;
        }

        /// <summary>The date that stands for "no date" (SQL Server's 01/01/1900).</summary>
        public static DateTime EmptyDate() {
            return new DateTime(1900, 1, 1);
        }

        public static bool IsDate(string valValue) {
            DateTime vDate;
            return LibConvert.TryToDate(valValue, out vDate);
        }
    }

    public static class LibConvertExtensions {
        public static DateTime ToDate(this string valValue) {
            return LibConvert.ToDate(valValue);
        }

        public static DateTime ToDate(this XElement valElement) {
            return LibConvert.ToDate(valElement);
        }

        public static decimal ToDec(this XElement valElement, int valDecimals) {
            return Math.Round(valElement == null ? 0 : LibConvert.ToDec(valElement.Value), valDecimals);
        }
    }
}
