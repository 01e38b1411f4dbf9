/*
 * Backs the bank-account search list and its related lookups. A search window calls GetData or
 * GetDataFromModule to fill its result set. It calls DoAction when the user acts on a row: the
 * row's key is read from its XML, the record is fetched again, CanBeChoosen is checked and an
 * input form is opened on it. RegistraCliente runs before each use of the business component and
 * picks a remote one through RegisterType or a local clsCuentaBancariaNav. The static Choose
 * helpers open pickers for bank accounts, banks, currencies and accounts, each with a new instance
 * of this class as its entity.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.Wpf;
using Cyretra.Saw.Ccl.Banco;
using Cyretra.Saw.Brl.Banco;
using LibCyretra.Aos.Base.Report;
using Cyretra.Saw.Uil.Banco.Sch;
using Cyretra.Saw.Brl.Banco.Reportes;
using LibCyretra.Aos.Uil;
using Cyretra.Comun.Uil.TablasGen.Sch;
using Cyretra.Contab.Uil.WinCont.Sch;

namespace Cyretra.Saw.Uil.Banco{

    public sealed class clsCuentaBancariaList : LibUicMF, ILibDbSearchModule, ILibDbSearch {
        private CuentaBancaria _Record = null;
        public CuentaBancaria Record {
            get { return _Record; }
            set { _Record = value; }
        }
        /// <summary>
        /// Null until RegistraCliente runs, and reassigned on each call.
        /// </summary>
        private ILibBusinessComponentWithSearch<IList<CuentaBancaria>, IList<CuentaBancaria>> _Reglas = null;

        public clsCuentaBancariaList(LibXmlMemInfo initAppMemoryInfo, LibXmlMFC initMFC)
            : base(initAppMemoryInfo, initMFC) {
            _Record = new CuentaBancaria();
        }

        private void RegistraCliente() {
            if (WorkWithRemoting) {
                _Reglas = (ILibBusinessComponentWithSearch<IList<CuentaBancaria>, IList<CuentaBancaria>>)RegisterType();
            }
            else {
                _Reglas = new clsCuentaBancariaNav();
            }
        }

        public bool CanBeChoosen(IList<CuentaBancaria> valRecord, eAccionSR valAction) {
            bool mResult = false;
            RegistraCliente();
            mResult = _Reglas.CanBeChoosen(valRecord, valAction);
            return mResult;
        } 

        /// <summary>
        /// Builds the key parameters from the first row of the XML. ConsecutivoCompania defaults to
        /// 0 and Codigo to an empty string when absent. Example: a row with ConsecutivoCompania 2
        /// and Codigo B01 gives the parameters 2 and B01.
        /// </summary>
        private System.Text.StringBuilder GetPkParams(XmlDocument valXmlRowDocument) {
            LibXmlDataParse mXmlDoc = new LibXmlDataParse(valXmlRowDocument);
            LibGpParams mFkData = new LibGpParams(); 
            Int32 mConsecutivoCompania = mXmlDoc.GetInt(0, "ConsecutivoCompania", 0);
            mFkData.AddInInteger("ConsecutivoCompania", mConsecutivoCompania);
            String mCodigo = mXmlDoc.GetString(0, "Codigo", "");
            mFkData.AddInString("Codigo", mCodigo, 5);
            mXmlDoc = null;
            return mFkData.Get(); 
        } 

        void ILibDbSearch.DoAction(object refCallingForm, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
            // Choose returns at once without doing anything. Every other action reloads the record
            // from the database by its key.
            if (valAction != eAccionSR.Choose) {
                RegistraCliente();
                IList<CuentaBancaria> mValRecord = _Reglas.GetData(eProcessMessageType.SpName, "CuentaBancariaGET", GetPkParams(valXmlRow));
                // A null or empty result means the row no longer matches the database, so the user
                // is told to leave the list and run the search again.
                if (mValRecord != null && mValRecord.Count > 0) {
                    // A record that fails CanBeChoosen for this action raises an alert instead of
                    // opening the form.
                    if (_Reglas.CanBeChoosen(mValRecord, valAction)) {
                        clsCuentaBancariaIpl mIpl = new clsCuentaBancariaIpl(AppMemoryInfo, Mfc);
                        mIpl.ListCuentaBancaria = mValRecord;

                        frmCuentaBancariaInput frmCuentaBancaria = new frmCuentaBancariaInput("Cuenta Bancaria", valAction, valExtendedAction);
                        // If the form fails to initialise, it is closed without being shown.
                        // Otherwise it is owned by the calling window and shown modelessly.
                        if (frmCuentaBancaria.InitLookAndFeelAndSetValues(mIpl.ListCuentaBancaria, mIpl)) {
                            LibApiAwp.SetOwnerToWindow(frmCuentaBancaria, refCallingForm);
                            frmCuentaBancaria.Show();
                        }
                        else {
                            frmCuentaBancaria.Close();
                        }
                    }
                    else {
                        throw new CyretraAlertException("No se puede escoger el registro.");
                    }
                }
                else {
                    throw new CyretraAlertException("El conjunto de registros seleccionados por usted en la búsqueda original ha sido modificado en la base de datos.\r\nPor favor, salga de la lista y vuelva a ejecutar la consulta para que se hagan visibles los cambios de los otros usuarios.");
                }
            }
        }

        bool ILibDbSearch.GetData(string valQuery, ref XmlDocument refResulset, System.Text.StringBuilder valXmlParamsExpression) {
            bool mResult = false;
            RegistraCliente();
            // valQuery is not passed on; the module name given to the component is always Cuenta
            // Bancaria.
            mResult = _Reglas.GetDataFromModule("Cuenta Bancaria", ref refResulset, valXmlParamsExpression);
            return mResult;
        }

        ILibReportInfo ILibDbSearch.GetDataRetrievesInstance() {
            // Supplies the report object for this list.
            return new clsCuentaBancariaRpt();
        }

        bool ILibDbSearchModule.GetDataFromModule(string valModule, ref XmlDocument refXmlDocument, System.Text.StringBuilder valXmlParamsExpression) {
            bool mResult = false;
            RegistraCliente();
            mResult = _Reglas.GetDataFromModule(valModule, ref refXmlDocument, valXmlParamsExpression);
            return mResult;
        }

        public static bool ChooseCuentaBancaria(Window refOwner, ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
            bool mResult = false;
            // The Choose helpers differ only in their search schema and title. Each builds its
            // entity with null memory info and a null MFC, so no caller context is handed to it.
            mResult = LibFkRetrieval.ChooseRecord(refOwner, new GSCuentaBancariaSch(), ref refXmlDocument, valSearchCriteria, valFixedCriteria, "Cuenta Bancaria", new clsCuentaBancariaList(null, null));
            return mResult;
        }

        public static bool ChooseBanco(Window refOwner, ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
            bool mResult = false;
            mResult = LibFkRetrieval.ChooseRecord(refOwner, new GSBancoSch(), ref refXmlDocument, valSearchCriteria, valFixedCriteria, "Banco", new clsCuentaBancariaList(null, null));
            return mResult;
        }

        public static bool ChooseMoneda(Window refOwner, ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
            bool mResult = false;
            mResult = LibFkRetrieval.ChooseRecord(refOwner, new GSMonedaSch(), ref refXmlDocument, valSearchCriteria, valFixedCriteria, "Moneda", new clsCuentaBancariaList(null, null));
            return mResult;
        }

        public static bool ChooseCuenta(Window refOwner, ref XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
            bool mResult = false;
            mResult = LibFkRetrieval.ChooseRecord(refOwner, new GSCuentaSch(false, false, null), ref refXmlDocument, valSearchCriteria, valFixedCriteria, "Cuenta", new clsCuentaBancariaList(null, null));
            return mResult;
        }



    } // End of class clsCuentaBancariaList

} // End of namespace Cyretra.Saw.Uil.Banco
