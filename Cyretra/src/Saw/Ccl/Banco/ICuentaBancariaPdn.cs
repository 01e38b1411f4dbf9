namespace Cyretra.Saw.Ccl.Banco {
    /// <summary>
    /// What the bank screens ask of the bank accounts beyond the table's own actions.
    /// </summary>
    public interface ICuentaBancariaPdn {
        /// <summary>
        /// Sets the balance of each account of the company from the bank movements the database
        /// holds for it.
        /// </summary>
        bool RecalculaSaldoCuentasBancarias(int valConsecutivoCompania);

        /// <summary>
        /// Whether the account has bank movements that replenish petty cash.
        /// </summary>
        bool TieneMovimientosBancariosDeReposicionCajaChica(int valConsecutivoCompania, string valCodigo);
    }
}
