// Stand-in for the maker's framework (LibCyretra.Aos): only the members this tree calls.
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace LibCyretra.Aos.Base {
    public interface ILibDataFKSearch {
        bool ConnectFk(ref XmlDocument refResulset, eProcessMessageType valType, string valProcessMessage, StringBuilder valXmlParamsExpression);
    }

    public interface ILibDataComponent<T1, T2> {
        LibResponse CanBeChoosen(T1 refRecord, eAccionSR valAction);
        LibResponse Delete(T1 refRecord);
        T2 GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters);
        LibResponse Insert(T1 refRecord);
        XElement QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters);
        LibResponse Update(T1 refRecord);
        bool ValidateAll(T1 refRecords, eAccionSR valAction, StringBuilder refErrorMessage);
        LibResponse SpecializedUpdate(T1 refRecord, string valProcessMessage);
    }

    public interface ILibDataComponentWithSearch<T1, T2> : ILibDataComponent<T1, T2>, ILibDataFKSearch {
    }

    public interface ILibDataDetailComponent<T1, T2> {
        T2 GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters);
        LibResponse Insert(T1 refRecord, XmlReader valExtended);
    }

    public interface ILibDataImport {
        LibXmlResult Import(XmlReader refRecord, LibProgressManager valManager, bool valShowMessage);
    }

    /// <summary>What a list or picker asks of a business class.</summary>
    public interface ILibPdn {
        bool CanBeChoosen(string valCallingModule, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow);
        bool GetDataForList(string valCallingModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression);
        XElement GetFk(string valCallingModule, StringBuilder valParameters);
    }

    public interface ILibBusinessComponent<T1, T2> {
        LibResponse DoAction(T1 refRecord, eAccionSR valAction, XmlReader valExtended = null);
        T2 GetData(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters);
        XElement QueryInfo(eProcessMessageType valType, string valProcessMessage, StringBuilder valParameters);
        bool CanBeChoosen(T1 refRecord, eAccionSR valAction);
    }

    public interface ILibBusinessComponentWithSearch<T1, T2> : ILibBusinessComponent<T1, T2> {
        bool GetDataFromModule(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression);
    }

    /// <summary>Reads a delimited file into records, checks each one and saves them.</summary>
    public interface ILibImpExp {
        XmlReader ImportFile(string valPathFile, string valSeparator);
        LibXmlResult AddRecord(XmlReader refRecord, LibProgressManager refManager, bool valShowMessage);
        bool VerifyIntegrityOfRecord(XmlReader valRecord, XmlDocument refXmlDocResult, StringBuilder refErrorMessage);
    }

    /// <summary>What an outside program asks of a table's wrapper: pick a row, or run its menu.</summary>
    public interface IWrpCs {
        string Choose(string vfwParamInitializationList, string vfwParamFixedList);
        void Execute(string vfwAction);
    }

    /// <summary>An entry point that the shell's menu runs.</summary>
    public interface ILibMenu {
        void Ejecuta(eAccionSR valAction, int valUseInterop);
    }
}

namespace LibCyretra.Aos.Base.Report {
    public interface ILibReportInfo {
        Dictionary<string, Dictionary<string, string>> PropertiesForReportList { get; }
    }
}
