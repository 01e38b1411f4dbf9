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

        public static string MessageDateRestrictionDemoProgram() {
            return "Esta es una versión de demostración: no se pueden ingresar fechas posteriores al " + LibConvert.ToStr(DateLimitForEnterData()) + ".";
        }
    }

    /// <summary>The result of a record check in the view models.</summary>
    public class VMValidRecord {
        public bool IsValid { get; set; }
    }
}
