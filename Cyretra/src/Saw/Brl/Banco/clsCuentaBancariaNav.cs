using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Brl;
using Cyretra.Comun.Brl.TablasGen;
using Cyretra.Saw.Ccl.Banco;
using Cyretra.Saw.Dal.Banco;

namespace Cyretra.Saw.Brl.Banco {
    /// <summary>
    /// Business class of the company bank accounts: actions, reads and the search list go through
    /// clsCuentaBancariaDat, as do the balance recalculation and the petty-cash check. It also
    /// serves the lists of the account's pickers: banks, currencies and ledger accounts.
    /// </summary>
    public class clsCuentaBancariaNav : LibBaseNav<IList<CuentaBancaria>, IList<CuentaBancaria>>, ILibPdn, ICuentaBancariaPdn {
        #region Constructores
        public clsCuentaBancariaNav() {
        }
        #endregion //Constructores

        #region Miembros de LibBaseNav
        protected override ILibDataComponentWithSearch<IList<CuentaBancaria>, IList<CuentaBancaria>> GetDataInstance() {
            return new clsCuentaBancariaDat();
        }
        #endregion //Miembros de LibBaseNav

        #region ILibPdn Members
        /// <summary>
        /// Every row can be chosen here; a delete is checked by the Dat.
        /// </summary>
        bool ILibPdn.CanBeChoosen(string valCallingModule, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            return true;
        }

        /// <summary>
        /// The rows of the search procedure Saw.Gp_CuentaBancariaSCH for the given criteria.
        /// </summary>
        bool ILibPdn.GetDataForList(string valCallingModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            ILibDataFKSearch vDat = new clsCuentaBancariaDat();
            return vDat.ConnectFk(ref refXmlDocument, eProcessMessageType.SpName, "Saw.Gp_CuentaBancariaSCH", valXmlParamsExpression);
        }

        XElement ILibPdn.GetFk(string valCallingModule, StringBuilder valParameters) {
            ILibDataComponent<IList<CuentaBancaria>, IList<CuentaBancaria>> vDat = new clsCuentaBancariaDat();
            return vDat.QueryInfo(eProcessMessageType.SpName, "Saw.Gp_CuentaBancariaGetFk", valParameters);
        }

        /// <summary>
        /// "Cuenta Bancaria" is this table's list; "Banco" is the bank list of clsBancoNav;
        /// "Moneda" and "Cuenta" are the currencies (Comun.Gp_MonedaSCH) and the ledger accounts
        /// (Contab.Gp_CuentaSCH), which have no business class in this tree. Any other name throws.
        /// </summary>
        protected override bool RetrieveListInfo(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
            bool vResult = false;
            ILibDataFKSearch vDat;
            switch (valModule) {
                case "Cuenta Bancaria":
                    vResult = ((ILibPdn)this).GetDataForList(valModule, ref refXmlDocument, valXmlParamsExpression);
                    break;
                case "Banco":
                    vResult = ((ILibPdn)new clsBancoNav()).GetDataForList(valModule, ref refXmlDocument, valXmlParamsExpression);
                    break;
                case "Moneda":
                    vDat = new clsCuentaBancariaDat();
                    vResult = vDat.ConnectFk(ref refXmlDocument, eProcessMessageType.SpName, "Comun.Gp_MonedaSCH", valXmlParamsExpression);
                    break;
                case "Cuenta":
                    vDat = new clsCuentaBancariaDat();
                    vResult = vDat.ConnectFk(ref refXmlDocument, eProcessMessageType.SpName, "Contab.Gp_CuentaSCH", valXmlParamsExpression);
                    break;
                default:
                    throw new NotImplementedException();
            }
            return vResult;
        }
        #endregion //ILibPdn Members

        #region ICuentaBancariaPdn Members
        bool ICuentaBancariaPdn.RecalculaSaldoCuentasBancarias(int valConsecutivoCompania) {
            clsCuentaBancariaDat vDat = new clsCuentaBancariaDat();
            return vDat.RecalculaSaldoCuentasBancarias(valConsecutivoCompania);
        }

        bool ICuentaBancariaPdn.TieneMovimientosBancariosDeReposicionCajaChica(int valConsecutivoCompania, string valCodigo) {
            clsCuentaBancariaDat vDat = new clsCuentaBancariaDat();
            return vDat.TieneMovimientosBancariosDeReposicionCajaChica(valConsecutivoCompania, valCodigo);
        }
        #endregion //ICuentaBancariaPdn Members
    }
}
