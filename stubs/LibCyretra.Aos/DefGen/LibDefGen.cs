// Stand-in for the maker's framework (LibCyretra.Aos): only the members this tree calls.
using System;
using LibCyretra.Aos.Base;

namespace LibCyretra.Aos.DefGen {
    /// <summary>
    /// What the program's licence allows. This stand-in holds no licence, so the program runs as
    /// the demo: data may only be entered with dates up to today.
    /// </summary>
    public static class LibDefGen {
        public static bool ProgramIsDemo {
            get { return true; }
        }

        public static DateTime DateLimitForEnterData() {
            return LibDate.Today();
        }

        public static bool DateIsGreaterThanDateLimitForEnterData(DateTime valDate, bool valUnused, eAccionSR valAction) {
            return ProgramIsDemo && valDate.Date > DateLimitForEnterData();
        }

        static readonly LibProgramInfo _ProgramInfo = new LibProgramInfo();

        /// <summary>The program the shell runs; the shell sets its country and initials.</summary>
        public static LibProgramInfo ProgramInfo {
            get { return _ProgramInfo; }
        }

        static readonly LibDataBaseInfo _DataBaseInfo = new LibDataBaseInfo();

        /// <summary>The database the program works on; the shell says whether it is read-only.</summary>
        public static LibDataBaseInfo DataBaseInfo {
            get { return _DataBaseInfo; }
        }

        /// <summary>Advanced mode (maintenance of the bundled tables) is a setting of the shell; off unless it is set.</summary>
        public static bool ProgramIsInAdvancedWay { get; set; }

        public static string TooltipMessageDateRestrictionDemoProgram(string valFieldName) {
            return valFieldName + ": " + MessageDateRestrictionDemoProgram();
        }

        public static string MessageDateRestrictionDemoProgram() {
            return "Esta es una versión de demostración: no se pueden ingresar fechas posteriores al " + LibConvert.ToStr(DateLimitForEnterData()) + ".";
        }
    }

    public class LibDataBaseInfo {
        public bool IsReadOnlyRMDB { get; set; }
    }

    public class LibProgramInfo {
        public LibProgramInfo() {
            Country = "Ecuador";
            ProgramInitials = "CYRETRAEC";
        }

        public string Country { get; set; }

        public string ProgramInitials { get; set; }

        public bool IsCountryVenezuela() {
            return string.Equals(Country, "Venezuela", StringComparison.OrdinalIgnoreCase);
        }

        public bool IsCountryPeru() {
            return string.Equals(Country, "Peru", StringComparison.OrdinalIgnoreCase) || string.Equals(Country, "Perú", StringComparison.OrdinalIgnoreCase);
        }
    }

    public static class LibProduct {
        /// <summary>The product for Ecuador is the one whose initials end in EC.</summary>
        public static bool IsEcuadorProduct(string valProgramInitials) {
            return (valProgramInitials ?? "").EndsWith("EC", StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>The result of a record check in the view models.</summary>
    public class VMValidRecord {
        public bool IsValid { get; set; }
    }
}
