using LibCyretra.Aos.UI.Mvvm.Helpers;

namespace Cyretra.ComunEc.Uil.TablasGenEc.ViewModel {
    /// <summary>
    /// Row of the income-tax withholding picker (clsTablaDeRetencionISLRMenu.ChooseFromInterop): its
    /// LibGridColum properties are the columns the picker shows.
    /// </summary>
    public class FkTablaDeRetencionISLRViewModel {
        [LibGridColum("Codigo", MaxLength = 5)]
        public string Codigo { get; set; }

        [LibGridColum("Concepto", Width = 400, MaxLength = 400)]
        public string Concepto { get; set; }

        [LibGridColum("% Retención", eGridColumType.Decimal, Alignment = eTextAlignment.Right)]
        public decimal PorcentajeRetencion { get; set; }
    }
}
