/*
 * Bridges city actions from an interop caller to the common menu and navigation layers. Choose
 * parses two parameter strings into search lists, runs the city chooser and returns the selected
 * record as XML text. Execute maps an action string to a menu action on the interop form. Errors
 * in both are shown in a dialog rather than propagated. The name lookup creates a new clsCiudadNav
 * for each call.
 */
using System;
using System.Collections.Generic;
using LibCyretra.Aos.Base;
using System.Xml;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Uil;
using System.Xml.Linq;
using LibCyretra.Aos.UI.Wpf;
using Cyretra.Comun.Uil.TablasGen;
using Cyretra.Comun.Ccl.TablasGen;
using Cyretra.Comun.Brl.TablasGen;

namespace Cyretra.Dna.Wrp.TablasGen {
	public class wrpCiudad : IWrpCiudad {
		private string Title { get { return _Title; } }
		private string _Title = "Ciudad";

		#region IWrpCs Members
		/// <summary>
		/// Yields "" both when nothing is chosen and after a displayed error. An
		/// AccessViolationException is rethrown rather than shown.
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
				if (clsCiudadMenu.ChooseCiudadFromInterop(ref xDoc, ParamInitializationList, ParamFixedList)) {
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
		/// A CyretraException caption combines the title "Ciudad" with the raw action text.
		/// </summary>
		void IWrpCs.Execute(string vfwAction) {
			try {
				ILibMenu MenuModule = new clsCiudadMenu();
				MenuModule.Ejecuta((eAccionSR)new LibEAccionSR().ToInt(vfwAction), (int)clsCiudadMenu.eFormName.Interop);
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

		#region IWrpCiudad Members
		#region ICiudadPdn implementation

		/// <summary>
		/// Has no error handling, so exceptions from clsCiudadNav propagate to the caller.
		/// </summary>
		XElement IWrpCiudad.BuscaCiudad(string valNombre){              
		    XElement xFilter = null;  
		    ICiudadPdn CiudadModule = new clsCiudadNav();   
		    xFilter = CiudadModule.BuscaCiudad(valNombre); 
			return xFilter;                                       
} //BuscaCiudad

		#endregion //ICiudadPdn implementation
		#endregion //IWrpCiudad Members
	}
}
