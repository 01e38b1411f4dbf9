using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using LibCyretra.Aos.Base;
using Cyretra.Nomina.Dal.TablasGob;

namespace Cyretra.Nomina.Brl.TablasGob {
    /// <summary>
    /// Imports the data file of the TablaTipoDeAccidente table (TipoDeAccidente.txt): one record a
    /// line, the columns Codigo and Descripcion, cut at the separator the caller gives.
    /// </summary>
    public class clsTablaTipoDeAccidenteImpEx : LibMRO, ILibImpExp {
        ILibDataImport _Db;

        public clsTablaTipoDeAccidenteImpEx() {
        }

        /// <summary>
        /// A remote data component when working through remoting, else a local
        /// clsTablaTipoDeAccidenteDat.
        /// </summary>
        void RegistraCliente() {
            if (WorkWithRemoting) {
                _Db = (ILibDataImport)RegisterType();
            } else {
                _Db = new clsTablaTipoDeAccidenteDat();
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
                        new XElement("Codigo", ObtenerItemStringSiExisteColumna(vItems, 0)),
                        new XElement("Descripcion", ObtenerItemStringSiExisteColumna(vItems, 1))));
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
        /// Appends the record to refXmlDocResult when its required fields are there; otherwise
        /// adds their messages to refErrorMessage.
        /// </summary>
        bool ILibImpExp.VerifyIntegrityOfRecord(XmlReader valRecord, XmlDocument refXmlDocResult, StringBuilder refErrorMessage) {
            XElement vRecord = DistributeLine(valRecord);
            bool vResult = IsValidRequired(vRecord, "Codigo", "Código", refErrorMessage);
            vResult = IsValidRequired(vRecord, "Descripcion", "Descripción", refErrorMessage) && vResult;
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
                new XElement("Codigo", vData.GetString(0, "Codigo", "")),
                new XElement("Descripcion", vData.GetString(0, "Descripcion", "")));
        }

        bool IsValidRequired(XElement valRecord, string valField, string valCaption, StringBuilder refErrorMessage) {
            if (LibString.IsNullOrEmpty(LibXml.GetPropertyString(valRecord, valField), true)) {
                refErrorMessage.AppendLine(LibResText.InfoRequiredField(valCaption));
                return false;
            }
            return true;
        }
    }
}
