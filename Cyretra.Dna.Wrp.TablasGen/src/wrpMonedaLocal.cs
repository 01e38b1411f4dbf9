/*
 * Bridges local-currency actions to the common menu and business layers. Choose parses two
 * parameter strings, runs the local-currency chooser and returns the picked record as XML text.
 * Execute maps an action string to a menu action on the interop form. The loading call passes the
 * country code and date to a new clsMonedaLocalActual. Every path here catches its errors and
 * shows them, rethrowing only access violations.
 */
using System;
using System.Collections.Generic;
using LibCyretra.Aos.Base;
using System.Xml;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Uil;
using LibCyretra.Aos.UI.Wpf;
using Cyretra.Comun.Uil.TablasGen;
using Cyretra.Comun.Ccl.TablasGen;
using Cyretra.Comun.Brl.TablasGen;

namespace Cyretra.Dna.Wrp.TablasGen {
	public partial class wrpMonedaLocal : IWrpMonedaLocal {
		private string Title { get { return _Title; } }
		private string _Title = "MonedaLocal";

		#region IWrpCs Members
		/// <summary>
		/// Returns "" when the chooser returns false or when an exception was displayed, so callers
		/// cannot tell an empty choice from a failure.
		/// </summary>
		string IWrpCs.Choose(string vfwParamInitializationList, string vfwParamFixedList) {
			string result = "";
			LibSearch SearchModule = new LibSearch();
			List<LibSearchDefaultValues> ParamInitializationList = new List<LibSearchDefaultValues>();
			List<LibSearchDefaultValues> ParamFixedList = new List<LibSearchDefaultValues>();

			try {
				ParamInitializationList = SearchModule.CreateListOfParameter(vfwParamInitializationList); 
				ParamFixedList = SearchModule.CreateListOfParameter(vfwParamFixedList);
				XmlDocument xDoc = null;
				if (clsMonedaLocalMenu.ChooseFromInterop(ref xDoc, ParamInitializationList, ParamFixedList)) {
					result = xDoc.InnerXml;
				}
				return result;
			}
			catch (CyretraException ex) {
				LibExceptionDisplay.Show(ex, null, Title + " - " + "Escoger");
			}
			catch (Exception ex) {
				if (ex is System.AccessViolationException) throw;
				LibExceptionDisplay.Show(ex);
			}
			return "";
		} //Choose

		/// <summary>
		/// LibEAccionSR.ToInt converts the action text before the cast to eAccionSR.
		/// </summary>
		void IWrpCs.Execute(string vfwAction) {
			try {
				ILibMenu MenuModule = new clsMonedaLocalMenu();
				MenuModule.Ejecuta((eAccionSR)new LibEAccionSR().ToInt(vfwAction), (int)clsMonedaLocalMenu.eFormName.Interop);
			}
			catch (CyretraException ex) {
				LibExceptionDisplay.Show(ex, null, Title + " - " + vfwAction);
			}
			catch (Exception ex) {
				if (ex is System.AccessViolationException) throw;
				LibExceptionDisplay.Show(ex);
			}
		} //Execute
		#endregion //IWrpCs Members

		#region IWrpMonedaLocal Members
		#region IMonedaLocalActual implementation

		/// <summary>
		/// The clsMonedaLocalActual instance is local to this call. After a CyretraException or any
		/// other non-access-violation exception, the method shows the error and returns normally,
		/// so the caller gets no sign that loading failed.
		/// </summary>
		void IWrpMonedaLocal.CargarTodasEnMemoriaYAsignarValoresDeLaActual(string valCodigoPais,DateTime valFecha){              
		    try {
				IMonedaLocalActual MonedaLocalModule = new clsMonedaLocalActual();   
				MonedaLocalModule.CargarTodasEnMemoriaYAsignarValoresDeLaActual(valCodigoPais, valFecha);
			}
			catch(CyretraException ex) {
				LibExceptionDisplay.Show(ex, null, Title + " - " + "Cargar Todas En Memoria Y Asignar Valores De La Actual");
			}
			catch(Exception ex) {
				if (ex is System.AccessViolationException) throw;
				LibExceptionDisplay.Show(ex);
			}
} //CargarTodasEnMemoriaYAsignarValoresDeLaActual

		#endregion //IMonedaLocalActual implementation
		#endregion //IWrpMonedaLocal Members
	}
}
