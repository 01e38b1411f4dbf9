// Stand-in for the maker's framework (LibCyretra.Aos): the report of a list and the MEF contracts
// of the value installers. The report engine is not rebuilt: a report gives its rows.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using System.Xml;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Report;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.UI.Mvvm.Helpers;

namespace LibCyretra.Aos.ARRpt.Reports {
    public interface ILibRpt {
        /// <summary>The rows that the report prints.</summary>
        XmlDocument Data();
    }

    /// <summary>The columns of a list: the properties of a row type that carry LibGridColum.</summary>
    public class LibCollFieldFormatForGrid {
        public LibCollFieldFormatForGrid() : this(null) {
        }

        public LibCollFieldFormatForGrid(Type valRowType) {
            Columns = valRowType == null ? new List<string>() : valRowType.GetProperties()
                .Where(p => p.GetCustomAttributes(typeof(LibGridColumAttribute), true).Length > 0).Select(p => p.Name).ToList();
        }

        public List<string> Columns { get; private set; }
    }

    /// <summary>A list report: the rows of the search procedure that the report info names for the module.</summary>
    public class LibGenericList : ILibRpt {
        readonly string _ModuleName;
        readonly ILibReportInfo _ReportInfo;
        readonly LibGpParams _Params;

        public LibGenericList(string valModuleName, ILibReportInfo valReportInfo, LibCollFieldFormatForGrid valFieldsFormat, LibGpParams valParams) {
            _ModuleName = valModuleName;
            _ReportInfo = valReportInfo;
            _Params = valParams ?? new LibGpParams();
        }

        public string SpSearchName {
            get {
                Dictionary<string, string> vInfo;
                if (!_ReportInfo.PropertiesForReportList.TryGetValue(_ModuleName, out vInfo)) {
                    throw new Catching.CyretraException("No hay informe para el módulo " + _ModuleName + ".");
                }
                return vInfo["SpSearchName"];
            }
        }

        public XmlDocument Data() {
            return new LibDatabase().LoadForConnect(SpSearchName, _Params.Get(), 30);
        }
    }
}

namespace LibCyretra.Aos.Brl.Contracts {
    /// <summary>A part that installs a table's values from its file; the shell finds it through MEF.</summary>
    public interface ILibMefInstallValues {
        bool InstallFromFile();
    }

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class LibMefInstallValuesMetadataAttribute : ExportAttribute {
        public LibMefInstallValuesMetadataAttribute(Type valComponentType) : base(typeof(ILibMefInstallValues)) {
            ComponentType = valComponentType;
        }

        public Type ComponentType { get; private set; }
    }
}
