/*
 * Builds T-SQL text for a per-company table of named records (name, identification number, place,
 * email, identification type) and installs that table, its views and its stored procedures through
 * the LibCyretra helpers. Each private Sql* method assembles one script with a StringBuilder,
 * taking column type fragments from InsSql and qualifying every object with DbSchema. The Crear*
 * methods hand those scripts to insDbo, LibViews and LibStoredProc. The table has to exist before
 * the views and procedures; InstalarTabla and InstalarVistasYSps enforce that order, and
 * BorrarVistasYSps removes views and procedures while leaving the table and its rows.
 */
using System.Text;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Dal;
using Cyretra.Adme.Ccl;
using Cyretra.ComunEc.Ccl.TablasGenEc;
namespace Cyretra.ComunEc.Dal.TablasGenEc {
    /// <summary>
    /// Inherits InsSql, insDbo and DbSchema from LibED, since none of them is declared here; every
    /// script below depends on them.
    /// </summary>
    public class clsRepresentanteLegalED : LibED{  
        public clsRepresentanteLegalED(){
            // Every generated object name, and the schema references inside the view and procedure
            // bodies, are prefixed with this value, so changing it relocates all the objects
            // together.
            DbSchema = "dbo";
        }
        
        #region CrearTabla
        /// <summary>
        /// Key is (ConsecutivoCompania, Consecutivo), clustered; a second unique constraint on
        /// (ConsecutivoCompania, Nombre) lets the same Nombre repeat only across companies. Column
        /// lengths here must match the parameter declarations in SqlSpInsParameters and
        /// SqlSpUpdParameters, because SQL Server silently cuts a longer string passed to a shorter
        /// varchar parameter.
        /// </summary>
        private string SqlCreateTable(){
            StringBuilder _sb_ = new StringBuilder();
            // CreateTable supplies only the header; the builder opens the column list here and
            // every following column line ends with its own comma.
            _sb_.AppendLine(InsSql.CreateTable("RepresentanteLegal", DbSchema) + " ( ");
            _sb_.AppendLine("ConsecutivoCompania" + InsSql.NumericTypeForDb(10, 0) + @" CONSTRAINT nnRepLegConsecutiv NOT NULL, ");
            _sb_.AppendLine("Consecutivo" + InsSql.NumericTypeForDb(10, 0) + @" CONSTRAINT nnRepLegConsecutiv NOT NULL, ");
            _sb_.AppendLine("Nombre" + InsSql.VarCharTypeForDb(30) + @" CONSTRAINT nnRepLegNombre NOT NULL, ");
            // Optional text columns default to an empty string, so an INSERT that omits them
            // stores '' rather than NULL.
            _sb_.AppendLine("NoDeIdentificacion" + InsSql.VarCharTypeForDb(10) + @" CONSTRAINT d_RepLegNoDeId DEFAULT ('')" + ", " );
            _sb_.AppendLine("Lugar" + InsSql.VarCharTypeForDb(30) + @" CONSTRAINT d_RepLegLu DEFAULT ('')" + ", " );
            _sb_.AppendLine("CorreoElectronico" + InsSql.VarCharTypeForDb(40) + @" CONSTRAINT d_RepLegCoEl DEFAULT ('')" + ", " );
            _sb_.AppendLine("TipoIdentificacionDeRepLeg" + InsSql.CharTypeForDb(1) + @" CONSTRAINT d_RepLegTiIdDeReLe DEFAULT ('0')" + ", " );
            _sb_.AppendLine("NombreOperador" + InsSql.VarCharTypeForDb(10) + ", ");
            _sb_.AppendLine("FechaUltimaModificacion" + InsSql.DateTypeForDb() + ", ");
            // This column is what the UPD and DEL procedures compare against the caller's
            // @TimeStampAsInt, and what the view and GET expose as a bigint.
            _sb_.AppendLine("fldTimeStamp" + InsSql.TimeStampTypeForDb() + "," );
            _sb_.AppendLine("CONSTRAINT p_RepresentanteLegal PRIMARY KEY CLUSTERED");
            _sb_.AppendLine("(ConsecutivoCompania ASC, Consecutivo ASC)");
            _sb_.AppendLine(",CONSTRAINT u_RepLegConsecutivo UNIQUE NONCLUSTERED (ConsecutivoCompania, Consecutivo)");
            // Makes Nombre unique within one ConsecutivoCompania, so inserting or renaming to an
            // existing Nombre in the same company fails with a constraint violation.
            _sb_.AppendLine(",CONSTRAINT u_RepLegNombre UNIQUE NONCLUSTERED (ConsecutivoCompania, Nombre)");
            _sb_.AppendLine(")");
            return _sb_.ToString();
        }
        #endregion //CrearTabla

