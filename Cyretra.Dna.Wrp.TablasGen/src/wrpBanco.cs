/*
 * Bridges bank actions from an interop caller to the common menu and navigation layers. Choose
 * turns two parameter strings into search parameter lists, runs the bank chooser and returns the
 * picked record as XML text. Execute converts an action string into a menu action on the interop
 * form. Both catch errors and show them instead of letting them reach the caller. The lookups
 * build a fresh clsBancoNav on each call and pass its XML result straight back.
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
	public class wrpBanco : IWrpBanco {
		/// <summary>
		/// Used as the prefix of error-dialog captions, such as "Banco - Escoger".
		/// </summary>
		private string Title { get { return _Title; } }
		private string _Title = "Banco";

		#region IWrpCs Members
		/// <summary>
		/// Returns the InnerXml of the chosen record, or "" when the chooser returns false or any
		/// non-access-violation exception is shown. An AccessViolationException is rethrown so it
		/// still reaches the caller.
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
				if (clsBancoMenu.ChooseFromInterop(ref xDoc, ParamInitializationList, ParamFixedList)) {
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
		/// The action text is mapped to an eAccionSR through LibEAccionSR.ToInt. The raw action
		/// text, not the mapped value, goes into the caption of any CyretraException dialog.
		/// </summary>
		void IWrpCs.Execute(string vfwAction) {
			try {
				ILibMenu MenuModule = new clsBancoMenu();
				MenuModule.Ejecuta((eAccionSR)new LibEAccionSR().ToInt(vfwAction), (int)clsBancoMenu.eFormName.Interop);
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

		#region IWrpBanco Members
		#region IBancoPdn implementation

		/// <summary>
		/// Unlike Choose and Execute, this lookup has no catch, so any exception from the
		/// navigation class reaches the caller.
		/// </summary>
		XElement IWrpBanco.BuscaPorConsecutivo(int valConsecutivo){              
		    XElement xFilter = null;  
		    IBancoPdn BancoModule = new clsBancoNav();   
		    xFilter = BancoModule.BuscaPorConsecutivo(valConsecutivo); 
			return xFilter;                                       
} //BuscaPorConsecutivo


		XElement IWrpBanco.BuscaPorNombre(string valNombre){              
		    XElement xFilter = null;  
		    IBancoPdn BancoModule = new clsBancoNav();   
		    xFilter = BancoModule.BuscaPorNombre(valNombre); 
			return xFilter;                                       
} //BuscaPorNombre

		#endregion //IBancoPdn implementation
		#endregion //IWrpBanco Members
	}
}
