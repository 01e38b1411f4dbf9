/*
 * Builds, as T-SQL text, the SecuencialesTransacciones table, which holds rows keyed by a
 * TipoDeComprobanteFiscal consecutive plus a transaction consecutive. It also builds one view and
 * seven stored procedures over that table, and runs all of this through the base class helpers.
 * Each private Sql* method returns one piece of text, and every procedure gets a parameter-list
 * method paired with a body method. CrearTabla, CrearVistas and CrearProcedimientos pass those
 * pieces to insDbo, LibViews and LibStoredProc. The public InstalarTabla, InstalarVistasYSps and
 * BorrarVistasYSps are the entry points, and the names of every object they create or drop carry
 * DbSchema, which the constructor sets first. The update and delete procedures check the row
 * timestamp against the caller's copy before they change anything.
 */
using System.Text;
using LibCyretra.Aos.Base.Dal;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.DefGen;
using Cyretra.ComunEc.Ccl.TablasGenEc;


namespace Cyretra.ComunEc.Dal.TablasGenEc{
    /// <summary>
    /// Data-definition helper for SecuencialesTransacciones; it only generates and installs
    /// database objects and reads or writes no rows itself.
    /// </summary>
    public class clsSecuencialesTransaccionesED : LibED{
        #region Constructores
        /// <summary>
        /// DbSchema must be set before any Sql* method runs, since they read it when building
        /// names. The FK target in SqlCreateTable and the table in SqlSpInsDetail are written as
        /// ComunEc literally and do not follow this value.
        /// </summary>
        public clsSecuencialesTransaccionesED(){
            DbSchema = "ComunEc";
        }
        #endregion
        #region Metodos Generados

        /// <summary>
        /// Returns the CREATE TABLE text; the column types come from InsSql, so the exact type
        /// spelling depends on that helper rather than on this method.
        /// </summary>
        private string SqlCreateTable(){
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine(InsSql.CreateTable("SecuencialesTransacciones", DbSchema) + " ( ");
            strSql.AppendLine("ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10, 0) + " CONSTRAINT nnSecTraConsecutiv" + " NOT NULL, ");
            strSql.AppendLine("ConsecutivoDeTransacciones" + InsSql.NumericTypeForDb(10, 0) + " CONSTRAINT nnSecTraConsecutiv" + " NOT NULL, ");
            // The empty-string default lets an INSERT that omits CodigoTransacciones still
            // succeed.
            strSql.AppendLine("CodigoTransacciones" + InsSql.VarCharTypeForDb(2) + " CONSTRAINT d_SecTraCoTr" + " DEFAULT ('')" + ", ");
            // This row-version column is what the UPD and DEL procedures compare against the
            // caller's @TimeStampAsInt, so it must stay on the table for those procedures to work.
            strSql.AppendLine("fldTimeStamp" + InsSql.TimeStampTypeForDb() + ",");
            // The key is the pair, so one transaction consecutive may repeat across different
            // TipoComprobante values but not within one. Example: (1, 5) and (2, 5) can coexist,
            // but a second (1, 5) is rejected.
            strSql.AppendLine("CONSTRAINT p_SecuencialesTransacciones PRIMARY KEY CLUSTERED");
            strSql.AppendLine("(ConsecutivoTipoComprobante ASC, ConsecutivoDeTransacciones ASC)");
            // With cascade on both actions, deleting a TipoDeComprobanteFiscal row removes its
            // rows here, and changing its key rewrites ConsecutivoTipoComprobante here.
            strSql.AppendLine(",CONSTRAINT fk_SecuencialesTransaccionesTipoDeComprobanteFiscal FOREIGN KEY (ConsecutivoTipoComprobante)");
            strSql.AppendLine("REFERENCES ComunEc.TipoDeComprobanteFiscal(ConsecutivoTipoComprobante)");
            strSql.AppendLine("ON DELETE CASCADE");
            strSql.AppendLine("ON UPDATE CASCADE");
            strSql.AppendLine(")");
            return strSql.ToString();
        }

        private string SqlViewB1(){
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("SELECT ConsecutivoTipoComprobante, ConsecutivoDeTransacciones, CodigoTransacciones");
            strSql.AppendLine(", SecuencialesTransacciones.fldTimeStamp, CAST(SecuencialesTransacciones.fldTimeStamp AS bigint) AS fldTimeStampBigint");
            strSql.AppendLine("FROM " + DbSchema + ".SecuencialesTransacciones");
            return strSql.ToString();
        }

        /// <summary>
        /// Parameter list for Gp_SecuencialesTransaccionesINS, in the same order as the INSERT
        /// columns.
        /// </summary>
        private string SqlSpInsParameters(){
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10, 0) + ",");
            strSql.AppendLine("@ConsecutivoDeTransacciones" + InsSql.NumericTypeForDb(10, 0) + ",");
            // The default here lets callers omit the code, matching the column default.
            strSql.AppendLine("@CodigoTransacciones" + InsSql.VarCharTypeForDb(2) + " = ''");
            return strSql.ToString();
        }

