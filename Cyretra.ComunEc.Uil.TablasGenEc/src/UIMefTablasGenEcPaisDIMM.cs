/*
 * Adds a "País DIMM" search screen to the host as a component. The first InitializeIfNecessary
 * call creates a PaisDIMMMngViewModel. That view model supplies the ribbon tabs and becomes the
 * DataContext of a GSSearchView, which is built the first time View is read. Reload runs
 * initialization and then the search. InitializeIfNecessary should therefore run before View is
 * first read.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using LibCyretra.Aos.UI.Contracts;
using LibCyretra.Aos.UI.Mvvm.Messaging;
using LibCyretra.Aos.UI.Mvvm.Ribbon;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Uil;
using Cyretra.ComunEc.Uil.TablasGenEc.ViewModel;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.UI.WpfControls;

namespace Cyretra.ComunEc.Uil.TablasGenEc
{	
    [LibCyretra.Aos.UI.Contracts.LibMefUilComponentMetadataAttribute(typeof(Cyretra.ComunEc.Uil.TablasGenEc.UIMefTablasGenEcPaisDIMM), "Tablas Generales")]
    public class UIMefTablasGenEcPaisDIMM : ILibMefUilComponent
    {
		#region Fields
        private bool _isInitialized;
        private PaisDIMMMngViewModel _ViewModel;       
        private System.Windows.Controls.ContentControl _View;    
        private LibXmlMemInfo _AppMemoryInfo;
        private LibXmlMFC _Mfc;
		#endregion Fields
        
		#region Properties

        public string Name { get { return "País DIMM"; } }
        
        public System.Uri Image { get { return null; } }

        public ObservableCollection<LibRibbonTabData> RibbonTabData {
            get {
                // Returns null until InitializeIfNecessary has created the view model.
                if (_ViewModel != null)
                    return _ViewModel.RibbonData.TabDataCollection;
                else
                    return null;
            }
        }
		public System.Windows.Controls.ContentControl View {
            get  {
				if (_View == null) {
                    // The view is built once and cached, so it keeps whatever _ViewModel held at
                    // that moment. If it is read before initialization, its DataContext is null
                    // and is not updated later.
                    _View = new GSSearchView{ DataContext = _ViewModel };
				}
				return _View; 
			}
        }
		public bool IsInitialized {
            get { return _isInitialized; }
			private set{ _isInitialized = value; }
        }

        public LibXmlMemInfo AppMemoryInfo
        {
            get { return _AppMemoryInfo; }
            set { _AppMemoryInfo = value; }
        }

        public LibXmlMFC Mfc
        {
            get { return _Mfc; }
            set { _Mfc = value; }
        }

		#endregion Properties

        
        public UIMefTablasGenEcPaisDIMM()
        { 
        }

		public void InitializeIfNecessary()
		{
			try {
                if (!IsInitialized) {
                    // The flag is set before the view model is constructed. If the constructor
                    // throws, the error is shown, the flag stays true and later calls do not
                    // retry. _ViewModel then stays null, which Reload checks for.
                    IsInitialized = true;
                    _ViewModel = new PaisDIMMMngViewModel();
				}    
			} catch (AccessViolationException) {
                throw;			
            } catch (Exception ex) {
				// Any exception other than AccessViolationException is reported with Name as the
				// caption instead of being propagated.
				LibMessages.RaiseError.ShowError(ex, Name);
			}
		}
		public void Reload()
		{
			try {
				InitializeIfNecessary();
                // Guards against a failed initialization that left _ViewModel null.
                if (_ViewModel != null) {
                    _ViewModel.ExecuteSearchAndInitLookAndFeel();
                }
			} catch (AccessViolationException) {
                throw;
            } catch (Exception ex) {
                LibMessages.RaiseError.ShowError(ex, Name);
			}
		}
	}
}
