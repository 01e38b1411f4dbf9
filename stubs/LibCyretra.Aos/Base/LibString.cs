// Stand-in for the maker's framework (LibCyretra.Aos): only the members this tree calls.
using System;
using System.Collections.Generic;
using System.Linq;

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

        /// <summary>
        /// Cuts the line at each separator; a value in double quotes (as an export writes one that
        /// holds the separator) is read whole, its doubled quotes as one. With valRemoveEmpty the
        /// empty pieces are left out.
        /// </summary>
        public static string[] Split(string valLine, string valSeparator, bool valRemoveEmpty) {
            string[] vPieces = (valLine ?? "").Split(new[] { valSeparator }, StringSplitOptions.None);
            List<string> vResult = new List<string>();
            for (int i = 0; i < vPieces.Length; i++) {
                string vValue = vPieces[i];
                if (vValue.StartsWith("\"")) {
                    while (!IsQuoted(vValue) && i + 1 < vPieces.Length) {
                        vValue += valSeparator + vPieces[++i];
                    }
                    if (IsQuoted(vValue)) {
                        vValue = vValue.Substring(1, vValue.Length - 2).Replace("\"\"", "\"");
                    }
                }
                if (!valRemoveEmpty || vValue.Length > 0) {
                    vResult.Add(vValue);
                }
            }
            return vResult.ToArray();
        }

        /// <summary>A value that opens and closes its double quotes (an even number of them).</summary>
        static bool IsQuoted(string valValue) {
            return valValue.Length > 1 && valValue.EndsWith("\"") && valValue.Count(c => c == '"') % 2 == 0;
        }
    }
}
