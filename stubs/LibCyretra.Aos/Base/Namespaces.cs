// Stand-in for the maker's framework (LibCyretra.Aos): namespaces that the tree imports with a
// using line but takes no type from; each holds one marker type so that the line compiles.
namespace LibCyretra.Aos.Base.Dal { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.Dal.Brl { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.BaseDatos { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.BaseDatos.Definicion { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.Dlla { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.Cnf { internal static class NamespaceMarker { } }
namespace LibCyretra.Aos.Base.Dlg { internal static class NamespaceMarker { } }
