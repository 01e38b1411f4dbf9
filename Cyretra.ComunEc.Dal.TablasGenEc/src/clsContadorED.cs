/*
 * Generates the T-SQL that defines a Contador table keyed by company and counter number, a view
 * over it, and insert, update, delete, get and search stored procedures, and installs or drops
 * them through library helpers. Each private Sql* method only returns script text; CrearTabla,
 * CrearVistas and CrearProcedimientos hand that text to the helpers that create the objects. Every
 * generated name and reference is prefixed with DbSchema, which the constructor sets. Concurrency
 * rests on the fldTimeStamp row version: the view and the get procedure expose it cast to bigint,
 * and the update and delete procedures expect that number back as @TimeStampAsInt. InstalarTabla
 * needs the table creation to succeed before it builds the view and procedures, while
 * InstalarVistasYSps needs the table to exist already.
 */
using System.Text;
using LibCyretra.Aos.Dal;

namespace Cyretra.ComunEc.Dal.TablasGenEc {
    /// <summary>
    /// DbSchema, InsSql and insDbo are inherited from LibED; every generator method reads DbSchema,
    /// so its value must be settled before any script is built.
    /// </summary>
    public class clsContadorED: LibED{
        public clsContadorED(){
            // Changing this value moves the table, the view and all procedures to another schema
            // together, because every object name is built from it.
            DbSchema = "dbo";
        }
        /// <summary>
        /// Builds the CREATE TABLE script; the column types come from the InsSql helpers and are
        /// concatenated right after each column name.
        /// </summary>
        string SqlCreateTable(){
            StringBuilder strScript = new StringBuilder();
            strScript.AppendLine(InsSql.CreateTable("Contador",DbSchema)+ " ( ");
            strScript.AppendLine("ConsecutivoCompania" + InsSql.NumericTypeForDb(10, 0) + " CONSTRAINT nnConConsecutiv NOT NULL, ");
            strScript.AppendLine("ConsecutivoContador" + InsSql.NumericTypeForDb(10, 0) + " CONSTRAINT nnConConsecutiCo NOT NULL, ");
            // NumeroRUC defaults to an empty string and is also part of a unique constraint, so
            // within one company at most one row can keep that default.
            strScript.AppendLine("NumeroRUC" + InsSql.VarCharTypeForDb(13) + " CONSTRAINT d_ConNuRU DEFAULT (''), ");
            strScript.AppendLine("Nombre" + InsSql.VarCharTypeForDb(40) + " CONSTRAINT nnConNombre NOT NULL, ");
            strScript.AppendLine("NumeroRNC" + InsSql.VarCharTypeForDb(13) + " CONSTRAINT d_ConNuRN DEFAULT (''), ");
            // NombreOperador and FechaUltimaModificacion have neither NOT NULL nor a default, so
            // inserts outside the procedure may leave them null.
            strScript.AppendLine("NombreOperador" + InsSql.VarCharTypeForDb(10) + ", ");
            strScript.AppendLine("FechaUltimaModificacion" + InsSql.DateTypeForDb() + ", ");
            // This row version changes on every write and is what the update and delete procedures
            // compare to detect concurrent changes.
            strScript.AppendLine("fldTimeStamp" + InsSql.TimeStampTypeForDb() + ",");
            strScript.AppendLine("CONSTRAINT p_Contador PRIMARY KEY CLUSTERED");
            // The composite key puts the company first, so rows of one company sit together in the
            // clustered index.
            strScript.AppendLine("(ConsecutivoCompania ASC, ConsecutivoContador ASC)");/*Columna de la PK*/
            // Both unique constraints include the company, so company 1 and company 2 can each
            // have a counter named the same, but one company cannot have two.
            strScript.AppendLine(",CONSTRAINT u_ConNumeroRUC UNIQUE NONCLUSTERED (ConsecutivoCompania, NumeroRUC)");
            strScript.AppendLine(",CONSTRAINT u_ConNombre UNIQUE NONCLUSTERED (ConsecutivoCompania, Nombre)");
            strScript.AppendLine(")");
            return strScript.ToString();
        }
        /// <summary>
        /// Body of the Gv_Contador_B1 view; the search procedure reads from this view rather than
        /// from the table.
        /// </summary>
        string SqlViewB1(){
            StringBuilder strScript = new StringBuilder();
            strScript.AppendLine("SELECT ConsecutivoCompania, ConsecutivoContador, NumeroRUC, Nombre");
            strScript.AppendLine(", NumeroRNC, NombreOperador, FechaUltimaModificacion");
            // The bigint cast gives clients a plain number for the row version, which they later
            // send back as @TimeStampAsInt.
            strScript.AppendLine(", Contador.fldTimeStamp, CAST(Contador.fldTimeStamp AS bigint) AS fldTimeStampBigint");
            strScript.AppendLine("FROM " + DbSchema + ".Contador");
            return strScript.ToString();
        }
        /// <summary>
        /// Every insert parameter has a default, so a caller may omit any of them;
        /// ConsecutivoContador defaults to 0 and is not generated by the procedure.
        /// </summary>
        string SqlSpInsParameters(){
            StringBuilder strScript = new StringBuilder();
            strScript.AppendLine("@ConsecutivoCompania" + InsSql.NumericTypeForDb(10, 0) + " = 0,");
            strScript.AppendLine("@ConsecutivoContador" + InsSql.NumericTypeForDb(10, 0) + " = 0,");
            strScript.AppendLine("@NumeroRUC" + InsSql.VarCharTypeForDb(13) + " = '',");
            strScript.AppendLine("@Nombre" + InsSql.VarCharTypeForDb(40) + " = '',");
            strScript.AppendLine("@NumeroRNC" + InsSql.VarCharTypeForDb(13) + " = '',");
            strScript.AppendLine("@NombreOperador" + InsSql.VarCharTypeForDb(10) + " = '',");
            strScript.AppendLine("@FechaUltimaModificacion" + InsSql.DateTypeForDb() + " = '01/01/1900'");
            return strScript.ToString();
        }
        /// <summary>
        /// The insert procedure returns the inserted row count, 1 on success, or -1 when the
        /// company does not exist, without touching Contador in that case.
        /// </summary>
        string SqlSpIns(){
            StringBuilder strScript = new StringBuilder();
            strScript.AppendLine("BEGIN");
            strScript.AppendLine("   SET NOCOUNT ON;");
            strScript.AppendLine("   DECLARE @ReturnValue " + InsSql.NumericTypeForDb(10, 0));
            // Unlike Contador, the Compania table is referenced here without the DbSchema prefix.
            strScript.AppendLine("	IF EXISTS(SELECT ConsecutivoCompania FROM Compania WHERE ConsecutivoCompania = @ConsecutivoCompania)");
            strScript.AppendLine("	BEGIN");
            strScript.AppendLine("        BEGIN TRAN");
            strScript.AppendLine("            INSERT INTO " + DbSchema + ".Contador(");
            strScript.AppendLine("            ConsecutivoCompania,");
            strScript.AppendLine("            ConsecutivoContador,");
            strScript.AppendLine("            NumeroRUC,");
            strScript.AppendLine("            Nombre,");
            strScript.AppendLine("            NumeroRNC,");
            strScript.AppendLine("            NombreOperador,");
            strScript.AppendLine("            FechaUltimaModificacion)");
            strScript.AppendLine("            VALUES(");
            strScript.AppendLine("            @ConsecutivoCompania,");
            strScript.AppendLine("            @ConsecutivoContador,");
            strScript.AppendLine("            @NumeroRUC,");
            strScript.AppendLine("            @Nombre,");
            strScript.AppendLine("            @NumeroRNC,");
            strScript.AppendLine("            @NombreOperador,");
            strScript.AppendLine("            @FechaUltimaModificacion)");
            // The row count is captured before COMMIT because COMMIT TRAN resets @@ROWCOUNT to
            // zero.
            strScript.AppendLine("            SET @ReturnValue = @@ROWCOUNT");
            strScript.AppendLine("        COMMIT TRAN");
            strScript.AppendLine("        RETURN @ReturnValue ");
            strScript.AppendLine("	END");
            strScript.AppendLine("	ELSE");
            strScript.AppendLine("		RETURN -1");
            strScript.AppendLine("END");
            return strScript.ToString();
        }
        string SqlSpUpdParameters(){
            StringBuilder strScript = new StringBuilder();
            strScript.AppendLine("@ConsecutivoCompania" + InsSql.NumericTypeForDb(10, 0) + ",");
            strScript.AppendLine("@ConsecutivoContador" + InsSql.NumericTypeForDb(10, 0) + ",");
            strScript.AppendLine("@NumeroRUC" + InsSql.VarCharTypeForDb(13) + ",");
            strScript.AppendLine("@Nombre" + InsSql.VarCharTypeForDb(40) + ",");
            strScript.AppendLine("@NumeroRNC" + InsSql.VarCharTypeForDb(13) + ",");
            strScript.AppendLine("@NombreOperador" + InsSql.VarCharTypeForDb(10) + ",");
            strScript.AppendLine("@FechaUltimaModificacion" + InsSql.DateTypeForDb() + ",");
            strScript.AppendLine("@TimeStampAsInt" + InsSql.BigintTypeForDb());
            return strScript.ToString();
        }
		/// <summary>
		/// The update procedure first checks that the key exists, then reads the current row
		/// version, compares it with the caller's number, and only on a match updates by row
		/// version. It returns 1 on success and -1 otherwise, raising a severity 14 error on each
		/// failure path.
		/// </summary>
		string SqlSpUpd(){
            StringBuilder strScript = new StringBuilder();
            strScript.AppendLine("BEGIN");
            strScript.AppendLine("   SET NOCOUNT ON;");
			strScript.AppendLine("   DECLARE @CurrentTimeStamp timestamp");
            strScript.AppendLine("   DECLARE @ValidationMsg "+InsSql.VarCharTypeForDb(1500)+" --No puede ser más");
            strScript.AppendLine("   DECLARE @ReturnValue "+InsSql.NumericTypeForDb(10,0));
            strScript.AppendLine("   DECLARE @ErrorNumber int");
            // Starting at -1 means every path that raises an error returns -1; only a committed
            // update overwrites it with the row count.
            strScript.AppendLine("   SET @ReturnValue = -1");
            strScript.AppendLine("   SET @ValidationMsg = ''");
			strScript.AppendLine("   IF EXISTS(SELECT ConsecutivoCompania FROM "+DbSchema+".Contador WHERE ConsecutivoCompania = @ConsecutivoCompania AND ConsecutivoContador = @ConsecutivoContador)");
			strScript.AppendLine("   BEGIN");			
			strScript.AppendLine("      SELECT @CurrentTimeStamp = fldTimeStamp FROM "+DbSchema+".Contador WHERE ConsecutivoCompania = @ConsecutivoCompania AND ConsecutivoContador = @ConsecutivoContador");
			// Example: a client read fldTimeStampBigint 2001, another user then saved the row and
			// it became 2005; 2005 does not equal 2001, so the update is refused with the
			// concurrency message.
			strScript.AppendLine("      IF (CAST(@CurrentTimeStamp AS bigint) = @TimeStampAsInt)");
			strScript.AppendLine("      BEGIN");
            strScript.AppendLine("--Para Validaciones de FK Lógicas crear e invocar:DECLARE @CanBeChanged bit; EXEC @CanBeChanged = "+DbSchema+".Gp_ContadorCanBeUpdated  @CurrentTimeStamp, @ValidationMsg out");
			strScript.AppendLine("         BEGIN TRAN");			
			strScript.AppendLine("         UPDATE "+DbSchema+".Contador");
			// The key columns are set to the same values that located the row in the existence
			// check, so the key itself does not change here.
			strScript.AppendLine("            SET ConsecutivoCompania = @ConsecutivoCompania,");
            strScript.AppendLine("               ConsecutivoContador = @ConsecutivoContador,");
            strScript.AppendLine("               NumeroRUC = @NumeroRUC,");
            strScript.AppendLine("               Nombre = @Nombre,");
            strScript.AppendLine("               NumeroRNC = @NumeroRNC,");
            strScript.AppendLine("               NombreOperador = @NombreOperador,");
            strScript.AppendLine("               FechaUltimaModificacion = @FechaUltimaModificacion");
			// Matching on the row version rather than the key means a row changed between the read
			// and the update matches nothing, leaving the row count at 0.
			strScript.AppendLine("            WHERE fldTimeStamp = @CurrentTimeStamp");
            // Row count and error number are read in one statement because any further statement
            // would reset both.
            strScript.AppendLine("         SELECT @ReturnValue = @@ROWCOUNT, @ErrorNumber = @@ERROR");
            strScript.AppendLine("         IF @ErrorNumber = 0");
            strScript.AppendLine("         BEGIN");
            strScript.AppendLine("            COMMIT TRAN");
            strScript.AppendLine("            IF @ReturnValue = 0");
            // A zero row count after commit means the row changed after the version check, so the
            // caller gets the concurrency error along with a 0 return value.
            strScript.AppendLine("               RAISERROR('El registro ha sido modificado o eliminado por otro usuario', 14, 1)");
            strScript.AppendLine("         END");
            strScript.AppendLine("         ELSE");
            strScript.AppendLine("         BEGIN");
            strScript.AppendLine("            SET @ReturnValue = -1");
            // The error number is cast to at most 8 characters and added to the message, which is
            // then raised before the rollback.
            strScript.AppendLine("            SET @ValidationMsg = 'Se ha producido un error al Modificar: ' + CAST(@ErrorNumber AS NVARCHAR(8))");
            strScript.AppendLine("            RAISERROR(@ValidationMsg, 14 ,1)");
            strScript.AppendLine("            ROLLBACK");
            strScript.AppendLine("         END");
			strScript.AppendLine("      END");
			strScript.AppendLine("      ELSE");
			strScript.AppendLine("         RAISERROR('El registro ha sido modificado o eliminado por otro usuario.', 14, 1)");
			strScript.AppendLine("   END");
            strScript.AppendLine("   ELSE");
            strScript.AppendLine("      RAISERROR('El registro no existe.', 14, 1)");
            strScript.AppendLine("   RETURN @ReturnValue");
			strScript.AppendLine("END");
			return strScript.ToString();
		}
        /// <summary>
        /// Delete takes only the key and the row version, since no column values are written.
        /// </summary>
        string SqlSpDelParameters(){
            StringBuilder strScript = new StringBuilder();
            strScript.AppendLine("@ConsecutivoCompania" + InsSql.NumericTypeForDb(10, 0) + ",");
            strScript.AppendLine("@ConsecutivoContador" + InsSql.NumericTypeForDb(10, 0) + ",");
            strScript.AppendLine("@TimeStampAsInt" + InsSql.BigintTypeForDb());
            return strScript.ToString();
        }
        /// <summary>
        /// Same flow as the update procedure: existence check, row version comparison, delete
        /// matched by row version, row count and error read together, and a return value of 1 on
        /// success or -1 otherwise.
        /// </summary>
        string SqlSpDel(){
			StringBuilder strScript = new StringBuilder();
			strScript.AppendLine("BEGIN");
            strScript.AppendLine("   SET NOCOUNT ON;");
			strScript.AppendLine("   DECLARE @CurrentTimeStamp timestamp");
            strScript.AppendLine("   DECLARE @ValidationMsg "+InsSql.VarCharTypeForDb(1500)+" --No puede ser más");
            strScript.AppendLine("   DECLARE @ReturnValue "+InsSql.NumericTypeForDb(10,0));
            strScript.AppendLine("   DECLARE @ErrorNumber int");
            strScript.AppendLine("   SET @ReturnValue = -1");
            strScript.AppendLine("   SET @ValidationMsg = ''");
			strScript.AppendLine("   IF EXISTS(SELECT ConsecutivoCompania FROM "+DbSchema+".Contador WHERE ConsecutivoCompania = @ConsecutivoCompania AND ConsecutivoContador = @ConsecutivoContador)");
			strScript.AppendLine("   BEGIN");			
			strScript.AppendLine("      SELECT @CurrentTimeStamp = fldTimeStamp FROM "+DbSchema+".Contador WHERE ConsecutivoCompania = @ConsecutivoCompania AND ConsecutivoContador = @ConsecutivoContador");
			strScript.AppendLine("      IF (CAST(@CurrentTimeStamp AS bigint) = @TimeStampAsInt)");
			strScript.AppendLine("      BEGIN");
            strScript.AppendLine("--Para Validaciones de FK Lógicas crear e invocar:DECLARE @CanBeDeleted bit; EXEC @CanBeDeleted = "+DbSchema+".Gp_ContadorCanBeDeleted  @CurrentTimeStamp, @ValidationMsg out");
			strScript.AppendLine("         BEGIN TRAN");			
			strScript.AppendLine("         DELETE FROM "+DbSchema+".Contador");
			strScript.AppendLine("            WHERE fldTimeStamp = @CurrentTimeStamp");
            // As in the update, both system values must be read in this single statement before
            // anything resets them.
            strScript.AppendLine("         SELECT @ReturnValue = @@ROWCOUNT, @ErrorNumber = @@ERROR");
            strScript.AppendLine("         IF @ErrorNumber = 0");
            strScript.AppendLine("         BEGIN");
            strScript.AppendLine("            COMMIT TRAN");
            // After a successful commit, zero deleted rows means another user changed or removed
            // the row after the check; the error is raised and the procedure returns 0.
            strScript.AppendLine("            IF @ReturnValue = 0");
            strScript.AppendLine("               RAISERROR('El registro ha sido modificado o eliminado por otro usuario', 14, 1)");
            strScript.AppendLine("         END");
            strScript.AppendLine("         ELSE");
            strScript.AppendLine("         BEGIN");
            strScript.AppendLine("            SET @ReturnValue = -1");
            strScript.AppendLine("            SET @ValidationMsg = 'Se ha producido un error al Eliminar: ' + CAST(@ErrorNumber AS NVARCHAR(8))");
            strScript.AppendLine("            RAISERROR(@ValidationMsg, 14 ,1)");
            strScript.AppendLine("            ROLLBACK");
            strScript.AppendLine("         END");
			strScript.AppendLine("      END");
			strScript.AppendLine("      ELSE");
			strScript.AppendLine("         RAISERROR('El registro ha sido modificado o eliminado por otro usuario.', 14, 1)");
			strScript.AppendLine("   END");
            strScript.AppendLine("   ELSE");
            strScript.AppendLine("      RAISERROR('El registro no existe.', 14, 1)");
            strScript.AppendLine("   RETURN @ReturnValue");
			strScript.AppendLine("END");
			return strScript.ToString();
		} 
        /// <summary>
        /// Get needs both key parts; together they identify at most one row.
        /// </summary>
        string SqlSpGetParameters(){
            StringBuilder strScript = new StringBuilder();
            strScript.AppendLine("@ConsecutivoCompania" + InsSql.NumericTypeForDb(10, 0) + ",");
            strScript.AppendLine("@ConsecutivoContador" + InsSql.NumericTypeForDb(10, 0));
            return strScript.ToString();
        }
        /// <summary>
        /// Returns the matching row with the row version in both raw and bigint form; the return
        /// value is the row count, 0 when the key is not found and 1 when it is.
        /// </summary>
        string SqlSpGet(){
			StringBuilder strScript = new StringBuilder();
			strScript.AppendLine("BEGIN");
            strScript.AppendLine("   SET NOCOUNT ON;");
			strScript.AppendLine("   SELECT ");
			strScript.AppendLine("         ConsecutivoCompania,");
            strScript.AppendLine("         ConsecutivoContador,");
            strScript.AppendLine("         NumeroRUC,");
            strScript.AppendLine("         Nombre,");
            strScript.AppendLine("         NumeroRNC,");
            strScript.AppendLine("         NombreOperador,");
            strScript.AppendLine("         FechaUltimaModificacion,");
			strScript.AppendLine("         CAST(fldTimeStamp AS bigint) AS fldTimeStampBigint,");
			strScript.AppendLine("         fldTimeStamp");
			strScript.AppendLine("      FROM "+DbSchema+".Contador");
			strScript.AppendLine("      WHERE Contador.ConsecutivoCompania = @ConsecutivoCompania");
			strScript.AppendLine("         AND Contador.ConsecutivoContador = @ConsecutivoContador");
			strScript.AppendLine("   RETURN @@ROWCOUNT");
			strScript.AppendLine("END");
			return strScript.ToString();
		}
        string SqlSpSearchParameters(){
            StringBuilder strScript = new StringBuilder();
            strScript.AppendLine("@SQLWhere" + InsSql.VarCharTypeForDb(2000) + " = null,");
            strScript.AppendLine("@SQLOrderBy" + InsSql.VarCharTypeForDb(500) + " = null,");
            strScript.AppendLine("@DateFormat" + InsSql.VarCharTypeForDb(3) + " = null,");
            strScript.AppendLine("@UseTopClausule" + InsSql.VarCharTypeForDb(1) + " = 'S'");
            return strScript.ToString();
        }
        /// <summary>
        /// The search procedure builds one dynamic SQL string: a SET DateFormat, a SELECT from the
        /// view, and an optional WHERE and ORDER BY taken verbatim from the parameters.
        /// </summary>
        string SqlSpSearch(){
            StringBuilder strScript = new StringBuilder();            
			strScript.AppendLine("BEGIN");
			strScript.AppendLine("   SET NOCOUNT ON;");
			// The string is declared with room for 7000 characters, which covers the fixed text
			// plus up to 2000 of filter and 500 of ordering.
			strScript.AppendLine("   DECLARE @strSQL AS "+InsSql.VarCharTypeForDb(7000));
			strScript.AppendLine("   DECLARE @TopClausule AS "+InsSql.VarCharTypeForDb(10));
			strScript.AppendLine("   IF(@UseTopClausule = 'S') ");
			strScript.AppendLine("    SET @TopClausule = 'TOP 500'");
			strScript.AppendLine("   ELSE ");
			strScript.AppendLine("    SET @TopClausule = ''");
			strScript.AppendLine("   SET @strSQL = ");
			// @DateFormat goes into a SET DATEFORMAT statement that runs before the query, so date
			// literals inside @SQLWhere are read in that format.
			strScript.AppendLine("    ' SET DateFormat ' + @DateFormat + ");
			strScript.AppendLine("    ' SELECT ' + @TopClausule + '");
			strScript.AppendLine("      ConsecutivoCompania,");
			strScript.AppendLine("      ConsecutivoContador,");
			strScript.AppendLine("      NumeroRUC,");
			strScript.AppendLine("      Nombre,");
			// The doubled quotes are needed inside the T-SQL string literal; the result set gets a
			// constant column ColControl holding COLPIVOTE.
			strScript.AppendLine("      ''COLPIVOTE'' AS ColControl");
			strScript.AppendLine("      FROM "+DbSchema+".Gv_Contador_B1");
			// The leading quote closes the multi-line literal begun after @TopClausule; the filter
			// is added only when it is neither null nor empty, and the caller supplies it without
			// the WHERE keyword.
			strScript.AppendLine("'   IF (NOT @SQLWhere IS NULL) AND (@SQLWhere <> '')");
			strScript.AppendLine("      SET @strSQL = @strSQL + ' WHERE ' + @SQLWhere");
			// Ordering follows the same rule: appended only when non-empty, given without the
			// ORDER BY keyword.
			strScript.AppendLine("   IF (NOT @SQLOrderBy IS NULL) AND (@SQLOrderBy <> '')");
			strScript.AppendLine("      SET @strSQL = @strSQL + ' ORDER BY ' + @SQLOrderBy");
			// EXEC runs the text as its own batch, so the SET DateFormat inside it applies only to
			// that batch.
			strScript.AppendLine("   EXEC(@strSQL)");
			strScript.AppendLine("END");
			return strScript.ToString();
		}
        string SqlSpGetFKParameters(){
            StringBuilder strScript = new StringBuilder();
            strScript.AppendLine("@ConsecutivoCompania" + InsSql.NumericTypeForDb(10, 0));
            return strScript.ToString();
        }
        string SqlSpGetFK(){
			StringBuilder strScript = new StringBuilder();
			strScript.AppendLine("BEGIN");
            strScript.AppendLine("   SET NOCOUNT ON;");
			strScript.AppendLine("   SELECT ");
			strScript.AppendLine("      "+DbSchema+".Contador.Nombre");
			strScript.AppendLine("      ,"+DbSchema+".Contador.[Programador - personaliza este sp y coloca solo los campos que te interesa exponer a quienes lo consumen]");
			strScript.AppendLine("      FROM "+DbSchema+".Contador");
			strScript.AppendLine("   RETURN @@ROWCOUNT");
			strScript.AppendLine("END");
			return strScript.ToString();
		} 
        #region InstalarTodo
		//Este Modulo
        bool CrearTabla(){
			// Passes the helper's result straight through; the calling methods use it to decide
			// whether the view and procedures are created.
			bool fResult = insDbo.Create(DbSchema+".Contador", SqlCreateTable());
			return fResult;
		}
		
			
		/// <summary>
		/// Creates the single view; the helper is disposed before the result is returned, whatever
		/// that result is.
		/// </summary>
		bool CrearVistas(){
            bool fResult = false;
            LibViews insViews = new LibViews();
            
            fResult = insViews.Create(DbSchema+".Gv_Contador_B1",SqlViewB1(),true);

            insViews.Dispose();
			return fResult;
		}
		

