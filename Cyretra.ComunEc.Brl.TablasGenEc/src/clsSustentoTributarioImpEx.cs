/*
 * Imports tax-support records from a delimited text file. ImportFile maps the first three columns
 * of each line to ConsecutivoTipoComprobante, ConsecutivoSustento and CodigoSustento.
 * VerifyIntegrityOfRecord rebuilds a record and copies it into the caller's result document.
 * AddRecord selects the data component through RegistraCliente and passes the records to its
 * Import.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using Cyretra.ComunEc.Dal.TablasGenEc;
using System.Security.Permissions;
using LibCyretra.Aos.DefGen;

namespace Cyretra.ComunEc.Brl.TablasGenEc {
    public class clsSustentoTributarioImpEx : LibCyretra.Aos.Base.LibMRO, ILibImpExp {
        ILibDataImport _Db;

        /// <summary>
        /// Runs at the start of every AddRecord: remoting mode uses the registered type, otherwise
        /// a local clsSustentoTributarioDat.
        /// </summary>
        void RegistraCliente() {
            if (base.WorkWithRemoting) {
                _Db = (ILibDataImport)RegisterType();
            } else {
                _Db = new clsSustentoTributarioDat();
            }
        }
        XmlReader ILibImpExp.ImportFile(string valPathFile, string valSeparator) {
            // All lines are read while the XElement is built, before the reader is disposed; a
            // missing column becomes an empty element, e.g. a line with one value yields empty
            // ConsecutivoSustento and CodigoSustento.
            using (StreamReader srLines = new StreamReader(valPathFile, Encoding.Default)) {
            XElement element = new XElement("GpData",
                from line in StreamReaderSequence.Lines(srLines)
                let items = LibString.Split(line, valSeparator)
                select new XElement("GpResult",
                new XElement("ConsecutivoTipoComprobante", ObtenerItemStringSiExisteColumna(items, 0)),
                new XElement("ConsecutivoSustento", ObtenerItemStringSiExisteColumna(items, 1)),
                new XElement("CodigoSustento", ObtenerItemStringSiExisteColumna(items, 2))
      ));
            // The reader runs over the in-memory tree, so it stays usable after the file is
            // closed.
            return element.CreateReader();
            }
        }
        string ObtenerItemStringSiExisteColumna(String[] items, int valIndex) {
            if (items != null && valIndex < items.Length) {
                return items[valIndex];
            } else {
                return "";
            }
        }

        /// <summary>
        /// Carries no role demands, unlike the fiscal-haven importer's AddRecord.
        /// </summary>
        LibXmlResult ILibImpExp.AddRecord(XmlReader refRecord, LibProgressManager valManager, bool valShowMessage) {
            RegistraCliente();
            return _Db.Import(refRecord, valManager, valShowMessage);
        }

        /// <summary>
        /// Always returns true without checking field values; the parsed record is appended to
        /// valXmlDocResult, whose root element must already exist.
        /// </summary>
        bool ILibImpExp.VerifyIntegrityOfRecord(XmlReader valRecord, XmlDocument valXmlDocResult, StringBuilder refErrorMessage) {
            bool result = false;
            XElement element = DistributeLine(valRecord);
            XmlDocument doc = new XmlDocument();
            doc.Load(element.CreateReader());
            clsSustentoTributarioNav nav = new clsSustentoTributarioNav();
            if (doc.DocumentElement.ChildNodes[0] != null) {
                valXmlDocResult.DocumentElement.AppendChild(valXmlDocResult.ImportNode(doc.DocumentElement.ChildNodes[0], true));
            }
            result = true;
            return result;
        }
        private XElement DistributeLine(XmlReader valRecord) {
            // Declared outside the try so the catch can report whichever values were read before
            // the XML error; values not yet read stay empty.
            string vConsecutivoTipoComprobante = "";
            string vConsecutivoSustento = "";
            string vCodigoSustento = "";
            try {
                LibXmlDataParse parse = new LibXmlDataParse(valRecord);
                vConsecutivoTipoComprobante = parse.GetString(0, "ConsecutivoTipoComprobante", "");
                vConsecutivoSustento = parse.GetString(0, "ConsecutivoSustento", "");
                vCodigoSustento = parse.GetString(0, "CodigoSustento", "");
                XElement result = new XElement("GpData",
                new XElement("GpResult",
                    new XElement("ConsecutivoTipoComprobante", vConsecutivoTipoComprobante),
                    new XElement("ConsecutivoSustento", vConsecutivoSustento),
                    new XElement("CodigoSustento", vCodigoSustento)
      ));
                return result;
            } catch (XmlException ex) {
                throw new CyretraException("Error distribuyendo la línea del archivo.\n" + "(ConsecutivoTipoComprobante=" + vConsecutivoTipoComprobante + " ConsecutivoSustento=" + vConsecutivoSustento + " vCodigoSustento=" + vCodigoSustento + ")", eExceptionManagementType.Controlled, ex);
            } catch {
                throw;
            }
        }
    }
}
