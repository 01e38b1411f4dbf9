/*
 * Opens the legal-representative screens for a menu action. Insertar builds an input form around a
 * view object made from the app and company info in the global values. Any other action opens a
 * search window limited to the current company. When valUseInterop is 0 the window is shown
 * modeless and owned by the main window; any other value shows it modally and blocks until it
 * closes.
 */
using System;
using System.Collections.Generic; 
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
public class clsRepresentanteLegalMenu:ILibMenuMultiFile {

  public clsRepresentanteLegalMenu()
   {
    
  }

  /// <summary>
  /// The casts assume refGlobalValues holds a LibXmlMemInfo under NameAppXmlInfo and a LibXmlMFC
  /// under NameMFCInfo, and both branches read them.
  /// </summary>
  void ILibMenuMultiFile.Ejecuta(eAccionSR valAction, int valUseInterop,IDictionary<string, System.Xml.XmlDocument> refGlobalValues)
   {
    if (valAction == eAccionSR.Insertar) {
   clsRepresentanteLegalIpl insIpl = new clsRepresentanteLegalIpl((LibXmlMemInfo)refGlobalValues[LibGlobalValues.NameAppXmlInfo],(LibXmlMFC) refGlobalValues[LibGlobalValues.NameMFCInfo]);
         frmRepresentanteLegalInput frmRecord = new frmRepresentanteLegalInput("Representante Legal",eAccionSR.Insertar,"");
   frmRecord.InitLookAndFeelAndSetValues(insIpl.ListRepresentanteLegal,insIpl);
   if (valUseInterop == 0) {
    frmRecord.Owner = Application.Current.MainWindow; frmRecord.Show(); }
   else {
    frmRecord.ShowDialog();
   }
  }else {
   List<LibSearchDefaultValues> searchDefault = new List<LibSearchDefaultValues>();
   // The fixed criterion pins the search to the company number read from the MFC info: Compania 3
   // becomes the text "3", marked as an int and passed with false.
   searchDefault.Add(new LibSearchDefaultValues("dbo.Gv_RepresentanteLegal_B1.ConsecutivoCompania", ((LibXmlMFC) refGlobalValues[LibGlobalValues.NameMFCInfo]).GetInt("Compania").ToString().Trim(), false, typeof(int)));
    LibFrmSearch frmSearch = new LibFrmSearch("Representante Legal", new Cyretra.ComunEc.Uil.TablasGenEc.Sch.GSRepresentanteLegalSch());
    frmSearch.DbQuery = "dbo.Gp_RepresentanteLegalSCH";
    frmSearch.FixedCriteria = searchDefault;
    frmSearch.LeaveOpenOnSelect = true;
    frmSearch.Entity = new clsRepresentanteLegalList((LibXmlMemInfo)refGlobalValues[LibGlobalValues.NameAppXmlInfo], (LibXmlMFC)refGlobalValues[LibGlobalValues.NameMFCInfo]);
    frmSearch.CurrentAction = valAction;
    if (valUseInterop == 0)
    {
        frmSearch.Owner = Application.Current.MainWindow;
        frmSearch.Show();
    }
    else
    {
        frmSearch.ShowDialog();
    }

  }/*nelse*/
  }//ennof
}//End of class clsRepresentanteLegalMenu

} //End of namespace Cyretra.ComunEc.Uil.TablasGenEc