		/// <summary>
		/// Creates the five procedures, each with its parameter list and body, and attempts every
		/// one even after an earlier failure.
		/// </summary>
		bool CrearProcedimientos(){
            bool fResult = false;
            LibStoredProc insStoredProc = new LibStoredProc();

            fResult = insStoredProc.CreateStoredProcedure(DbSchema + ".Gp_ContadorINS", SqlSpInsParameters(), SqlSpIns(), true);
            // Each later line keeps the running result on success and forces it to false on
            // failure, so the result is true only if all succeed; for example, INS true, UPD
            // false, then DEL true still yields false.
            fResult = !insStoredProc.CreateStoredProcedure(DbSchema + ".Gp_ContadorUPD", SqlSpUpdParameters(), SqlSpUpd(), true) ? false : fResult;
            fResult = !insStoredProc.CreateStoredProcedure(DbSchema + ".Gp_ContadorDEL", SqlSpDelParameters(), SqlSpDel(), true) ? false : fResult;
            fResult = !insStoredProc.CreateStoredProcedure(DbSchema + ".Gp_ContadorGET",SqlSpGetParameters(),SqlSpGet(),true)?false:fResult;
            fResult = !insStoredProc.CreateStoredProcedure(DbSchema + ".Gp_ContadorSCH", SqlSpSearchParameters(), SqlSpSearch(), true) ? false : fResult;
            
            // The helper is disposed after all creation attempts, so it is never used once
            // released.
            insStoredProc.Dispose();
			return fResult;
		}

