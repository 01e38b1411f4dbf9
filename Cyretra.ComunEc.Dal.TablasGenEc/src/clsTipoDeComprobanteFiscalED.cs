/*
 * Generates and installs the SQL Server objects behind the TipoDeComprobanteFiscal table: the
 * table itself, one view, and six stored procedures for insert, update, delete, get, search and a
 * key lookup. Each private Sql* method builds one block of SQL text with a StringBuilder, using
 * the InsSql type helpers for column and parameter types. The Crear* methods pass those blocks to
 * insDbo, LibViews and LibStoredProc, which create the objects under DbSchema. InstalarTabla has
 * to run first, because InstalarVistasYSps only creates the view and procedures once the table
 * exists; BorrarVistasYSps drops them again. The update and delete procedures use the row's
 * timestamp, sent back as a bigint, for optimistic concurrency.
 */
using System.Text;
using System.ComponentModel.Composition;
using System.Data.SqlTypes;
//
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.Base.Dal;
using LibCyretra.Aos.Dal.Contracts;
//
namespace Cyretra.ComunEc.Dal.TablasGenEc {
    /// <summary>
    /// The metadata attribute names this same type. The ILibMefDalComponent members below only
    /// forward the schema, the runtime type name, the fixed table name and InstalarTabla.
    /// </summary>
    [LibMefDalComponentMetadata(typeof(clsTipoDeComprobanteFiscalED))]
    public class clsTipoDeComprobanteFiscalED : LibED, ILibMefDalComponent {
        public clsTipoDeComprobanteFiscalED() {
            // Every generated object name is prefixed with this schema. The view and the GetFk
            // procedure also write ComunEc directly, so they match the other objects only while
            // DbSchema keeps this value.
            DbSchema =  "ComunEc";
        }
        #region ILibMefDalComponent Members
        string ILibMefDalComponent.DbSchema {
            get { return DbSchema; }
        }

        string ILibMefDalComponent.Name {
            // Uses the runtime type, so a derived class would report its own name rather than this
            // one.
            get { return GetType().Name; }
        }

        string ILibMefDalComponent.Table {
            // Must stay equal to the table name written into SqlCreateTable and into every
            // procedure body.
            get { return "TipoDeComprobanteFiscal"; }
        }

