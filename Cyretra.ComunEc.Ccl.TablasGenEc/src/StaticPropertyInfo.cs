using System;

namespace Cyretra.ComunEc.Ccl.TablasGenEc {
    /// <summary>
    /// Describes one field of a table: its name (XML element and column name) and its 0-based
    /// column in a delimited import file.
    /// </summary>
    public sealed class StaticPropertyInfo {
        readonly string _Name;
        readonly int _OrdinalPosition;

        public StaticPropertyInfo(string initName, int initOrdinalPosition) {
            _Name = initName;
            _OrdinalPosition = initOrdinalPosition;
        }

        public string Name {
            get { return _Name; }
        }

        public int OrdinalPosition {
            get { return _OrdinalPosition; }
        }
    }
}
