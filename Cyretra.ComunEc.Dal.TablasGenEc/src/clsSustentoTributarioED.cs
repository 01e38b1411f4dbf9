/*
 * Creates and drops the SQL Server objects for the SustentoTributario table: the table, one view
 * and seven stored procedures. Each private Sql* method builds a T-SQL fragment with a
 * StringBuilder and the InsSql type helpers. Each parameter builder is paired with a body builder,
 * and the two are passed together to LibStoredProc.CreateStoredProcedure. InstalarTabla creates
 * the table first and then the view and procedures that read it. InstalarVistasYSps rebuilds only
 * the view and procedures over a table that already exists, and BorrarVistasYSps drops them while
 * leaving the table and its data in place.
 */
using LibCyretra.Aos.Base.Dal;
using System.Text;
using System.Data.SqlClient;
using Cyretra.ComunEc.Ccl.TablasGenEc;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.DefGen;

namespace Cyretra.ComunEc.Dal.TablasGenEc {
    /// <summary>
    /// Installer for a detail table whose rows are keyed by a voucher-type consecutive plus a
    /// sustento consecutive. DbSchema and insDbo are inherited through LibED.
    /// </summary>
    public class clsSustentoTributarioED:LibED{
        public clsSustentoTributarioED(){
            // Most generated object names are prefixed with DbSchema, so the table, view and
            // procedures follow this value together. The foreign key text and the InsDet body
            // write ComunEc directly instead.
            DbSchema = "ComunEc";
        }

        /// <summary>
        /// The table's fldTimeStamp column is a timestamp that SQL Server changes on every write to
        /// the row. The UPD and DEL procedures compare it to detect concurrent changes.
        /// </summary>
        private string SqlCreateTable() {
            StringBuilder s = new StringBuilder();
            s.AppendLine(InsSql.CreateTable("SustentoTributario", DbSchema) + " ( ");
            s.AppendLine("ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10, 0) + " CONSTRAINT nnSusTriConsecutiv NOT NULL, ");
            s.AppendLine("ConsecutivoSustento" + InsSql.NumericTypeForDb(10, 0) + " CONSTRAINT nnSusTriConsecutiv NOT NULL, ");
            // Inserts that leave out CodigoSustento store an empty string. This matches the
            // default of the INS procedure parameter.
            s.AppendLine("CodigoSustento" + InsSql.VarCharTypeForDb(2) + " CONSTRAINT d_SusTriCoSu DEFAULT (''), ");
            // This column is filled by the server, which is why no INSERT below lists it.
            s.AppendLine("fldTimeStamp" + InsSql.TimeStampTypeForDb() + ",");

            // The key is the pair of columns, so a sustento number can repeat under different
            // voucher types. For example, (3,1) and (4,1) can coexist, but a second (3,1) is
            // rejected.
            s.AppendLine("CONSTRAINT p_SustentoTributario PRIMARY KEY CLUSTERED");
            s.AppendLine("(ConsecutivoTipoComprobante ASC, ConsecutivoSustento ASC)");

            // Deleting a TipoDeComprobanteFiscal row also deletes its sustento rows, and changing
            // its key value changes theirs too. Its table must therefore exist before this one is
            // created.
            s.AppendLine(",CONSTRAINT fk_SustentoTributarioTipoDeComprobanteFiscal FOREIGN KEY (ConsecutivoTipoComprobante)");
            s.AppendLine("REFERENCES ComunEc.TipoDeComprobanteFiscal(ConsecutivoTipoComprobante)");
            s.AppendLine("ON DELETE CASCADE");
            s.AppendLine("ON UPDATE CASCADE");

            s.AppendLine(")");
            return s.ToString();
        }
        private string SqlViewB1() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("SELECT ConsecutivoTipoComprobante, ConsecutivoSustento, CodigoSustento");
            s.AppendLine(", SustentoTributario.fldTimeStamp, CAST(SustentoTributario.fldTimeStamp AS bigint) AS fldTimeStampBigint");
            s.AppendLine("FROM " + DbSchema + ".SustentoTributario");
            return s.ToString();
        }

