/*
 * Opens the ParaisoFiscal screens for a menu action. Insertar opens the input form on a fresh
 * clsParaisoFiscalIpl. Import and export open a tab-delimited transfer form on ParaisoFiscal.txt
 * in the country's common-tables folder, and every other action opens the search form. A
 * valUseInterop of 0 shows the window modeless and owned by the application's main window, and any
 * other value shows it modally.
 */
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Cnf;
using LibCyretra.Aos.RIA;
using LibCyretra.Aos.Uil;
using LibCyretra.Aos.UI.WpfControls;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using Cyretra.ComunEc.Uil.TablasGenEc.Sch;
using Cyretra.ComunEc.Uil.TablasGenEc;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.UI.Wpf;
using System;
using System.IO;
using System.Windows;
namespace Cyretra.ComunEc.Uil.TablasGenEc
{
    public class clsParaisoFiscalMenu : ILibMenu
    {        
        void ILibMenu.Ejecuta(eAccionSR valAction, int valUseInterop)
        {
            if (valAction == eAccionSR.Insertar)
            {
                clsParaisoFiscalIpl InputIpl = new clsParaisoFiscalIpl();
                frmParaisoFiscalInput InputScreen;
                InputScreen = new frmParaisoFiscalInput("Paraisos Fiscales", eAccionSR.Insertar, "");
                // The screen shows the single blank record from InputIpl, which is also its view.
                InputScreen.InitLookAndFeelAndSetValues(InputIpl.ListParaisoFiscal, InputIpl);
                if (valUseInterop == 0)
                {
                    InputScreen.Owner = Application.Current.MainWindow;
                    InputScreen.Show();
                }
                else
                {
                    InputScreen.ShowDialog();
                }
            }
            else if (valAction == eAccionSR.ProcesarImportacion || valAction == eAccionSR.ProcesarExportacion)
            {
                String Path;
                // The file name is fixed, and the folder comes from LibWorkPaths.
                Path = System.IO.Path.Combine(LibWorkPaths.PathOfCommonTablesForCountry(""), "ParaisoFiscal.txt");

                // The first flag is true for import and the sixth is its negation, so exactly one
                // of them is true. clsParaisoFiscalImpExp does the row work.
                LibFrmImportExport OImpExpForm = new LibFrmImportExport(valAction == eAccionSR.ProcesarImportacion,
                                Path,
                                "ParaisoFiscal",
                                "ParaisoFiscal",
                                new Cyretra.ComunEc.Brl.TablasGenEc.clsParaisoFiscalImpExp(),
                                (valAction != eAccionSR.ProcesarImportacion),
                                LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.ConTabuladores));
                OImpExpForm.StartInstallProcess();
            }
            else
            { 
                // DbQuery names the stored search query, and LeaveOpenOnSelect keeps the window
                // open after a pick. CurrentAction passes the menu action on, so one search form
                // serves Modificar, Eliminar, Consultar and the others.
                LibFrmSearch FindScreen;
                FindScreen = new LibFrmSearch("Paraisos Fiscales", new GSParaisoFiscalSch());
                FindScreen.DbQuery = "ComunEc.Gp_ParaisoFiscalSCH";
                FindScreen.LeaveOpenOnSelect = true;
                FindScreen.Entity = new clsParaisoFiscalList();
                FindScreen.CurrentAction = valAction;
                if (valUseInterop == 0)
                {
                    FindScreen.Owner = Application.Current.MainWindow;
                    FindScreen.Show();
                }
                else
                {
                    FindScreen.ShowDialog();
                }
            }
        }
    }
}
