namespace Cyretra.Adme.Ccl {
    /// <summary>
    /// Identification type of a customer. The database stores the member's number as text
    /// ('0' is the column default); the descriptions are what LibEnumHelper shows.
    /// </summary>
    public enum eTipoDeIdentificacionCliente {
        [System.ComponentModel.Description("RUC")]
        RegistroUnicoContribuyente = 0,
        [System.ComponentModel.Description("Cédula")]
        Cedula,
        [System.ComponentModel.Description("Pasaporte")]
        Pasaporte,
        [System.ComponentModel.Description("Consumidor Final")]
        ConsumidorFinal
    }
}