        bool ILibMefDalComponent.InstallTable() {
            // Installs only the table; the view and procedures come from InstalarVistasYSps.
            return InstalarTabla();
        }
        #endregion
        #region Creación de Objetos de la Base de Datos
        /// <summary>
        /// ConsecutivoTipoComprobante is the clustered primary key, and Codigo is required with at
        /// most two characters. The two description columns default to an empty string, while
        /// NombreOperador and FechaUltimaModificacion accept NULL. fldTimeStamp is the version
        /// column that the UPD and DEL procedures compare before writing.
        /// </summary>
        private string SqlCreateTable() {
            StringBuilder s = new StringBuilder();
            s.AppendLine(InsSql.CreateTable("TipoDeComprobanteFiscal", DbSchema) + " ( ");
            s.AppendLine("ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10,0) + " CONSTRAINT nnTipDeComFisConsecutiv NOT NULL, ");
            s.AppendLine("Codigo" + InsSql.VarCharTypeForDb(2) + " CONSTRAINT nnTipDeComFisCodigo NOT NULL, ");
            s.AppendLine("Descripcion" + InsSql.VarCharTypeForDb(60) + " CONSTRAINT d_TipDeComFisDe DEFAULT (''), ");
            s.AppendLine("DescripcionComprobante" + InsSql.VarCharTypeForDb(60) + " CONSTRAINT d_TipDeComFisDeCo DEFAULT (''), ");
            s.AppendLine("FechaDeVigencia" + InsSql.DateTypeForDb() + " CONSTRAINT d_TipDeComFisFeDeVi DEFAULT (''), ");
            s.AppendLine("NombreOperador" + InsSql.VarCharTypeForDb(10) + ", ");
            s.AppendLine("FechaUltimaModificacion" + InsSql.DateTypeForDb() + ", ");
            s.AppendLine("fldTimeStamp"+InsSql.TimeStampTypeForDb()+",");
            s.AppendLine("CONSTRAINT p_TipoDeComprobanteFiscal PRIMARY KEY CLUSTERED");
            s.AppendLine("(ConsecutivoTipoComprobante ASC)");
            s.AppendLine(")");
            return s.ToString();
        }
        /// <summary>
        /// Body of the Gv_TipoDeComprobanteFiscal_B1 view, which the GET and SCH procedures read
        /// from. Alongside the table's own columns it returns CodigoTipoTransaccion and
        /// CodigoDeIdentificacion from SecuencialesDeTransacciones and ConsecutivoSustento from
        /// SustentoTributario.
        /// </summary>
        private string SqlViewB1() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("SELECT DISTINCT TipoDeComprobanteFiscal.ConsecutivoTipoComprobante, TipoDeComprobanteFiscal.Codigo, TipoDeComprobanteFiscal.Descripcion, TipoDeComprobanteFiscal.DescripcionComprobante, TipoDeComprobanteFiscal.FechaDeVigencia");
            s.AppendLine(", TipoDeComprobanteFiscal.NombreOperador, TipoDeComprobanteFiscal.FechaUltimaModificacion");
            s.AppendLine(", SecuencialesDeTransacciones.CodigoTipoTransaccion, SecuencialesDeTransacciones.CodigoDeIdentificacion, SustentoTributario.ConsecutivoSustento");
            // Exposes the timestamp both raw and as a bigint. Callers get the bigint form to pass
            // back as @TimeStampAsInt.
            s.AppendLine(", TipoDeComprobanteFiscal.fldTimeStamp, CAST(TipoDeComprobanteFiscal.fldTimeStamp AS bigint) AS fldTimeStampBigint");
            s.AppendLine("FROM ComunEc.TipoDeComprobanteFiscal");
            // SustentoTributario is left-joined on the comprobante key. The comma then adds the
            // SecuencialesDeTransacciones/SecuencialesTransacciones inner join as a second source.
            s.AppendLine("LEFT JOIN ComunEc.SustentoTributario ON");
            s.AppendLine("ComunEc.SustentoTributario.ConsecutivoTipoComprobante = ComunEc.TipoDeComprobanteFiscal.ConsecutivoTipoComprobante, ");
            s.AppendLine("ComunEc.SecuencialesDeTransacciones INNER JOIN ComunEc.SecuencialesTransacciones ON");
            s.AppendLine("ComunEc.SecuencialesDeTransacciones.Codigo = ComunEc.SecuencialesTransacciones.CodigoTransacciones");
            // This WHERE keeps only table rows whose key appears in
            // SecuencialesTransacciones.ConsecutivoTipoComprobante. A row of
            // TipoDeComprobanteFiscal with no such match does not appear in the view.
            s.AppendLine("WHERE ComunEc.SecuencialesTransacciones.ConsecutivoTipoComprobante = ComunEc.TipoDeComprobanteFiscal.ConsecutivoTipoComprobante ");
            return s.ToString();
        }
        private string SqlSpInsParameters() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("@DateFormat" + InsSql.VarCharTypeForDb(3) + ",");
            s.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10,0) + ",");
            s.AppendLine("@Codigo" + InsSql.VarCharTypeForDb(2) + " = '',");
            s.AppendLine("@Descripcion" + InsSql.VarCharTypeForDb(60) + " = '',");
            s.AppendLine("@DescripcionComprobante" + InsSql.VarCharTypeForDb(60) + " = '',");
            s.AppendLine("@FechaDeVigencia" + InsSql.DateTypeForDb() + " = '01/01/1900',");
            s.AppendLine("@NombreOperador" + InsSql.VarCharTypeForDb(10) + " = '',");
            s.AppendLine("@FechaUltimaModificacion" + InsSql.DateTypeForDb() + " = '01/01/1900'");
            return s.ToString();
        }
        private string SqlSpIns() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("BEGIN");
            s.AppendLine("   SET NOCOUNT ON;");
            // Makes the date parameters be read in the caller's order, for example 'dmy' versus
            // 'mdy'.
            s.AppendLine("   SET DATEFORMAT @DateFormat");
            s.AppendLine("   DECLARE @ReturnValue " + InsSql.NumericTypeForDb(10,0));
            s.AppendLine("        BEGIN TRAN");
            s.AppendLine("            INSERT INTO " + DbSchema + ".TipoDeComprobanteFiscal(");
            s.AppendLine("            ConsecutivoTipoComprobante,");
            s.AppendLine("            Codigo,");
            s.AppendLine("            Descripcion,");
            s.AppendLine("            DescripcionComprobante,");
            s.AppendLine("            FechaDeVigencia,");
            s.AppendLine("            NombreOperador,");
            s.AppendLine("            FechaUltimaModificacion)");
            s.AppendLine("            VALUES(");
            s.AppendLine("            @ConsecutivoTipoComprobante,");
            s.AppendLine("            @Codigo,");
            s.AppendLine("            @Descripcion,");
            s.AppendLine("            @DescripcionComprobante,");
            s.AppendLine("            @FechaDeVigencia,");
            s.AppendLine("            @NombreOperador,");
            s.AppendLine("            @FechaUltimaModificacion)");
            // The procedure returns the inserted row count, which is 1 when the insert succeeds.
            s.AppendLine("            SET @ReturnValue = @@ROWCOUNT");
            s.AppendLine("        COMMIT TRAN");
            s.AppendLine("        RETURN @ReturnValue ");
            s.AppendLine("END");
            return s.ToString();
        }
        private string SqlSpUpdParameters() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("@DateFormat" + InsSql.VarCharTypeForDb(3) + ",");
            s.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10,0) + ",");
            s.AppendLine("@Codigo" + InsSql.VarCharTypeForDb(2) + ",");
            s.AppendLine("@Descripcion" + InsSql.VarCharTypeForDb(60) + ",");
            s.AppendLine("@DescripcionComprobante" + InsSql.VarCharTypeForDb(60) + ",");
            s.AppendLine("@FechaDeVigencia" + InsSql.DateTypeForDb() + ",");
            s.AppendLine("@NombreOperador" + InsSql.VarCharTypeForDb(10) + ",");
            s.AppendLine("@FechaUltimaModificacion" + InsSql.DateTypeForDb() + ",");
            s.AppendLine("@TimeStampAsInt" + InsSql.BigintTypeForDb());
            return s.ToString();
        }
        private string SqlSpUpd() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("BEGIN");
            s.AppendLine("   SET NOCOUNT ON;");
            s.AppendLine("   SET DATEFORMAT @DateFormat");
            s.AppendLine("   DECLARE @CurrentTimeStamp timestamp");
            s.AppendLine("   DECLARE @ValidationMsg " + InsSql.VarCharTypeForDb(1500)+ " --No puede ser más");
            s.AppendLine("   DECLARE @ReturnValue " + InsSql.NumericTypeForDb(10,0));
            s.AppendLine("   DECLARE @ErrorNumber int");
            // -1 is the result unless the UPDATE runs without error; on success it is replaced by
            // the affected row count.
            s.AppendLine("   SET @ReturnValue = -1");
            s.AppendLine("   SET @ValidationMsg = ''");
            s.AppendLine("   IF EXISTS(SELECT ConsecutivoTipoComprobante FROM " + DbSchema + ".TipoDeComprobanteFiscal WHERE ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante)");
            s.AppendLine("   BEGIN");
            s.AppendLine("      SELECT @CurrentTimeStamp = fldTimeStamp FROM " + DbSchema + ".TipoDeComprobanteFiscal WHERE ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante");
            // Optimistic check. If the caller read version 5012 and another write has since moved
            // the row to 5013, the comparison fails and the ELSE branch raises the "modificado o
            // eliminado" error without writing.
            s.AppendLine("      IF (CAST(@CurrentTimeStamp AS bigint) = @TimeStampAsInt)");
            s.AppendLine("      BEGIN");
            s.AppendLine("--Para Validaciones de FK Lógicas crear e invocar:DECLARE @CanBeChanged bit; EXEC @CanBeChanged = " + DbSchema + ".Gp_TipoDeComprobanteFiscalCanBeUpdated @ConsecutivoTipoComprobante, @CurrentTimeStamp, @ValidationMsg out");
            s.AppendLine("         BEGIN TRAN");
            s.AppendLine("         UPDATE " + DbSchema + ".TipoDeComprobanteFiscal");
            s.AppendLine("            SET Codigo = @Codigo,");
            s.AppendLine("               Descripcion = @Descripcion,");
            s.AppendLine("               DescripcionComprobante = @DescripcionComprobante,");
            s.AppendLine("               FechaDeVigencia = @FechaDeVigencia,");
            s.AppendLine("               NombreOperador = @NombreOperador,");
            s.AppendLine("               FechaUltimaModificacion = @FechaUltimaModificacion");
            // Repeating the timestamp in the WHERE clause means a change committed between the
            // check above and this UPDATE leaves 0 rows affected instead of being overwritten.
            s.AppendLine("            WHERE fldTimeStamp = @CurrentTimeStamp");
            s.AppendLine("               AND ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante");
            // Both values are captured in one statement, because @@ROWCOUNT and @@ERROR are reset
            // by the next statement.
            s.AppendLine("         SELECT @ReturnValue = @@ROWCOUNT, @ErrorNumber = @@ERROR");
            s.AppendLine("         IF @ErrorNumber = 0");
            s.AppendLine("         BEGIN");
            s.AppendLine("            COMMIT TRAN");
            // The transaction is committed first. A zero row count then only raises the
            // concurrency error; nothing is left to roll back.
            s.AppendLine("            IF @ReturnValue = 0");
            s.AppendLine("               RAISERROR('El registro ha sido modificado o eliminado por otro usuario', 14, 1)");
            s.AppendLine("         END");
            s.AppendLine("         ELSE");
            s.AppendLine("         BEGIN");
            // On a SQL error the result goes back to -1, the message includes the error number,
            // and the transaction is rolled back after the error is raised.
            s.AppendLine("            SET @ReturnValue = -1");
            s.AppendLine("            SET @ValidationMsg = 'Se ha producido un error al Modificar: ' + CAST(@ErrorNumber AS NVARCHAR(8))");
            s.AppendLine("            RAISERROR(@ValidationMsg, 14 ,1)");
            s.AppendLine("            ROLLBACK");
            s.AppendLine("         END");
            s.AppendLine("      END");
            s.AppendLine("      ELSE");
            s.AppendLine("         RAISERROR('El registro ha sido modificado o eliminado por otro usuario.', 14, 1)");
            s.AppendLine("   END");
            s.AppendLine("   ELSE");
            // A missing key raises an error at severity 14, and the procedure returns the initial
            // -1.
            s.AppendLine("      RAISERROR('El registro no existe.', 14, 1)");
            s.AppendLine("   RETURN @ReturnValue");
            s.AppendLine("END");
            return s.ToString();
        }
        private string SqlSpDelParameters() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10,0) + ",");
            s.AppendLine("@TimeStampAsInt" + InsSql.BigintTypeForDb());
            return s.ToString();
        }
        /// <summary>
        /// Follows the same sequence as the update procedure: existence check, timestamp
        /// comparison, a guarded DELETE in a transaction, then commit or rollback with the same
        /// error messages and return values.
        /// </summary>
        private string SqlSpDel() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("BEGIN");
            s.AppendLine("   SET NOCOUNT ON;");
            s.AppendLine("   DECLARE @CurrentTimeStamp timestamp");
            s.AppendLine("   DECLARE @ValidationMsg " + InsSql.VarCharTypeForDb(1500)+ " --No puede ser más");
            s.AppendLine("   DECLARE @ReturnValue " + InsSql.NumericTypeForDb(10,0));
            s.AppendLine("   DECLARE @ErrorNumber int");
            s.AppendLine("   SET @ReturnValue = -1");
            s.AppendLine("   SET @ValidationMsg = ''");
            s.AppendLine("   IF EXISTS(SELECT ConsecutivoTipoComprobante FROM " + DbSchema + ".TipoDeComprobanteFiscal WHERE ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante)");
            s.AppendLine("   BEGIN");
            s.AppendLine("      SELECT @CurrentTimeStamp = fldTimeStamp FROM " + DbSchema + ".TipoDeComprobanteFiscal WHERE ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante");
            s.AppendLine("      IF (CAST(@CurrentTimeStamp AS bigint) = @TimeStampAsInt)");
            s.AppendLine("      BEGIN");
            s.AppendLine("--Para Validaciones de FK Lógicas crear e invocar:DECLARE @CanBeDeleted bit; EXEC @CanBeDeleted = " + DbSchema + ".Gp_TipoDeComprobanteFiscalCanBeDeleted @ConsecutivoTipoComprobante, @CurrentTimeStamp, @ValidationMsg out");
            s.AppendLine("         BEGIN TRAN");
            s.AppendLine("         DELETE FROM " + DbSchema + ".TipoDeComprobanteFiscal");
            s.AppendLine("            WHERE fldTimeStamp = @CurrentTimeStamp");
            s.AppendLine("               AND ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante");
            s.AppendLine("         SELECT @ReturnValue = @@ROWCOUNT, @ErrorNumber = @@ERROR");
            s.AppendLine("         IF @ErrorNumber = 0");
            s.AppendLine("         BEGIN");
            s.AppendLine("            COMMIT TRAN");
            s.AppendLine("            IF @ReturnValue = 0");
            s.AppendLine("               RAISERROR('El registro ha sido modificado o eliminado por otro usuario', 14, 1)");
            s.AppendLine("         END");
            s.AppendLine("         ELSE");
            s.AppendLine("         BEGIN");
            s.AppendLine("            SET @ReturnValue = -1");
            s.AppendLine("            SET @ValidationMsg = 'Se ha producido un error al Eliminar: ' + CAST(@ErrorNumber AS NVARCHAR(8))");
            s.AppendLine("            RAISERROR(@ValidationMsg, 14 ,1)");
            s.AppendLine("            ROLLBACK");
            s.AppendLine("         END");
            s.AppendLine("      END");
            s.AppendLine("      ELSE");
            s.AppendLine("         RAISERROR('El registro ha sido modificado o eliminado por otro usuario.', 14, 1)");
            s.AppendLine("   END");
            s.AppendLine("   ELSE");
            s.AppendLine("      RAISERROR('El registro no existe.', 14, 1)");
            s.AppendLine("   RETURN @ReturnValue");
            s.AppendLine("END");
            return s.ToString();
        }
        private string SqlSpGetParameters() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10,0));
            return s.ToString();
        }
        /// <summary>
        /// Reads one record by key from the view rather than the table. DISTINCT collapses the
        /// repeated rows the view's joins can produce when several related rows match. The
        /// procedure returns the number of rows selected.
        /// </summary>
        private string SqlSpGet() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("BEGIN");
            s.AppendLine("   SET NOCOUNT ON;");
            s.AppendLine("   SELECT DISTINCT  ");
            s.AppendLine("         ConsecutivoTipoComprobante,");
            s.AppendLine("         Codigo,");
            s.AppendLine("         Descripcion,");
            s.AppendLine("         DescripcionComprobante,");
            s.AppendLine("         FechaDeVigencia,");
            s.AppendLine("         NombreOperador,");
            s.AppendLine("         FechaUltimaModificacion,");
            s.AppendLine("         CAST(fldTimeStamp AS bigint) AS fldTimeStampBigint,");
            s.AppendLine("         fldTimeStamp");
            s.AppendLine("      FROM " + DbSchema + ".Gv_TipoDeComprobanteFiscal_B1");
            s.AppendLine("      WHERE " + DbSchema + ".Gv_TipoDeComprobanteFiscal_B1.ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante");
            s.AppendLine("   RETURN @@ROWCOUNT");
            s.AppendLine("END");
            return s.ToString();
        }
        private string SqlSpSearchParameters() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("@SQLWhere" + InsSql.VarCharTypeForDb(2000) + " = null,");
            s.AppendLine("@SQLOrderBy" + InsSql.VarCharTypeForDb(500) + " = null,");
            s.AppendLine("@DateFormat" + InsSql.VarCharTypeForDb(3) + " = null,");
            s.AppendLine("@UseTopClausule" + InsSql.VarCharTypeForDb(1) + " = 'N'");
            return s.ToString();
        }
        /// <summary>
        /// Builds a SELECT over the view as text, appends the caller's WHERE and ORDER BY fragments
        /// when they are non-empty, and runs the result with EXEC. The fragments are inserted as
        /// given, so they must be valid SQL against the view's columns.
        /// </summary>
        private string SqlSpSearch() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("BEGIN");
            s.AppendLine("   SET NOCOUNT ON;");
            s.AppendLine("   DECLARE @strSQL AS " + InsSql.VarCharTypeForDb(7000)); 
            s.AppendLine("   DECLARE @TopClausule AS " + InsSql.VarCharTypeForDb(10)); 
            // With 'S' at most 500 rows come back; any other value leaves @TopClausule empty and
            // returns all matching rows.
            s.AppendLine("   IF(@UseTopClausule = 'S') ");
            s.AppendLine("    SET @TopClausule = 'TOP 500'");
            s.AppendLine("   ELSE ");
            s.AppendLine("    SET @TopClausule = ''");
            s.AppendLine("   SET @strSQL = ");
            s.AppendLine("    ' SET DateFormat ' + @DateFormat + ");
            s.AppendLine("    ' SELECT DISTINCT ' + @TopClausule + '");
            s.AppendLine("      Codigo,");
            s.AppendLine("      Descripcion,");
            s.AppendLine("      DescripcionComprobante,");
            s.AppendLine("      FechaDeVigencia,");
            // The doubled quotes sit inside the dynamic SQL literal, so the executed statement
            // gets the constant 'COLPIVOTE' as column ColControl.
            s.AppendLine("      ''COLPIVOTE'' AS ColControl,");
            s.AppendLine("      ConsecutivoTipoComprobante");
            s.AppendLine("      FROM " + DbSchema + ".Gv_TipoDeComprobanteFiscal_B1");
            // The leading quote closes the literal that was opened on the SET @DateFormat line.
            // Everything after it on this line is procedure code, not part of @strSQL.
            s.AppendLine("'   IF (NOT @SQLWhere IS NULL) AND (@SQLWhere <> '')"); 
            s.AppendLine("      SET @strSQL = @strSQL + ' WHERE ' + @SQLWhere"); 
            s.AppendLine("   IF (NOT @SQLOrderBy IS NULL) AND (@SQLOrderBy <> '')"); 
            s.AppendLine("      SET @strSQL = @strSQL + ' ORDER BY ' + @SQLOrderBy"); 
            s.AppendLine("   EXEC(@strSQL)");
            s.AppendLine("END");
            return s.ToString();
        }
        private string SqlSpGetFKParameters() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10,0));
            return s.ToString();
        }
        /// <summary>
        /// Returns the key, Codigo and both description columns from
        /// ComunEc.TipoDeComprobanteFiscal, with no WHERE clause and no DISTINCT, plus the row
        /// count as the return value.
        /// </summary>
        private string SqlSpGetFK() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("BEGIN");
            s.AppendLine("   SET NOCOUNT ON;");
            s.AppendLine("   SELECT ");
            s.AppendLine("      "+DbSchema+".TipoDeComprobanteFiscal.ConsecutivoTipoComprobante,");
            s.AppendLine("      "+DbSchema+".TipoDeComprobanteFiscal.Codigo,");
            s.AppendLine("      "+DbSchema+".TipoDeComprobanteFiscal.Descripcion,");
            s.AppendLine("      "+DbSchema+".TipoDeComprobanteFiscal.DescripcionComprobante");
            s.AppendLine("      FROM ComunEc.TipoDeComprobanteFiscal");
            s.AppendLine("   RETURN @@ROWCOUNT");
            s.AppendLine("END");
            return s.ToString();
        }
        private bool CrearTabla() {
            bool result = insDbo.Create(DbSchema + ".TipoDeComprobanteFiscal", SqlCreateTable(), false);
            return result;
        }
        private bool CrearVistas() {
            bool pResult = false;
            LibViews insViews = new LibViews();
            // The view helper is disposed right after the single Create call, and the result of
            // that call is returned.
            pResult = insViews.Create(DbSchema + ".Gv_TipoDeComprobanteFiscal_B1", SqlViewB1(), true);
            insViews.Dispose();
            return pResult;
        }
        /// <summary>
        /// All six procedures are attempted even if an earlier one fails. Each later call can only
        /// keep or clear the flag: if INS succeeds and UPD fails, pResult becomes false and stays
        /// false even when DEL, GET, SCH and GetFk succeed.
        /// </summary>
        private bool CrearProcedimientos() {
            bool pResult = false;
            LibStoredProc insStoredProc = new LibStoredProc();
            pResult = insStoredProc.CreateStoredProcedure(DbSchema + ".Gp_TipoDeComprobanteFiscalINS", SqlSpInsParameters(), SqlSpIns(), true);
            pResult = insStoredProc.CreateStoredProcedure(DbSchema + ".Gp_TipoDeComprobanteFiscalUPD", SqlSpUpdParameters(), SqlSpUpd(), true) ? pResult : false;
            pResult = insStoredProc.CreateStoredProcedure(DbSchema + ".Gp_TipoDeComprobanteFiscalDEL", SqlSpDelParameters(), SqlSpDel(), true) ? pResult : false;
            pResult = insStoredProc.CreateStoredProcedure(DbSchema + ".Gp_TipoDeComprobanteFiscalGET", SqlSpGetParameters(), SqlSpGet(), true) ? pResult : false;
            pResult = insStoredProc.CreateStoredProcedure(DbSchema + ".Gp_TipoDeComprobanteFiscalSCH", SqlSpSearchParameters(), SqlSpSearch(), true) ? pResult : false;
            pResult = insStoredProc.CreateStoredProcedure(DbSchema + ".Gp_TipoDeComprobanteFiscalGetFk", SqlSpGetFKParameters(), SqlSpGetFK(), true) ? pResult : false;
            insStoredProc.Dispose();
            return pResult;
        }
        #endregion
        #region Implementación de Métodos de Interfaces
        /// <summary>
        /// Returns exactly the result of CrearTabla.
        /// </summary>
        public bool InstalarTabla() {
            bool pResult = false;
            if (CrearTabla()) {
                pResult = true;
            }
            return pResult;
        }
        public bool InstalarVistasYSps() {
            bool pResult = false;
            // The view and procedures refer to this table, so nothing is created when it is
            // absent, and false is returned. When the table exists the result is true; the results
            // of CrearVistas and CrearProcedimientos do not change it.
            if (insDbo.Exists(DbSchema + ".TipoDeComprobanteFiscal")) {
                CrearVistas();
                CrearProcedimientos();
                pResult = true;
            }
            return pResult;
        }
        /// <summary>
        /// Uses the same keep-or-clear aggregation as CrearProcedimientos, so every drop is
        /// attempted and the result is true only if all seven succeed. The procedures are dropped
        /// before the view that GET and SCH read from.
        /// </summary>
        public bool BorrarVistasYSps() {
            bool pResult = false;
            LibStoredProc insStoredProc = new LibStoredProc();
            LibViews insViews = new LibViews();
            pResult = insStoredProc.Drop(DbSchema + ".Gp_TipoDeComprobanteFiscalINS");
            pResult = insStoredProc.Drop(DbSchema + ".Gp_TipoDeComprobanteFiscalUPD") ? pResult : false; 
            pResult = insStoredProc.Drop(DbSchema + ".Gp_TipoDeComprobanteFiscalDEL") ? pResult : false; 
            pResult = insStoredProc.Drop(DbSchema + ".Gp_TipoDeComprobanteFiscalGET") ? pResult : false; 
            pResult = insStoredProc.Drop(DbSchema + ".Gp_TipoDeComprobanteFiscalGetFk") ? pResult : false; 
            pResult = insStoredProc.Drop(DbSchema + ".Gp_TipoDeComprobanteFiscalSCH") ? pResult : false; 
            pResult = insViews.Drop(DbSchema + ".Gv_TipoDeComprobanteFiscal_B1") ? pResult: false;
            insStoredProc.Dispose();
            insViews.Dispose();
            return pResult;
        }
        #endregion
    } //End of class clsTipoDeComprobanteFiscalED 
} //End of namespace Cyretra.ComunEc.Dal.TablasGenEc	
