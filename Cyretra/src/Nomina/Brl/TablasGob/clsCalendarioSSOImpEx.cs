using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.DefGen;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Dal.TablasGob;

namespace Cyretra.Nomina.Brl.TablasGob {
    /// <summary>
    /// Imports the data file of the CalendarioSSO table (CalendarioSSO.txt): one period a line, the
    /// columns PeriodoDesde, PeriodoHasta (dates, day first: dd/MM/yyyy), CantidadDesemanas and
    /// MesQueCorresponde (the month's number, 1 to 12), cut at the separator the caller gives.
    /// </summary>
    public class clsCalendarioSSOImpEx : LibMRO, ILibImpExp {
        ILibDataImport _Db;

        public clsCalendarioSSOImpEx() {
        }

        /// <summary>
        /// A remote data component when working through remoting, else a local clsCalendarioSSODat.
        /// </summary>
        void RegistraCliente() {
            if (WorkWithRemoting) {
                _Db = (ILibDataImport)RegisterType();
            } else {
                _Db = new clsCalendarioSSODat();
            }
        }

        LibXmlResult ILibImpExp.AddRecord(XmlReader refRecord, LibProgressManager refManager, bool valShowMessage) {
            RegistraCliente();
            return _Db.Import(refRecord, refManager, valShowMessage);
        }

        /// <summary>
        /// The file is read with the system's default code page, as the program writes it. A
        /// missing column gives "" and further columns are left out.
        /// </summary>
        XmlReader ILibImpExp.ImportFile(string valPathFile, string valSeparator) {
            XElement vRecords;
            using (StreamReader vReader = new StreamReader(valPathFile, Encoding.Default)) {
                vRecords = new XElement("GpData",
                    from vLine in vReader.Lines()
                    let vItems = LibString.Split(vLine, valSeparator, false)
                    select new XElement("GpResult",
                        new XElement("PeriodoDesde", ObtenerItemStringSiExisteColumna(vItems, 0)),
                        new XElement("PeriodoHasta", ObtenerItemStringSiExisteColumna(vItems, 1)),
                        new XElement("CantidadDesemanas", ObtenerItemStringSiExisteColumna(vItems, 2)),
                        new XElement("MesQueCorresponde", ObtenerItemStringSiExisteColumna(vItems, 3))));
            }
            return vRecords.CreateReader();
        }

        string ObtenerItemStringSiExisteColumna(string[] valItems, int valIndex) {
            if (valItems != null && valIndex < valItems.Length) {
                return valItems[valIndex];
            } else {
                return "";
            }
        }

        /// <summary>
        /// Appends the record to refXmlDocResult when both dates are dates not past the limit for
        /// entering data, the weeks are not zero and the month is one of the twelve; otherwise adds
        /// the messages to refErrorMessage.
        /// </summary>
        bool ILibImpExp.VerifyIntegrityOfRecord(XmlReader valRecord, XmlDocument refXmlDocResult, StringBuilder refErrorMessage) {
            XElement vRecord = DistributeLine(valRecord);
            bool vResult = IsValidDate(vRecord, "PeriodoDesde", "Período Desde", refErrorMessage);
            vResult = IsValidDate(vRecord, "PeriodoHasta", "Período Hasta", refErrorMessage) && vResult;
            if (LibConvert.ToInt(LibXml.GetPropertyString(vRecord, "CantidadDesemanas")) == 0) {
                refErrorMessage.AppendLine(LibResText.InfoRequiredField("Cantidad de Semanas"));
                vResult = false;
            }
            if (!Enum.IsDefined(typeof(eMes), LibConvert.ToInt(LibXml.GetPropertyString(vRecord, "MesQueCorresponde")))) {
                refErrorMessage.AppendLine(LibResText.InfoInvalidFieldValue("Mes"));
                vResult = false;
            }
            if (vResult) {
                refXmlDocResult.DocumentElement.AppendChild(refXmlDocResult.ImportNode(LibXml.ToXmlDocument(vRecord).DocumentElement, true));
            }
            return vResult;
        }

        /// <summary>
        /// Keeps only the fields of the table, each "" when absent.
        /// </summary>
        XElement DistributeLine(XmlReader valRecord) {
            LibXmlDataParse vData = new LibXmlDataParse(valRecord);
            return new XElement("GpResult",
                new XElement("PeriodoDesde", vData.GetString(0, "PeriodoDesde", "")),
                new XElement("PeriodoHasta", vData.GetString(0, "PeriodoHasta", "")),
                new XElement("CantidadDesemanas", vData.GetString(0, "CantidadDesemanas", "")),
                new XElement("MesQueCorresponde", vData.GetString(0, "MesQueCorresponde", "")));
        }

        bool IsValidDate(XElement valRecord, string valField, string valCaption, StringBuilder refErrorMessage) {
            if (!LibDate.IsDate(LibXml.GetPropertyString(valRecord, valField))) {
                refErrorMessage.AppendLine(LibResText.InfoRequiredField(valCaption));
                return false;
            }
            if (LibDefGen.DateIsGreaterThanDateLimitForEnterData(LibConvert.ToDate(LibXml.GetPropertyString(valRecord, valField)), false, eAccionSR.Importar)) {
                refErrorMessage.AppendLine(LibDefGen.MessageDateRestrictionDemoProgram());
                return false;
            }
            return true;
        }
    }
}
