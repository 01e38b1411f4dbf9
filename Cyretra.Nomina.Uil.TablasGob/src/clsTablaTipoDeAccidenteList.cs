/*
 * Connects the generic search and lookup framework to the "Tipo de accidente" records.
 * RegistraCliente runs at the start of each operation and chooses the remote business component
 * when WorkWithRemoting is set, or else the local clsTablaTipoDeAccidenteNav. The search window
 * uses DoAction to reload a row by key, check that it can be chosen and open
 * frmTablaTipoDeAccidenteInput. The static ChooseTablaTipoDeAccidente runs the same search as a
 * foreign-key lookup.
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
	public sealed class clsTablaTipoDeAccidenteList : LibUic, ILibDbSearchModule, ILibDbSearch  {
		private TablaTipoDeAccidente _Record;
		/// <summary>
		/// Reassigned by each RegistraCliente call, so a method must not use it before that call.
		/// </summary>
		ILibBusinessComponentWithSearch<IList<TablaTipoDeAccidente>, IList<TablaTipoDeAccidente>> _Reglas;

		public TablaTipoDeAccidente Record {
			set { _Record = value; }
			get { return _Record; }
		}

		public clsTablaTipoDeAccidenteList() {
			// The constructor fills Record with a blank entity, so reading Record never yields
			// null unless null is set.
			_Record  = new TablaTipoDeAccidente();
		}

		private void RegistraCliente() {
			if (WorkWithRemoting) {
				_Reglas = (ILibBusinessComponentWithSearch<IList<TablaTipoDeAccidente>, IList<TablaTipoDeAccidente>>)RegisterType();
			} else {
				_Reglas = new clsTablaTipoDeAccidenteNav();
			}
		}

		public bool CanBeChoosen(IList<TablaTipoDeAccidente> valRecord, eAccionSR valAction) {
			bool result = false;
			RegistraCliente();
			result = _Reglas.CanBeChoosen(valRecord, valAction);
			return result;
		}

		void ILibDbSearch.DoAction(object refCallingForm, eAccionSR valAction, string valExtendedAction, XmlDocument valXmlRow) {
			IList<TablaTipoDeAccidente> ListTablaTipoDeAccidente;
			clsTablaTipoDeAccidenteIpl tempModel;
			frmTablaTipoDeAccidenteInput tempForm;
			// Imprimir falls through with no database read and no form.
			if (valAction != eAccionSR.Imprimir) {
				RegistraCliente();
				// Loads the full record by the Codigo key taken from the clicked row. The form
				// therefore edits the stored state, not the grid values.
				ListTablaTipoDeAccidente = _Reglas.GetData(eProcessMessageType.SpName, "TablaTipoDeAccidenteGET", GetPkParams(valXmlRow));
				// Null or zero rows means no record with that key is left. An alert is raised
				// instead of opening an empty form.
				if (ListTablaTipoDeAccidente != null && ListTablaTipoDeAccidente.Count > 0) {
					// The business rules can refuse the action for this record. That raises "No se
					// puede escoger el registro."
					if (_Reglas.CanBeChoosen(ListTablaTipoDeAccidente, valAction)) {
						tempModel = new clsTablaTipoDeAccidenteIpl();
						tempModel.ListTablaTipoDeAccidente = ListTablaTipoDeAccidente;
						tempForm = new frmTablaTipoDeAccidenteInput("Tipo de accidente", valAction, valExtendedAction);
						// The form is shown only if its initialization succeeds. Otherwise it is
						// closed at once.
						if (tempForm.InitLookAndFeelAndSetValues(tempModel.ListTablaTipoDeAccidente, tempModel)) {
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

			// Takes Codigo from row 0 of the XML row document, with an empty string when absent.
			string fldCodigo = prsXmlData.GetString(0, "Codigo", "");
			param.AddInString("Codigo", fldCodigo, 10);
			prsXmlData = null;
			return param.Get();
		} 

		bool ILibDbSearch.GetData(string valQuery, ref XmlDocument refResulset, StringBuilder valXmlParamsExpression) {
			bool result = false;
			RegistraCliente();
			// valQuery is not used. The fixed title selects the module, as in GetDataFromModule.
			result = _Reglas.GetDataFromModule("Tipo de accidente", ref refResulset, valXmlParamsExpression);
			return result;
		} 

		ILibReportInfo ILibDbSearch.GetDataRetrievesInstance() {
			return new clsTablaTipoDeAccidenteRpt();
		} 

		bool ILibDbSearchModule.GetDataFromModule(string valModule, ref XmlDocument refXmlDocument, StringBuilder valXmlParamsExpression) {
			bool result = false;
			RegistraCliente();
			result = _Reglas.GetDataFromModule(valModule, ref refXmlDocument, valXmlParamsExpression);
			return result;
		}

		public static bool ChooseTablaTipoDeAccidente(Window refOwner, ref XmlDocument refXmlDocument,List<LibSearchDefaultValues> valSearchCriteria, List<LibSearchDefaultValues> valFixedCriteria) {
			bool result = false;
			// The lookup gets a new list instance as its entity and returns ChooseRecord's result.
			// refXmlDocument is shared by ref with the lookup.
			result = LibFkRetrieval.ChooseRecord(refOwner, new Cyretra.Nomina.Uil.TablasGob.Sch.GSTablaTipoDeAccidenteSch(), ref refXmlDocument, valSearchCriteria, valFixedCriteria, "Tipo de accidente", new clsTablaTipoDeAccidenteList());
			return result;
		}
	} // End of class clsTablaTipoDeAccidenteList
} // End of namespace Cyretra.Nomina.Uil.TablasGob
