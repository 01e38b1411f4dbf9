using System.ComponentModel;

namespace Cyretra.Saw.Ccl.Banco {
    /// <summary>
    /// Kind of a company bank account. The database keeps the member's number as text ("0", "1").
    /// </summary>
    public enum eTipoDeCtaBancaria {
        [Description("Corriente")]
        Corriente = 0,
        [Description("Ahorro")]
        Ahorro = 1
    }
}
