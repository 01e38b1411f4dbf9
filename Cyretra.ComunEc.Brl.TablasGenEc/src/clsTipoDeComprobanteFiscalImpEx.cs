/*
 * Imports fiscal voucher types from a delimited text file. ImportFile maps four columns per line.
 * VerifyIntegrityOfRecord rebuilds each record, fills in a default validity date and runs the
 * navigator's ValidateAll under the Importar action. Only records that pass are appended to the
 * caller's result document. AddRecord picks the data component and passes the records to its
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

namespace Cyretra.ComunEc.Brl.TablasGenEc {
    public class clsTipoDeComprobanteFiscalImpEx : LibCyretra.Aos.Base.LibMRO, ILibImpExp {
        ILibDataImport _Db;

        /// <summary>
        /// Sets _Db on every AddRecord call: the remote registration when WorkWithRemoting is on,
        /// otherwise a local clsTipoDeComprobanteFiscalDat.
        /// </summary>
        void RegistraCliente() {
            if (base.WorkWithRemoting) {
                _Db = (ILibDataImport)RegisterType();
            } else {
                _Db = new clsTipoDeComprobanteFiscalDat();
            }
        }
        XmlReader ILibImpExp.ImportFile(string valPathFile, string valSeparator) {
            // The whole file is turned into XML inside the using block; lines with fewer than four
            // columns give empty elements for the missing ones.
            using (StreamReader srLines = new StreamReader(valPathFile, Encoding.Default)) {
            XElement element = new XElement("GpData",
                from line in StreamReaderSequence.Lines(srLines)
                let items = LibString.Split(line, valSeparator)
                select new XElement("GpResult",
                new XElement("Codigo", ObtenerItemStringSiExisteColumna(items, 0)),
                new XElement("Descripcion", ObtenerItemStringSiExisteColumna(items, 1)),
                new XElement("DescripcionComprobante", ObtenerItemStringSiExisteColumna(items, 2)),
                new XElement("FechaDeVigencia", ObtenerItemStringSiExisteColumna(items, 3))
      ));
            return element.CreateReader();
            }
        }
        /// <summary>
        /// Returns an empty string for a null items array or for an index beyond the last column.
        /// </summary>
        string ObtenerItemStringSiExisteColumna(String[] items, int valIndex) {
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
        /// Returns false and appends nothing when validation fails, leaving the reasons in
        /// refErrorMessage for the caller.
        /// </summary>
        bool ILibImpExp.VerifyIntegrityOfRecord(XmlReader valRecord, XmlDocument valXmlDocResult, StringBuilder refErrorMessage) {
            bool result = false;
            XElement element = DistributeLine(valRecord);
            XmlDocument doc = new XmlDocument();
            doc.Load(element.CreateReader());
            clsTipoDeComprobanteFiscalNav nav = new clsTipoDeComprobanteFiscalNav();
            // A second reader is taken from element because doc.Load used up the first.
            if (nav.ValidateAll(element.CreateReader(), LibCyretra.Aos.Base.eAccionSR.Importar, refErrorMessage)) {
                if (doc.DocumentElement.ChildNodes[0] != null) {
                    valXmlDocResult.DocumentElement.AppendChild(valXmlDocResult.ImportNode(doc.DocumentElement.ChildNodes[0], true));
                }
                result = true;
            }
            return result;
        }
        private XElement DistributeLine(XmlReader valRecord) {
            string vCodigo = "";
            string vDescripcion = "";
            string vDescripcionComprobante = "";
            string vFechaDeVigencia = "";
            try {
                LibXmlDataParse parse = new LibXmlDataParse(valRecord);
                vCodigo = parse.GetString(0, "Codigo", "");
                vDescripcion = parse.GetString(0, "Descripcion", "");
                vDescripcionComprobante = parse.GetString(0, "DescripcionComprobante", "");
                vFechaDeVigencia = parse.GetString(0, "FechaDeVigencia", "");
                // A missing validity date is replaced with a fixed default, so a three-column line
                // such as Codigo;Descripcion;DescripcionComprobante still gets a FechaDeVigencia
                // value before validation.
                if (vFechaDeVigencia == "") {
                    vFechaDeVigencia = "31/12/2020";
                }
                XElement result = new XElement("GpData",
                new XElement("GpResult",
                    new XElement("Codigo", vCodigo),
                    new XElement("Descripcion", vDescripcion),
                    new XElement("DescripcionComprobante", vDescripcionComprobante),
                    new XElement("FechaDeVigencia", vFechaDeVigencia)
      ));
                return result;
            } catch (XmlException ex) {
                // The message includes Codigo, Descripcion and FechaDeVigencia, as far as they
                // were read before the XML error.
                throw new CyretraException("Error distribuyendo la línea del archivo.\n" + "(Codigo=" + vCodigo + " Descripcion=" + vDescripcion + " FechaDeVigencia=" + vFechaDeVigencia + ")", eExceptionManagementType.Controlled, ex);
            } catch {
                throw;
            }
        }
    }
}
