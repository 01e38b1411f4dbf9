// Stand-in for the maker's framework (LibCyretra.Aos): only the members this tree calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;

namespace LibCyretra.Aos.Base {
    /// <summary>Progress of a long process; a caller may ask it to stop. No progress bar is shown here.</summary>
    public class LibProgressManager {
        public bool CancellationPending { get; set; }

        public void ReportProgress(int valProgress, string valTitle, string valMessage, bool valShowFinalMessage) {
        }
    }

    /// <summary>The identity the host puts on the thread principal: its Login names the operator.</summary>
    [Serializable]
    public class CustomIdentity : IIdentity {
        public CustomIdentity(string valLogin) {
            Login = valLogin;
        }

        public string Login { get; private set; }

        public string Name {
            get { return Login; }
        }

        public string AuthenticationType {
            get { return "Cyretra"; }
        }

        public bool IsAuthenticated {
            get { return !LibString.IsNullOrEmpty(Login, true); }
        }
    }

    public static class StreamReaderSequence {
        /// <summary>The lines of the reader, read as they are asked for; the reader is closed when they have been read.</summary>
        public static IEnumerable<string> Lines(this StreamReader valReader) {
            using (valReader) {
                string vLine;
                while ((vLine = valReader.ReadLine()) != null) {
                    yield return vLine;
                }
            }
        }
    }

    public static class LibImportData {
        public static DateTime ToDate(string valValue) {
            return LibConvert.ToDate(valValue);
        }
    }
}
