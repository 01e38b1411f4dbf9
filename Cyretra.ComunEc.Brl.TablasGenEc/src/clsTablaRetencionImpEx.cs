/*
 * Imports TablaDeRetencionISLR records from a delimited text file. ImportFile maps twelve columns
 * per line into XML by ordinal position through clsLibComun. VerifyIntegrityOfRecord passes each
 * record through DistributeLine, which fills in defaults and normalizes dates and codes, then
 * validates it with clsTablaDeRetencionISLRNav.ValidateAll before appending it to the result
 * document. AddRecord sends records to the data layer's Import through _Db, which RegistraCliente
 * sets on each call to either a remoting component or a local clsTablaDeRetencionISLRDat.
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
    public class clsTablaRetencionImpEx : LibMRO, ILibImpExp
    {
        /// <summary>
        /// Import target; null until RegistraCliente has run from AddRecord.
        /// </summary>
        ILibDataImport _Db;
        private void RegistraCliente()
        {

            // Under remoting the data component comes from LibMRO's RegisterType; otherwise a
            // local clsTablaDeRetencionISLRDat is used.
            if (WorkWithRemoting)
            {
                _Db = (ILibDataImport)RegisterType();
            }
            else
            {
                _Db = new Cyretra.ComunEc.Dal.TablasGenEc.clsTablaDeRetencionISLRDat();
            }
        }

        System.Xml.XmlReader ILibImpExp.ImportFile(string valPathFile, string valSeparator)
        {
            var vinsComunXml = new clsLibComun();
            // The file is decoded with Encoding.Default. The XElement constructor consumes the
            // line query, so the file is fully read before the StreamReader is disposed.
            using (StreamReader ins = new StreamReader(valPathFile, Encoding.Default))
            {
            // One record per line. A line with fewer columns than a property's OrdinalPosition
            // gives an empty element for that property instead of an error.
            XElement xnode = new XElement(StaticTablaDeRetencionISLR.XmlMainName,
           (from line in StreamReaderSequence.Lines(ins)
            let items = LibString.Split(line, valSeparator, false)
            select new XElement(StaticTablaDeRetencionISLR.XmlRecordName,
                new XElement(StaticTablaDeRetencionISLR.CodigoProperty.Name, vinsComunXml.ObtenerItemStringSiExisteColumna(items, StaticTablaDeRetencionISLR.CodigoProperty.OrdinalPosition)),
                new XElement(StaticTablaDeRetencionISLR.ConceptoProperty.Name, vinsComunXml.ObtenerItemStringSiExisteColumna(items, StaticTablaDeRetencionISLR.ConceptoProperty.OrdinalPosition)),
                new XElement(StaticTablaDeRetencionISLR.PorcentajeRetencionProperty.Name, vinsComunXml.ObtenerItemStringSiExisteColumna(items, StaticTablaDeRetencionISLR.PorcentajeRetencionProperty.OrdinalPosition)),
                new XElement(StaticTablaDeRetencionISLR.FechaDeInicioProperty.Name, vinsComunXml.ObtenerItemStringSiExisteColumna(items, StaticTablaDeRetencionISLR.FechaDeInicioProperty.OrdinalPosition)),
                new XElement(StaticTablaDeRetencionISLR.FechaDeFinalizacionProperty.Name, vinsComunXml.ObtenerItemStringSiExisteColumna(items, StaticTablaDeRetencionISLR.FechaDeFinalizacionProperty.OrdinalPosition)),
                new XElement(StaticTablaDeRetencionISLR.IngresaPorcentajeProperty.Name, vinsComunXml.ObtenerItemStringSiExisteColumna(items, StaticTablaDeRetencionISLR.IngresaPorcentajeProperty.OrdinalPosition)),
                new XElement(StaticTablaDeRetencionISLR.UsaNoComprobanteProperty.Name, vinsComunXml.ObtenerItemStringSiExisteColumna(items, StaticTablaDeRetencionISLR.UsaNoComprobanteProperty.OrdinalPosition)),
                new XElement(StaticTablaDeRetencionISLR.CodBIOriginalProperty.Name, vinsComunXml.ObtenerItemStringSiExisteColumna(items, StaticTablaDeRetencionISLR.CodBIOriginalProperty.OrdinalPosition)),
                new XElement(StaticTablaDeRetencionISLR.CodRETOriginalProperty.Name, vinsComunXml.ObtenerItemStringSiExisteColumna(items, StaticTablaDeRetencionISLR.CodRETOriginalProperty.OrdinalPosition)),
                new XElement(StaticTablaDeRetencionISLR.CodBIVigenteProperty.Name, vinsComunXml.ObtenerItemStringSiExisteColumna(items, StaticTablaDeRetencionISLR.CodBIVigenteProperty.OrdinalPosition)),
                new XElement(StaticTablaDeRetencionISLR.CodRETVigenteProperty.Name, vinsComunXml.ObtenerItemStringSiExisteColumna(items, StaticTablaDeRetencionISLR.CodRETVigenteProperty.OrdinalPosition)),
                new XElement(StaticTablaDeRetencionISLR.codAnexoActualProperty.Name, vinsComunXml.ObtenerItemStringSiExisteColumna(items, StaticTablaDeRetencionISLR.codAnexoActualProperty.OrdinalPosition)))

               ));
            return xnode.CreateReader();
            }
        }

        /// <summary>
        /// RegistraCliente runs on every call, so _Db is chosen again each time before Import.
        /// </summary>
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
            // xmlData is loaded from one reader, and ValidateAll gets a second reader from the
            // same XElement, because an XmlReader can be read only once.
            xmlData.Load(xnode.CreateReader());
            var insTablaDeRetencionISLRNav = new clsTablaDeRetencionISLRNav();

            // Validates as an external import. A failure never returns false; it throws a
            // Validation CyretraException that carries every message gathered in refErrorMessage.
            if (insTablaDeRetencionISLRNav.ValidateAll(xnode.CreateReader(), eAccionSR.ImportarFromExterno, refErrorMessage))
            {
                if (xmlData.DocumentElement.ChildNodes[0] != null)
                {
                    // Only the GpResult record is copied, and valXmlDocResult must already have a
                    // document element.
                    valXmlDocResult.DocumentElement.AppendChild(valXmlDocResult.ImportNode(xmlData.DocumentElement.ChildNodes[0], true));
                }

                result = true;
            }
            else
            {
                throw new CyretraException(refErrorMessage.ToString(), eExceptionManagementType.Validation);
            }
            return result;
        }


        private XElement DistributeLine(XmlReader valRecord)
        {

            string vCodigo = "";
            string vConcepto = "";
            decimal vPorcentajeRetencion = 0;
            DateTime vFechaDeInicio = LibDate.Today();
            // This starting value is also the result for an end date that is neither empty nor a
            // date. For example, "abc" fails IsDate and is not "", so it stays the empty date.
            DateTime vFechaDeFinalizacion = LibDate.EmptyDate();
            string varFechaDeFinalizacion = "";
            bool vIngresaPorcentaje = false;
            bool vUsaNoComprobante = false;
            try
            {
                string vCodBIOriginal = "";
                string vCodRETOriginal = "";
                string vCodBIVigente = "";
                string vCodRETVigente = "";
                string vcodAnexoActual = "";
                LibXmlDataParse global = new LibXmlDataParse(valRecord);
                vCodigo = global.GetString(0, StaticTablaDeRetencionISLR.CodigoProperty.Name, "");
                vConcepto = global.GetString(0, StaticTablaDeRetencionISLR.ConceptoProperty.Name, "");
                vPorcentajeRetencion = global.GetDecimal(0, StaticTablaDeRetencionISLR.PorcentajeRetencionProperty.Name, 4);
                // A missing start date defaults to today.
                vFechaDeInicio = global.GetDateTime(0, StaticTablaDeRetencionISLR.FechaDeInicioProperty.Name, LibDate.Today());
                varFechaDeFinalizacion = global.GetString(0, StaticTablaDeRetencionISLR.FechaDeFinalizacionProperty.Name, "");
                // The end date is read as text first so IsDate can test it before
                // LibImportData.ToDate converts it.
                if (LibDate.IsDate(varFechaDeFinalizacion))
                {
                    vFechaDeFinalizacion = LibImportData.ToDate(varFechaDeFinalizacion);
                }
                // An empty end date (a rate with no end) keeps the empty date.
                if (varFechaDeFinalizacion == "")
                {
                    vFechaDeFinalizacion = LibDate.EmptyDate();
                }

                // Missing flags import as false.
                vIngresaPorcentaje = global.GetBool(0, StaticTablaDeRetencionISLR.IngresaPorcentajeProperty.Name, false);
                vUsaNoComprobante = global.GetBool(0, StaticTablaDeRetencionISLR.UsaNoComprobanteProperty.Name, false);

                vCodBIOriginal = global.GetString(0, StaticTablaDeRetencionISLR.CodBIOriginalProperty.Name, "");
                // Each of the five codes falls back to "000" when blank. For example, an empty
                // CodBIVigente becomes "000", while "12" is kept as it is.
                if (vCodBIOriginal == "")
                { vCodBIOriginal = "000"; }
                vCodRETOriginal = global.GetString(0, StaticTablaDeRetencionISLR.CodRETOriginalProperty.Name, "");
                if (vCodRETOriginal == "")
                { vCodRETOriginal = "000"; }
                vCodBIVigente = global.GetString(0, StaticTablaDeRetencionISLR.CodBIVigenteProperty.Name, "");
                if (vCodBIVigente == "")
                { vCodBIVigente = "000"; }
                vCodRETVigente = global.GetString(0, StaticTablaDeRetencionISLR.CodRETVigenteProperty.Name, "");
                if (vCodRETVigente == "")
                { vCodRETVigente = "000"; }
                vcodAnexoActual = global.GetString(0, StaticTablaDeRetencionISLR.codAnexoActualProperty.Name, "");
                if (vcodAnexoActual == "")
                { vcodAnexoActual = "000"; }



                // Rebuilds the record under GpData/GpResult with fixed element names. Dates are
                // written as text through LibConvert.ToStr, so ValidateAll and valXmlDocResult
                // both see the normalized values.
                XElement xnode = new XElement("GpData",
                    new XElement("GpResult",
                        new XElement("Codigo", vCodigo),
                        new XElement("Concepto", vConcepto),
                        new XElement("PorcentajeRetencion", vPorcentajeRetencion),
                        new XElement("FechaDeInicio", LibConvert.ToStr(vFechaDeInicio)),
                        new XElement("FechaDeFinalizacion", LibConvert.ToStr(vFechaDeFinalizacion)),
                        new XElement("IngresaPorcentaje", vIngresaPorcentaje),
                        new XElement("UsaNoComprobante", vUsaNoComprobante),
                        new XElement("CodBIOriginal", vCodBIOriginal),
                        new XElement("CodRETOriginal", vCodRETOriginal),
                        new XElement("CodBIVigente", vCodBIVigente),
                        new XElement("CodRETVigente", vCodRETVigente),
                        new XElement("codAnexoActual", vcodAnexoActual)));
                return xnode;

            }
            catch (XmlException ex)
            {
                // The message carries no field values; the XmlException is kept as the inner
                // exception.
                throw new CyretraException("Error distribuyendo la línea del archivo.", eExceptionManagementType.Controlled, ex);
            }
            catch (Exception)
            {
                // Other exceptions propagate unchanged.
                throw;
            }
        }

    }

}
