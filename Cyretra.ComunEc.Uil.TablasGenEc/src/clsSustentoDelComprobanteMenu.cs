using System;
using System.Windows.Controls;
using LibCyretra.Aos.Uil;
using System.Windows;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Uil.Generic;
using LibCyretra.Aos.DefGen;
using LibCyretra.Aos.Base.Report;
using Cyretra.ComunEc.Brl.TablasGenEc;
using LibCyretra.Aos.UI.Wpf;
using Cyretra.ComunEc.Uil.TablasGenEc.Sch;
using Cyretra.ComunEc.Brl.TablasGenEc.Reportes;

namespace Cyretra.ComunEc.Uil.TablasGenEc {
/// <summary>
/// Menu entry for document support types. Insert opens the input form, the two import actions load
/// a tab-delimited file, and any other action opens search.
/// </summary>
public class clsSustentoDelComprobanteMenu:ILibMenu {

  public clsSustentoDelComprobanteMenu()
   {
    
  }

  void ILibMenu.Ejecuta(eAccionSR valAction, int valUseInterop)
   {
    if (valAction == eAccionSR.Insertar) {
   clsSustentoDelComprobanteIpl insIpl = new clsSustentoDelComprobanteIpl();
         frmSustentoDelComprobanteInput frmRecord = new frmSustentoDelComprobanteInput("SustentoDelComprobante",eAccionSR.Insertar,"");
   frmRecord.InitLookAndFeelAndSetValues(insIpl.ListSustentoDelComprobante,insIpl);
   // 0 shows the form modeless with the main window as owner; any other value blocks in
   // ShowDialog.
   if (valUseInterop == 0) {
    frmRecord.Owner = Application.Current.MainWindow; frmRecord.Show(); }
   else {
    frmRecord.ShowDialog();
   }
  }/*nif*/else {
      if (valAction == eAccionSR.Importar || valAction == eAccionSR.ImportarDatosIniciales) {
              // Reads SustentoComprobante.txt from the country's common-tables folder.
              String fullPath = System.IO.Path.Combine(LibCyretra.Aos.Base.LibWorkPaths.PathOfCommonTablesForCountry(""), "SustentoComprobante" + ".txt");        
              // Both actions import, so both pass the import flags.
              LibFrmImportExport importInterface = new LibFrmImportExport(true, fullPath, "SustentoComprobante", "SustentoComprobante", new Cyretra.ComunEc.Brl.TablasGenEc.clsSustentoDelComprobanteImpEx() , false, LibEExportDelimiterType.ToDelimiter(eExportDelimiterType.TabDelimited));
              importInterface.StartInstallProcess();
    }/*nif*/else {
       LibFrmSearch frmSearch = new LibFrmSearch("SustentoDelComprobante",new Sch.GSSustentoDelComprobanteSch());
                frmSearch.DbQuery = "ComunEc.Gp_SustentoDelComprobanteSCH";
                // Search stays open after a selection.
                frmSearch.LeaveOpenOnSelect = true;
                frmSearch.Entity = new clsSustentoDelComprobanteList();
                frmSearch.CurrentAction = valAction;
                
        if (valUseInterop == 0) {
         frmSearch.Owner = Application.Current.MainWindow;
         frmSearch.Show(); 
        }else{
         frmSearch.ShowDialog();
        }
       }/*nelse*/ 
    }/*nelse*/
  }//ennof
}//End of class clsSustentoDelComprobanteMenu

} //End of namespace Cyretra.ComunEc.Uil.TablasGenEc
