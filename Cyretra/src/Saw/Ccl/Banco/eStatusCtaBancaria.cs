using System.ComponentModel;

namespace Cyretra.Saw.Ccl.Banco {
    /// <summary>
    /// Status of a company bank account. The database keeps the member's number as text ("0",
    /// "1").
    /// </summary>
    public enum eStatusCtaBancaria {
        [Description("Activa")]
        Activa = 0,
        [Description("Inactiva")]
        Inactiva = 1
    }
}
