/*
 * Imports transaction-sequence records from a delimited text file. ImportFile turns each line into
 * an XML record holding Codigo, CodigoTipoTransaccion and CodigoDeIdentificacion.
 * VerifyIntegrityOfRecord rebuilds one record through DistributeLine and appends it to the
 * caller's result document. AddRecord then passes records to the data layer's Import through _Db,
 * which RegistraCliente sets again on every call to either a remoting component or a local
 * clsSecuencialesDeTransaccionesDat.
 */
using System;
using System.Linq;
using System.Text;
using LibCyretra.Aos.Base;
using System.Xml;
using LibCyretra.Aos.Base.Report;
using LibCyretra.Aos.Catching;
using System.IO;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using System.Xml.Linq;

namespace Cyretra.ComunEc.Brl.TablasGenEc
{
    public class clsSecuencialesDeTransaccionesImpEx : LibMRO, ILibImpExp
    {
        /// <summary>
        /// Import target, set only by RegistraCliente, so it stays null until AddRecord has run.
        /// </summary>
        ILibDataImport _Db;
        private void RegistraCliente()
        {
            // WorkWithRemoting comes from LibMRO. Under remoting the component comes from
            // RegisterType and is cast to ILibDataImport.
            if (WorkWithRemoting)
            {
                _Db = (ILibDataImport)RegisterType();
            }
            else
            {
                _Db = new Cyretra.ComunEc.Dal.TablasGenEc.clsSecuencialesDeTransaccionesDat();
            }
        }

        System.Xml.XmlReader ILibImpExp.ImportFile(string valPathFile, string valSeparator)
        {
            // The XElement constructor enumerates the line query right away, so the whole file is
            // read before the StreamReader is disposed. The returned XmlReader then reads the tree
            // in memory.
            using (StreamReader ins = new StreamReader(valPathFile, Encoding.Default))
            {
            // Each line becomes one record. Columns are picked by each property's OrdinalPosition,
            // and a column past the end of the line becomes an empty element.
            XElement xnode = new XElement(StaticSecuencialesDeTransacciones.XmlMainName,
               (from line in StreamReaderSequence.Lines(ins)
                let items = LibString.Split(line, valSeparator, false)
                select new XElement(StaticSecuencialesDeTransacciones.XmlRecordName,
                    new XElement(StaticSecuencialesDeTransacciones.CodigoProperty.Name, ObtenerItemStringSiExisteColumna(items, StaticSecuencialesDeTransacciones.CodigoProperty.OrdinalPosition)),
                    new XElement(StaticSecuencialesDeTransacciones.CodigoTipoTransaccionProperty.Name, ObtenerItemStringSiExisteColumna(items, StaticSecuencialesDeTransacciones.CodigoTipoTransaccionProperty.OrdinalPosition)),
                    new XElement(StaticSecuencialesDeTransacciones.CodigoDeIdentificacionProperty.Name, ObtenerItemStringSiExisteColumna(items, StaticSecuencialesDeTransacciones.CodigoDeIdentificacionProperty.OrdinalPosition))
                       )

               ));

            return xnode.CreateReader();
            }
        }

        /// <summary>
        /// Follows the same rule as clsLibComun: a null array or an index past the end gives an
        /// empty string.
        /// </summary>
        private String ObtenerItemStringSiExisteColumna(string[] items, int valIndex)
        {
            if (items != null && valIndex < items.Length)
            {
                return items[valIndex];
            }
            else
            {
                return "";
            }
        }

        LibXmlResult ILibImpExp.AddRecord(XmlReader refRecord, LibProgressManager valManager, bool valShowMessage)
        {
            RegistraCliente();
            return _Db.Import(refRecord, valManager, valShowMessage);
        }

        bool ILibImpExp.VerifyIntegrityOfRecord(XmlReader valRecord, XmlDocument valXmlDocResult, StringBuilder refErrorMessage)
        {
            bool result = false;
            XElement xnode = DistributeLine(valRecord);
            XmlDocument xmlData = new XmlDocument();
            xmlData.Load(xnode.CreateReader());
            clsSecuencialesDeTransaccionesNav insSecuencialesDeTransaccionesNav = new clsSecuencialesDeTransaccionesNav();

            // Only the first child of GpData, the GpResult record, is copied. valXmlDocResult must
            // already have a document element to receive it.
            if (xmlData.DocumentElement.ChildNodes[0] != null)
            {
                valXmlDocResult.DocumentElement.AppendChild(valXmlDocResult.ImportNode(xmlData.DocumentElement.ChildNodes[0], true));
            }

            // No field checks run here, so the result is true whenever DistributeLine does not
            // throw.
            result = true;
            return result;
        }


        private XElement DistributeLine(XmlReader valRecord)
        {

            string pCodigo = "";
            string pCodigoTipoTransaccion = "";
            string pCodigoDeIdentificacion = "";

            try
            {
                LibXmlDataParse global = new LibXmlDataParse(valRecord);
                pCodigo = global.GetString(0, StaticSecuencialesDeTransacciones.CodigoProperty.Name, "");
                pCodigoTipoTransaccion = global.GetString(0, StaticSecuencialesDeTransacciones.CodigoTipoTransaccionProperty.Name, "");
                pCodigoDeIdentificacion = global.GetString(0, StaticSecuencialesDeTransacciones.CodigoDeIdentificacionProperty.Name, "");

                XElement xnode = new XElement("GpData",
                    new XElement("GpResult",
                        new XElement("Codigo", pCodigo),
                        new XElement("CodigoTipoTransaccion", pCodigoTipoTransaccion),
                        new XElement("CodigoDeIdentificacion", pCodigoDeIdentificacion)));
                return xnode;

            }
            catch (XmlException ex)
            {
                // Fields read before the failure appear in the message; fields not yet read show
                // their empty starting values.
                throw new CyretraException("Error distribuyendo la línea del archivo.\n(Codigo=" + pCodigo
                                                        + " Codigo Tipo Transaccion=" + pCodigoTipoTransaccion
                                                        + " Codigo De Identificacion=" + pCodigoDeIdentificacion
                                                        + ")", eExceptionManagementType.Controlled, ex);
            }
            catch (Exception)
            {
                // Any other exception propagates unchanged.
                throw;
            }
        }

    }

}
