// Stand-in for the maker's framework (LibCyretra.Aos): only the members this tree calls.
using System;
using System.IO;

namespace LibCyretra.Aos.Base {
    /// <summary>
    /// Where the program keeps the data files of its tables: the folder Tablas beside the program,
    /// unless the setting WorkPath points elsewhere.
    /// </summary>
    public static class LibWorkPaths {
        static string _WorkPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tablas");

        /// <summary>The folder of the program.</summary>
        public static string ProgramDir {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>The folder of the tables' data files that are not one country's.</summary>
        public static string TablesDir {
            get { return PathOfCommonTablesForCountry(""); }
        }

        public static string WorkPath {
            get { return _WorkPath; }
            set { _WorkPath = value; }
        }

        /// <summary>The tables shared by the modules: Tablas/Comun, or Tablas/Comun/&lt;country&gt; for one country's.</summary>
        public static string PathOfCommonTablesForCountry(string valCountry = "") {
            return Path.Combine(Path.Combine(WorkPath, "Comun"), valCountry ?? "");
        }

        public static string PathOfTablesForCountry(string valCountry) {
            return Path.Combine(WorkPath, valCountry ?? "");
        }
    }
}
