/*
 * Generates and installs the SQL Server objects for the ParaisoFiscal table in the ComunEc schema:
 * the table itself, the view Gv_ParaisoFiscal_B1, and seven stored procedures (INS, UPD, DEL, GET,
 * SCH, GetFk, INST). Each private Sql* method returns one piece of T-SQL text as a string, and the
 * type spellings come from base.InsSql. The procedure builders come in pairs, a parameter list and
 * a body, which are handed together to LibStoredProc.CreateStoredProcedure. The public entry
 * points first create or check the table, then the view, then the procedures. That order matters
 * because the search procedure reads the view. UPD and DEL use optimistic concurrency: the caller
 * sends back the row's timestamp cast to bigint, and the change only goes through if the row still
 * carries that value.
 */
using System.Text;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using LibCyretra.Aos.Base.Dal;
using LibCyretra.Aos.BaseDatos;
using LibCyretra.Aos.BaseDatos.Definicion;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.Dlla;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Cnf;

namespace Cyretra.ComunEc.Dal.TablasGenEc {
    /// <summary>
    /// Data-definition helper for one table. All object names are built from base.DbSchema, so
    /// every generated statement targets that schema.
    /// </summary>
    public class clsParaisoFiscalED :LibED {
        public clsParaisoFiscalED() :
            base() {
            // Every generated name uses this schema. Some references are written literally and
            // will not follow a change here: ComunEc.PaisDIMM, ComunEc.Gv_PaisDIMM_B1, and the
            // ComunEc.Gv_ParaisoFiscal_B1 prefix inside the search procedure.
            base.DbSchema = "ComunEc";
        }

        /// <summary>
        /// Builds the CREATE TABLE statement. The text opens with the helper's CREATE TABLE prefix
        /// plus " ( " and ends with the closing parenthesis after the constraints.
        /// </summary>
        private string SqlCreateTable() {
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine(base.InsSql.CreateTable("ParaisoFiscal", base.DbSchema) + " ( ");
            sSql.AppendLine("Codigo" + base.InsSql.VarCharTypeForDb(3) + " CONSTRAINT nnParFisCodigo NOT NULL, ");
            sSql.AppendLine("CodigoPaisDIMM" + base.InsSql.VarCharTypeForDb(3) + " CONSTRAINT nnParFisCodigoPais NOT NULL, ");
            sSql.AppendLine("Nombre" + base.InsSql.VarCharTypeForDb(80) + " CONSTRAINT nnParFisNombre NOT NULL, ");
            // The two period dates get a default expression of an empty string, so a row inserted
            // without them receives whatever the server converts '' to for this date type.
            sSql.AppendLine("FechaInicio" + base.InsSql.DateTypeForDb() + " CONSTRAINT d_ParFisFeIn DEFAULT (''), ");
            sSql.AppendLine("FechaFin" + base.InsSql.DateTypeForDb() + " CONSTRAINT d_ParFisFeFi DEFAULT (''), ");
            sSql.AppendLine("NombreOperador" + base.InsSql.VarCharTypeForDb(20) + ", ");
            sSql.AppendLine("FechaUltimaModificacion" + base.InsSql.DateTypeForDb() + ", ");
            // Row-version column. Its value changes on every write, and UPD and DEL compare it, as
            // a bigint, with the value the caller last read.
            sSql.AppendLine("fldTimeStamp" + base.InsSql.TimeStampTypeForDb() + ",");
            // The key is composite, so the same Codigo may exist once per CodigoPaisDIMM. Every
            // lookup in the procedures below filters on both columns.
            sSql.AppendLine("CONSTRAINT p_ParaisoFiscal PRIMARY KEY CLUSTERED");
            sSql.AppendLine("(Codigo ASC, CodigoPaisDIMM ASC)");
            // Each row must point at an existing ComunEc.PaisDIMM code, so that table has to exist
            // before this statement runs. ON UPDATE CASCADE rewrites CodigoPaisDIMM here when the
            // referenced code changes.
            sSql.AppendLine(", CONSTRAINT fk_ParaisoFiscalPaisDIMM FOREIGN KEY (CodigoPaisDIMM)");
            sSql.AppendLine("REFERENCES ComunEc.PaisDIMM(Codigo)");
            sSql.AppendLine("ON UPDATE CASCADE");
            sSql.AppendLine(")");
            return sSql.ToString();
        }