        #region Views
        /// <summary>
        /// Joins every row to Gv_EnumTipoDeIdentificacionCliente to add the readable
        /// TipoIdentificacionDeRepLegStr; because it is an INNER JOIN, a row whose code has no
        /// matching DbValue is missing from this view and therefore from search results.
        /// CrearVistas creates the enum view first for this reason.
        /// </summary>
        private string SqlViewB1() {
            StringBuilder _sb_ = new StringBuilder();
            _sb_.AppendLine("SELECT ConsecutivoCompania, Consecutivo, Nombre, NoDeIdentificacion");
            _sb_.AppendLine(", Lugar, CorreoElectronico, TipoIdentificacionDeRepLeg, " + DbSchema + ".Gv_EnumTipoDeIdentificacionCliente.StrValue AS TipoIdentificacionDeRepLegStr, NombreOperador");
            _sb_.AppendLine(", FechaUltimaModificacion");
            // The bigint copy lets a client hold the timestamp as a plain number and send it back
            // later as @TimeStampAsInt.
            _sb_.AppendLine(", RepresentanteLegal.fldTimeStamp, CAST(RepresentanteLegal.fldTimeStamp AS bigint) AS fldTimeStampBigint");
            _sb_.AppendLine("FROM " + DbSchema + ".RepresentanteLegal");
            _sb_.AppendLine("INNER JOIN " + DbSchema + ".Gv_EnumTipoDeIdentificacionCliente");
            // Forces a case- and accent-sensitive comparison of the one-character code, so codes
            // that differ only in case do not match each other.
            _sb_.AppendLine("ON " + DbSchema + ".RepresentanteLegal.TipoIdentificacionDeRepLeg COLLATE MODERN_SPANISH_CS_AS");
            _sb_.AppendLine(" = " + DbSchema + ".Gv_EnumTipoDeIdentificacionCliente.DbValue");
            return _sb_.ToString();
        }
        #endregion // Views

