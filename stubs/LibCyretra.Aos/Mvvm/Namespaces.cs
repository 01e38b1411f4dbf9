// Stand-in for the maker's framework (LibCyretra.Aos): namespaces that the tree imports with a
// using line but takes no type from; each holds one marker type so that the line compiles.
namespace LibCyretra.Aos.UI.Mvvm.Dialog { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.UI.Mvvm.Model { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.UI.Mvvm.Report { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.UI.Mvvm.View { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.UI.Mvvm.ViewModel { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.UI.Mvvm.Messaging.FrameWork { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.Brl.Report { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.Brl.Clases { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.Base.Busqueda { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.Base.Brl { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.Dal.Business { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.Dto { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.Dll { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.RIA { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.Inf.Generico { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.Uil.Generic { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.Uil.Brl { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.Uil.SettingsAnswer { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.Uil.SearchWpf { internal static class NamespaceMarker { } }