        /// <summary>
        /// INSERT procedure body. No existence check comes first, so a repeated key pair is left to
        /// the primary key constraint.
        /// </summary>
        private string SqlSpIns(){
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("BEGIN");
            strSql.AppendLine("   SET NOCOUNT ON;");
            strSql.AppendLine("   DECLARE @ReturnValue " + InsSql.NumericTypeForDb(10, 0));
            strSql.AppendLine("        BEGIN TRAN");
            strSql.AppendLine("            INSERT INTO " + DbSchema + ".SecuencialesTransacciones(");
            strSql.AppendLine("            ConsecutivoTipoComprobante,");
            strSql.AppendLine("            ConsecutivoDeTransacciones,");
            strSql.AppendLine("            CodigoTransacciones)");
            strSql.AppendLine("            VALUES(");
            strSql.AppendLine("            @ConsecutivoTipoComprobante,");
            strSql.AppendLine("            @ConsecutivoDeTransacciones,");
            strSql.AppendLine("            @CodigoTransacciones)");
            // @@ROWCOUNT is taken straight after the INSERT, so a successful call returns 1.
            strSql.AppendLine("            SET @ReturnValue = @@ROWCOUNT");
            strSql.AppendLine("        COMMIT TRAN");
            strSql.AppendLine("        RETURN @ReturnValue " );
            strSql.AppendLine("END");
            return strSql.ToString();
        }

