/*
 * Handles the menu actions for SecuencialesDeTransacciones, and only the import and export actions
 * open a window. That window is a tab-delimited transfer form on SecuencialesDeTransacciones.txt
 * in the country's common-tables folder. It imports when the action is ProcesarImportacion and
 * exports otherwise.
 */
using System;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.UI.Wpf;

namespace Cyretra.ComunEc.Uil.TablasGenEc
{
    public class clsSecuencialesDeTransaccionesMenu : ILibMenu
    {            
        void ILibMenu.Ejecuta(eAccionSR valAction, int valUseInterop)
        {
            if (valAction == eAccionSR.Insertar)
            {
            }
            else if (valAction == eAccionSR.ProcesarImportacion || valAction == eAccionSR.ProcesarExportacion)
            {
                String Path;
                Path = System.IO.Path.Combine(LibWorkPaths.PathOfCommonTablesForCountry(""), "SecuencialesDeTransacciones.txt");                

                // Takes the same arguments as the ParaisoFiscal transfer: the import flag first,
                // its negation sixth, and clsSecuencialesDeTransaccionesImpEx doing the row work.
                LibFrmImportExport OImpExpForm = new LibFrmImportExport(valAction == eAccionSR.ProcesarImportacion,
                                Path,
                                "Secuenciales De Transacciones",
                                "Secuenciales De Transacciones",
                                new Cyretra.ComunEc.Brl.TablasGenEc.clsSecuencialesDeTransaccionesImpEx(),
                                (valAction != eAccionSR.ProcesarImportacion),
                                LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.ConTabuladores));
                OImpExpForm.StartInstallProcess();
            }
        }
    }
}
