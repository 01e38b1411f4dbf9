using LibCyretra.Aos.Base;
using System.Xml.Linq;

namespace Cyretra.Dna.Wrp.TablasGen {
	/// <summary>
	/// Country wrapper contract: the shared choose/execute calls plus lookups by name and by code.
	/// </summary>
	public interface IWrpPais:IWrpCs {

		#region IPaisPdn implementation
		XElement BuscaPaisPorNombre(string valNombre);
		XElement BuscaPaisPorCodigo( string valCodigo);
		#endregion //IPaisPdn implementation
	}
}