        private string SqlSpInsParameters() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10, 0) + ",");
            s.AppendLine("@ConsecutivoSustento" + InsSql.NumericTypeForDb(10, 0) + ",");
            s.AppendLine("@CodigoSustento" + InsSql.VarCharTypeForDb(2) + " = ''");
            return s.ToString();
        }

        /// <summary>
        /// Both key values come from the caller; nothing here generates a consecutive. On success
        /// the procedure returns the inserted row count, which is 1.
        /// </summary>
        private string SqlSpIns() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("BEGIN");
            s.AppendLine("   SET NOCOUNT ON;");
            s.AppendLine("   DECLARE @ReturnValue " + InsSql.NumericTypeForDb(10, 0));
            s.AppendLine("        BEGIN TRAN");
            s.AppendLine("            INSERT INTO " + DbSchema + ".SustentoTributario(");
            s.AppendLine("            ConsecutivoTipoComprobante,");
            s.AppendLine("            ConsecutivoSustento,");
            s.AppendLine("            CodigoSustento)");
            s.AppendLine("            VALUES(");
            s.AppendLine("            @ConsecutivoTipoComprobante,");
            s.AppendLine("            @ConsecutivoSustento,");
            s.AppendLine("            @CodigoSustento)");
            // @@ROWCOUNT has to be read right after the INSERT, because COMMIT TRAN resets it to
            // 0.
            s.AppendLine("            SET @ReturnValue = @@ROWCOUNT");
            s.AppendLine("        COMMIT TRAN");
            s.AppendLine("        RETURN @ReturnValue ");
            s.AppendLine("END");
            return s.ToString();
        }

        private string SqlSpUpdParameters() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10, 0) + ",");
            s.AppendLine("@ConsecutivoSustento" + InsSql.NumericTypeForDb(10, 0) + ",");
            s.AppendLine("@CodigoSustento" + InsSql.VarCharTypeForDb(2) + ",");
            // @TimeStampAsInt is the fldTimeStampBigint value the caller read from the view or
            // from GET, used to detect that the row changed since then.
            s.AppendLine("@TimeStampAsInt" + InsSql.BigintTypeForDb());
            return s.ToString();
        }

        /// <summary>
        /// The UPD body checks in order that the row exists, that its timestamp still matches the
        /// caller's, and then updates only CodigoSustento. Each failed check raises its own
        /// message. For example, a caller reads bigint 5001, another user updates the row so it
        /// becomes 5002, and this caller's UPD with 5001 is refused without changing anything.
        /// </summary>
        private string SqlSpUpd() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("BEGIN");
            s.AppendLine("   SET NOCOUNT ON;");
            s.AppendLine("   DECLARE @CurrentTimeStamp timestamp");
            s.AppendLine("   DECLARE @ValidationMsg " + InsSql.VarCharTypeForDb(1500) + " --No puede ser más");
            s.AppendLine("   DECLARE @ReturnValue " + InsSql.NumericTypeForDb(10, 0));
            s.AppendLine("   DECLARE @ErrorNumber int");
            s.AppendLine("   SET @ReturnValue = -1");
            s.AppendLine("   SET @ValidationMsg = ''");
            // A missing key skips everything else and ends with 'El registro no existe.' and a
            // return value of -1.
            s.AppendLine("   IF EXISTS(SELECT ConsecutivoTipoComprobante FROM " + DbSchema + ".SustentoTributario WHERE ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante AND ConsecutivoSustento = @ConsecutivoSustento)");
            s.AppendLine("   BEGIN");
            s.AppendLine("      SELECT @CurrentTimeStamp = fldTimeStamp FROM " + DbSchema + ".SustentoTributario WHERE ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante AND ConsecutivoSustento = @ConsecutivoSustento");
            // Casting the stored timestamp lets it be compared with the bigint the client holds.
            s.AppendLine("      IF (CAST(@CurrentTimeStamp AS bigint) = @TimeStampAsInt)");
            s.AppendLine("      BEGIN");
            // The body receives this line as a T-SQL comment, so it never runs. It only marks
            // where a can-be-updated check would be invoked.
            s.AppendLine("--Para Validaciones de FK Lógicas crear e invocar:DECLARE @CanBeChanged bit; EXEC @CanBeChanged = " + DbSchema + ".Gp_SustentoTributarioCanBeUpdated @ConsecutivoTipoComprobante,@ConsecutivoSustento, @CurrentTimeStamp, @ValidationMsg out");
            s.AppendLine("         BEGIN TRAN");
            s.AppendLine("         UPDATE " + DbSchema + ".SustentoTributario");
            s.AppendLine("            SET CodigoSustento = @CodigoSustento");
            // Matching on the timestamp as well as the key means that a write landing between the
            // check above and this UPDATE leaves 0 rows affected instead of overwriting it.
            s.AppendLine("            WHERE fldTimeStamp = @CurrentTimeStamp");
            s.AppendLine("               AND ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante");
            s.AppendLine("               AND ConsecutivoSustento = @ConsecutivoSustento");
            // Both values are captured in one SELECT because each is reset by the statement that
            // follows.
            s.AppendLine("         SELECT @ReturnValue = @@ROWCOUNT, @ErrorNumber = @@ERROR");
            s.AppendLine("         IF @ErrorNumber = 0");
            s.AppendLine("         BEGIN");
            s.AppendLine("            COMMIT TRAN");
            // Zero rows without an error means the row changed after the timestamp check. The
            // empty transaction is committed, the concurrency message is raised, and 0 is
            // returned.
            s.AppendLine("            IF @ReturnValue = 0");
            s.AppendLine("               RAISERROR('El registro ha sido modificado o eliminado por otro usuario', 14, 1)");
            s.AppendLine("         END");
            s.AppendLine("         ELSE");
            s.AppendLine("         BEGIN");
            s.AppendLine("            SET @ReturnValue = -1");
            // The error number is the UPDATE's, kept in @ErrorNumber with its row count.
            s.AppendLine("            SET @ValidationMsg = 'Se ha producido un error al Modificar: ' + CAST(@ErrorNumber AS NVARCHAR(8))");
            // A severity 14 RAISERROR reaches the client as an error but does not end the
            // procedure, so the ROLLBACK after it still runs.
            s.AppendLine("            RAISERROR(@ValidationMsg, 14 ,1)");
            s.AppendLine("            ROLLBACK");
            s.AppendLine("         END");
            s.AppendLine("      END");
            s.AppendLine("      ELSE");
            s.AppendLine("         RAISERROR('El registro ha sido modificado o eliminado por otro usuario.', 14, 1)");
            s.AppendLine("   END");
            s.AppendLine("   ELSE");
            s.AppendLine("      RAISERROR('El registro no existe.', 14, 1)");
            // The return value is 1 when the row was updated and 0 when it changed underneath the
            // caller. It stays at -1 for a missing row, a stale timestamp or a statement error.
            s.AppendLine("   RETURN @ReturnValue");
            s.AppendLine("END");
            return s.ToString();
        }

        /// <summary>
        /// Delete needs only the key and the caller's bigint timestamp, because no column values
        /// are written.
        /// </summary>
        private string SqlSpDelParameters() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10, 0) + ",");
            s.AppendLine("@ConsecutivoSustento" + InsSql.NumericTypeForDb(10, 0) + ",");
            s.AppendLine("@TimeStampAsInt" + InsSql.BigintTypeForDb());
            return s.ToString();
        }

        /// <summary>
        /// Mirrors the UPD procedure step for step, with DELETE in place of UPDATE and the same
        /// messages and return codes. A stale timestamp, for example 5001 held while the row is now
        /// 5002, leaves the row in place.
        /// </summary>
        private string SqlSpDel() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("BEGIN");
            s.AppendLine("   SET NOCOUNT ON;");
            s.AppendLine("   DECLARE @CurrentTimeStamp timestamp");
            s.AppendLine("   DECLARE @ValidationMsg " + InsSql.VarCharTypeForDb(1500) + " --No puede ser más");
            s.AppendLine("   DECLARE @ReturnValue " + InsSql.NumericTypeForDb(10, 0));
            s.AppendLine("   DECLARE @ErrorNumber int");
            s.AppendLine("   SET @ReturnValue = -1");
            s.AppendLine("   SET @ValidationMsg = ''");
            s.AppendLine("   IF EXISTS(SELECT ConsecutivoTipoComprobante FROM " + DbSchema + ".SustentoTributario WHERE ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante AND ConsecutivoSustento = @ConsecutivoSustento)");
            s.AppendLine("   BEGIN");
            s.AppendLine("      SELECT @CurrentTimeStamp = fldTimeStamp FROM " + DbSchema + ".SustentoTributario WHERE ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante AND ConsecutivoSustento = @ConsecutivoSustento");
            s.AppendLine("      IF (CAST(@CurrentTimeStamp AS bigint) = @TimeStampAsInt)");
            s.AppendLine("      BEGIN");
            // This line is also emitted as a T-SQL comment and has no effect at run time.
            s.AppendLine("--Para Validaciones de FK Lógicas crear e invocar:DECLARE @CanBeDeleted bit; EXEC @CanBeDeleted = " + DbSchema + ".Gp_SustentoTributarioCanBeDeleted @ConsecutivoTipoComprobante,@ConsecutivoSustento, @CurrentTimeStamp, @ValidationMsg out");
            s.AppendLine("         BEGIN TRAN");
            s.AppendLine("         DELETE FROM " + DbSchema + ".SustentoTributario");
            s.AppendLine("            WHERE fldTimeStamp = @CurrentTimeStamp");
            s.AppendLine("               AND ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante");
            s.AppendLine("               AND ConsecutivoSustento = @ConsecutivoSustento");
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
            s.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10, 0) + ",");
            s.AppendLine("@ConsecutivoSustento" + InsSql.NumericTypeForDb(10, 0));
            return s.ToString();
        }

        private string SqlSpGet() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("BEGIN");
            s.AppendLine("   SET NOCOUNT ON;");
            s.AppendLine("   SELECT ");
            s.AppendLine("         ConsecutivoTipoComprobante,");
            s.AppendLine("         ConsecutivoSustento,");
            s.AppendLine("         CodigoSustento,");
            s.AppendLine("         CAST(fldTimeStamp AS bigint) AS fldTimeStampBigint,");
            s.AppendLine("         fldTimeStamp");
            s.AppendLine("      FROM " + DbSchema + ".SustentoTributario");
            s.AppendLine("      WHERE SustentoTributario.ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante");
            s.AppendLine("         AND SustentoTributario.ConsecutivoSustento = @ConsecutivoSustento");
            s.AppendLine("   RETURN @@ROWCOUNT");
            s.AppendLine("END");
            return s.ToString();
        }

        private string SqlSpSelDetailParameters() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10, 0));
            return s.ToString();
        }

        /// <summary>
        /// Lists every sustento row of one voucher type and returns how many rows were read. Only
        /// the raw fldTimeStamp is selected here, not the bigint form.
        /// </summary>
        private string SqlSpSelDetail() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("BEGIN");
            s.AppendLine("	SELECT ");
            s.AppendLine("        ConsecutivoTipoComprobante,");
            s.AppendLine("        ConsecutivoSustento,");
            s.AppendLine("        CodigoSustento,");
            s.AppendLine("        fldTimeStamp");
            s.AppendLine("    FROM SustentoTributario");
            s.AppendLine(" 	WHERE ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante");
            s.AppendLine("    RETURN @@ROWCOUNT");
            s.AppendLine("END");
            return s.ToString();
        }

        private string SqlSpDelDetailParameters() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10, 0));
            return s.ToString();
        }

        /// <summary>
        /// Removes every sustento row of one voucher type and returns the count. InsDet calls it
        /// before reinserting.
        /// </summary>
        private string SqlSpDelDetail() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("BEGIN");
            s.AppendLine("	DELETE FROM SustentoTributario");
            s.AppendLine(" 	WHERE ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante");
            s.AppendLine("    RETURN @@ROWCOUNT");
            s.AppendLine("END");
            return s.ToString();
        }

        private string SqlSpInsDetailParameters() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("@ConsecutivoTipoComprobante" + InsSql.NumericTypeForDb(10, 0) + ",");
            s.AppendLine("@XmlDataDetail" + InsSql.XmlTypeForDb());
            return s.ToString();
        }

        /// <summary>
        /// Replaces a voucher type's whole detail set: the existing rows are deleted first, then
        /// one row is inserted per XML detail element. Every inserted row takes
        /// ConsecutivoTipoComprobante from the parameter. For example, if type 7 holds sustentos 1,
        /// 2 and 3 and the XML lists 1 and 4, afterwards it holds 1 and 4 and the procedure returns
        /// 2.
        /// </summary>
        private string SqlSpInsDetail() {
            StringBuilder s = new StringBuilder();
            s.AppendLine("BEGIN");
            s.AppendLine("	SET NOCOUNT ON;");
            s.AppendLine("	DECLARE @ReturnValue  " + InsSql.NumericTypeForDb(10, 0));
            // The delete must come first, otherwise a sustento present in both the old and new
            // sets would violate the primary key on insert.
            s.AppendLine("	    EXEC ComunEc.Gp_SustentoTributarioDelDet @ConsecutivoTipoComprobante = @ConsecutivoTipoComprobante");
            s.AppendLine("	    DECLARE @hdoc " + InsSql.NumericTypeForDb(10, 0));
            // The document handle prepared here is what OPENXML reads. It is released by
            // sp_xml_removedocument at the end.
            s.AppendLine("	    EXEC sp_xml_preparedocument @hdoc OUTPUT, @XmlDataDetail");
            s.AppendLine("	    INSERT INTO ComunEc.SustentoTributario(");
            s.AppendLine("	        ConsecutivoTipoComprobante,");
            s.AppendLine("	        ConsecutivoSustento,");
            s.AppendLine("	        CodigoSustento)");
            s.AppendLine("	    SELECT ");
            s.AppendLine("	        @ConsecutivoTipoComprobante,");
            s.AppendLine("	        ConsecutivoSustento,");
            s.AppendLine("	        CodigoSustento");
            // Flag 2 selects element-centric mapping. The two values are read from child elements
            // named ConsecutivoSustento and CodigoSustento under each GpDetailSustentoTributario
            // element at this path.
            s.AppendLine("	    FROM OPENXML( @hdoc, 'GpData/GpResult/GpDataSustentoTributario/GpDetailSustentoTributario',2) ");
            s.AppendLine("	    WITH (");
            s.AppendLine("	        ConsecutivoSustento " + InsSql.NumericTypeForDb(10, 0) + ",");
            s.AppendLine("	        CodigoSustento " + InsSql.VarCharTypeForDb(2) + ") AS XmlDocDetailOfTipoDeComprobanteFiscal");
            // The count is saved before EXEC sp_xml_removedocument, which would otherwise replace
            // @@ROWCOUNT.
            s.AppendLine("	    SET @ReturnValue = @@ROWCOUNT");
            s.AppendLine("	    EXEC sp_xml_removedocument @hdoc");
            s.AppendLine("	    RETURN @ReturnValue");
            s.AppendLine("END");
            return s.ToString();
        }

        /// <summary>
        /// Passes the qualified table name and its DDL to insDbo.Create and returns that call's
        /// result.
        /// </summary>
        private bool CrearTabla() {
            bool result = insDbo.Create(DbSchema + ".SustentoTributario", SqlCreateTable());
            return result;
        }
        /// <summary>
        /// Creates the B1 view from SqlViewB1, disposes the LibViews helper, and returns whether
        /// the creation succeeded.
        /// </summary>
        private bool CrearVistas() {
            bool result = false;
            LibViews insVistas = new LibViews();
            result = insVistas.Create(DbSchema + ".Gv_SustentoTributario_B1", SqlViewB1(), true);
            insVistas.Dispose();
            return result;
        }
        /// <summary>
        /// Each call is placed before "&amp;&amp; result", so every procedure is still attempted
        /// after an earlier one fails. The result is true only if all seven were created. Writing
        /// "result &amp;&amp; call" would short-circuit and skip the remaining procedures.
        /// </summary>
        private bool CrearProcedimientos() {
            bool result = false;
            LibStoredProc insSp = new LibStoredProc();
            result = insSp.CreateStoredProcedure(DbSchema + ".Gp_SustentoTributarioINS", SqlSpInsParameters(), SqlSpIns(), true);
            result = insSp.CreateStoredProcedure(DbSchema + ".Gp_SustentoTributarioUPD", SqlSpUpdParameters(), SqlSpUpd(), true)
                && result;
            result = insSp.CreateStoredProcedure(DbSchema + ".Gp_SustentoTributarioDEL", SqlSpDelParameters(), SqlSpDel(), true)
                && result;
            result = insSp.CreateStoredProcedure(DbSchema + ".Gp_SustentoTributarioGET", SqlSpGetParameters(), SqlSpGet(), true)
                && result;
            result = insSp.CreateStoredProcedure(DbSchema + ".Gp_SustentoTributarioSelDet", SqlSpSelDetailParameters(), SqlSpSelDetail(), true)
                && result;
            result = insSp.CreateStoredProcedure(DbSchema + ".Gp_SustentoTributarioDelDet", SqlSpDelDetailParameters(), SqlSpDelDetail(), true)
                && result;
            result = insSp.CreateStoredProcedure(DbSchema + ".Gp_SustentoTributarioInsDet", SqlSpInsDetailParameters(), SqlSpInsDetail(), true)
                && result;

            insSp.Dispose();
            return result;
        }

        /// <summary>
        /// The result reflects only the table creation: when it succeeds, the view and procedures
        /// are created and true is returned whatever their outcome. If the table is not created,
        /// nothing else is attempted.
        /// </summary>
        public bool InstalarTabla() {
            bool result = false;
            if(CrearTabla()) {
                CrearVistas();
                CrearProcedimientos();
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Used when the table already exists; if it is not found, nothing is created and false is
        /// returned.
        /// </summary>
        public bool InstalarVistasYSps() {
            bool result = false;
            if (insDbo.Exists(DbSchema + ".SustentoTributario")) {
                CrearVistas();
                CrearProcedimientos();
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Drops the seven procedures and then the view, using the same accumulation as
        /// CrearProcedimientos so every drop is attempted. The result is true only when all eight
        /// succeed, and the table itself is untouched.
        /// </summary>
        public bool BorrarVistasYSps() {
            bool result = false;
            LibStoredProc insSp = new LibStoredProc();
            LibViews insViews = new LibViews();

            result = insSp.Drop(DbSchema + ".Gp_SustentoTributarioINS");
            result = insSp.Drop(DbSchema + ".Gp_SustentoTributarioUPD") && result;
            result = insSp.Drop(DbSchema + ".Gp_SustentoTributarioDEL") && result;
            result = insSp.Drop(DbSchema + ".Gp_SustentoTributarioGET") && result;
            result = insSp.Drop(DbSchema + ".Gp_SustentoTributarioInsDet") && result;
            result = insSp.Drop(DbSchema + ".Gp_SustentoTributarioDelDet") && result;
            result = insSp.Drop(DbSchema + ".Gp_SustentoTributarioSelDet") && result;
            result = insViews.Drop(DbSchema + ".Gv_SustentoTributario_B1") && result;

            insSp.Dispose();
            insViews.Dispose();
            return result;
        }
    }
}