        private string SqlViewB1() {
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine("SELECT ParaisoFiscal.Codigo, ParaisoFiscal.CodigoPaisDIMM, ParaisoFiscal.Nombre, ParaisoFiscal.FechaInicio");
            sSql.AppendLine(", ParaisoFiscal.FechaFin, ParaisoFiscal.NombreOperador, ParaisoFiscal.FechaUltimaModificacion");
            sSql.AppendLine(", ParaisoFiscal.fldTimeStamp, CAST(ParaisoFiscal.fldTimeStamp AS bigint) AS fldTimeStampBigint");
            sSql.AppendLine("FROM " + base.DbSchema + ".ParaisoFiscal");
            // Inner join on the country table. The foreign key already guarantees a match, so the
            // join does not drop rows.
            sSql.AppendLine("INNER JOIN ComunEc.PaisDIMM ON  " + base.DbSchema + ".ParaisoFiscal.CodigoPaisDIMM = ComunEc.PaisDIMM.Codigo");
            return sSql.ToString();
        }

        private string SqlSpInsParameters() {
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine("@DateFormat" + base.InsSql.VarCharTypeForDb(3) + ",");
            sSql.AppendLine("@Codigo" + base.InsSql.VarCharTypeForDb(3) + ",");
            sSql.AppendLine("@CodigoPaisDIMM" + base.InsSql.VarCharTypeForDb(3) + ",");
            sSql.AppendLine("@Nombre" + base.InsSql.VarCharTypeForDb(80) + " = '',");
            sSql.AppendLine("@FechaInicio" + base.InsSql.DateTypeForDb() + " = '01/01/1900',");
            sSql.AppendLine("@FechaFin" + base.InsSql.DateTypeForDb() + " = '01/01/1900',");
            sSql.AppendLine("@NombreOperador" + base.InsSql.VarCharTypeForDb(20) + " = '',");
            sSql.AppendLine("@FechaUltimaModificacion" + base.InsSql.DateTypeForDb() + " = '01/01/1900'");
            return sSql.ToString();
        }
        /// <summary>
        /// Upsert body. It first tries an UPDATE on the key and inserts only if no row matched. For
        /// example, if the key ('A1','B2') is absent, the UPDATE touches 0 rows and the INSERT adds
        /// it; if the key is present, its fields are overwritten. No row-version comparison is
        /// made, so a concurrent change is simply replaced.
        /// </summary>
        private string SqlSpIns() {
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine("BEGIN");
            // The format (for example 'dmy') controls how date strings in the following statements
            // are parsed.
            sSql.AppendLine("   SET DATEFORMAT @DateFormat");

            sSql.AppendLine("	BEGIN TRAN");
            sSql.AppendLine("	UPDATE " + base.DbSchema + ".ParaisoFiscal");
            sSql.AppendLine("	SET Nombre = @Nombre,");
            // Codigo and CodigoPaisDIMM are assigned the same values the WHERE clause matched on,
            // so the key of an existing row stays unchanged.
            sSql.AppendLine("	Codigo = @Codigo,");
            sSql.AppendLine("	CodigoPaisDIMM = @CodigoPaisDIMM,");
            sSql.AppendLine("	FechaInicio = @FechaInicio,");
            sSql.AppendLine("	FechaFin = @FechaFin,");
            sSql.AppendLine("	NombreOperador = @NombreOperador,");
            sSql.AppendLine("	FechaUltimaModificacion = @FechaUltimaModificacion");
            sSql.AppendLine(" 	WHERE Codigo = @Codigo AND");
            sSql.AppendLine("    CodigoPaisDIMM = @CodigoPaisDIMM");
            // @@ROWCOUNT must be read by the statement right after the UPDATE, because any
            // statement placed in between would reset it.
            sSql.AppendLine("	IF @@ROWCOUNT = 0");
            sSql.AppendLine("            INSERT INTO " + base.DbSchema + ".ParaisoFiscal(");
            sSql.AppendLine("            Codigo,");
            sSql.AppendLine("            CodigoPaisDIMM,");
            sSql.AppendLine("            Nombre,");
            sSql.AppendLine("            FechaInicio,");
            sSql.AppendLine("            FechaFin,");
            sSql.AppendLine("            NombreOperador,");
            sSql.AppendLine("            FechaUltimaModificacion)");
            sSql.AppendLine("            VALUES(");
            sSql.AppendLine("            @Codigo,");
            sSql.AppendLine("            @CodigoPaisDIMM,");
            sSql.AppendLine("            @Nombre,");
            sSql.AppendLine("            @FechaInicio,");
            sSql.AppendLine("            @FechaFin,");
            sSql.AppendLine("            @NombreOperador,");
            sSql.AppendLine("            @FechaUltimaModificacion)");
            // Commits when the last statement reported no error. Otherwise it rolls back the
            // transaction opened above.
            sSql.AppendLine(" 	IF @@ERROR = 0");
            sSql.AppendLine(" 		COMMIT TRAN");
            sSql.AppendLine(" 	ELSE");
            sSql.AppendLine(" 		ROLLBACK");
            sSql.AppendLine("END");
            return sSql.ToString();
        }