        #region INSERT
        /// <summary>
        /// Every parameter has a default, so a caller may omit any of them; there is no timestamp
        /// parameter because a new row receives its own.
        /// </summary>
        private string SqlSpInsParameters(){
            StringBuilder _sb_ = new StringBuilder();
            _sb_.AppendLine("@ConsecutivoCompania" + InsSql.NumericTypeForDb(10, 0) + " = 0," );
            _sb_.AppendLine("@Consecutivo" + InsSql.NumericTypeForDb(10, 0) + " = 0," );
            _sb_.AppendLine("@Nombre" + InsSql.VarCharTypeForDb(30) + " = ''," );
            _sb_.AppendLine("@NoDeIdentificacion" + InsSql.VarCharTypeForDb(10) + " = ''," );
            _sb_.AppendLine("@Lugar" + InsSql.VarCharTypeForDb(30) + " = ''," );
            _sb_.AppendLine("@CorreoElectronico" + InsSql.VarCharTypeForDb(40) + " = ''," );
            _sb_.AppendLine("@TipoIdentificacionDeRepLeg" + InsSql.CharTypeForDb(1) + " = '0'," );
            _sb_.AppendLine("@NombreOperador" + InsSql.VarCharTypeForDb(10) + " = ''," );
            _sb_.AppendLine("@FechaUltimaModificacion" + InsSql.DateTypeForDb() + " = '01/01/1900'" );
            return _sb_.ToString();
        }
        /// <summary>
        /// Inserts only when a row in Compania has the given ConsecutivoCompania: it returns 1 (the
        /// row count) on success and -1 when the company is missing. A duplicate key or Nombre
        /// raises the constraint error from the INSERT itself.
        /// </summary>
        private string SqlSpIns() {
            StringBuilder _sb_ = new StringBuilder();
            _sb_.AppendLine("BEGIN");
            _sb_.AppendLine("   SET NOCOUNT ON;");
            _sb_.AppendLine("   DECLARE @ReturnValue " + InsSql.NumericTypeForDb(10, 0));
            _sb_.AppendLine("	IF EXISTS(SELECT ConsecutivoCompania FROM Compania WHERE ConsecutivoCompania = @ConsecutivoCompania)");
            _sb_.AppendLine("	BEGIN");
            _sb_.AppendLine("        BEGIN TRAN");
            _sb_.AppendLine("            INSERT INTO " + DbSchema + ".RepresentanteLegal(");
            _sb_.AppendLine("            ConsecutivoCompania,");
            _sb_.AppendLine("            Consecutivo,");
            _sb_.AppendLine("            Nombre,");
            _sb_.AppendLine("            NoDeIdentificacion,");
            _sb_.AppendLine("            Lugar,");
            _sb_.AppendLine("            CorreoElectronico,");
            _sb_.AppendLine("            TipoIdentificacionDeRepLeg,");
            _sb_.AppendLine("            NombreOperador,");
            _sb_.AppendLine("            FechaUltimaModificacion)");
            _sb_.AppendLine("            VALUES(");
            _sb_.AppendLine("            @ConsecutivoCompania,");
            _sb_.AppendLine("            @Consecutivo,");
            _sb_.AppendLine("            @Nombre,");
            _sb_.AppendLine("            @NoDeIdentificacion,");
            _sb_.AppendLine("            @Lugar,");
            _sb_.AppendLine("            @CorreoElectronico,");
            _sb_.AppendLine("            @TipoIdentificacionDeRepLeg,");
            _sb_.AppendLine("            @NombreOperador,");
            _sb_.AppendLine("            @FechaUltimaModificacion)");
            // Captured right after the INSERT because the next statement resets @@ROWCOUNT.
            _sb_.AppendLine("            SET @ReturnValue = @@ROWCOUNT");
            _sb_.AppendLine("        COMMIT TRAN");
            _sb_.AppendLine("        RETURN @ReturnValue ");
            _sb_.AppendLine("	END");
            _sb_.AppendLine("	ELSE");
            _sb_.AppendLine("		RETURN -1");
            _sb_.AppendLine("END");
            return _sb_.ToString();
        }
        #endregion // INSERT