        /// <summary>
        /// Installs the table and, only when that succeeds, the view and procedures; it returns
        /// true as soon as the table is created, without consulting the results of CrearVistas or
        /// CrearProcedimientos.
        /// </summary>
        public bool InstalarTabla()
        {
            bool fResult = false;
            if (CrearTabla())
            {
                // The view is created before the procedures, and the search procedure reads from
                // that view.
                CrearVistas();
                CrearProcedimientos();
                fResult = true;
            }
            return fResult;
        }

        /// <summary>
        /// Rebuilds the view and procedures for a table that already exists, returning false
        /// without any changes when the table is absent; as in InstalarTabla, the results of the
        /// individual creations are not consulted.
        /// </summary>
        public bool InstalarVistasYSps()
        {
            bool fResult = false;
            if (insDbo.Exists(DbSchema + ".Contador"))
            {
                CrearVistas();
                CrearProcedimientos();
                fResult = true;
            }
            return fResult;
        }

		/// <summary>
		/// Drops six procedure names and then the view, attempting every drop, and accumulates the
		/// results so any failure makes the final result false.
		/// </summary>
		public bool BorrarVistasYSps(){
			bool fResult = false;
            LibStoredProc insStoredProc = new LibStoredProc();
            LibViews insViews = new LibViews();

            fResult = insStoredProc.Drop(DbSchema + ".Gp_ContadorINS");
            fResult = !insStoredProc.Drop(DbSchema + ".Gp_ContadorUPD") ? false : fResult;
            fResult = !insStoredProc.Drop(DbSchema + ".Gp_ContadorDEL") ? false : fResult;
			fResult = !insStoredProc.Drop(DbSchema+".Gp_ContadorGET")?false:fResult;
			fResult = !insStoredProc.Drop(DbSchema+".Gp_ContadorGetFk")?false:fResult;
			fResult = !insStoredProc.Drop(DbSchema+".Gp_ContadorSCH")?false:fResult;
						
			fResult = !insViews.Drop(DbSchema+".Gv_Contador_B1")?false:fResult;
			
            // Both helpers are disposed only after every drop has been attempted.
            insStoredProc.Dispose();
            insViews.Dispose();
			return fResult;
		}

		
        #endregion //InstalarTodo       
    }
}
