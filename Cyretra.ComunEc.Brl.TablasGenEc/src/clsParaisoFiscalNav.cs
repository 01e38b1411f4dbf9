/*
 * Handles lists, foreign-key lookups and default inserts for ParaisoFiscal records. Each data
 * operation creates its own clsParaisoFiscalDat. RetrieveListInfo routes list requests by module
 * name: its own list is answered here, and the "País" lookup is delegated to clsPaisDIMMNav.
 * ParseToListEntity converts GpResult XML into ParaisoFiscal entities.
 */
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Dal.TablasGenEc;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Dlg;
using LibCyretra.Aos.Brl;
using LibCyretra.Aos.Catching;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Cyretra.ComunEc.Brl.TablasGenEc {
    public class clsParaisoFiscalNav : LibBaseNav<IList<ParaisoFiscal>, IList<ParaisoFiscal>>, IParaisoFiscalPdn, ILibPdn, ILibMenu {
        #region Constructores
        public clsParaisoFiscalNav() {
        }
        #endregion //Constructores

        #region Miembros de LibBaseNav
        /// <summary>
        /// Gives LibBaseNav a new data component on each call.
        /// </summary>
        protected override ILibDataComponentWithSearch<IList<ParaisoFiscal>, IList<ParaisoFiscal>> GetDataInstance(){
            return new clsParaisoFiscalDat();
        }
        #endregion //Miembros de LibBaseNav

        #region ILibPdn Members
        /// <summary>
        /// Returns true for every caller, action and row, because the initial false is overwritten
        /// unconditionally.
        /// </summary>
        bool ILibPdn.CanBeChoosen(string valCallingModule, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            bool blResult = false;
                blResult = true;
                return blResult;
        }

        /// <summary>
        /// Fills refXmlDocument from ComunEc.Gp_ParaisoFiscalSCH with the caller's parameters,
        /// called as eProcessMessageType.SpName.
        /// </summary>
        bool ILibPdn.GetDataForList(string valCallingModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            ILibDataFKSearch conParaisoFiscal = new clsParaisoFiscalDat();
            return conParaisoFiscal.ConnectFk(ref refXmlDocument, eProcessMessageType.SpName, "ComunEc.Gp_ParaisoFiscalSCH", valXmlParamsExpression);
        }

        /// <summary>
        /// Calls ComunEc.Gp_ParaisoFiscalGetFk with eProcessMessageType.SpNativeQueryST, a
        /// different message type from the SpName used for the list.
        /// </summary>
        XElement ILibPdn.GetFk(string valCallingModule, StringBuilder valParameters){
            ILibDataComponent<IList<ParaisoFiscal>, IList<ParaisoFiscal>> conParaisoFiscal = new clsParaisoFiscalDat();
            return conParaisoFiscal.QueryInfo(eProcessMessageType.SpNativeQueryST, "ComunEc.Gp_ParaisoFiscalGetFk", valParameters);
        }

        /// <summary>
        /// Routes by exact module name, and any name other than these two throws
        /// NotImplementedException.
        /// </summary>
        protected override bool RetrieveListInfo(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool result=false;
            ILibPdn conPaisDIMM;
            switch(valModule) {
                case "Paraisos Fiscales":
                    result = ((ILibPdn)this).GetDataForList(valModule, ref refXmlDocument, valXmlParamsExpression);
                    break;
                // The country list is served by clsPaisDIMMNav, which gets "Paraisos Fiscales" as
                // its calling module rather than "País".
                case "País":
                    conPaisDIMM = new clsPaisDIMMNav();
                    result = conPaisDIMM.GetDataForList("Paraisos Fiscales", ref refXmlDocument, valXmlParamsExpression);
                    break;
                default:
                    throw new NotImplementedException();
            };
            return result;
        }		
        #endregion // ILibPdn Members

        #region metodos privados para el ISMSPdn_Comunes
        /// <summary>
        /// Builds one record with empty Codigo, CodigoPaisDIMM, Nombre and NombreOperador, and
        /// LibDate.Today() for all three dates. It inserts that record through a fresh data
        /// component and returns only the Success flag of the insert result.
        /// </summary>
        bool IParaisoFiscalPdn.InsertDefaultRecord(){
            ILibDataComponent<IList<ParaisoFiscal>, IList<ParaisoFiscal>> conParaisoFiscal = new clsParaisoFiscalDat();
            IList<ParaisoFiscal> resultDat = new List<ParaisoFiscal>();
                ParaisoFiscal insertarResult = new ParaisoFiscal();
                insertarResult.Codigo = "";
                insertarResult.CodigoPaisDIMM = "";
                insertarResult.Nombre = "";
                insertarResult.FechaInicio = LibDate.Today();
                insertarResult.FechaFin = LibDate.Today();
                insertarResult.NombreOperador = "";
                insertarResult.FechaUltimaModificacion = LibDate.Today();
            resultDat.Add(insertarResult);
            return conParaisoFiscal.Insert(resultDat).Success;
        }

        /// <summary>
        /// Takes every GpResult descendant at any depth and turns it into a ParaisoFiscal. Clear()
        /// runs first, so any element missing from a record keeps its cleared value instead of
        /// failing. Dates go through LibConvert.ToDate, and the records keep their document order.
        /// </summary>
        private List<ParaisoFiscal> ParseToListEntity(XElement valXmlEntity){
            List<ParaisoFiscal> camposLista = new List<ParaisoFiscal>();
            IEnumerable<XElement> lstRecords = from vRecord in valXmlEntity.Descendants("GpResult") select vRecord;
            ParaisoFiscal resultEntity;
            foreach(XElement vRecord in lstRecords) {
                resultEntity = new ParaisoFiscal();
                resultEntity.Clear();
                if(vRecord.Element("Codigo") != null) {
                    resultEntity.Codigo = vRecord.Element("Codigo").Value;
                }
                if(vRecord.Element("CodigoPaisDIMM") != null) {
                    resultEntity.CodigoPaisDIMM = vRecord.Element("CodigoPaisDIMM").Value;
                }
                if(vRecord.Element("Nombre") != null) {
                    resultEntity.Nombre = vRecord.Element("Nombre").Value;
                }
                if(vRecord.Element("FechaInicio") != null) {
                    resultEntity.FechaInicio = LibConvert.ToDate(vRecord.Element("FechaInicio"));
                }
                if(vRecord.Element("FechaFin") != null) {
                    resultEntity.FechaFin = LibConvert.ToDate(vRecord.Element("FechaFin"));
                }
                if(vRecord.Element("NombreOperador") != null) {
                    resultEntity.NombreOperador = vRecord.Element("NombreOperador").Value;
                }
                if(vRecord.Element("FechaUltimaModificacion") != null) {
                    resultEntity.FechaUltimaModificacion = LibConvert.ToDate(vRecord.Element("FechaUltimaModificacion"));
                }
                camposLista.Add(resultEntity);
            }
            return camposLista;
        }

        public bool procesoImportacion(){
            bool blResult = true;
            string pathFile = System.IO.Path.Combine(LibWorkPaths.PathOfCommonTablesForCountry(""), "ParaisoFiscal.txt");
            return blResult;
        }

        /* Triggers */
        public void Ejecuta(eAccionSR valAction, int handler){
            throw new NotImplementedException();
        }
        /* fin Triggers */
        #endregion //metodos privados para el ISMSPdn_Comunes
    }
}
