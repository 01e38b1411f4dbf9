/*
 * Bridges country actions from an interop caller to the common menu and navigation layers. Choose
 * parses two parameter strings into search lists, runs the country chooser and returns the
 * selected record as XML text. Execute converts an action string to a menu action on the interop
 * form. Both display errors instead of throwing them. The two lookups each build a fresh
 * clsPaisNav and return its XML unchanged.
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
	public class wrpPais : IWrpPais {
		private string Title { get { return _Title; } }
		private string _Title = "Pais";

		#region IWrpCs Members
		/// <summary>
		/// The result is the chosen record's InnerXml. It is "" when nothing was chosen or after a
		/// displayed exception, and an AccessViolationException is rethrown.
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
				if (clsPaisMenu.ChoosePaisFromInterop(ref xDoc, ParamInitializationList, ParamFixedList)) {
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
		/// The error caption joins the title "Pais" with the raw action text.
		/// </summary>
		void IWrpCs.Execute(string vfwAction) {
			try {
				ILibMenu MenuModule = new clsPaisMenu();
				MenuModule.Ejecuta((eAccionSR)new LibEAccionSR().ToInt(vfwAction), (int)clsPaisMenu.eFormName.Interop);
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

		#region IWrpPais Members
		#region IPaisPdn implementation

		/// <summary>
		/// The wrapper name BuscaPaisPorNombre maps to BuscaPorNombre on IPaisPdn. There is no
		/// catch here, so navigation errors reach the caller.
		/// </summary>
		XElement IWrpPais.BuscaPaisPorNombre(string valNombre) {
			XElement xFilter = null;
			IPaisPdn PaisModule = new clsPaisNav();
			xFilter = PaisModule.BuscaPorNombre(valNombre);
			return xFilter;
		}
				

		/// <summary>
		/// Forwards the code to BuscaPorCodigo and lets exceptions propagate, like the name lookup.
		/// </summary>
		XElement IWrpPais.BuscaPaisPorCodigo( string valCodigo){              
		    XElement xFilter = null;  
		    IPaisPdn PaisModule = new clsPaisNav();   
		    xFilter = PaisModule.BuscaPorCodigo(valCodigo); 
			return xFilter;                                       
} //BuscaPaisPorCodigo

		#endregion //IPaisPdn implementation
		#endregion //IWrpPais Members
	}
}