        #region UPDATE
        private string SqlSpUpdParameters() {
            StringBuilder _sb_ = new StringBuilder();
            _sb_.AppendLine("@ConsecutivoCompania" + InsSql.NumericTypeForDb(10, 0) + "," );
            _sb_.AppendLine("@Consecutivo" + InsSql.NumericTypeForDb(10, 0) + "," );
            _sb_.AppendLine("@Nombre" + InsSql.VarCharTypeForDb(30) + "," );
            _sb_.AppendLine("@NoDeIdentificacion" + InsSql.VarCharTypeForDb(10) + "," );
            _sb_.AppendLine("@Lugar" + InsSql.VarCharTypeForDb(30) + "," );
            _sb_.AppendLine("@CorreoElectronico" + InsSql.VarCharTypeForDb(40) + "," );
            _sb_.AppendLine("@TipoIdentificacionDeRepLeg" + InsSql.CharTypeForDb(1) + "," );
            _sb_.AppendLine("@NombreOperador" + InsSql.VarCharTypeForDb(10) + "," );
            _sb_.AppendLine("@FechaUltimaModificacion" + InsSql.DateTypeForDb() + "," );
            _sb_.AppendLine("@TimeStampAsInt" + InsSql.BigintTypeForDb() );
            return _sb_.ToString();
        }
        private string SqlSpUpd() {
            StringBuilder _sb_ = new StringBuilder();
            _sb_.AppendLine("BEGIN");
            _sb_.AppendLine("   SET NOCOUNT ON;");
            _sb_.AppendLine("   DECLARE @CurrentTimeStamp timestamp");
            _sb_.AppendLine("   DECLARE @ValidationMsg " + InsSql.VarCharTypeForDb(1500) + " --No puede ser más");
            _sb_.AppendLine("   DECLARE @ReturnValue " + InsSql.NumericTypeForDb(10, 0));
            _sb_.AppendLine("   DECLARE @ErrorNumber int");
            _sb_.AppendLine("   SET @ReturnValue = -1");
            _sb_.AppendLine("   SET @ValidationMsg = ''");
            // Existence is checked separately from the timestamp read so a missing row gets its
            // own "does not exist" error instead of the concurrency message.
            _sb_.AppendLine("   IF EXISTS(SELECT ConsecutivoCompania FROM " + DbSchema + ".RepresentanteLegal WHERE ConsecutivoCompania = @ConsecutivoCompania AND Consecutivo = @Consecutivo)");
            _sb_.AppendLine("   BEGIN");
            _sb_.AppendLine("      SELECT @CurrentTimeStamp = fldTimeStamp FROM " + DbSchema + ".RepresentanteLegal WHERE ConsecutivoCompania = @ConsecutivoCompania AND Consecutivo = @Consecutivo" );
            _sb_.AppendLine("      IF (CAST(@CurrentTimeStamp AS bigint) = @TimeStampAsInt)" );
            _sb_.AppendLine("      BEGIN");
            // Emitted as a T-SQL comment inside the procedure body, so it executes nothing; it
            // only shows where a CanBeUpdated check procedure would be invoked.
            _sb_.AppendLine("--Para Validaciones de FK Lógicas crear e invocar:DECLARE @CanBeChanged bit; EXEC @CanBeChanged = " + DbSchema + ".Gp_RepresentanteLegalCanBeUpdated  @CurrentTimeStamp, @ValidationMsg out");
            _sb_.AppendLine("         BEGIN TRAN");
            _sb_.AppendLine("         UPDATE " + DbSchema + ".RepresentanteLegal");
            // The WHERE clause filters only on the timestamp just read from the row matching the
            // key parameters, so the key columns are assigned the values they already hold.
            _sb_.AppendLine("            SET ConsecutivoCompania = @ConsecutivoCompania,");
            _sb_.AppendLine("               Consecutivo = @Consecutivo,");
            _sb_.AppendLine("               Nombre = @Nombre,");
            _sb_.AppendLine("               NoDeIdentificacion = @NoDeIdentificacion,");
            _sb_.AppendLine("               Lugar = @Lugar,");
            _sb_.AppendLine("               CorreoElectronico = @CorreoElectronico,");
            _sb_.AppendLine("               TipoIdentificacionDeRepLeg = @TipoIdentificacionDeRepLeg,");
            _sb_.AppendLine("               NombreOperador = @NombreOperador,");
            _sb_.AppendLine("               FechaUltimaModificacion = @FechaUltimaModificacion");
            _sb_.AppendLine("            WHERE fldTimeStamp = @CurrentTimeStamp");
            // A single SELECT reads both system values, because any separate statement in between
            // would reset them.
            _sb_.AppendLine("         SELECT @ReturnValue = @@ROWCOUNT, @ErrorNumber = @@ERROR" );
            _sb_.AppendLine("         IF @ErrorNumber = 0" );
            _sb_.AppendLine("         BEGIN" );
            _sb_.AppendLine("            COMMIT TRAN" );
            // Zero rows after a clean UPDATE means the row changed between the timestamp read and
            // the UPDATE; the transaction is already committed with nothing changed, and the error
            // is raised with @ReturnValue left at 0.
            _sb_.AppendLine("            IF @ReturnValue = 0" );
            _sb_.AppendLine("               RAISERROR('El registro ha sido modificado o eliminado por otro usuario', 14, 1)" );
            _sb_.AppendLine("         END" );
            _sb_.AppendLine("         ELSE" );
            _sb_.AppendLine("         BEGIN" );
            _sb_.AppendLine("            SET @ReturnValue = -1" );
            _sb_.AppendLine("            SET @ValidationMsg = 'Se ha producido un error al Modificar: ' + CAST(@ErrorNumber AS NVARCHAR(8))" );
            // Severity 14 does not end the batch, so the ROLLBACK after RAISERROR still runs and
            // the procedure returns -1.
            _sb_.AppendLine("            RAISERROR(@ValidationMsg, 14 ,1)" );
            _sb_.AppendLine("            ROLLBACK" );
            _sb_.AppendLine("         END" );
            _sb_.AppendLine("      END" );
            _sb_.AppendLine("      ELSE" );
            _sb_.AppendLine("         RAISERROR('El registro ha sido modificado o eliminado por otro usuario.', 14, 1)" );
            _sb_.AppendLine("   END" );
            _sb_.AppendLine("   ELSE" );
            _sb_.AppendLine("      RAISERROR('El registro no existe.', 14, 1)" );
            _sb_.AppendLine("   RETURN @ReturnValue" );
            _sb_.AppendLine("END");
            return _sb_.ToString();
        }
        #endregion // UPDATE

