/*
 * Declares the city wrapper contract: the shared wrapper members plus one XML lookup by name.
 */
using LibCyretra.Aos.Base;
using System.Xml.Linq;

namespace Cyretra.Dna.Wrp.TablasGen {
	public interface IWrpCiudad:IWrpCs {

		#region ICiudadPdn implementation
		XElement BuscaCiudad(string valNombre);
		#endregion //ICiudadPdn implementation
	}
}
