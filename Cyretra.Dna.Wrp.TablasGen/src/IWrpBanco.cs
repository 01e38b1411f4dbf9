/*
 * Declares the bank wrapper contract: the shared wrapper members plus XML lookups by consecutive
 * number or by name.
 */
using LibCyretra.Aos.Base;
using System.Xml.Linq;

namespace Cyretra.Dna.Wrp.TablasGen {
	public interface IWrpBanco:IWrpCs {

		#region IBancoPdn implementation
		XElement BuscaPorConsecutivo(int valConsecutivo);
		XElement BuscaPorNombre(string valNombre);
		#endregion //IBancoPdn implementation
	}
}
