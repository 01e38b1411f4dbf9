/*
 * Connects the generic search and lookup framework to the "Naturaleza de la lesión" records. Each
 * entry point first calls RegistraCliente to pick the business component, either a remote one from
 * RegisterType or a local clsTablaNaturalezaDeLaLesionNav, and then hands the work to it. DoAction
 * reloads the selected row by its Codigo key, checks that the row may be used for the requested
 * action and opens the input form. ChooseTablaNaturalezaDeLaLesion opens a lookup list that uses a
 * new instance of this class as its entity.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using LibCyretra.Aos.UI.Wpf;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Base.Dal;
using LibCyretra.Aos.Base.Report;
using LibCyretra.Aos.Uil;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.DefGen;
using System.Xml;
using System.Text;
using Cyretra.Nomina.Ccl.TablasGob;
using Cyretra.Nomina.Brl.TablasGob.Reportes;
using Cyretra.Nomina.Brl.TablasGob;

namespace Cyretra.Nomina.Uil.TablasGob {
	public sealed class clsTablaNaturalezaDeLaLesionList : LibUic, ILibDbSearchModule, ILibDbSearch  {
		private TablaNaturalezaDeLaLesion _Record;
		/// <summary>
		/// Business component. It is replaced on every RegistraCliente call, so each method calls
		/// RegistraCliente before using it.
		/// </summary>
		ILibBusinessComponentWithSearch<IList<TablaNaturalezaDeLaLesion>, IList<TablaNaturalezaDeLaLesion>> _Reglas;

		public TablaNaturalezaDeLaLesion Record {
			set { _Record = value; }
			get { return _Record; }
		}

		public clsTablaNaturalezaDeLaLesionList() {
			// Record starts as an empty instance, so it stays non-null until a caller assigns
			// null.
			_Record  = new TablaNaturalezaDeLaLesion();
		}

		private void RegistraCliente() {
			if (WorkWithRemoting) {
				_Reglas = (ILibBusinessComponentWithSearch<IList<TablaNaturalezaDeLaLesion>, IList<TablaNaturalezaDeLaLesion>>)RegisterType();
			} else {
				_Reglas = new clsTablaNaturalezaDeLaLesionNav();
			}
		}

		public bool CanBeChoosen(IList<TablaNaturalezaDeLaLesion> valRecord, eAccionSR valAction) {
			bool result = false;
			RegistraCliente();
			result = _Reglas.CanBeChoosen(valRecord, valAction);
			return result;
		}

		void ILibDbSearch.DoAction(object refCallingForm, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
			IList<TablaNaturalezaDeLaLesion> ListTablaNaturalezaDeLaLesion;
			clsTablaNaturalezaDeLaLesionIpl tempModel;
			frmTablaNaturalezaDeLaLesionInput tempForm;
			// For Imprimir this method loads nothing and opens no form.
			if (valAction != eAccionSR.Imprimir) {
				RegistraCliente();
				// Re-reads the record through the GET stored procedure, using only the key from
				// the selected XML row, so the form gets the current database values and not the
				// list's copy.
				ListTablaNaturalezaDeLaLesion = _Reglas.GetData(eProcessMessageType.SpName, "TablaNaturalezaDeLaLesionGET", GetPkParams(valXmlRow));
				// A null or empty result means no record exists any more for that key since the
				// search ran. The alert below asks the user to repeat the query.
				if (ListTablaNaturalezaDeLaLesion != null && ListTablaNaturalezaDeLaLesion.Count > 0) {
					if (_Reglas.CanBeChoosen(ListTablaNaturalezaDeLaLesion, valAction)) {
						tempModel = new clsTablaNaturalezaDeLaLesionIpl();
						tempModel.ListTablaNaturalezaDeLaLesion = ListTablaNaturalezaDeLaLesion;
						tempForm = new frmTablaNaturalezaDeLaLesionInput("Naturaleza de la lesión", valAction, valExtendedAction);
						// If initialization returns false, the form is closed without being shown.
						// Otherwise it is owned by the calling window and shown modelessly.
						if (tempForm.InitLookAndFeelAndSetValues(tempModel.ListTablaNaturalezaDeLaLesion, tempModel)) {
							LibApiAwp.SetOwnerToWindow(tempForm, refCallingForm);
							tempForm.Show();
						} else {
							tempForm.Close();
						}
					} else {
						throw new CyretraAlertException("No se puede escoger el registro.");
					}
				} else {
					throw new CyretraAlertException("El conjunto de registros seleccionados por usted en la búsqueda original ha sido modificado en la base de datos." + Environment.NewLine + "Por favor, salga de la lista y vuelva a ejecutar la consulta para que se hagan visibles los cambios de los otros usuarios.");
				}
			}
		} 

		private StringBuilder GetPkParams(XmlDocument valXmlRowDocument) {
			LibXmlDataParse prsXmlData = new LibXmlDataParse(valXmlRowDocument);
			LibGpParams param = new LibGpParams();

			// Reads Codigo from the first row of the XML. A missing value becomes an empty string,
			// which is still sent as the key.
			string fldCodigo = prsXmlData.GetString(0, "Codigo", "");
			param.AddInString("Codigo", fldCodigo, 10);
			prsXmlData = null;
			return param.Get();
		} 

		bool ILibDbSearch.GetData(string valQuery, ref XmlDocument refResulset, StringBuilder valXmlParamsExpression) {
			bool result = false;
			RegistraCliente();
			// valQuery is not read. Data comes from the module named by the fixed display title,
			// the same path GetDataFromModule takes.
			result = _Reglas.GetDataFromModule("Naturaleza de la lesión", ref refResulset, valXmlParamsExpression);
			return result;
		} 

		ILibReportInfo ILibDbSearch.GetDataRetrievesInstance() {
			return new clsTablaNaturalezaDeLaLesionRpt();
		} 

		bool ILibDbSearchModule.GetDataFromModule(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
			bool result = false;
			RegistraCliente();
			result = _Reglas.GetDataFromModule(valModule, ref refXmlDocument, valXmlParamsExpression);
			return result;
		}

		public static bool ChooseTablaNaturalezaDeLaLesion(Window refOwner, ref XmlDocument refXmlDocument,List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
			bool result = false;
			// Returns ChooseRecord's result unchanged. refXmlDocument is passed by ref, so the
			// lookup can replace the caller's document.
			result = LibFkRetrieval.ChooseRecord(refOwner, new Cyretra.Nomina.Uil.TablasGob.Sch.GSTablaNaturalezaDeLaLesionSch(), ref refXmlDocument, valSearchCriteria, valFixedCriteria, "Naturaleza de la lesión", new clsTablaNaturalezaDeLaLesionList());
			return result;
		}
	} // End of class clsTablaNaturalezaDeLaLesionList
} // End of namespace Cyretra.Nomina.Uil.TablasGob
