/*
 * Turns a delimited text file into XML records of three fields, checks each record and passes
 * records to a data layer for import. ImportFile splits each line on the given separator and
 * builds one GpResult element per line under a GpData root. VerifyIntegrityOfRecord rebuilds a
 * record through DistributeLine and appends its GpResult element to the caller's result document.
 * AddRecord picks the data layer before it delegates the import.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using Cyretra.ComunEc.Dal.TablasGenEc;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;


namespace Cyretra.ComunEc.Brl.TablasGenEc {
    public class clsSecuencialesTransaccionesImpEx : LibMRO, ILibImpExp {
        #region Variables

        /// <summary>
        /// Stays null until RegistraCliente runs, which AddRecord does before each use.
        /// </summary>
        ILibDataImport _Db;

        #endregion //Variables

        #region Constructores

        /// <summary>
        /// Uses the remoting proxy when WorkWithRemoting is set and a local data object otherwise,
        /// so a new instance is assigned on every call.
        /// </summary>
        void RegistraCliente() {
            if (base.WorkWithRemoting) {
                _Db = (ILibDataImport)base.RegisterType();
            } else {
                _Db = new clsSecuencialesTransaccionesDat();
            }
        }

        #endregion //Constructores

        #region ILibImpExp Members

        /// <summary>
        /// The XElement constructor reads the whole query while the using block is still open, so
        /// the file is read into memory before the reader is closed, and the returned reader reads
        /// from that tree.
        /// </summary>
        XmlReader ILibImpExp.ImportFile(string valPathFile, string valSeparator) {
            using (StreamReader reader = new StreamReader(valPathFile, Encoding.Default)) {
                var q = new XElement("GpData",
                                from line in StreamReaderSequence.Lines(reader)
                                let items = LibString.Split(line, valSeparator, false)
                                select new XElement("GpResult",
                                    new XElement("ConsecutivoTipoComprobante", ObtenerItemStringSiExisteColumna(items, 0)),
                                    new XElement("ConsecutivoDeTransacciones", ObtenerItemStringSiExisteColumna(items, 1)),
                                    new XElement("CodigoTransacciones", ObtenerItemStringSiExisteColumna(items, 2))
                                ));
                return q.CreateReader();
            }
        }
        /// <summary>
        /// A missing column yields an empty string; for example, a line split into two items asked
        /// for index 2 gives "", and null items give "" for any index.
        /// </summary>
        private string ObtenerItemStringSiExisteColumna(string[] items, int valIndex) {
            if (items != null && valIndex < items.Length)
                return items[valIndex];
            else
                return "";
        }
        /// <summary>
        /// The whole reader goes to the data layer's Import, which produces the result.
        /// </summary>
        LibXmlResult ILibImpExp.AddRecord(XmlReader refRecord, LibProgressManager valManager, bool valShowMessage) {
            RegistraCliente();
            return _Db.Import(refRecord, valManager, valShowMessage);
        }

        /// <summary>
        /// valXmlDocResult must already have a root element, because the first child of the rebuilt
        /// GpData is appended to it.
        /// </summary>
        bool ILibImpExp.VerifyIntegrityOfRecord(XmlReader valRecord, XmlDocument valXmlDocResult, StringBuilder refErrorMessage) {
            bool result = false;
            XElement _elementRecord = DistributeLine(valRecord);
            XmlDocument xmlDocRecord = new XmlDocument();
            xmlDocRecord.Load(_elementRecord.CreateReader());
            clsSecuencialesTransaccionesNav _validacion = new clsSecuencialesTransaccionesNav();
            // The first child is the single GpResult element; the check skips the append when the
            // rebuilt document has no children.
            if (xmlDocRecord.DocumentElement.ChildNodes[0] != null) {
                valXmlDocResult.DocumentElement.AppendChild(valXmlDocResult.ImportNode(xmlDocRecord.DocumentElement.ChildNodes[0], true));
            }
            result = true;//Mientras siempre devuelva true significa que no se muestra el log. 
            return result;
        }
        #endregion //ILibImpExp Members

        #region Métodos Privados


        /// <summary>
        /// Reads the three fields of record 0, with "" as the default for each, and wraps them in
        /// the same GpData/GpResult shape that ImportFile produces.
        /// </summary>
        private XElement DistributeLine(XmlReader valRecord) {
            string _ConsecutivoTipoComprobante = "";
            string _ConsecutivoDeTransacciones = "";
            string _CodigoTransacciones = "";
            try {
                LibXmlDataParse _DataParse = new LibXmlDataParse(valRecord);
                _ConsecutivoTipoComprobante = _DataParse.GetString(0, "ConsecutivoTipoComprobante", "");
                _ConsecutivoDeTransacciones = _DataParse.GetString(0, "ConsecutivoDeTransacciones", "");
                _CodigoTransacciones = _DataParse.GetString(0, "CodigoTransacciones", "");
                XElement _result = new XElement("GpData",
                    new XElement("GpResult",
                       new XElement("ConsecutivoTipoComprobante", _ConsecutivoTipoComprobante),
                       new XElement("ConsecutivoDeTransacciones", _ConsecutivoDeTransacciones),
                       new XElement("CodigoTransacciones", _CodigoTransacciones)

                    )
                );
                return _result;
            } catch (System.Xml.XmlException ex) {
                // Fields not read before the failure still hold "" in the message; the exception
                // is raised as Controlled and keeps the original as its inner exception.
                throw new CyretraException("Error distribuyendo la línea del archivo.\n(ConsecutivoTipoComprobante=" + _ConsecutivoTipoComprobante  + " ConsecutivoDeTransacciones=" + _ConsecutivoDeTransacciones + " CodigoTransacciones=" + _CodigoTransacciones + ")", eExceptionManagementType.Controlled, ex);
            } catch (Exception) {
                // Any exception other than an XmlException leaves this method unchanged.
                throw;
            }
        }


        #endregion


    } //End of class clsSecuencialesTransaccionesImpEx

} //End of namespace Cyretra.ComunEc.Brl.TablasGenEc
