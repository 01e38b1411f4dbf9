/*
 * Imports fiscal-haven records from a delimited text file into the import pipeline. ImportFile
 * turns each line into a GpResult element under one GpData root and returns a reader over it.
 * VerifyIntegrityOfRecord rebuilds one record in the same shape and copies it into the caller's
 * result document. AddRecord picks the data component and passes the records to it for storing.
 * _Db is set by RegistraCliente at the start of AddRecord, so it is only valid after that call.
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
    public class clsParaisoFiscalImpExp : LibCyretra.Aos.Base.LibMRO, ILibImpExp {
        ILibDataImport _Db;
        /// <summary>
        /// Chooses the data component on each call: the remotely registered type when
        /// WorkWithRemoting is on, otherwise a local clsParaisoFiscalDat.
        /// </summary>
        void RegistraCliente() {
            if (this.WorkWithRemoting) {
                _Db = (ILibDataImport)RegisterType();
            } else {
                _Db = new clsParaisoFiscalDat();
            }
        }

        /// <summary>
        /// The runtime checks these role demands against the current principal before the body
        /// runs, and throws a SecurityException when they are not met.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Base de Datos.Creación")]
        [PrincipalPermission(SecurityAction.Demand, Role = "Tablas.Insertar")]
        LibXmlResult ILibImpExp.AddRecord(XmlReader refRecord, LibProgressManager refManager, bool valShowMessage) {
            RegistraCliente();
            return _Db.Import(refRecord, refManager, valShowMessage);
        }
        /// <summary>
        /// A short or blank line yields "" for the missing columns. Columns 3 and 4 (counted from 0)
        /// are FechaInicio and FechaFin.
        /// </summary>
        XmlReader ILibImpExp.ImportFile(string valPathFile, string valSeparator) {
            // The XElement constructor enumerates the query at once, so every line is read before
            // the using block disposes the reader; the returned reader works over the in-memory
            // tree.
            using (StreamReader srLines = new StreamReader(valPathFile, Encoding.Default)) {
            XElement element = new XElement("GpData",
                from line in StreamReaderSequence.Lines(srLines)
                let items = LibString.Split(line, valSeparator)
                select new XElement("GpResult",
                new XElement("Codigo", ObtenerItemStringSiExisteColumna(items, 0)),
                new XElement("Nombre", ObtenerItemStringSiExisteColumna(items, 1)),
                new XElement("CodigoPaisDIMM", ObtenerItemStringSiExisteColumna(items, 2)),
                new XElement("FechaInicio", ObtenerItemStringSiExisteColumna(items, 3))
                , new XElement("FechaFin", ObtenerItemStringSiExisteColumna(items, 4))
                ));
            return element.CreateReader();
            }
        }
        /// <summary>
        /// Checks only the upper bound: a null items array or an index past the end gives an empty
        /// string, e.g. a two-column line asked for index 2 yields "".
        /// </summary>
        string ObtenerItemStringSiExisteColumna(String[] items, int valIndex) {
            if (items != null && valIndex < items.Length) {
                return items[valIndex];
            } else {
                return "";
            }
        }
        /// <summary>
        /// Does no field validation: it always returns true and appends the rebuilt GpResult to the
        /// caller's document, which must already have a root element.
        /// </summary>
        bool ILibImpExp.VerifyIntegrityOfRecord(XmlReader valRecord, XmlDocument refXmlDocResult, StringBuilder refErrorMessage) {
            bool result = false;
            XElement element = DistributeLine(valRecord);
            XmlDocument doc = new XmlDocument();
            doc.Load(element.CreateReader());
            if (doc.DocumentElement.ChildNodes[0] != null) {
                refXmlDocResult.DocumentElement.AppendChild(refXmlDocResult.ImportNode(doc.DocumentElement.ChildNodes[0], true));
            }
            result = true;
            return result;
        }
        private XElement DistributeLine(XmlReader valRecord) {
            try {
                LibXmlDataParse parse = new LibXmlDataParse(valRecord);
                XElement result = new XElement("GpData",
                new XElement("GpResult",
                    new XElement("Codigo", parse.GetString(0, "Codigo", "")),
                     new XElement("CodigoPaisDIMM", parse.GetString(0, "CodigoPaisDIMM", "")),
                    new XElement("Nombre", parse.GetString(0, "Nombre", "")),
                    new XElement("FechaInicio", parse.GetString(0, "FechaInicio", "")),
                    new XElement("FechaFin", parse.GetString(0, "FechaFin", ""))
                    ));

                return result;
            } catch (XmlException ex) {
                throw new CyretraException("Error distribuyendo la línea del archivo.", eExceptionManagementType.Controlled, ex);
            } catch {
                throw;
            }
        }
    }
}