        private string SqlSpUpdParameters() {
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine("@DateFormat" + base.InsSql.VarCharTypeForDb(3) + ",");
            sSql.AppendLine("@Codigo" + base.InsSql.VarCharTypeForDb(3) + ",");
            sSql.AppendLine("@CodigoPaisDIMM" + base.InsSql.VarCharTypeForDb(3) + ",");
            sSql.AppendLine("@Nombre" + base.InsSql.VarCharTypeForDb(80) + ",");
            sSql.AppendLine("@FechaInicio" + base.InsSql.DateTypeForDb() + ",");
            sSql.AppendLine("@FechaFin" + base.InsSql.DateTypeForDb() + ",");
            sSql.AppendLine("@NombreOperador" + base.InsSql.VarCharTypeForDb(20) + ",");
            sSql.AppendLine("@FechaUltimaModificacion" + base.InsSql.DateTypeForDb() + ",");
            sSql.AppendLine("@TimeStampAsInt" + base.InsSql.BigintTypeForDb());
            return sSql.ToString();
        }
        private string SqlSpUpd() {
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine("BEGIN");
            // NOCOUNT keeps the row-count messages out of the results, so the caller reads only
            // the return value.
            sSql.AppendLine("   SET NOCOUNT ON;");
            sSql.AppendLine("   SET DATEFORMAT @DateFormat");
            sSql.AppendLine("   DECLARE @CurrentTimeStamp timestamp");
            sSql.AppendLine("   DECLARE @ValidationMsg " + base.InsSql.VarCharTypeForDb(1500) + " --No puede ser más");
            sSql.AppendLine("   DECLARE @ReturnValue " + base.InsSql.NumericTypeForDb(10, 0));
            sSql.AppendLine("   DECLARE @ErrorNumber int");
            sSql.AppendLine("   SET @ReturnValue = -1");
            sSql.AppendLine("   SET @ValidationMsg = ''");

            // The existence test runs before the timestamp read. A missing key therefore gives a
            // distinct "no existe" message instead of a timestamp mismatch.
            sSql.AppendLine("   IF EXISTS(SELECT Codigo FROM " + base.DbSchema + ".ParaisoFiscal WHERE Codigo = @Codigo AND CodigoPaisDIMM = @CodigoPaisDIMM)");
            sSql.AppendLine("   BEGIN");
            sSql.AppendLine("      SELECT @CurrentTimeStamp = fldTimeStamp FROM " + base.DbSchema + ".ParaisoFiscal WHERE Codigo = @Codigo AND CodigoPaisDIMM = @CodigoPaisDIMM");
            // The stored timestamp is cast to bigint so it can be compared with the numeric value
            // the caller holds.
            sSql.AppendLine("      IF (CAST(@CurrentTimeStamp AS bigint) = @TimeStampAsInt)");
            sSql.AppendLine("      BEGIN");
            // This line is emitted as a SQL comment, so nothing in it runs inside the procedure.
            sSql.AppendLine("--Para Validaciones de FK Lógicas crear e invocar:DECLARE @CanBeChanged bit; EXEC @CanBeChanged = " + base.DbSchema + ".Gp_ParaisoFiscalCanBeUpdated @Codigo,@CodigoPaisDIMM, @CurrentTimeStamp, @ValidationMsg out");
            sSql.AppendLine("         BEGIN TRAN");
            sSql.AppendLine("         UPDATE " + base.DbSchema + ".ParaisoFiscal");
            sSql.AppendLine("            SET Nombre = @Nombre,");
            sSql.AppendLine("               FechaInicio = @FechaInicio,");
            sSql.AppendLine("               FechaFin = @FechaFin,");
            sSql.AppendLine("               NombreOperador = @NombreOperador,");
            sSql.AppendLine("               FechaUltimaModificacion = @FechaUltimaModificacion");
            // Matching on @CurrentTimeStamp as well as the key catches a write that landed between
            // the earlier read and this UPDATE. In that case 0 rows are affected.
            sSql.AppendLine("            WHERE fldTimeStamp = @CurrentTimeStamp");
            sSql.AppendLine("               AND Codigo = @Codigo");
            sSql.AppendLine("               AND CodigoPaisDIMM = @CodigoPaisDIMM");
            // Both system values are captured in one SELECT because each separate statement would
            // reset them.
            sSql.AppendLine("         SELECT @ReturnValue = @@ROWCOUNT, @ErrorNumber = @@ERROR");
            sSql.AppendLine("         IF @ErrorNumber = 0");
            sSql.AppendLine("         BEGIN");
            sSql.AppendLine("            COMMIT TRAN");
            // Zero rows with no error means the row changed after the check. The empty transaction
            // is committed, then a severity 14 error is raised and @ReturnValue stays 0.
            sSql.AppendLine("            IF @ReturnValue = 0");
            sSql.AppendLine("               RAISERROR('El registro ha sido modificado o eliminado por otro usuario', 14, 1)");
            sSql.AppendLine("         END");
            sSql.AppendLine("         ELSE");
            sSql.AppendLine("         BEGIN");
            // On a database error the result is forced back to -1. The error number is added to
            // the message before the rollback.
            sSql.AppendLine("            SET @ReturnValue = -1");
            sSql.AppendLine("            SET @ValidationMsg = 'Se ha producido un error al Modificar: ' + CAST(@ErrorNumber AS NVARCHAR(8))");
            sSql.AppendLine("            RAISERROR(@ValidationMsg, 14 ,1)");
            sSql.AppendLine("            ROLLBACK");
            sSql.AppendLine("         END");
            sSql.AppendLine("      END");
            sSql.AppendLine("      ELSE");
            // Severity 14 reaches the caller as an error but does not stop the batch, so execution
            // still continues to RETURN @ReturnValue.
            sSql.AppendLine("         RAISERROR('El registro ha sido modificado o eliminado por otro usuario.', 14, 1)");
            sSql.AppendLine("   END");
            sSql.AppendLine("   ELSE");
            sSql.AppendLine("      RAISERROR('El registro no existe.', 14, 1)");
            sSql.AppendLine("   RETURN @ReturnValue");
            sSql.AppendLine("END");
            return sSql.ToString();
        }