        #region DELETE
        /// <summary>
        /// Only the key and the timestamp are needed, because the row is removed without reading
        /// any other column.
        /// </summary>
        private string SqlSpDelParameters(){
            StringBuilder _sb_ = new StringBuilder();
            _sb_.AppendLine("@ConsecutivoCompania" + InsSql.NumericTypeForDb(10, 0) + "," );
            _sb_.AppendLine("@Consecutivo" + InsSql.NumericTypeForDb(10, 0) + "," );
            _sb_.AppendLine("@TimeStampAsInt" + InsSql.BigintTypeForDb());
            return _sb_.ToString();
        }
        /// <summary>
        /// Same existence, timestamp and error flow as SqlSpUpd, but the matched row is deleted: 1
        /// on success, 0 with an error if the row changed between read and delete, -1 for a missing
        /// row, a stale timestamp or a failed DELETE.
        /// </summary>
        private string SqlSpDel() {
            StringBuilder _sb_ = new StringBuilder();
            _sb_.AppendLine("BEGIN");
            _sb_.AppendLine("   SET NOCOUNT ON;");
            _sb_.AppendLine("   DECLARE @CurrentTimeStamp timestamp");
            _sb_.AppendLine("   DECLARE @ValidationMsg " + InsSql.VarCharTypeForDb(1500) + " --No puede ser más");
            _sb_.AppendLine("   DECLARE @ReturnValue " + InsSql.NumericTypeForDb(10, 0));
            _sb_.AppendLine("   DECLARE @ErrorNumber int");
            _sb_.AppendLine("   SET @ReturnValue = -1");
            _sb_.AppendLine("   SET @ValidationMsg = ''");
            _sb_.AppendLine("   IF EXISTS(SELECT ConsecutivoCompania FROM " + DbSchema + ".RepresentanteLegal WHERE ConsecutivoCompania = @ConsecutivoCompania AND Consecutivo = @Consecutivo)");
            _sb_.AppendLine("   BEGIN");
            _sb_.AppendLine("      SELECT @CurrentTimeStamp = fldTimeStamp FROM " + DbSchema + ".RepresentanteLegal WHERE ConsecutivoCompania = @ConsecutivoCompania AND Consecutivo = @Consecutivo" );
            _sb_.AppendLine("      IF (CAST(@CurrentTimeStamp AS bigint) = @TimeStampAsInt)" );
            _sb_.AppendLine("      BEGIN");
            _sb_.AppendLine("--Para Validaciones de FK Lógicas crear e invocar:DECLARE @CanBeDeleted bit; EXEC @CanBeDeleted = " + DbSchema + ".Gp_RepresentanteLegalCanBeDeleted  @CurrentTimeStamp, @ValidationMsg out");
            _sb_.AppendLine("         BEGIN TRAN");
            _sb_.AppendLine("         DELETE FROM " + DbSchema + ".RepresentanteLegal");
            _sb_.AppendLine("            WHERE fldTimeStamp = @CurrentTimeStamp");
            _sb_.AppendLine("         SELECT @ReturnValue = @@ROWCOUNT, @ErrorNumber = @@ERROR" );
            _sb_.AppendLine("         IF @ErrorNumber = 0" );
            _sb_.AppendLine("         BEGIN" );
            _sb_.AppendLine("            COMMIT TRAN" );
            _sb_.AppendLine("            IF @ReturnValue = 0" );
            _sb_.AppendLine("               RAISERROR('El registro ha sido modificado o eliminado por otro usuario', 14, 1)" );
            _sb_.AppendLine("         END" );
            _sb_.AppendLine("         ELSE" );
            _sb_.AppendLine("         BEGIN" );
            _sb_.AppendLine("            SET @ReturnValue = -1" );
            _sb_.AppendLine("            SET @ValidationMsg = 'Se ha producido un error al Eliminar: ' + CAST(@ErrorNumber AS NVARCHAR(8))" );
            _sb_.AppendLine("            RAISERROR(@ValidationMsg, 14 ,1)" );
            _sb_.AppendLine("            ROLLBACK" );
            _sb_.AppendLine("         END" );
            _sb_.AppendLine("      END" );
            _sb_.AppendLine("      ELSE" );
            _sb_.AppendLine("         RAISERROR('El registro ha sido modificado o eliminado por otro usuario.', 14, 1)" );
            _sb_.AppendLine("   END" );
            _sb_.AppendLine("   ELSE" );
            _sb_.AppendLine("      RAISERROR('El registro no existe.', 14, 1)" );
            _sb_.AppendLine("   RETURN @ReturnValue" );
            _sb_.AppendLine("END" );
            return _sb_.ToString();
        }
        #endregion // DELETE

