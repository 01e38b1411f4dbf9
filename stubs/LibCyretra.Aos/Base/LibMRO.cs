// Stand-in for the maker's framework (LibCyretra.Aos): only the members this tree calls.
using System;
using System.Text;

namespace LibCyretra.Aos.Base {
    /// <summary>
    /// Base of the business and data classes: collects validation messages and says whether the
    /// components run through remoting (never, in this stand-in: every component is local).
    /// </summary>
    public class LibMRO {
        readonly StringBuilder _Information = new StringBuilder();

        public StringBuilder Information {
            get { return _Information; }
        }

        public bool WorkWithRemoting {
            get { return false; }
        }

        /// <summary>Only called when WorkWithRemoting is true, which this stand-in never is.</summary>
        public object RegisterType() {
            throw new NotSupportedException("Remoting is not part of this stand-in.");
        }

        public void ClearValidationInfo() {
            _Information.Length = 0;
        }

        public void BuildValidationInfo(string valMessage) {
            if (!LibString.IsNullOrEmpty(valMessage, true)) {
                _Information.AppendLine(valMessage);
            }
        }

        public string MsgRequiredField(string valFieldName) {
            return LibResText.InfoRequiredField(valFieldName);
        }

        public string MsgFieldValueAlreadyExist(string valFieldName, object valValue) {
            return "El valor " + LibXml.ToText(valValue) + " del campo " + valFieldName + " ya existe.";
        }
    }

    public static class LibResText {
        public static string InfoRequiredField(string valFieldName) {
            return "El campo " + valFieldName + " es requerido.";
        }

        public static string InfoInvalidFieldValue(string valFieldName) {
            return "El valor del campo " + valFieldName + " no es válido.";
        }
    }

    public static class LibResMsg {
        public static string InfoForeignKeyCanNotBeDeleted(string valDependencies) {
            return "No se puede eliminar el registro porque está siendo usado en:" + Environment.NewLine + valDependencies;
        }
    }
}