        /// <summary>
        /// DEL needs only the key and the bigint row version, with the same meaning as in UPD.
        /// </summary>
        private string SqlSpDelParameters() {
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine("@Codigo" + base.InsSql.VarCharTypeForDb(3) + ",");
            sSql.AppendLine("@CodigoPaisDIMM" + base.InsSql.VarCharTypeForDb(3) + ",");
            sSql.AppendLine("@TimeStampAsInt" + base.InsSql.BigintTypeForDb());
            return sSql.ToString();
        }
        /// <summary>
        /// Delete with the same flow as UPD. A missing key or a stale timestamp raises an error and
        /// returns -1; a successful delete returns 1; a row deleted or changed between the check
        /// and the DELETE returns 0 with an error.
        /// </summary>
        private string SqlSpDel() {
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine("BEGIN");
            sSql.AppendLine("   SET NOCOUNT ON;");
            sSql.AppendLine("   DECLARE @CurrentTimeStamp timestamp");
            sSql.AppendLine("   DECLARE @ValidationMsg " + base.InsSql.VarCharTypeForDb(1500) + " --No puede ser más");
            sSql.AppendLine("   DECLARE @ReturnValue " + base.InsSql.NumericTypeForDb(10, 0));
            sSql.AppendLine("   DECLARE @ErrorNumber int");
            sSql.AppendLine("   SET @ReturnValue = -1");
            sSql.AppendLine("   SET @ValidationMsg = ''");

            sSql.AppendLine("   IF EXISTS(SELECT Codigo FROM " + base.DbSchema + ".ParaisoFiscal WHERE Codigo = @Codigo AND CodigoPaisDIMM = @CodigoPaisDIMM)");
            sSql.AppendLine("   BEGIN");
            sSql.AppendLine("      SELECT @CurrentTimeStamp = fldTimeStamp FROM " + base.DbSchema + ".ParaisoFiscal WHERE Codigo = @Codigo AND CodigoPaisDIMM = @CodigoPaisDIMM");
            sSql.AppendLine("      IF (CAST(@CurrentTimeStamp AS bigint) = @TimeStampAsInt)");
            sSql.AppendLine("      BEGIN");
            sSql.AppendLine("--Para Validaciones de FK Lógicas crear e invocar:DECLARE @CanBeDeleted bit; EXEC @CanBeDeleted = " + base.DbSchema + ".Gp_ParaisoFiscalCanBeDeleted @Codigo,@CodigoPaisDIMM, @CurrentTimeStamp, @ValidationMsg out");
            sSql.AppendLine("         BEGIN TRAN");
            // The timestamp condition makes the DELETE hit 0 rows if another writer has changed
            // the row since the comparison above.
            sSql.AppendLine("         DELETE FROM " + base.DbSchema + ".ParaisoFiscal");
            sSql.AppendLine("            WHERE fldTimeStamp = @CurrentTimeStamp");
            sSql.AppendLine("               AND Codigo = @Codigo");
            sSql.AppendLine("               AND CodigoPaisDIMM = @CodigoPaisDIMM");
            sSql.AppendLine("         SELECT @ReturnValue = @@ROWCOUNT, @ErrorNumber = @@ERROR");
            sSql.AppendLine("         IF @ErrorNumber = 0");
            sSql.AppendLine("         BEGIN");
            sSql.AppendLine("            COMMIT TRAN");
            sSql.AppendLine("            IF @ReturnValue = 0");
            sSql.AppendLine("               RAISERROR('El registro ha sido modificado o eliminado por otro usuario', 14, 1)");
            sSql.AppendLine("         END");
            sSql.AppendLine("         ELSE");
            sSql.AppendLine("         BEGIN");
            sSql.AppendLine("            SET @ReturnValue = -1");
            sSql.AppendLine("            SET @ValidationMsg = 'Se ha producido un error al Eliminar: ' + CAST(@ErrorNumber AS NVARCHAR(8))");
            sSql.AppendLine("            RAISERROR(@ValidationMsg, 14 ,1)");
            sSql.AppendLine("            ROLLBACK");
            sSql.AppendLine("         END");
            sSql.AppendLine("      END");
            sSql.AppendLine("      ELSE");
            sSql.AppendLine("         RAISERROR('El registro ha sido modificado o eliminado por otro usuario.', 14, 1)");
            sSql.AppendLine("   END");
            sSql.AppendLine("   ELSE");
            sSql.AppendLine("      RAISERROR('El registro no existe.', 14, 1)");
            sSql.AppendLine("   RETURN @ReturnValue");
            sSql.AppendLine("END");
            return sSql.ToString();
        }

