/*
 * Imports country records from a delimited text file. ImportFile turns every line into a GpResult
 * element with Codigo and Nombre under a GpData root. VerifyIntegrityOfRecord rebuilds each
 * record, validates it with clsPaisDIMMNav using the Importar action, and copies it into the
 * caller's result document. AddRecord hands the record to the data layer.
 */
using System; 
using System.Linq; 
using System.Text; 
using System.Xml; 
using LibCyretra.Aos.Base; 
using LibCyretra.Aos.Catching; 
using System.Security.Permissions; 
using Cyretra.ComunEc.Ccl.TablasGenEc; 
using Cyretra.ComunEc.Dal.TablasGenEc; 
using LibCyretra.Aos.DefGen; 
using System.Xml.Linq;
using System.IO;
namespace Cyretra.ComunEc.Brl.TablasGenEc {
    public class clsPaisDIMMImpExp : LibMRO, ILibImpExp {
        /// <summary>
        /// Starts as null and is set only by RegistraCliente, so AddRecord must call it before _Db
        /// is used.
        /// </summary>
        private ILibDataImport _Db;

        public clsPaisDIMMImpExp() {
        }

        /// <summary>
        /// Picks the data layer from WorkWithRemoting. It uses the object returned by RegisterType
        /// when remoting, or a local clsPaisDIMMDat otherwise. It runs on every AddRecord, so each
        /// record gets a new instance.
        /// </summary>
        private void RegistraCliente() {
            if (this.WorkWithRemoting) {
                _Db = (ILibDataImport)this.RegisterType();
            } else {
                _Db = new clsPaisDIMMDat();
            }
        }
	
        /// <summary>
        /// These declarative PrincipalPermission demands check the current principal's roles before
        /// the method body runs.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Role = "Base de Datos.Creación")]
        [PrincipalPermission(SecurityAction.Demand, Role = "Tablas.Insertar")]
        LibXmlResult ILibImpExp.AddRecord(XmlReader refRecord, LibProgressManager refManager, bool valShowMessage) {
            RegistraCliente();
            return _Db.Import(refRecord, refManager, valShowMessage);
        }

        /// <summary>
        /// Reads the file with Encoding.Default and splits each line with valSeparator. Column 0
        /// becomes Codigo and column 1 becomes Nombre; missing columns become empty strings and
        /// extra columns are ignored. For example, with separator ";", a line that splits into just
        /// "EC" produces Codigo "EC" and an empty Nombre.
        /// </summary>
        XmlReader ILibImpExp.ImportFile(string valPathFile, string valSeparator) {
            StreamReader sr;
            XElement records;
            using (sr = new StreamReader(valPathFile, Encoding.Default)) {

            // The XElement constructor enumerates the query at once, so every line is read while
            // the StreamReader is still open. The reader returned on the next line reads from this
            // in-memory tree.
            records = new XElement("GpData",
                    from line in sr.Lines()
                    let items = LibString.Split(line, valSeparator, false)
                    select new XElement("GpResult",
                                new XElement("Codigo", ObtenerItemStringSiExisteColumna(items, 0)),
                                new XElement("Nombre", ObtenerItemStringSiExisteColumna(items, 1))));
            return records.CreateReader();
            }
        }

        /// <summary>
        /// Returns an empty string when items is null or valIndex is at or past its length, so
        /// short lines never throw here.
        /// </summary>
        private String ObtenerItemStringSiExisteColumna(String[] items, int valIndex) {
            if (items != null && valIndex < items.Length) {
                return items[valIndex];
            } else {
                return "";
            }
        }

        /// <summary>
        /// Returns true and appends a record only when ValidateAll succeeds; otherwise it returns
        /// false and the document is left as it was. The record is read into an XmlDocument and,
        /// separately, into a second reader, because a reader can be consumed only once.
        /// refXmlDocResult must already have a DocumentElement.
        /// </summary>
        bool ILibImpExp.VerifyIntegrityOfRecord(XmlReader valRecord, XmlDocument refXmlDocResult, StringBuilder refErrorMessage) {
            bool result = false;
            XElement recordDistributed = DistributeLine(valRecord);
            XmlDocument xmlDocRecord = new XmlDocument();
            xmlDocRecord.Load(recordDistributed.CreateReader());
            clsPaisDIMMNav nav = new clsPaisDIMMNav();
            if (nav.ValidateAll(recordDistributed.CreateReader(), eAccionSR.Importar, refErrorMessage)) {
                // The first child of GpData is the single GpResult that DistributeLine builds, and
                // it is imported deeply into the caller's document.
                if (xmlDocRecord.DocumentElement.ChildNodes[0] != null) {
                    refXmlDocResult.DocumentElement.AppendChild(refXmlDocResult.ImportNode(xmlDocRecord.DocumentElement.ChildNodes[0], true));
                }
                result = true;
            }
        return result;
        }

        /// <summary>
        /// Reads Codigo and Nombre from the first record, each defaulting to an empty string, and
        /// returns a new one-record GpData tree.
        /// </summary>
        private XElement DistributeLine(XmlReader valRecord) {
            string Codigo = "";
            string Nombre = "";
            try {
                LibXmlDataParse xmlDataParse = new LibXmlDataParse(valRecord);
                Codigo = xmlDataParse.GetString(0, "Codigo", "");
                Nombre = xmlDataParse.GetString(0, "Nombre", "");
                XElement result = 
                new XElement("GpData",
                    new XElement("GpResult",
                        new XElement("Codigo", Codigo),
                        new XElement("Nombre", Nombre)));
                return result;
            } catch (XmlException xmlException) {
                // The two values are declared before the try so this message can show whatever was
                // read before the XmlException. The error is wrapped as a Controlled
                // CyretraException, while any other exception is rethrown unchanged.
                throw new CyretraException("Error distribuyendo la línea del archivo.\n(Codigo=" + Codigo + " Nombre=" + Nombre + ")", eExceptionManagementType.Controlled, xmlException);
            } catch (Exception) {
                throw;
            }
        }
    }
}
