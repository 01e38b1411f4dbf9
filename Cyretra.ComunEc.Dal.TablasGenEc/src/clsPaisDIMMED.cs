/*
 * Builds and installs the database objects for the PaisDIMM table in the schema set by the
 * constructor: the table, one view and seven stored procedures. Each object's SQL text comes from
 * its own private builder method. The class is exposed as a MEF data-access component, and its
 * InstallTable goes to InstalarTabla, which creates the table before the view and procedures.
 * InstalarVistasYSps recreates the view and procedures only when the table already exists, and
 * BorrarVistasYSps drops them but keeps the table. The update and delete procedures use
 * fldTimeStamp, compared as a bigint, to detect concurrent changes.
 */
using System;
using LibCyretra.Aos.Dal;
using LibCyretra.Aos.Dal.Contracts;
using System.ComponentModel.Composition;
using System.Text;

namespace Cyretra.ComunEc.Dal.TablasGenEc {
    [LibMefDalComponentMetadataAttribute(typeof(clsPaisDIMMED))]
    public class clsPaisDIMMED : LibED, ILibMefDalComponent {
      /// <summary>
      /// DbSchema is concatenated into every object name and SQL body below, so it must hold its
      /// value before any install or drop method runs; changing it here moves every object to
      /// another schema.
      /// </summary>
      public clsPaisDIMMED() {
         DbSchema = "ComunEc";
      }
      #region ILibMefDalComponent Members
	    /// <summary>
	    /// Explicit interface members, so they are reachable only through an ILibMefDalComponent
	    /// reference, not through the class type.
	    /// </summary>
	    string ILibMefDalComponent.DbSchema {
		    get { return base.DbSchema; }
	    }
	    string ILibMefDalComponent.Name {
		    // Uses the runtime type, so a derived class would report its own name rather than
		    // clsPaisDIMMED.
		    get { return GetType().Name; }
	    }
	    string ILibMefDalComponent.Table {
		    // This literal must match the table name hard-coded in every SQL builder below;
		    // renaming it here alone changes nothing in the database.
		    get { return "PaisDIMM"; }
	    }
      bool ILibMefDalComponent.InstallTable() {
		    return InstalarTabla();
	    }
      #endregion
      #region SQLs genéricos
      /// <summary>
      /// Column widths 3, 80 and 20 are repeated in every parameter list and in the OPENXML WITH
      /// clause, so a width change has to be made in each of those places too.
      /// </summary>
      private string SqlCreateTable() {
        StringBuilder s = new StringBuilder();
        s.AppendLine(InsSql.CreateTable("PaisDIMM", DbSchema) + " ( ");
        s.AppendLine("Codigo" + InsSql.VarCharTypeForDb(3) + " CONSTRAINT nnPaiDIMCodigo NOT NULL, ");
        s.AppendLine("Nombre" + InsSql.VarCharTypeForDb(80) + " CONSTRAINT nnPaiDIMNombre NOT NULL, ");
        s.AppendLine("NombreOperador" + InsSql.VarCharTypeForDb(20) + ", ");
        s.AppendLine("FechaUltimaModificacion" + InsSql.DateTypeForDb() + ", ");
        s.AppendLine("fldTimeStamp" + InsSql.TimeStampTypeForDb() + ",");
        // Codigo is the clustered primary key, so inserting an existing Codigo fails in
        // Gp_PaisDIMMINS, and Gp_PaisDIMMGET can return at most one row.
        s.AppendLine("CONSTRAINT p_PaisDIMM PRIMARY KEY CLUSTERED");
        s.AppendLine("(Codigo ASC)");
        s.AppendLine(")");
        return s.ToString();
      }
      private string SqlViewB1(){
        StringBuilder s = new StringBuilder();
        s.AppendLine("SELECT Codigo, Nombre, NombreOperador, FechaUltimaModificacion"); 
        s.AppendLine(", PaisDIMM.fldTimeStamp, CAST(PaisDIMM.fldTimeStamp AS bigint) AS fldTimeStampBigint"); 
        s.AppendLine("FROM " + DbSchema + ".PaisDIMM");
        return s.ToString();
      }
      private string SqlSpInsParameters() {
        StringBuilder s = new StringBuilder();
        s.AppendLine("@Codigo"+InsSql.VarCharTypeForDb(3)+",");
        s.AppendLine("@Nombre"+InsSql.VarCharTypeForDb(80)+" = '',");
        s.AppendLine("@NombreOperador"+InsSql.VarCharTypeForDb(20)+" = '',");
        s.AppendLine("@FechaUltimaModificacion"+InsSql.DateTypeForDb()+" = '01/01/1900'");
        return s.ToString();
      }
      private string SqlSpIns() {
        StringBuilder s = new StringBuilder();
        s.AppendLine("BEGIN");
        s.AppendLine("   SET NOCOUNT ON;");
        s.AppendLine("   DECLARE @ReturnValue "+InsSql.NumericTypeForDb(10,0));
        s.AppendLine("        BEGIN TRAN");
        s.AppendLine("            INSERT INTO " + DbSchema + ".PaisDIMM(");
        s.AppendLine("            Codigo,");
        s.AppendLine("            Nombre,");
        s.AppendLine("            NombreOperador,");
        s.AppendLine("            FechaUltimaModificacion)");
        s.AppendLine("            VALUES(");
        s.AppendLine("            @Codigo,");
        s.AppendLine("            @Nombre,");
        s.AppendLine("            @NombreOperador,");
        s.AppendLine("            @FechaUltimaModificacion)");
        s.AppendLine("            SET @ReturnValue = @@ROWCOUNT");
        s.AppendLine("        COMMIT TRAN");
        s.AppendLine("        RETURN @ReturnValue ");
        s.AppendLine("END");
        return s.ToString();
      }
      /// <summary>
      /// No parameter has a default, so every column must be supplied; an update writes all three
      /// data columns, not just the changed ones.
      /// </summary>
      private string SqlSpUpdParameters() {
        StringBuilder s = new StringBuilder();
        s.AppendLine("@Codigo"+InsSql.VarCharTypeForDb(3)+",");
        s.AppendLine("@Nombre"+InsSql.VarCharTypeForDb(80)+",");
        s.AppendLine("@NombreOperador"+InsSql.VarCharTypeForDb(20)+",");
        s.AppendLine("@FechaUltimaModificacion"+InsSql.DateTypeForDb()+",");
        s.AppendLine("@TimeStampAsInt" + InsSql.BigintTypeForDb());
        return s.ToString();
      }
      private string SqlSpUpd() {
        StringBuilder s = new StringBuilder();
        s.AppendLine("BEGIN");
        s.AppendLine("   SET NOCOUNT ON;");
        s.AppendLine("   DECLARE @CurrentTimeStamp timestamp");
        s.AppendLine("   DECLARE @ValidationMsg "+InsSql.VarCharTypeForDb(1500)+" --No puede ser más"); 
        s.AppendLine("   DECLARE @ReturnValue "+InsSql.NumericTypeForDb(10,0));
        s.AppendLine("   DECLARE @ErrorNumber int");
        s.AppendLine("   SET @ReturnValue = -1");
        s.AppendLine("   SET @ValidationMsg = ''");
        s.AppendLine("   IF EXISTS(SELECT Codigo FROM " + DbSchema + ".PaisDIMM WHERE Codigo = @Codigo)");
        s.AppendLine("   BEGIN");
        // The current version is read after the existence test; both the read and the later UPDATE
        // filter on it.
        s.AppendLine("      SELECT @CurrentTimeStamp = fldTimeStamp FROM " + DbSchema + ".PaisDIMM WHERE Codigo = @Codigo");
        s.AppendLine("      IF (CAST(@CurrentTimeStamp AS bigint) = @TimeStampAsInt)");
        s.AppendLine("      BEGIN");
        // Emitted inside the body as an SQL comment line, so no validation procedure is called;
        // using one requires creating it and removing the leading dashes.
        s.AppendLine("--Para Validaciones de FK Lógicas crear e invocar:DECLARE @CanBeChanged bit; EXEC @CanBeChanged = " + DbSchema + ".Gp_PaisDIMMCanBeUpdated @Codigo, @CurrentTimeStamp, @ValidationMsg out");
        s.AppendLine("         BEGIN TRAN");
        s.AppendLine("         UPDATE " + DbSchema + ".PaisDIMM");
        s.AppendLine("            SET Nombre = @Nombre,");
        s.AppendLine("               NombreOperador = @NombreOperador,");
        s.AppendLine("               FechaUltimaModificacion = @FechaUltimaModificacion");
        // Filtering on the version read above as well as Codigo means a write committed between
        // that read and this UPDATE leaves 0 rows affected instead of overwriting it.
        s.AppendLine("            WHERE fldTimeStamp = @CurrentTimeStamp");
        s.AppendLine("               AND Codigo = @Codigo");
        // Both values are captured in one SELECT because any following statement would reset
        // @@ROWCOUNT and @@ERROR.
        s.AppendLine("         SELECT @ReturnValue = @@ROWCOUNT, @ErrorNumber = @@ERROR");
        s.AppendLine("         IF @ErrorNumber = 0");
        s.AppendLine("         BEGIN");
        s.AppendLine("            COMMIT TRAN");
        s.AppendLine("            IF @ReturnValue = 0");
        // The transaction is already committed here; severity 14 makes RAISERROR reach the client
        // as an error, while the return value is 0.
        s.AppendLine("               RAISERROR('El registro ha sido modificado o eliminado por otro usuario', 14, 1)");
        s.AppendLine("         END");
        s.AppendLine("         ELSE");
        s.AppendLine("         BEGIN");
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
        s.AppendLine("      RAISERROR('El registro no existe.', 14, 1)");
        s.AppendLine("   RETURN @ReturnValue");
        s.AppendLine("END");
        return s.ToString();
      }
      private string SqlSpDelParameters() {
        StringBuilder s = new StringBuilder();
        s.AppendLine("@Codigo"+InsSql.VarCharTypeForDb(3)+",");
        s.AppendLine("@TimeStampAsInt" + InsSql.BigintTypeForDb());
        return s.ToString();
      }
      /// <summary>
      /// Same flow and return values as the update procedure, with DELETE in place of UPDATE and
      /// "Eliminar" in the error text.
      /// </summary>
      private string SqlSpDel() {
        StringBuilder s = new StringBuilder();
        s.AppendLine("BEGIN");
        s.AppendLine("   SET NOCOUNT ON;");
        s.AppendLine("   DECLARE @CurrentTimeStamp timestamp");
        s.AppendLine("   DECLARE @ValidationMsg "+InsSql.VarCharTypeForDb(1500)+" --No puede ser más"); 
        s.AppendLine("   DECLARE @ReturnValue "+InsSql.NumericTypeForDb(10,0));
        s.AppendLine("   DECLARE @ErrorNumber int");
        s.AppendLine("   SET @ReturnValue = -1");
        s.AppendLine("   SET @ValidationMsg = ''");
        s.AppendLine("   IF EXISTS(SELECT Codigo FROM " + DbSchema + ".PaisDIMM WHERE Codigo = @Codigo)");
        s.AppendLine("   BEGIN");
        s.AppendLine("      SELECT @CurrentTimeStamp = fldTimeStamp FROM " + DbSchema + ".PaisDIMM WHERE Codigo = @Codigo");
        s.AppendLine("      IF (CAST(@CurrentTimeStamp AS bigint) = @TimeStampAsInt)");
        s.AppendLine("      BEGIN");
        s.AppendLine("--Para Validaciones de FK Lógicas crear e invocar:DECLARE @CanBeDeleted bit; EXEC @CanBeDeleted = " + DbSchema + ".Gp_PaisDIMMCanBeDeleted @Codigo, @CurrentTimeStamp, @ValidationMsg out");
        s.AppendLine("         BEGIN TRAN");
        s.AppendLine("         DELETE FROM " + DbSchema + ".PaisDIMM");
        // As in the update, the version filter turns a concurrent change into 0 deleted rows
        // rather than deleting a row the caller has not seen.
        s.AppendLine("            WHERE fldTimeStamp = @CurrentTimeStamp");
        s.AppendLine("               AND Codigo = @Codigo");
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
        s.AppendLine("@Codigo"+InsSql.VarCharTypeForDb(3));
        return s.ToString();
      }
      private string SqlSpGet() {
        StringBuilder s = new StringBuilder();
        s.AppendLine("BEGIN");
        s.AppendLine("   SET NOCOUNT ON;");
        s.AppendLine("   SELECT ");
        s.AppendLine("         Codigo,");
        s.AppendLine("         Nombre,");
        s.AppendLine("         NombreOperador,");
        s.AppendLine("         FechaUltimaModificacion,");
        s.AppendLine("         CAST(fldTimeStamp AS bigint) AS fldTimeStampBigint,");
        s.AppendLine("         fldTimeStamp");
        s.AppendLine("      FROM " + DbSchema + ".PaisDIMM");
        s.AppendLine("      WHERE PaisDIMM.Codigo = @Codigo");
        // Right after the SELECT, @@ROWCOUNT is 1 when the code exists and 0 when it does not,
        // because Codigo is the primary key.
        s.AppendLine("   RETURN @@ROWCOUNT");
        s.AppendLine("END");
        return s.ToString();
      }
      private string SqlSpSearchParameters() {
        StringBuilder s = new StringBuilder();
        s.AppendLine("@SQLWhere"+InsSql.VarCharTypeForDb(2000)+" = null,");
        s.AppendLine("@SQLOrderBy"+InsSql.VarCharTypeForDb(500)+" = null,");
        s.AppendLine("@DateFormat"+InsSql.VarCharTypeForDb(3)+" = null,");
        s.AppendLine("@UseTopClausule"+InsSql.VarCharTypeForDb(1)+" = 'N'");
        return s.ToString();
      }
      private string SqlSpSearch() {
        StringBuilder s = new StringBuilder();
        s.AppendLine("BEGIN");
        s.AppendLine("   SET NOCOUNT ON;");
        s.AppendLine("   DECLARE @strSQL AS "+InsSql.VarCharTypeForDb(7000));
        s.AppendLine("   DECLARE @TopClausule AS "+InsSql.VarCharTypeForDb(10));
        s.AppendLine("   IF(@UseTopClausule = 'S') ");
        s.AppendLine("    SET @TopClausule = 'TOP 500'");
        s.AppendLine("   ELSE ");
        s.AppendLine("    SET @TopClausule = ''");
        s.AppendLine("   SET @strSQL = ");
        s.AppendLine("    ' SET DateFormat ' + @DateFormat + ");
        s.AppendLine("    ' SELECT ' + @TopClausule + '");
        s.AppendLine("      Codigo,");
        s.AppendLine("      Nombre,");
        // The doubled quotes inside the T-SQL literal produce a single-quoted string constant in
        // the generated query.
        s.AppendLine("      ''COLPIVOTE'' AS ColControl");
        s.AppendLine("      FROM " + DbSchema + ".Gv_PaisDIMM_B1");
        // The leading quote closes the literal opened after SELECT, so the FROM clause is part of
        // @strSQL and the IF statements run in the procedure itself.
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
        s.AppendLine("@XmlData"+InsSql.XmlTypeForDb());
        return s.ToString();
      }
      /// <summary>
      /// Takes a list of codes as XML, for example GpData containing GpResult elements, each with a
      /// Codigo child element holding ABC, and returns Codigo and Nombre of the matching rows. Flag
      /// 2 in OPENXML selects element-centric mapping, so Codigo must be a child element, not an
      /// attribute.
      /// </summary>
      private string SqlSpGetFK() {
        StringBuilder s = new StringBuilder();
        s.AppendLine("BEGIN");
        s.AppendLine(" DECLARE @hdoc int ");
        // The handle from sp_xml_preparedocument is released by sp_xml_removedocument at the end;
        // any new exit path must also release it.
        s.AppendLine(" EXEC sp_xml_preparedocument @hdoc OUTPUT, @XmlData ");
        s.AppendLine("   SET NOCOUNT ON;");
        s.AppendLine("   SELECT ");
        s.AppendLine("      " + DbSchema + ".PaisDIMM.Codigo,");
        s.AppendLine("      " + DbSchema + ".PaisDIMM.Nombre");
        s.AppendLine("      FROM " + DbSchema + ".PaisDIMM");
        s.AppendLine("      WHERE     ");
        s.AppendLine("         Codigo IN (");
        s.AppendLine("            SELECT  Codigo "); 
        s.AppendLine("            FROM OPENXML( @hdoc, 'GpData/GpResult',2) "); 
        s.AppendLine("            WITH (Codigo varchar(3)) AS XmlDocOfFK) "); 
        s.AppendLine(" EXEC sp_xml_removedocument @hdoc");
        s.AppendLine("   RETURN @@ROWCOUNT");
        s.AppendLine("END");
        return s.ToString();
      }
      private string SqlSpInstParameters() {
        StringBuilder s = new StringBuilder();
        s.AppendLine("@Codigo" + InsSql.VarCharTypeForDb(3) + ",");
        s.AppendLine("@Nombre" + InsSql.VarCharTypeForDb(80) + ",");
        s.AppendLine("@NombreOperador" + InsSql.VarCharTypeForDb(20) + ",");
        s.AppendLine("@FechaUltimaModificacion" + InsSql.DateTypeForDb());
        return s.ToString();
      }
      private string SqlSpInst() {
        StringBuilder s = new StringBuilder();
        s.AppendLine("BEGIN");
        s.AppendLine("	BEGIN TRAN");
        s.AppendLine("         UPDATE " + DbSchema + ".PaisDIMM");
        s.AppendLine("            SET Nombre = @Nombre,");
        s.AppendLine("               NombreOperador = @NombreOperador,");
        s.AppendLine("               FechaUltimaModificacion = @FechaUltimaModificacion");
        s.AppendLine("               WHERE Codigo = @Codigo");
        s.AppendLine("	IF @@ROWCOUNT = 0");
        s.AppendLine("        INSERT INTO " + DbSchema + ".PaisDIMM(");
        s.AppendLine("            Codigo,");
        s.AppendLine("            Nombre,");
        s.AppendLine("            NombreOperador,");
        s.AppendLine("            FechaUltimaModificacion)");
        s.AppendLine("        VALUES(");
        s.AppendLine("            @Codigo,");
        s.AppendLine("            @Nombre,");
        s.AppendLine("            @NombreOperador,");
        s.AppendLine("            @FechaUltimaModificacion)");
        // This test runs after the UPDATE, or after the INSERT when one was executed, so it
        // decides between commit and rollback.
        s.AppendLine(" 	IF @@ERROR = 0");
        s.AppendLine(" 		COMMIT TRAN");
        s.AppendLine(" 	ELSE");
        s.AppendLine(" 		ROLLBACK");
        s.AppendLine("END ");
        return s.ToString();
      }
      #endregion //SQLs genéricos
      #region SQLs y Store Procedures Install
      private bool CrearTabla() {
        // Its result decides whether InstalarTabla goes on to create the view and procedures.
        bool result = insDbo.Create(DbSchema + ".PaisDIMM", SqlCreateTable());
        return result;
      }
      private bool CrearVistas(){
        bool result = false;
        // A new LibViews is created for each call and disposed before returning.
        LibCyretra.Aos.Dal.LibViews vw = new LibCyretra.Aos.Dal.LibViews();
        result = vw.Create(DbSchema + ".Gv_PaisDIMM_B1", this.SqlViewB1());
        vw.Dispose();
        return result;
      }
      private bool CrearProcedimientos() {
        bool result = false;
        // Each creation is written with the call before "&& result", so all seven procedures are
        // attempted even after a failure, and the result is true only if every one succeeded.
        // Putting result first would short-circuit and skip the remaining creations.
        LibCyretra.Aos.Dal.LibStoredProc stpr = new LibCyretra.Aos.Dal.LibStoredProc();
        result = stpr.CreateStoredProcedure(DbSchema + ".Gp_PaisDIMMINS", this.SqlSpInsParameters(), this.SqlSpIns());
        result = stpr.CreateStoredProcedure(DbSchema + ".Gp_PaisDIMMUPD", this.SqlSpUpdParameters(), this.SqlSpUpd()) && result;
        result = stpr.CreateStoredProcedure(DbSchema + ".Gp_PaisDIMMDEL", this.SqlSpDelParameters(), this.SqlSpDel()) && result;
        result = stpr.CreateStoredProcedure(DbSchema + ".Gp_PaisDIMMGET", this.SqlSpGetParameters(), this.SqlSpGet()) && result;
        result = stpr.CreateStoredProcedure(DbSchema + ".Gp_PaisDIMMSCH", this.SqlSpSearchParameters(), this.SqlSpSearch()) && result;
        result = stpr.CreateStoredProcedure(DbSchema + ".Gp_PaisDIMMGetFk", this.SqlSpGetFKParameters(), this.SqlSpGetFK()) && result;
        result = stpr.CreateStoredProcedure(DbSchema + ".Gp_PaisDIMMINST", this.SqlSpInstParameters(), this.SqlSpInst()) && result;
        stpr.Dispose();
        return result;
      }
      /// <summary>
      /// Crea tablas, vistas, sp.
      /// </summary>
      public bool InstalarTabla() {
        // The result reflects only the table step: the return values of CrearVistas and
        // CrearProcedimientos are not used, so true means the table was created.
        bool result = false;
        if (CrearTabla()) {
          CrearVistas();
          CrearProcedimientos();
          result = true;
        }
        return result;
      }
      #endregion SQLs y Store Procedures Install
      #region SQLs y Store Procedures Lazy Install
      /// <summary>
      /// Si la tabla existe, crea las vistas y los SPs de este módulo.
      /// </summary>
      public bool InstalarVistasYSps() {//Para instalar la Vista y los Sp's
        bool result = false;
        // Same view and procedure steps as InstalarTabla, but guarded by an existence check
        // instead of table creation. Like InstalarTabla, it returns true whenever that guard
        // passes.
        if (insDbo.Exists(DbSchema + ".PaisDIMM", eDboType.Table)) {
          CrearVistas();
          CrearProcedimientos();
          result = true;
        }
        return result;
      }
      /// <summary>
      /// Drops the seven procedures and the view with the same "&amp;&amp; result" pattern, so
      /// every drop is attempted; the table and its data stay in place.
      /// </summary>
      public bool BorrarVistasYSps() {
        bool result = false;
        LibCyretra.Aos.Dal.LibStoredProc stpr = new LibCyretra.Aos.Dal.LibStoredProc();
        LibCyretra.Aos.Dal.LibViews vw = new LibCyretra.Aos.Dal.LibViews();
        result = stpr.Drop(DbSchema + ".Gp_PaisDIMMINS");
        result = stpr.Drop(DbSchema + ".Gp_PaisDIMMUPD") && result;
        result = stpr.Drop(DbSchema + ".Gp_PaisDIMMDEL") && result;
        result = stpr.Drop(DbSchema + ".Gp_PaisDIMMGET") && result;
        result = stpr.Drop(DbSchema + ".Gp_PaisDIMMGetFk") && result;
        result = stpr.Drop(DbSchema + ".Gp_PaisDIMMSCH") && result;
        result = stpr.Drop(DbSchema + ".Gp_PaisDIMMINST") && result;
        // The view is dropped after the procedures, including the search procedure that reads from
        // it.
        result = vw.Drop(DbSchema + ".Gv_PaisDIMM_B1") && result;
        stpr.Dispose();
        vw.Dispose();
        return result;
      }
      #endregion //SQLs y Store Procedures Lazy Install
    }//fin de la clase clsPaisDIMMED
}//fin del namespace Cyretra.ComunEc.Dal.TablasGenEc