        /// <summary>
        /// GET takes only the two key columns, both required.
        /// </summary>
        private string SqlSpGetParameters() {
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine("@Codigo" + base.InsSql.VarCharTypeForDb(3) + ",");
            sSql.AppendLine("@CodigoPaisDIMM" + base.InsSql.VarCharTypeForDb(3));
            return sSql.ToString();
        }
        private string SqlSpGet() {
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine("BEGIN");
            sSql.AppendLine("   SET NOCOUNT ON;");
            sSql.AppendLine("   SELECT ");
            sSql.AppendLine("         ParaisoFiscal.Codigo,");
            sSql.AppendLine("         ParaisoFiscal.CodigoPaisDIMM,");
            sSql.AppendLine("         ParaisoFiscal.Nombre,");
            sSql.AppendLine("         ParaisoFiscal.FechaInicio,");
            sSql.AppendLine("         ParaisoFiscal.FechaFin,");
            sSql.AppendLine("         ParaisoFiscal.NombreOperador,");
            sSql.AppendLine("         ParaisoFiscal.FechaUltimaModificacion,");
            sSql.AppendLine("         CAST(ParaisoFiscal.fldTimeStamp AS bigint) AS fldTimeStampBigint,");
            sSql.AppendLine("         ParaisoFiscal.fldTimeStamp");
            sSql.AppendLine("      FROM " + base.DbSchema + ".ParaisoFiscal");
            // The join goes to the country view, not the table, so a row whose country is not
            // returned by Gv_PaisDIMM_B1 is not found here.
            sSql.AppendLine("             INNER JOIN ComunEc.Gv_PaisDIMM_B1 ON " + base.DbSchema + ".ParaisoFiscal.CodigoPaisDIMM = ComunEc.Gv_PaisDIMM_B1.Codigo");
            sSql.AppendLine("      WHERE ParaisoFiscal.Codigo = @Codigo");
            sSql.AppendLine("         AND ParaisoFiscal.CodigoPaisDIMM = @CodigoPaisDIMM");
            sSql.AppendLine("   RETURN @@ROWCOUNT");
            sSql.AppendLine("END");
            return sSql.ToString();
        }

        private string SqlSpSearchParameters() {
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine("@SQLWhere" + base.InsSql.VarCharTypeForDb(2000) + " = null,");
            sSql.AppendLine("@SQLOrderBy" + base.InsSql.VarCharTypeForDb(500) + " = null,");
            // @DateFormat defaults to null. With the usual CONCAT_NULL_YIELDS_NULL setting, a null
            // here makes the whole @strSQL null, and EXEC then runs nothing, so callers pass a
            // format.
            sSql.AppendLine("@DateFormat" + base.InsSql.VarCharTypeForDb(3) + " = null,");
            sSql.AppendLine("@UseTopClausule" + base.InsSql.VarCharTypeForDb(1) + " = 'N'");
            return sSql.ToString();
        }

