// Stand-in for the maker's framework (LibCyretra.Aos): only the members this tree calls.
using System;
using System.Data.SqlClient;

namespace LibCyretra.Aos.Catching {
    public enum eExceptionManagementType { Controlled, Validation, Alert, Uncontrolled }

    /// <summary>An error the program reports to the user with its own message.</summary>
    [Serializable]
    public class CyretraException : Exception {
        public CyretraException(string valMessage) : this(valMessage, eExceptionManagementType.Controlled) {
        }

        public CyretraException(string valMessage, eExceptionManagementType valType) : this(valMessage, valType, null) {
        }

        public CyretraException(string valMessage, eExceptionManagementType valType, Exception valInner) : base(valMessage, valInner) {
            ManagementType = valType;
        }

        public eExceptionManagementType ManagementType { get; private set; }
    }

    /// <summary>A record refused by the field checks; the message lists every failed check.</summary>
    [Serializable]
    public class CyretraValidationException : CyretraException {
        public CyretraValidationException(string valMessage) : base(valMessage, eExceptionManagementType.Validation) {
        }
    }

    /// <summary>An action refused with a notice to the user.</summary>
    [Serializable]
    public class CyretraAlertException : CyretraException {
        public CyretraAlertException(string valMessage) : base(valMessage, eExceptionManagementType.Alert) {
        }
    }

    /// <summary>A branch the programmer has not written.</summary>
    [Serializable]
    public class ProgrammerMissingCodeException : CyretraException {
        public ProgrammerMissingCodeException() : base("Falta código del programador.", eExceptionManagementType.Uncontrolled) {
        }
    }

    public static class LibExceptionMng {
        /// <summary>True for SQL Server's duplicate key errors (2627 constraint, 2601 unique index).</summary>
        public static bool IsPrimaryKeyViolation(this SqlException valException) {
            return valException != null && (valException.Number == 2627 || valException.Number == 2601);
        }
    }
}