        private string SqlSpUpdParameters(){
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10, 0) + ",");
            strSql.AppendLine("@ConsecutivoDeTransacciones" + InsSql.NumericTypeForDb(10, 0) + ",");
            strSql.AppendLine("@CodigoTransacciones" + InsSql.VarCharTypeForDb(2) + ",");
            strSql.AppendLine("@TimeStampAsInt" + InsSql.BigintTypeForDb());
            return strSql.ToString();
        }

        /// <summary>
        /// Update procedure. It returns -1 unless the UPDATE runs, and it raises a severity 14
        /// error when the row is missing, when the timestamp differs, or when the UPDATE fails.
        /// Only CodigoTransacciones is changed; the key columns identify the row.
        /// </summary>
        private string SqlSpUpd(){
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("BEGIN");
            strSql.AppendLine("   SET NOCOUNT ON;");
            strSql.AppendLine("   DECLARE @CurrentTimeStamp timestamp");
            strSql.AppendLine("   DECLARE @ValidationMsg " + InsSql.VarCharTypeForDb(1500) + " --No puede ser más");
            strSql.AppendLine("   DECLARE @ReturnValue " + InsSql.NumericTypeForDb(10, 0));
            strSql.AppendLine("   DECLARE @ErrorNumber int");
            strSql.AppendLine("   SET @ReturnValue = -1");
            strSql.AppendLine("   SET @ValidationMsg = ''");
            // The existence test comes first, so a missing row gets 'El registro no existe.'
            // rather than the concurrency message.
            strSql.AppendLine("   IF EXISTS(SELECT ConsecutivoTipoComprobante FROM " + DbSchema + ".SecuencialesTransacciones WHERE ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante AND ConsecutivoDeTransacciones = @ConsecutivoDeTransacciones)");
            strSql.AppendLine("   BEGIN");
            strSql.AppendLine("      SELECT @CurrentTimeStamp = fldTimeStamp FROM " + DbSchema + ".SecuencialesTransacciones WHERE ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante AND ConsecutivoDeTransacciones = @ConsecutivoDeTransacciones");
            // Optimistic concurrency check. Example: a caller reads fldTimeStampBigint = 2001. If
            // someone else updates the row, its timestamp becomes larger, so the cast no longer
            // equals 2001 and the proc raises the 'modificado o eliminado' error without updating.
            strSql.AppendLine("      IF (CAST(@CurrentTimeStamp AS bigint) = @TimeStampAsInt)");
            strSql.AppendLine("      BEGIN");
            // The emitted line is a T-SQL comment only; no CanBeUpdated procedure is called by the
            // generated body.
            strSql.AppendLine("--Para Validaciones de FK Lógicas crear e invocar:DECLARE @CanBeChanged bit; EXEC @CanBeChanged = " + DbSchema + ".Gp_SecuencialesTransaccionesCanBeUpdated @ConsecutivoTipoComprobante,@ConsecutivoDeTransacciones, @CurrentTimeStamp, @ValidationMsg out");
            strSql.AppendLine("         BEGIN TRAN");
            strSql.AppendLine("         UPDATE " + DbSchema + ".SecuencialesTransacciones");
            strSql.AppendLine("            SET CodigoTransacciones = @CodigoTransacciones");
            // Matching on the timestamp read a moment earlier covers a change made between that
            // read and this UPDATE: such a change leaves zero rows updated.
            strSql.AppendLine("            WHERE fldTimeStamp = @CurrentTimeStamp");
            strSql.AppendLine("               AND ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante");
            strSql.AppendLine("               AND ConsecutivoDeTransacciones = @ConsecutivoDeTransacciones");
            // @@ERROR is reset by every statement, so it is read together with @@ROWCOUNT right
            // after the UPDATE.
            strSql.AppendLine("         SELECT @ReturnValue = @@ROWCOUNT, @ErrorNumber = @@ERROR");
            strSql.AppendLine("         IF @ErrorNumber = 0");
            strSql.AppendLine("         BEGIN");
            strSql.AppendLine("            COMMIT TRAN");
            // Zero rows after a clean UPDATE means the row changed or vanished after the timestamp
            // check, so the error is raised after the commit and @ReturnValue stays 0.
            strSql.AppendLine("            IF @ReturnValue = 0");
            strSql.AppendLine("               RAISERROR('El registro ha sido modificado o eliminado por otro usuario', 14, 1)");
            strSql.AppendLine("         END");
            // A nonzero @@ERROR sets the return to -1 and puts the error number, cast to at most 8
            // characters, into the message.
            strSql.AppendLine("         ELSE");
            strSql.AppendLine("         BEGIN");
            strSql.AppendLine("            SET @ReturnValue = -1");
            strSql.AppendLine("            SET @ValidationMsg = 'Se ha producido un error al Modificar: ' + CAST(@ErrorNumber AS NVARCHAR(8))");
            strSql.AppendLine("            RAISERROR(@ValidationMsg, 14 ,1)");
            strSql.AppendLine("            ROLLBACK");
            strSql.AppendLine("         END");
            strSql.AppendLine("      END" );
            strSql.AppendLine("      ELSE");
            strSql.AppendLine("         RAISERROR('El registro ha sido modificado o eliminado por otro usuario.', 14, 1)");
            strSql.AppendLine("   END");
            strSql.AppendLine("   ELSE");
            strSql.AppendLine("      RAISERROR('El registro no existe.', 14, 1)");
            // Callers get 1 on success, 0 on a lost race, and -1 on the other failure paths.
            strSql.AppendLine("   RETURN @ReturnValue");
            strSql.AppendLine("END");
            return strSql.ToString();
        }

        /// <summary>
        /// Parameter list for DEL, which does not include CodigoTransacciones since no column is
        /// written.
        /// </summary>
        private string SqlSpDelParameters(){
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10, 0) + ",");
            strSql.AppendLine("@ConsecutivoDeTransacciones" + InsSql.NumericTypeForDb(10, 0) + ",");
            strSql.AppendLine("@TimeStampAsInt" + InsSql.BigintTypeForDb());
            return strSql.ToString();
        }

        /// <summary>
        /// Delete procedure, built in the same way as SqlSpUpd: existence check, timestamp
        /// comparison, a DELETE guarded by the timestamp, and the same return values and messages
        /// with 'Eliminar' in the error text.
        /// </summary>
        private string SqlSpDel(){
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("BEGIN");
            strSql.AppendLine("   SET NOCOUNT ON;");
            strSql.AppendLine("   DECLARE @CurrentTimeStamp timestamp");
            strSql.AppendLine("   DECLARE @ValidationMsg " + InsSql.VarCharTypeForDb(1500) + " --No puede ser más");
            strSql.AppendLine("   DECLARE @ReturnValue " + InsSql.NumericTypeForDb(10, 0));
            strSql.AppendLine("   DECLARE @ErrorNumber int");
            strSql.AppendLine("   SET @ReturnValue = -1");
            strSql.AppendLine("   SET @ValidationMsg = ''");
            strSql.AppendLine("   IF EXISTS(SELECT ConsecutivoTipoComprobante FROM " + DbSchema + ".SecuencialesTransacciones WHERE ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante AND ConsecutivoDeTransacciones = @ConsecutivoDeTransacciones)");
            strSql.AppendLine("   BEGIN");
            strSql.AppendLine("      SELECT @CurrentTimeStamp = fldTimeStamp FROM " + DbSchema + ".SecuencialesTransacciones WHERE ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante AND ConsecutivoDeTransacciones = @ConsecutivoDeTransacciones");
            strSql.AppendLine("      IF (CAST(@CurrentTimeStamp AS bigint) = @TimeStampAsInt)");
            strSql.AppendLine("      BEGIN");
            // As in the update body, this is a T-SQL comment line and invokes nothing.
            strSql.AppendLine("--Para Validaciones de FK Lógicas crear e invocar:DECLARE @CanBeDeleted bit; EXEC @CanBeDeleted = " + DbSchema + ".Gp_SecuencialesTransaccionesCanBeDeleted @ConsecutivoTipoComprobante,@ConsecutivoDeTransacciones, @CurrentTimeStamp, @ValidationMsg out");
            strSql.AppendLine("         BEGIN TRAN");
            strSql.AppendLine("         DELETE FROM " + DbSchema + ".SecuencialesTransacciones");
            // The timestamp condition makes a concurrent change turn into zero deleted rows, which
            // is then reported as 'modificado o eliminado'.
            strSql.AppendLine("            WHERE fldTimeStamp = @CurrentTimeStamp");
            strSql.AppendLine("               AND ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante");
            strSql.AppendLine("               AND ConsecutivoDeTransacciones = @ConsecutivoDeTransacciones");
            strSql.AppendLine("         SELECT @ReturnValue = @@ROWCOUNT, @ErrorNumber = @@ERROR");
            strSql.AppendLine("         IF @ErrorNumber = 0");
            strSql.AppendLine("         BEGIN");
            strSql.AppendLine("            COMMIT TRAN");
            strSql.AppendLine("            IF @ReturnValue = 0");
            strSql.AppendLine("               RAISERROR('El registro ha sido modificado o eliminado por otro usuario', 14, 1)");
            strSql.AppendLine("         END");
            strSql.AppendLine("         ELSE");
            strSql.AppendLine("         BEGIN");
            strSql.AppendLine("            SET @ReturnValue = -1");
            strSql.AppendLine("            SET @ValidationMsg = 'Se ha producido un error al Eliminar: ' + CAST(@ErrorNumber AS NVARCHAR(8))");
            strSql.AppendLine("            RAISERROR(@ValidationMsg, 14 ,1)");
            strSql.AppendLine("            ROLLBACK");
            strSql.AppendLine("         END");
            strSql.AppendLine("      END" );
            strSql.AppendLine("      ELSE");
            strSql.AppendLine("         RAISERROR('El registro ha sido modificado o eliminado por otro usuario.', 14, 1)");
            strSql.AppendLine("   END");
            strSql.AppendLine("   ELSE");
            strSql.AppendLine("      RAISERROR('El registro no existe.', 14, 1)");
            strSql.AppendLine("   RETURN @ReturnValue");
            strSql.AppendLine("END");
            return strSql.ToString();
        }

        /// <summary>
        /// GET reads one row by the full key pair.
        /// </summary>
        private string SqlSpGetParameters(){
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10, 0) + ",");
            strSql.AppendLine("@ConsecutivoDeTransacciones" + InsSql.NumericTypeForDb(10, 0));
            return strSql.ToString();
        }

        /// <summary>
        /// Returns both the raw timestamp and its bigint cast, so a caller can pass
        /// fldTimeStampBigint straight back to UPD or DEL.
        /// </summary>
        private string SqlSpGet(){
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("BEGIN");
            strSql.AppendLine("   SET NOCOUNT ON;");
            strSql.AppendLine("   SELECT " );
            strSql.AppendLine("         ConsecutivoTipoComprobante,");
            strSql.AppendLine("         ConsecutivoDeTransacciones,");
            strSql.AppendLine("         CodigoTransacciones,");
            strSql.AppendLine("         CAST(fldTimeStamp AS bigint) AS fldTimeStampBigint,");
            strSql.AppendLine("         fldTimeStamp");
            strSql.AppendLine("      FROM " + DbSchema + ".SecuencialesTransacciones");
            strSql.AppendLine("      WHERE SecuencialesTransacciones.ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante");
            strSql.AppendLine("         AND SecuencialesTransacciones.ConsecutivoDeTransacciones = @ConsecutivoDeTransacciones");
            // The return value is 1 when the key exists and 0 when it does not, since the key pair
            // is the primary key.
            strSql.AppendLine("   RETURN @@ROWCOUNT");
            strSql.AppendLine("END");
            return strSql.ToString();
        }

        /// <summary>
        /// The detail procedures take only the parent key and work on every row under it.
        /// </summary>
        private string SqlSpSelDetailParameters(){
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10, 0));
            return strSql.ToString();
        }

        /// <summary>
        /// Lists all rows for one ConsecutivoTipoComprobante; unlike GET and the view, it returns
        /// only the raw fldTimeStamp with no bigint column.
        /// </summary>
        private string SqlSpSelDetail(){
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("BEGIN");
            strSql.AppendLine("	SELECT ");
            strSql.AppendLine("        ConsecutivoTipoComprobante,");
            strSql.AppendLine("        ConsecutivoDeTransacciones,");
            strSql.AppendLine("        CodigoTransacciones,");
            strSql.AppendLine("        fldTimeStamp");
            strSql.AppendLine("    FROM SecuencialesTransacciones");
            strSql.AppendLine(" 	WHERE ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante");
            strSql.AppendLine("    RETURN @@ROWCOUNT");
            strSql.AppendLine("END");
            return strSql.ToString();
        }

        private string SqlSpDelDetailParameters(){	
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10, 0));
            return strSql.ToString();
        }

        /// <summary>
        /// Deletes every row for one ConsecutivoTipoComprobante with no timestamp check, and
        /// returns how many were removed; InsDet relies on it to clear old rows.
        /// </summary>
        private string SqlSpDelDetail(){
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("BEGIN");
            strSql.AppendLine("	DELETE FROM SecuencialesTransacciones");
            strSql.AppendLine(" 	WHERE ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante");
            strSql.AppendLine("    RETURN @@ROWCOUNT");
            strSql.AppendLine("END");
            return strSql.ToString();
        }

        private string SqlSpInsDetailParameters(){
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10, 0) + ",");
            strSql.AppendLine("@XmlDataDetail" + InsSql.XmlTypeForDb());			
            return strSql.ToString();
        }

        /// <summary>
        /// Replace-all insert of detail rows: it clears the parent's existing rows, parses the XML,
        /// inserts one row per detail element, and returns the inserted count.
        /// </summary>
        private string SqlSpInsDetail(){
            StringBuilder strSql = new StringBuilder();
            strSql.AppendLine("BEGIN"); 
            strSql.AppendLine("	SET NOCOUNT ON;");
            strSql.AppendLine("	DECLARE @ReturnValue  " + InsSql.NumericTypeForDb(10, 0));
            // Running DelDet first makes this a replacement, not a merge. Example: a parent that
            // had 3 rows, given XML with 2 detail elements, ends with exactly those 2 rows and the
            // proc returns 2.
            strSql.AppendLine("	    EXEC ComunEc.Gp_SecuencialesTransaccionesDelDet @ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante");
            strSql.AppendLine("	    DECLARE @hdoc " + InsSql.NumericTypeForDb(10, 0));
            // sp_xml_preparedocument returns a handle in @hdoc that OPENXML reads; the handle
            // holds server memory until sp_xml_removedocument releases it.
            strSql.AppendLine("	    EXEC sp_xml_preparedocument @hdoc OUTPUT, @XmlDataDetail");
            strSql.AppendLine("	    INSERT INTO ComunEc.SecuencialesTransacciones(");
            strSql.AppendLine("	        ConsecutivoTipoComprobante,");
            strSql.AppendLine("	        ConsecutivoDeTransacciones,");
            strSql.AppendLine("	        CodigoTransacciones)");
            strSql.AppendLine("	    SELECT "); 
            // The parent key comes from the parameter, not the XML, so every inserted row belongs
            // to the given ConsecutivoTipoComprobante even if the XML carries another value.
            strSql.AppendLine("	        @ConsecutivoTipoComprobante,");
            strSql.AppendLine("	        ConsecutivoDeTransacciones,");
            strSql.AppendLine("	        CodigoTransacciones");
            // Flag 2 is OPENXML's element-centric mapping, so ConsecutivoDeTransacciones and
            // CodigoTransacciones must be child elements of each GpDetailSecuencialesTransacciones
            // node, not attributes. An element whose name or path differs is not read.
            strSql.AppendLine("	    FROM OPENXML( @hdoc, 'GpData/GpResult/GpDataSecuencialesTransacciones/GpDetailSecuencialesTransacciones',2) ");
            strSql.AppendLine("	    WITH (");
            strSql.AppendLine("	        ConsecutivoDeTransacciones " + InsSql.NumericTypeForDb(10, 0) + ",");
            strSql.AppendLine("	        CodigoTransacciones " + InsSql.VarCharTypeForDb(2) + ") AS XmlDocDetailOfTipoDeComprobanteFiscal");
            // @@ROWCOUNT is read before sp_xml_removedocument runs, so it is the number of rows
            // inserted.
            strSql.AppendLine("	    SET @ReturnValue = @@ROWCOUNT");
            // Releases the parsed XML handle before returning.
            strSql.AppendLine("	    EXEC sp_xml_removedocument @hdoc");
            strSql.AppendLine("	    RETURN @ReturnValue");
            strSql.AppendLine("END");			
            return strSql.ToString();
        }

        /// <summary>
        /// Creates the table from SqlCreateTable and reports the result from insDbo.Create.
        /// </summary>
        private bool CrearTabla(){
            bool result = insDbo.Create(DbSchema + ".SecuencialesTransacciones", SqlCreateTable(), false);
            return result;
        }
  
        /// <summary>
        /// The view is created from SqlViewB1, and the LibViews instance is disposed before the
        /// result is returned.
        /// </summary>
        private bool CrearVistas() {
            bool result = false;
            LibViews insSqlView = new LibViews();
            result = insSqlView.Create(DbSchema + ".Gv_SecuencialesTransacciones_B1", SqlViewB1());
            insSqlView.Dispose();
            return result;
        }
  
        /// <summary>
        /// All seven procedures are attempted in turn; the result is true only if every creation
        /// reports success. DelDet is created before InsDet, whose body calls it.
        /// </summary>
        private bool CrearProcedimientos() {
            bool result = false;
            LibStoredProc insSqlSpr = new LibStoredProc();
            result = insSqlSpr.CreateStoredProcedure(DbSchema + ".Gp_SecuencialesTransaccionesINS", SqlSpInsParameters(), SqlSpIns());
            // Each later step can only turn result to false; once a step fails, a later success
            // does not restore true, and the remaining procedures are still attempted.
            result = !insSqlSpr.CreateStoredProcedure(DbSchema + ".Gp_SecuencialesTransaccionesUPD", SqlSpUpdParameters(), SqlSpUpd()) ? false : result;
            result = !insSqlSpr.CreateStoredProcedure(DbSchema + ".Gp_SecuencialesTransaccionesDEL", SqlSpDelParameters(), SqlSpDel()) ? false : result;
            result = !insSqlSpr.CreateStoredProcedure(DbSchema + ".Gp_SecuencialesTransaccionesGET", SqlSpGetParameters(), SqlSpGet()) ? false : result;
            result = !insSqlSpr.CreateStoredProcedure(DbSchema + ".Gp_SecuencialesTransaccionesSelDet", SqlSpSelDetailParameters(), SqlSpSelDetail()) ? false : result;
            result = !insSqlSpr.CreateStoredProcedure(DbSchema + ".Gp_SecuencialesTransaccionesDelDet", SqlSpDelDetailParameters(), SqlSpDelDetail()) ? false : result;
            result = !insSqlSpr.CreateStoredProcedure(DbSchema + ".Gp_SecuencialesTransaccionesInsDet", SqlSpInsDetailParameters(), SqlSpInsDetail()) ? false : result;
            insSqlSpr.Dispose();
            return result;
        }
        #endregion
        #region Implementacion de InterFaceED
        /// <summary>
        /// Views and procedures are created only after the table creation succeeds. The method
        /// returns true whenever the table was created, whatever CrearVistas and
        /// CrearProcedimientos report.
        /// </summary>
        public bool InstalarTabla(){
            bool result = false;
            if (this.CrearTabla()) {
                this.CrearVistas();
                this.CrearProcedimientos();
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Rebuilds the view and procedures over an existing table; if the table does not exist,
        /// nothing is created and the method returns false. It returns true once the table exists,
        /// regardless of how the view and procedure creation turned out.
        /// </summary>
        public bool InstalarVistasYSps(){
            bool result = false;
            if (insDbo.Exists(DbSchema + ".SecuencialesTransacciones"))  { 
                this.CrearVistas();
                this.CrearProcedimientos();
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Drops all seven procedures and the view, attempting each drop even after a failure, and
        /// returns true only if every drop succeeded. The table itself is left in place.
        /// </summary>
        public bool BorrarVistasYSps(){
            bool result = false;
            LibStoredProc insSqlSpr = new LibStoredProc();
            LibViews insSqlView = new LibViews();
            result = insSqlSpr.Drop(DbSchema + ".Gp_SecuencialesTransaccionesINS");
            result = !insSqlSpr.Drop(DbSchema + ".Gp_SecuencialesTransaccionesUPD")? false: result;
            result = !insSqlSpr.Drop(DbSchema + ".Gp_SecuencialesTransaccionesDEL")? false: result;
            result = !insSqlSpr.Drop(DbSchema + ".Gp_SecuencialesTransaccionesGET")? false: result;
            result = !insSqlSpr.Drop(DbSchema + ".Gp_SecuencialesTransaccionesInsDet")? false: result;
            result = !insSqlSpr.Drop(DbSchema + ".Gp_SecuencialesTransaccionesDelDet")? false: result;
            result = !insSqlSpr.Drop(DbSchema + ".Gp_SecuencialesTransaccionesSelDet")? false: result;
            result = !insSqlView.Drop(DbSchema + ".Gv_SecuencialesTransacciones_B1")? false: result;
            insSqlSpr.Dispose();
            insSqlView.Dispose();
            return result; 
        }
        #endregion
    }//End of class clsSecuencialesTransaccionesED

} //End of namespace Cyretra.ComunEc.Dal.TablasGenEc