        #region GET
        private string SqlSpGetParameters(){
            StringBuilder _sb_ = new StringBuilder();
            _sb_.AppendLine("@ConsecutivoCompania" + InsSql.NumericTypeForDb(10, 0) + "," );
            _sb_.AppendLine("@Consecutivo" + InsSql.NumericTypeForDb(10, 0) );
            return _sb_.ToString();
        }
        /// <summary>
        /// Returns at most one row because the filter covers the full primary key; the procedure's
        /// return value is that row count, 1 when found and 0 otherwise. Both the bigint and raw
        /// forms of the timestamp are returned so the caller can pass the bigint back to UPD or
        /// DEL.
        /// </summary>
        private string SqlSpGet() {
            StringBuilder _sb_ = new StringBuilder();
            _sb_.AppendLine("BEGIN");
            _sb_.AppendLine("   SET NOCOUNT ON;");
            _sb_.AppendLine("   SELECT " );
            _sb_.AppendLine("         ConsecutivoCompania," );
            _sb_.AppendLine("         Consecutivo," );
            _sb_.AppendLine("         Nombre," );
            _sb_.AppendLine("         NoDeIdentificacion," );
            _sb_.AppendLine("         Lugar," );
            _sb_.AppendLine("         CorreoElectronico," );
            _sb_.AppendLine("         TipoIdentificacionDeRepLeg," );
            _sb_.AppendLine("         NombreOperador," );
            _sb_.AppendLine("         FechaUltimaModificacion," );
            _sb_.AppendLine("         CAST(fldTimeStamp AS bigint) AS fldTimeStampBigint," );
            _sb_.AppendLine("         fldTimeStamp" );
            _sb_.AppendLine("      FROM " + DbSchema + ".RepresentanteLegal" );
            _sb_.AppendLine("      WHERE RepresentanteLegal.ConsecutivoCompania = @ConsecutivoCompania");
            _sb_.AppendLine("         AND RepresentanteLegal.Consecutivo = @Consecutivo" );
            _sb_.AppendLine("   RETURN @@ROWCOUNT");
            _sb_.AppendLine("END" );
            return _sb_.ToString();
        }
        #endregion // GET

        #region SEARCH