        /// <summary>
        /// Builds a SELECT against the B1 view as text, appends the caller's filter and sort, and
        /// runs it with EXEC. The text is assembled at call time, so the view must already exist
        /// when the procedure runs, though not when it is created.
        /// </summary>
        private string SqlSpSearch() {
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine("BEGIN");
            sSql.AppendLine("   SET NOCOUNT ON;");
            // The buffer holds the fixed SELECT plus up to 2000 characters of filter and 500 of
            // sort, which fits well within 7000.
            sSql.AppendLine("   DECLARE @strSQL AS " + base.InsSql.VarCharTypeForDb(7000));
            sSql.AppendLine("   DECLARE @TopClausule AS " + base.InsSql.VarCharTypeForDb(10));
            sSql.AppendLine("   IF(@UseTopClausule = 'S') ");
            // 'S' caps the result at 500 rows, which are not chosen in any particular order unless
            // @SQLOrderBy is given.
            sSql.AppendLine("    SET @TopClausule = 'TOP 500'");
            sSql.AppendLine("   ELSE ");
            sSql.AppendLine("    SET @TopClausule = ''");
            sSql.AppendLine("   SET @strSQL = ");
            sSql.AppendLine("    ' SET DateFormat ' + @DateFormat + ");
            sSql.AppendLine("    ' SELECT ' + @TopClausule + '");
            sSql.AppendLine("      " + base.DbSchema + ".Gv_ParaisoFiscal_B1.Codigo,");
            sSql.AppendLine("      " + base.DbSchema + ".Gv_ParaisoFiscal_B1.CodigoPaisDIMM,");
            sSql.AppendLine("      " + base.DbSchema + ".Gv_ParaisoFiscal_B1.Nombre,");
            sSql.AppendLine("      " + base.DbSchema + ".Gv_ParaisoFiscal_B1.FechaInicio,");
            sSql.AppendLine("      " + base.DbSchema + ".Gv_ParaisoFiscal_B1.FechaFin,");
            // The doubled quotes become a single-quoted literal in the executed text, so every row
            // carries the constant column ColControl = 'COLPIVOTE'.
            sSql.AppendLine("      ''COLPIVOTE'' AS ColControl");
            sSql.AppendLine("      FROM " + base.DbSchema + ".Gv_ParaisoFiscal_B1");
            sSql.AppendLine("      INNER JOIN ComunEc.Gv_PaisDIMM_B1 ON  ComunEc.Gv_ParaisoFiscal_B1.CodigoPaisDIMM = ComunEc.Gv_PaisDIMM_B1.Codigo");
            // The leading quote closes the literal opened in the SET above. What follows is
            // procedure code, not part of the dynamic text.
            sSql.AppendLine("'   IF (NOT @SQLWhere IS NULL) AND (@SQLWhere <> '')");
            // The filter is appended verbatim as a predicate over the view's columns, for example
            // Nombre LIKE 'A%'. It has to be added before the ORDER BY below.
            sSql.AppendLine("      SET @strSQL = @strSQL + ' WHERE ' + @SQLWhere");
            sSql.AppendLine("   IF (NOT @SQLOrderBy IS NULL) AND (@SQLOrderBy <> '')");
            // The sort text is prefixed with the view name, so it must start with one of its
            // columns. For example, 'Nombre DESC' yields ORDER BY
            // ComunEc.Gv_ParaisoFiscal_B1.Nombre DESC.
            sSql.AppendLine("      SET @strSQL = @strSQL + ' ORDER BY ComunEc.Gv_ParaisoFiscal_B1.' + @SQLOrderBy");
            sSql.AppendLine("   EXEC(@strSQL)");
            sSql.AppendLine("END");
            return sSql.ToString();
        }

        /// <summary>
        /// Takes one XML document listing the country codes to match.
        /// </summary>
        private string SqlSpGetFKParameters() {
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine("@XmlData" + base.InsSql.XmlTypeForDb());
            return sSql.ToString();
        }
        /// <summary>
        /// Returns the key and name of every row whose country appears in the XML. The document is
        /// parsed into a handle, queried with OPENXML, and then released.
        /// </summary>
        private string SqlSpGetFK() {
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine("BEGIN");
            sSql.AppendLine(" DECLARE @hdoc int ");
            // sp_xml_preparedocument parses @XmlData and returns a handle. That handle has to be
            // released by sp_xml_removedocument at the end.
            sSql.AppendLine(" EXEC sp_xml_preparedocument @hdoc OUTPUT, @XmlData ");
            sSql.AppendLine("   SET NOCOUNT ON;");
            sSql.AppendLine("   SELECT ");
            sSql.AppendLine("      " + base.DbSchema + ".ParaisoFiscal.Codigo,");
            sSql.AppendLine("      " + base.DbSchema + ".ParaisoFiscal.CodigoPaisDIMM,");
            sSql.AppendLine("      " + base.DbSchema + ".ParaisoFiscal.Nombre");
            sSql.AppendLine("      FROM " + base.DbSchema + ".ParaisoFiscal");
            sSql.AppendLine("      WHERE ");
            sSql.AppendLine("         CodigoPaisDIMM IN (");
            sSql.AppendLine("            SELECT  CodigoPaisDIMM ");
            // Flag 2 selects element-centric mapping. Each GpData/GpResult element is read through
            // its CodigoPaisDIMM child, for example
            // <GpData><GpResult><CodigoPaisDIMM>X1</CodigoPaisDIMM></GpResult></GpData> selects
            // country X1.
            sSql.AppendLine("            FROM OPENXML( @hdoc, 'GpData/GpResult',2) ");
            sSql.AppendLine("            WITH (CodigoPaisDIMM varchar(3)) AS XmlFKTmp) ");
            // The handle is freed only after the SELECT has consumed it.
            sSql.AppendLine(" EXEC sp_xml_removedocument @hdoc");
            sSql.AppendLine("   RETURN @@ROWCOUNT");
            sSql.AppendLine("END");
            return sSql.ToString();
        }

