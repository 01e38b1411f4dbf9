// Stand-in for the maker's framework (LibCyretra.Aos): only the members this tree calls.
using System;

namespace LibCyretra.Aos.Base {
    public static class LibString {
        /// <summary>The part of valText from valStart (0-based) with at most valLength characters; null gives "".</summary>
        public static string Mid(string valText, int valStart, int valLength) {
            if (valText == null || valStart >= valText.Length) {
                return "";
            }
            return valText.Substring(valStart, Math.Min(valLength, valText.Length - valStart));
        }

        public static string Left(string valText, int valLength) {
            return Mid(valText, 0, valLength);
        }

        public static string Right(string valText, int valLength) {
            string vText = valText ?? "";
            return vText.Substring(Math.Max(0, vText.Length - valLength));
        }

        public static int Len(this string valText) {
            return valText == null ? 0 : valText.Length;
        }

        public static string Trim(string valText) {
            return valText == null ? "" : valText.Trim();
        }

        public static bool IsNullOrEmpty(string valText) {
            return string.IsNullOrEmpty(valText);
        }

        public static bool IsNullOrEmpty(this string valText, bool valTrimFirst) {
            return string.IsNullOrEmpty(valTrimFirst ? Trim(valText) : valText);
        }

        public static string[] Split(string valLine, string valSeparator) {
            return Split(valLine, valSeparator, false);
        }

        /// <summary>Cuts the line at each separator; with valRemoveEmpty the empty pieces are left out.</summary>
        public static string[] Split(string valLine, string valSeparator, bool valRemoveEmpty) {
            return (valLine ?? "").Split(new[] { valSeparator }, valRemoveEmpty ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);
        }
    }
}
