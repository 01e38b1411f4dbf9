// Stand-in for the maker's framework (LibCyretra.Aos): only the members this tree calls.
namespace LibCyretra.Aos.Base {
    public enum eAccionSR {
        Insertar, Eliminar, Consultar, Modificar, Delete, Insert, Importar, Instalar, Update, Cancel, Anular, Borrar,
        ProcesarImportacion, View, ReInstalar, Imprimir, Ver, InsertForContinue, Actualizar, ExportarDatos, Exportar,
        Buscar, Salir, ProcesarExportacion, Find, Cerrar, Catalog, Reporte, ReportData,
        IniciarImportaciones, ImportarFromExterno, ImportarDatosIniciales, ImportarDatos, FinalizeForced, Exit, Custom, Choose
    }

    public enum eProcessMessageType {
        SpName, Message, SpNativeQueryST, QueryST, QueryInfo, QueryStatement, QueryId, CustomQuery, Count, Consecutive
    }

    public enum eXmlResultType { Information, Warning, Error, ErrorForeign }
}