        /// <summary>
        /// Same columns as INS, but with no defaults, so callers must pass every value.
        /// </summary>
        private string SqlSpInstParameters() {
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine("@DateFormat" + base.InsSql.VarCharTypeForDb(3) + ",");
            sSql.AppendLine("@Codigo" + base.InsSql.VarCharTypeForDb(3) + ",");
            sSql.AppendLine("@CodigoPaisDIMM" + base.InsSql.VarCharTypeForDb(3) + ",");
            sSql.AppendLine("@Nombre" + base.InsSql.VarCharTypeForDb(80) + ",");
            sSql.AppendLine("@FechaInicio" + base.InsSql.DateTypeForDb() + ",");
            sSql.AppendLine("@FechaFin" + base.InsSql.DateTypeForDb() + ",");
            sSql.AppendLine("@NombreOperador" + base.InsSql.VarCharTypeForDb(20) + ",");
            sSql.AppendLine("@FechaUltimaModificacion" + base.InsSql.DateTypeForDb());
            return sSql.ToString();
        }
        /// <summary>
        /// Upsert like INS: it updates by key and inserts when no row matched. Unlike INS, it
        /// leaves the key columns out of the SET list and does not run SET DATEFORMAT.
        /// </summary>
        private string SqlSpInst() {
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine("BEGIN");
            sSql.AppendLine("	BEGIN TRAN");
            sSql.AppendLine("         UPDATE " + base.DbSchema + ".ParaisoFiscal");
            sSql.AppendLine("            SET Nombre = @Nombre,");
            sSql.AppendLine("               FechaInicio = @FechaInicio,");
            sSql.AppendLine("               FechaFin = @FechaFin,");
            sSql.AppendLine("               NombreOperador = @NombreOperador,");
            sSql.AppendLine("               FechaUltimaModificacion = @FechaUltimaModificacion");
            sSql.AppendLine("               WHERE Codigo = @Codigo");
            sSql.AppendLine("               AND CodigoPaisDIMM = @CodigoPaisDIMM");
            sSql.AppendLine("	IF @@ROWCOUNT = 0");
            sSql.AppendLine("        INSERT INTO " + base.DbSchema + ".ParaisoFiscal(");
            sSql.AppendLine("            Codigo,");
            sSql.AppendLine("            CodigoPaisDIMM,");
            sSql.AppendLine("            Nombre,");
            sSql.AppendLine("            FechaInicio,");
            sSql.AppendLine("            FechaFin,");
            sSql.AppendLine("            NombreOperador,");
            sSql.AppendLine("            FechaUltimaModificacion)");
            sSql.AppendLine("        VALUES(");
            sSql.AppendLine("            @Codigo,");
            sSql.AppendLine("            @CodigoPaisDIMM,");
            sSql.AppendLine("            @Nombre,");
            sSql.AppendLine("            @FechaInicio,");
            sSql.AppendLine("            @FechaFin,");
            sSql.AppendLine("            @NombreOperador,");
            sSql.AppendLine("            @FechaUltimaModificacion)");
            sSql.AppendLine(" 	IF @@ERROR = 0");
            sSql.AppendLine(" 		COMMIT TRAN");
            sSql.AppendLine(" 	ELSE");
            sSql.AppendLine(" 		ROLLBACK");
            sSql.AppendLine("END ");
            return sSql.ToString();
        }

        /// <summary>
        /// Creates the table through the base class's insDbo and reports whether that call
        /// succeeded.
        /// </summary>
        private bool CrearTabla() {
            bool result = insDbo.Create(base.DbSchema + ".ParaisoFiscal", SqlCreateTable(), false, LibCyretra.Aos.Dal.eDboType.Table);
            return result;
        }

