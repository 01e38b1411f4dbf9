using LibCyretra.Aos.UI.Mvvm.Helpers;

namespace Cyretra.Nomina.Uil.TablasGob.ViewModel {
    /// <summary>
    /// Row of the occupation picker (clsTablaOcupacionOcepreMenu.ChooseFromInterop): its
    /// LibGridColum properties are the columns the picker shows.
    /// </summary>
    public class FkTablaOcupacionOcepreViewModel {
        [LibGridColum("Código", Width = 100, WidthForPrinting = 10)]
        public string Codigo { get; set; }

        [LibGridColum("Descripción", Width = 250, WidthForPrinting = 50)]
        public string Descripcion { get; set; }
    }
}
