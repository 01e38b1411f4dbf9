namespace Cyretra.Nomina.Ccl.TablasGob {
    /// <summary>
    /// What the occupation screens (OCEPRE and SUNAT) ask of the occupation business class.
    /// </summary>
    public interface ITablaOcupacionOceprePdn {
        bool ElCampoEsVisibleSegunPais();
    }
}