        /// <summary>
        /// Creates the B1 view with LibViews and disposes the helper afterwards. The result is the
        /// outcome of that single creation.
        /// </summary>
        private bool CrearVistas() {
            bool result = false;
            LibViews objLibView = new LibViews();
            result = objLibView.Create(base.DbSchema + ".Gv_ParaisoFiscal_B1", SqlViewB1(), true);
            objLibView.Dispose();
            return result;
        }

        /// <summary>
        /// Creates all seven procedures. Each call sits on the left of &amp;&amp; result, so every
        /// procedure is still attempted after an earlier failure. The return is true only if all
        /// seven report success: for example, if INS fails, result becomes false but UPD through
        /// INST still run.
        /// </summary>
        private bool CrearProcedimientos() {
            bool result = false;
            LibStoredProc objLibStoredProc = new LibStoredProc();
            result = objLibStoredProc.CreateStoredProcedure(base.DbSchema + ".Gp_ParaisoFiscalINS", SqlSpInsParameters(), SqlSpIns(), true);
            result = objLibStoredProc.CreateStoredProcedure(base.DbSchema + ".Gp_ParaisoFiscalUPD", SqlSpUpdParameters(), SqlSpUpd(), true) && result;
            result = objLibStoredProc.CreateStoredProcedure(base.DbSchema + ".Gp_ParaisoFiscalDEL", SqlSpDelParameters(), SqlSpDel(), true) && result;
            result = objLibStoredProc.CreateStoredProcedure(base.DbSchema + ".Gp_ParaisoFiscalGET", SqlSpGetParameters(), SqlSpGet(), true) && result;
            result = objLibStoredProc.CreateStoredProcedure(base.DbSchema + ".Gp_ParaisoFiscalSCH", SqlSpSearchParameters(), SqlSpSearch(), true) && result;
            result = objLibStoredProc.CreateStoredProcedure(base.DbSchema + ".Gp_ParaisoFiscalGetFk", SqlSpGetFKParameters(), SqlSpGetFK(), true) && result;
            result = objLibStoredProc.CreateStoredProcedure(base.DbSchema + ".Gp_ParaisoFiscalINST", SqlSpInstParameters(), SqlSpInst(), true) && result;
            objLibStoredProc.Dispose();
            return result;
        }

        /// <summary>
        /// Full install: the view and procedures are created only after the table was created. The
        /// returned value reports only the table step, because the outcomes of the view and
        /// procedure calls are not checked.
        /// </summary>
        public bool InstalarTabla() {
            bool result = false;
            if(CrearTabla()) {
                CrearVistas();
                CrearProcedimientos();
                result = true;
            } //if(CrearTabla())
            return result;
        }

        /// <summary>
        /// Recreates the view and procedures without touching the table, and only when the table
        /// already exists. It returns true whenever the table exists, whatever the creation calls
        /// report.
        /// </summary>
        public bool InstalarVistasYSps() {
            bool result = false;
            if(insDbo.Exists(base.DbSchema + ".ParaisoFiscal", LibCyretra.Aos.Dal.eDboType.Table)) {
                CrearVistas();
                CrearProcedimientos();
                result = true;
            } //if(existsTable)
            return result;
        }

        /// <summary>
        /// Drops the seven procedures and then the view, using the same "call first, then
        /// &amp;&amp; result" pattern, so every drop is attempted. The result is true only when
        /// every drop reports success.
        /// </summary>
        public bool BorrarVistasYSps() {
            bool result = false;
            LibStoredProc objLibStoredProc = new LibStoredProc();
            LibViews objLibView = new LibViews();
            result = objLibStoredProc.Drop(base.DbSchema + ".Gp_ParaisoFiscalINS");
            result = objLibStoredProc.Drop(base.DbSchema + ".Gp_ParaisoFiscalUPD") && result;
            result = objLibStoredProc.Drop(base.DbSchema + ".Gp_ParaisoFiscalDEL") && result;
            result = objLibStoredProc.Drop(base.DbSchema + ".Gp_ParaisoFiscalGET") && result;
            result = objLibStoredProc.Drop(base.DbSchema + ".Gp_ParaisoFiscalGetFk") && result;
            result = objLibStoredProc.Drop(base.DbSchema + ".Gp_ParaisoFiscalSCH") && result;
            result = objLibStoredProc.Drop(base.DbSchema + ".Gp_ParaisoFiscalINST") && result;
            result = objLibView.Drop(base.DbSchema + ".Gv_ParaisoFiscal_B1") && result;
            objLibStoredProc.Dispose();
            objLibView.Dispose();
            return result;
        }
    } //public class clsParaisoFiscalED :LibED
} //namespace Cyretra.ComunEc.Dal.TablasGenEc