        private string SqlSpSearchParameters() {
        StringBuilder _sb_ = new StringBuilder();
        _sb_.AppendLine("@SQLWhere" + InsSql.VarCharTypeForDb(2000) + " = null,");
        _sb_.AppendLine("@SQLOrderBy" + InsSql.VarCharTypeForDb(500) + " = null,");
        _sb_.AppendLine("@DateFormat" + InsSql.VarCharTypeForDb(3) + " = null,");
        _sb_.AppendLine("@UseTopClausule" + InsSql.VarCharTypeForDb(1) + " = " + "'S'");
            return _sb_.ToString();
        }
        private string SqlSpSearch() {
            StringBuilder _sb_ = new StringBuilder();
            _sb_.AppendLine("BEGIN");
            _sb_.AppendLine("   SET NOCOUNT ON;");
            _sb_.AppendLine("   DECLARE @strSQL AS " + InsSql.VarCharTypeForDb(7000));
            _sb_.AppendLine("   DECLARE @TopClausule AS " + InsSql.VarCharTypeForDb(10));
            _sb_.AppendLine("   IF(@UseTopClausule = 'S') ");
            _sb_.AppendLine("    SET @TopClausule = 'TOP 500'");
            _sb_.AppendLine("   ELSE ");
            _sb_.AppendLine("    SET @TopClausule = ''");
            _sb_.AppendLine("   SET @strSQL = ");
            // With CONCAT_NULL_YIELDS_NULL on (the SQL Server default), a null @DateFormat turns
            // the whole @strSQL into NULL and EXEC runs nothing, so callers need to pass it.
            _sb_.AppendLine("    ' SET DateFormat ' + @DateFormat + ");
            _sb_.AppendLine("    ' SELECT ' + @TopClausule + '");
            _sb_.AppendLine("      ConsecutivoCompania,");
            _sb_.AppendLine("      Consecutivo,");
            _sb_.AppendLine("      Nombre,");
            _sb_.AppendLine("      NoDeIdentificacion,");
            _sb_.AppendLine("      Lugar,");
            // Doubled quotes inside the outer literal become a single-quoted constant in the
            // dynamic statement, giving every result row the same ColControl value.
            _sb_.AppendLine("      ''COLPIVOTE'' AS ColControl");
            _sb_.AppendLine("      FROM " + DbSchema + ".Gv_RepresentanteLegal_B1");
            // The leading quote closes the literal opened in the SELECT above; everything after it
            // on this line is the next statement of the procedure, not part of the dynamic text.
            _sb_.AppendLine("'   IF (NOT @SQLWhere IS NULL) AND (@SQLWhere <> '')");
            _sb_.AppendLine("      SET @strSQL = @strSQL + ' WHERE ' + @SQLWhere");
            _sb_.AppendLine("   IF (NOT @SQLOrderBy IS NULL) AND (@SQLOrderBy <> '')");
            _sb_.AppendLine("      SET @strSQL = @strSQL + ' ORDER BY ' + @SQLOrderBy");
            _sb_.AppendLine("   EXEC(@strSQL)");
            _sb_.AppendLine("END");
            return _sb_.ToString();
        }
        #endregion //SEARCH

        #region GET POR FK
        /// <summary>
        /// Single company key used by the procedure body SqlSpGetFK builds.
        /// </summary>
        private string SqlSpGetFKParameters(){
            StringBuilder _sb_ = new StringBuilder();
            _sb_.AppendLine("@ConsecutivoCompania" + InsSql.NumericTypeForDb(10, 0) );

            return _sb_.ToString();
        }
        private string SqlSpGetFK() {
            StringBuilder _sb_ = new StringBuilder();
            _sb_.AppendLine("BEGIN");
            _sb_.AppendLine("   SET NOCOUNT ON;");
            _sb_.AppendLine("   SELECT " );
            _sb_.AppendLine("      " + DbSchema + ".RepresentanteLegal.Nombre" );
            _sb_.AppendLine("      ," + DbSchema + ".RepresentanteLegal.[Programador - personaliza este sp y coloca solo los campos que te interesa exponer a quienes lo consumen]" );
            _sb_.AppendLine("      FROM " + DbSchema + ".RepresentanteLegal" );
            _sb_.AppendLine("   RETURN @@ROWCOUNT");
            _sb_.AppendLine("END" );
            return _sb_.ToString();
        }
        #endregion // GET POR FK

