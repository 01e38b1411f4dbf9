/*
 * Turns each line of a delimited text file into a GpResult element under GpData, rebuilds and
 * validates single records, and passes records to a data-import object for storage. ImportFile
 * builds the whole XML tree before it returns a reader over it. VerifyIntegrityOfRecord rebuilds a
 * record through DistributeLine, runs the navigation validator on it and copies accepted records
 * into the caller's result document. AddRecord chooses the data-access object through
 * RegistraCliente on every call and forwards the record to its Import method.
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

namespace Cyretra.ComunEc.Brl.TablasGenEc {
    /// <summary>
    /// Imports voucher-support rows and validates each one through clsSustentoDelComprobanteNav
    /// before it is stored.
    /// </summary>
    public class clsSustentoDelComprobanteImpEx : LibCyretra.Aos.Base.LibMRO, ILibImpExp {
        /// <summary>
        /// Only RegistraCliente assigns this field, so it stays null until AddRecord runs.
        /// </summary>
        ILibDataImport _Db;

        void RegistraCliente() {
            // When WorkWithRemoting is set, RegisterType supplies the object, and the cast throws
            // InvalidCastException if it does not implement ILibDataImport.
            if (base.WorkWithRemoting) {
                _Db = (ILibDataImport)RegisterType();
            } else {
                _Db = new clsSustentoDelComprobanteDat();
            }
        }
        /// <summary>
        /// The columns are, in order, Codigo, TipoDeSustento and SustentaCreditoTributario. Missing
        /// columns become empty strings.
        /// </summary>
        XmlReader ILibImpExp.ImportFile(string valPathFile, string valSeparator) {
            using (StreamReader srLines = new StreamReader(valPathFile, Encoding.Default)) {
            // The XElement constructor enumerates the query at once, so every line is read before
            // the using block disposes the StreamReader. The returned reader then walks the tree
            // in memory.
            XElement element = new XElement("GpData",
                from line in StreamReaderSequence.Lines(srLines)
                let items = LibString.Split(line, valSeparator)
                select new XElement("GpResult",
                new XElement("Codigo", ObtenerItemStringSiExisteColumna(items, 0)),
                new XElement("TipoDeSustento", ObtenerItemStringSiExisteColumna(items, 1)),
                new XElement("SustentaCreditoTributario", ObtenerItemStringSiExisteColumna(items, 2))
      ));
            return element.CreateReader();
            }
        }
        string ObtenerItemStringSiExisteColumna(String[] items, int valIndex) {
            // A null split result or an index past its end gives an empty string. For example, a
            // split with two items leaves SustentaCreditoTributario empty.
            if (items != null && valIndex < items.Length) {
                return items[valIndex];
            } else {
                return "";
            }
        }

        LibXmlResult ILibImpExp.AddRecord(XmlReader refRecord, LibProgressManager valManager, bool valShowMessage) {
            RegistraCliente();
            return _Db.Import(refRecord, valManager, valShowMessage);
        }

        /// <summary>
        /// Uses the Importar action, so all three fields must be non-blank for the record to be
        /// appended.
        /// </summary>
        bool ILibImpExp.VerifyIntegrityOfRecord(XmlReader valRecord, XmlDocument valXmlDocResult, StringBuilder refErrorMessage) {
            bool result = false;
            // Malformed XML makes DistributeLine throw CyretraException, so that case never
            // reaches the false return.
            XElement element = DistributeLine(valRecord);
            XmlDocument doc = new XmlDocument();
            // doc keeps a loaded copy for appending. Validation gets its own fresh reader from
            // element because an XmlReader is read forward only once.
            doc.Load(element.CreateReader());
            clsSustentoDelComprobanteNav nav = new clsSustentoDelComprobanteNav();
            if (nav.ValidateAll(element.CreateReader(), LibCyretra.Aos.Base.eAccionSR.Importar, refErrorMessage)) {
                // ChildNodes[0] is the single GpResult. ImportNode is required because the node
                // belongs to doc, not to valXmlDocResult.
                if (doc.DocumentElement.ChildNodes[0] != null) {
                    valXmlDocResult.DocumentElement.AppendChild(valXmlDocResult.ImportNode(doc.DocumentElement.ChildNodes[0], true));
                }
                // A record that fails ValidateAll is left out of valXmlDocResult and the method
                // returns false.
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Rebuilds the record fields by name, with an empty string when a field is absent.
        /// </summary>
        private XElement DistributeLine(XmlReader valRecord) {
            string vCodigo = "";
            string vTipoDeSustento = "";
            string vSustentaCreditoTributario = "";
            try {
                LibXmlDataParse parse = new LibXmlDataParse(valRecord);
                vCodigo = parse.GetString(0, "Codigo", "");
                vTipoDeSustento = parse.GetString(0, "TipoDeSustento", "");
                vSustentaCreditoTributario = parse.GetString(0, "SustentaCreditoTributario", "");
                XElement result = new XElement("GpData",
                new XElement("GpResult",
                    new XElement("Codigo", vCodigo),
                    new XElement("TipoDeSustento", vTipoDeSustento),
                    new XElement("SustentaCreditoTributario", vSustentaCreditoTributario)
      ));
                return result;
            } catch (XmlException ex) {
                // The message includes the values read before the error, to help identify the
                // line.
                throw new CyretraException("Error distribuyendo la línea del archivo.\n" + "(Codigo=" + vCodigo + " TipoDeSustento=" + vTipoDeSustento + " SustentaCreditoTributario=" + vSustentaCreditoTributario + ")", eExceptionManagementType.Controlled, ex);
            } catch {
                // Exceptions other than XmlException propagate unchanged.
                throw;
            }
        }
    }
}
