using System.ComponentModel;

namespace Cyretra.Saw.Ccl.Banco {
    /// <summary>
    /// Kind of payee: a natural person or a legal entity. The database keeps the member's number
    /// as text ("0", "1"); the descriptions are what the payee combo shows.
    /// </summary>
    public enum eTipoDeBeneficiario {
        [Description("Natural")]
        Natural = 0,
        [Description("Jurídico")]
        Juridico = 1
    }
}
