/*
 * Acts as the list and search module for ParaisoFiscal records. Search screens call its
 * ILibDbSearch and ILibDbSearchModule members to fetch results, to check whether rows can be
 * chosen and to open the input window for a selected row. Every member that reaches data first
 * calls RegistraCliente, which sets _Reglas, so that call must come before any use of _Reglas.
 * DoAction re-reads the chosen row by its two key fields before it shows the form. The static
 * Choose methods start a lookup through LibFkRetrieval and pass a new instance of this class to
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Uil;
using LibCyretra.Aos.UI.Wpf;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Brl.TablasGenEc;
using System.Windows;
using System.Xml;

namespace Cyretra.ComunEc.Uil.TablasGenEc {
	public sealed class clsParaisoFiscalList : LibUic, ILibDbSearchModule, ILibDbSearch {
		ParaisoFiscal _Record;
		/// <summary>
		/// Null until RegistraCliente runs, and replaced with a fresh component on each call.
		/// </summary>
		ILibBusinessComponentWithSearch<IList<ParaisoFiscal>, IList<ParaisoFiscal>> _Reglas = null;
		#region Constructores

		public ParaisoFiscal Record {
			get { return _Record; }
			set { _Record = value; }
		}

		public clsParaisoFiscalList() : base() {
			_Record = new ParaisoFiscal();
		}
		#endregion //Constructores

		private void RegistraCliente() {
			if(WorkWithRemoting) {
				// The as cast yields null when the registered object does not implement this
				// interface.
				_Reglas = RegisterType() as ILibBusinessComponentWithSearch<IList<ParaisoFiscal>, IList<ParaisoFiscal>>;
			} else {
				_Reglas = new clsParaisoFiscalNav();
			}
		}

		public bool CanBeChoosen(IList<ParaisoFiscal> valRecord, eAccionSR valAction) {
			bool Result = false;
			RegistraCliente();
			Result = _Reglas.CanBeChoosen(valRecord, valAction);
			return Result;
		}

		/// <summary>
		/// Reads both key fields from row 0 of the XML; a missing field becomes an empty string.
		/// Each value is passed as a string parameter with size 3.
		/// </summary>
		private StringBuilder GetPkParams(XmlDocument valXmlRowDocument) {
			LibXmlDataParse xmlParse = new LibXmlDataParse(valXmlRowDocument);
			LibGpParams vParams = new LibGpParams();
			string Codigo = xmlParse.GetString(0, "Codigo", string.Empty);
			vParams.AddInString("Codigo", Codigo, 3);
			string CodigoPaisDIMM = xmlParse.GetString(0, "CodigoPaisDIMM", string.Empty);
			vParams.AddInString("CodigoPaisDIMM", CodigoPaisDIMM, 3);
			xmlParse = null;
			return vParams.Get();
		}

		void ILibDbSearch.DoAction(object refCallingForm, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
			// Custom actions return here, with no lookup and no form.
			if(valAction == eAccionSR.Custom) {
				return;
			}
			RegistraCliente();
			// Fetches the record again by its keys so the form gets the database's current data
			// rather than the row cached in the search grid.
			IList<ParaisoFiscal> ListParaisoFiscalPorPK = _Reglas.GetData(eProcessMessageType.SpNativeQueryST, "ParaisoFiscalGET", GetPkParams(valXmlRow));
			// A null or empty result means the row changed or was removed after the search ran, so
			// the user is asked to run the query again.
			if(ListParaisoFiscalPorPK == null || ListParaisoFiscalPorPK.Count <= 0) {
				throw new CyretraAlertException("El conjunto de registros seleccionados por usted en la búsqueda original ha sido modificado en la base de datos.\r\nPor favor, salga de la lista y vuelva a ejecutar la consulta para que se hagan visibles los cambios de los otros usuarios.");
			}
			if(_Reglas.CanBeChoosen(ListParaisoFiscalPorPK, valAction)) {
					clsParaisoFiscalIpl UiBrowserParaisoFiscal = new clsParaisoFiscalIpl();
					UiBrowserParaisoFiscal.ListParaisoFiscal = ListParaisoFiscalPorPK;
					frmParaisoFiscalInput MyFormInput = new frmParaisoFiscalInput("Paraisos Fiscales", valAction, valExtendedAction);
					// When initialisation fails the form is closed unseen; otherwise it is owned
					// by the calling window and shown without blocking.
					if(MyFormInput.InitLookAndFeelAndSetValues(UiBrowserParaisoFiscal.ListParaisoFiscal, UiBrowserParaisoFiscal)) {
						LibApiAwp.SetOwnerToWindow(MyFormInput, refCallingForm);
						MyFormInput.Show();
					} else {
						MyFormInput.Close();
					}
			} else {
				throw new CyretraAlertException("No se puede escoger el registro.");
			}
		}

		bool ILibDbSearch.GetData(string valQuery, ref XmlDocument refResulset, StringBuilder valXmlParamsExpression) {
			bool Result = false;
			RegistraCliente();
			// Runs the same module query as GetDataFromModule, with the module name fixed to
			// "Paraisos Fiscales".
			Result = _Reglas.GetDataFromModule("Paraisos Fiscales", ref refResulset, valXmlParamsExpression);
			return Result;
		}

		LibCyretra.Aos.Base.Report.ILibReportInfo ILibDbSearch.GetDataRetrievesInstance() {
			return new Cyretra.ComunEc.Brl.TablasGenEc.Reportes.clsParaisoFiscalRpt();
		}

		bool ILibDbSearchModule.GetDataFromModule(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
			bool Result = false;
			RegistraCliente();
			Result = _Reglas.GetDataFromModule(valModule, ref refXmlDocument, valXmlParamsExpression);
			return Result;
		}

		#region Funciones de Seleccion
		public static bool ChooseParaisoFiscal(Window refOwner, ref System.Xml.XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
			bool Result = false;
			Result = LibFkRetrieval.ChooseRecord(refOwner, new Cyretra.ComunEc.Uil.TablasGenEc.Sch.GSParaisoFiscalSch(), ref refXmlDocument, valSearchCriteria, valFixedCriteria, "Paraisos Fiscales", new clsParaisoFiscalList());
			return Result;
		}
		/// <summary>
		/// Uses the PaisDIMM search schema and the title "País", but still passes this list class
		/// to the lookup.
		/// </summary>
		public static bool ChoosePaisDIMM(Window refOwner, ref System.Xml.XmlDocument refXmlDocument, List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
			bool Result = false;
			Result = LibFkRetrieval.ChooseRecord(refOwner, new Cyretra.ComunEc.Uil.TablasGenEc.Sch.GSPaisDIMMSch(), ref refXmlDocument, valSearchCriteria, valFixedCriteria, "País", new clsParaisoFiscalList());
			return Result;
		}
		#endregion Funciones de Seleccion


	} //End of class clsParaisoFiscalList

} //End of namespace Cyretra.ComunEc.Uil.TablasGenEc