        #region Instalador
        /// <summary>
        /// Returns whatever insDbo.Create reports for creating the table from SqlCreateTable.
        /// </summary>
        private bool CrearTabla() {
            bool _result_;
            _result_ = insDbo.Create(DbSchema + ".RepresentanteLegal", SqlCreateTable());
            return _result_;
        }
        /// <summary>
        /// The enum view is created before Gv_RepresentanteLegal_B1 because B1 joins it. _result_
        /// is overwritten by the second Create, so the returned value reflects the B1 view alone.
        /// </summary>
        private bool CrearVistas() {
            bool _result_ = false;
            LibViews _views_ = new LibViews();
            // Derives the enum view from eTipoDeIdentificacionCliente, producing the DbValue and
            // StrValue columns that SqlViewB1 joins on and selects.
            _result_ = _views_.Create(DbSchema + ".Gv_EnumTipoDeIdentificacionCliente", LibTpvCreator.SqlViewStandardEnum(typeof(eTipoDeIdentificacionCliente), InsSql), true, true);
            _result_ = _views_.Create(DbSchema + ".Gv_RepresentanteLegal_B1", SqlViewB1(), true);
            _views_.Dispose();
            return _result_;
        }
        /// <summary>
        /// Each Create call sits to the left of &amp;&amp; _result_, so every procedure is still
        /// attempted after an earlier failure; the result is true only when all five succeed.
        /// </summary>
        private bool CrearProcedimientos() {
            bool _result_ = false;
            LibStoredProc _spr_ = new LibStoredProc();
            _result_ = _spr_.CreateStoredProcedure(DbSchema + ".Gp_RepresentanteLegalINS", SqlSpInsParameters(), SqlSpIns(), true);
            _result_ = _spr_.CreateStoredProcedure(DbSchema + ".Gp_RepresentanteLegalUPD", SqlSpUpdParameters(), SqlSpUpd(), true) && _result_;
            _result_ = _spr_.CreateStoredProcedure(DbSchema + ".Gp_RepresentanteLegalDEL", SqlSpDelParameters(), SqlSpDel(), true) && _result_;
            _result_ = _spr_.CreateStoredProcedure(DbSchema + ".Gp_RepresentanteLegalGET", SqlSpGetParameters(), SqlSpGet(), true) && _result_;
            _result_ = _spr_.CreateStoredProcedure(DbSchema + ".Gp_RepresentanteLegalSCH", SqlSpSearchParameters(), SqlSpSearch(), true) && _result_;
            _spr_.Dispose();
            return _result_;
        }
        /// <summary>
        /// Views and procedures are built only once the table is created. The returned value
        /// reports just the table creation, because the results of CrearVistas and
        /// CrearProcedimientos are not checked.
        /// </summary>
        public bool InstalarTabla() {
            bool _result_ = false;
            if (CrearTabla()){
                CrearVistas();
                CrearProcedimientos();
                _result_ = true;
            }
            return _result_;
        }
        /// <summary>
        /// Rebuilds views and procedures for a table that already exists, leaving its rows
        /// untouched; returns false without doing anything when the table is absent.
        /// </summary>
        public bool InstalarVistasYSps() {
            bool _result_ = false;
            if (insDbo.Exists(DbSchema + ".RepresentanteLegal")){
                CrearVistas();
                CrearProcedimientos();
                _result_ = true;
            }
            return _result_;
        }
        /// <summary>
        /// Uses the same drop-then-&amp;&amp; order so every object is still attempted after an
        /// earlier failure. The list includes Gp_RepresentanteLegalGetFk, while the enum view and
        /// the table itself stay in place.
        /// </summary>
        public bool BorrarVistasYSps() {
            bool _result_ = false;
            LibStoredProc _spr_ = new LibStoredProc();
            LibViews _views_ = new LibViews();
            _result_ = _spr_.Drop(DbSchema + ".Gp_RepresentanteLegalINS");
            _result_ = _spr_.Drop(DbSchema + ".Gp_RepresentanteLegalUPD") && _result_;
            _result_ = _spr_.Drop(DbSchema + ".Gp_RepresentanteLegalDEL") && _result_;
            _result_ = _spr_.Drop(DbSchema + ".Gp_RepresentanteLegalGET") && _result_;
            _result_ = _spr_.Drop(DbSchema + ".Gp_RepresentanteLegalGetFk") && _result_;
            _result_ = _spr_.Drop(DbSchema + ".Gp_RepresentanteLegalSCH") && _result_;
            _result_ = _views_.Drop(DbSchema + ".Gv_RepresentanteLegal_B1") && _result_;
            _spr_.Dispose();
            _views_.Dispose();
            return _result_;
        }
        #endregion //Instalador
    }
} 
