/*
 * Runs FirebirdServer and its backup, restore, migration, update, optimization, user and schema
 * helpers against a live server, each on fresh database files in a per-instance temp folder. xUnit
 * makes a new instance for every test, so the constructor creates a unique folder, and Dispose
 * clears the connection pools before deleting that folder with retries. Sql opens one connection,
 * runs its statements in order and returns the last scalar. NewDatabase builds the two-row table
 * T1 that most tests read back through Ids. The calls that show a progress window block, so those
 * tests run inside Ui.Run and poll the window with a WinForms timer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using ControlLibrary2015.Extensions.Database;
using ControlLibrary2015.Firebird;
using ControlLibrary2015.Forms;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;
using Xunit;

namespace ControlLibrary2015.Tests
{
    /// <summary>
    /// The Firebird jobs against the Firebird 3 server .ci/run starts on 127.0.0.1:3050 (SYSDBA/masterkey).
    /// "127.0.0.1" is the code's local route (the server writes the files), "127.1" the same server on the remote route.
    /// </summary>
    [Collection("UI")]
    public class FirebirdTests : IDisposable
    {
        private const string Pwd = "masterkey";
        /// <summary>
        /// A GUID in "N" form keeps each test's folder apart from every other test's.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "FirebirdTests_" + Guid.NewGuid().ToString("N"));

        [DllImport("libc")]
        private static extern int umask(int mask);

        /// <summary>
        /// Runs once, before the first test. umask(0) applies to the whole process, so folders and
        /// files created afterwards keep the full mode they are created with and stay writable by
        /// the server's own user.
        /// </summary>
        static FirebirdTests()
        {
            // the server runs as user firebird: what the tests and the code write (folders, unzipped files) must be open to it
            if (Functions.IsLinux()) umask(0);
        }

        public FirebirdTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // Pooled connections keep database files open on the server, so the pools are cleared
            // before the folder is deleted.
            FbConnection.ClearAllPools();
            // the server may still be dropping a file it made (a failed restore's target)
            for (int i = 0; i < 3 && Directory.Exists(_dir); i++)
                try { Directory.Delete(_dir, true); } catch { System.Threading.Thread.Sleep(300); }
        }

        private static FirebirdServer Server(string dataSource = "127.0.0.1") => new FirebirdServer(dataSource, 3050, Pwd, false);

        /// <summary>
        /// Every call opens its own connection. ExecuteScalar gives the first column of the first
        /// row, or null for statements that return no rows, and only the last statement's value is
        /// returned.
        /// </summary>
        private static object Sql(string db, params string[] statements)
        {
            object last = null;
            using (var cn = new FbConnection(Server().GetConnectionString(db, false)))
            {
                cn.Open();
                foreach (string sql in statements)
                    using (var cm = new FbCommand(sql, cn)) last = cm.ExecuteScalar();
            }
            return last;
        }

        /// <summary>A database with T1 (ID primary key, NUME varchar) holding 1 '  a  ' and 2 'b '.</summary>
        private string NewDatabase(string name)
        {
            string db = Path.Combine(_dir, name + ".fdb");
            Assert.True(Server().CreateDatabase(db));
            // The padded values '  a  ' and 'b ' are what the optimization test expects to find
            // trimmed.
            Sql(db, "CREATE TABLE T1 (ID INTEGER NOT NULL PRIMARY KEY, NUME VARCHAR(40))",
                "INSERT INTO T1 VALUES (1, '  a  ')", "INSERT INTO T1 VALUES (2, 'b ')");
            return db;
        }

        /// <summary>
        /// LIST joins the IDs with commas. The ordered subquery fixes their order, so the original
        /// rows read "1,2".
        /// </summary>
        private static string Ids(string db) => Sql(db, "SELECT LIST(ID) FROM (SELECT ID FROM T1 ORDER BY ID)").ToString();

        [Fact]
        public async Task CreateDatabase_Connects()
        {
            string db = NewDatabase("fb1");
            // Debian's server listens on 3050, not on the 3060 the product gives version 3
            var server = new FirebirdServer("127.0.0.1", 3050, Pwd);

            Assert.True(File.Exists(db));
            Assert.True(server.CanConnectToDatabase(db).Success);
            // A wrong password must give an unsuccessful result rather than an exception.
            Assert.False(server.CanConnectToDatabase(db, "sysdba", "gresit").Success);
            Assert.Equal(3, server.GetServerVersion().Major);
            // The charset name comes back padded, so it is trimmed before the comparison.
            Assert.Equal("WIN1252", (await server.GetDatabaseCharset(db)).Trim());
            Assert.True(server.GetRemoteDataBaseSizeBytes(db) > 0);
            // A database path in a subfolder that was never created makes CreateDatabase return
            // false.
            Assert.False(Server().CreateDatabase(Path.Combine(_dir, "lipsa", "x.fdb")));
        }

        [Fact]
        public async Task Shutdown_RefusesConnections_UntilOnline()
        {
            string db = NewDatabase("fb2");
            var server = Server();

            Assert.True(server.ShutDownDB(db));
            // The result is captured while the database is shut down and checked only after it is
            // back online.
            TaskResult refused = server.CanConnectToDatabase(db);
            // Shutting down an already shut database, and bringing an online one online again,
            // both count as success.
            Assert.True((await server.ShutDownDBAsync(db)).Success); // already shut down
            Assert.True(server.OnlineDB(db));
            Assert.True(server.OnlineDB(db)); // already online

            Assert.False(refused.Success);
            Assert.Contains("shutdown", refused.Message);
            Assert.True(server.CanConnectToDatabase(db).Success);
        }

        [Theory]
        [InlineData("127.0.0.1", true, ".fbk")]
        [InlineData("127.0.0.1", false, ".fdb")]
        [InlineData("127.1", true, ".fbk")]
        [InlineData("127.1", false, ".fdb")]
        public async Task Backup_ZipHoldsTheFbkOrTheFdb(string dataSource, bool createFbk, string entryExtension)
        {
            // Covers both routes with and without an FBK. With createFbk false the zip holds the
            // .fdb itself.
            string db = NewDatabase("fb3"), folder = Path.Combine(_dir, "salv");
            var server = Server(dataSource);

            TaskResult result = await server.BackupDatabaseAsync(db, folder, "info", true, false, createFbk);

            Assert.True(result.Success, result.Message);
            string zip = Assert.Single(Directory.GetFiles(folder));
            // The name is three digit groups of 2, 2 and 4, then a 2-2-2 time, then the label
            // given as the third argument. The remote route adds a "127.1_" prefix.
            Assert.Matches(@"^(127\.1_)?\d\d-\d\d-\d{4}_\d\d-\d\d-\d\d_info\.zip$", Path.GetFileName(zip));
            Assert.Equal(server.IsRemoteServer, Path.GetFileName(zip).StartsWith("127.1_"));
            using (var archive = Ionic.Zip.ZipFile.Read(zip))
                Assert.EndsWith(entryExtension, Assert.Single(archive).FileName);
            // After the backup the database must still accept connections.
            Assert.True(server.CanConnectToDatabase(db).Success);
        }

        [Fact]
        public async Task Backup_AFailedZipKeepsTheFbk()
        {
            string db = NewDatabase("fb3z"), folder = Path.Combine(_dir, "salv");
            // A folder named b.zip takes the path the zip would be written to, so zipping fails
            // while the b.fbk beside it stays.
            Directory.CreateDirectory(Path.Combine(folder, "b.zip"));
            var backup = new FirebirdBackup(Server(), db, folder) { ShowProgress = false, BackupFileName = "b.fbk" };

            Assert.False((await backup.BackupDatabaseAsync()).Success);
            Assert.True(File.Exists(backup.BackupFilePath));
        }

        /// <summary>
        /// The three combinations leave out the case with neither an FBK nor a zip.
        /// </summary>
        [Theory]
        [InlineData("127.0.0.1", true, true)]
        [InlineData("127.0.0.1", true, false)]
        [InlineData("127.0.0.1", false, true)]
        [InlineData("127.1", true, true)]
        [InlineData("127.1", true, false)]
        [InlineData("127.1", false, true)]
        public async Task Restore_FromFbkOrZip_BringsBackTheRows(string dataSource, bool createFbk, bool createZip)
        {
            string db = NewDatabase("fb4"), folder = Path.Combine(_dir, "salv");
            var backup = new FirebirdBackup(Server(), db, folder) { ShowProgress = false, CreateFBK = createFbk, CreateZip = createZip, BackupFileName = "b.fbk" };
            Assert.True((await backup.BackupDatabaseAsync()).Success);
            // Rows changed after the backup must be replaced by the backed-up IDs 1 and 2.
            Sql(db, "DELETE FROM T1", "INSERT INTO T1 VALUES (9, 'dupa salvare')");

            TaskResult result = await Server(dataSource).RestoreDatabaseAsync(db, createZip ? backup.ZipFilePath : backup.BackupFilePath, false);

            Assert.True(result.Success, result.Message);
            Assert.Equal("1,2", Ids(db));
            // The restore must leave behind no extraction folder named after the backup and no
            // fb4_restore.fdb work file.
            Assert.False(Directory.Exists(Path.Combine(_dir, "b")));
            Assert.False(File.Exists(Path.Combine(_dir, "fb4_restore.fdb")));
        }

        [Fact]
        public void RestoreFromABadFile_FailsInTheWindow_KeepsTheDatabaseOnline()
        {
            // A text file stands in for a backup, so the restore fails at its reading step.
            string db = NewDatabase("fb4bad"), bad = Path.Combine(_dir, "stricat.fbk");
            File.WriteAllText(bad, "nu este o salvare");
            string log = null;
            Ui.Run(() =>
            {
                var timer = new Timer { Interval = 100 };
                int start = Environment.TickCount;
                timer.Tick += (s, e) =>
                {
                    // the buttons show at the failed step; the run's last label comes after the last step (or 30 s pass)
                    var form = Application.OpenForms.OfType<Form_Progress>().FirstOrDefault();
                    // Waits until the info label shows the error text for this database, or until
                    // 30 s have passed.
                    if (form == null || form.Controls.Find("lbl_Info_1", true).First().Text != "Eroare " + db + "!" && Environment.TickCount - start < 30000) return;
                    timer.Stop();
                    Ui.Pump();
                    log = form.Controls.Find("txt_Progress", true).First().Text;
                    ((Button)form.Controls.Find("btn_Inchide", true).First()).PerformClick();
                };
                timer.Start();
                // With its last argument true, this restore reports into the progress window that
                // the timer watches.
                TaskResult result = Server().RestoreDatabase(db, bad, true);
                timer.Dispose();
                Assert.False(result.Success);
            });

            Assert.Contains("Eroare la Restaurare baza de date", log);
            // The log shows the last step, which brings the database back online, still ran after
            // the failure; the rows that follow confirm it.
            Assert.Contains("Pasul 3/3 - DESCHIDERE BAZA DE DATE", log);
            Assert.Equal("1,2", Ids(db));
        }

        [Theory]
        [InlineData("127.0.0.1")]
        [InlineData("127.1")]
        public async Task Migration_OfAnFB3Database_IsAlreadyDone(string dataSource)
        {
            // with one server version only this path runs; backup on the old server and restore on the new one need two
            string db = NewDatabase("fb5");

            // An FB3 database on an FB3 server needs no migration, so the result is a success
            // carrying the already-migrated message.
            TaskResult result = await Server(dataSource).MigrateDatabaseAsync(db, _dir, true);

            Assert.True(result.Success);
            Assert.Equal("Baza de date este deja migrata.", result.Message);
            Assert.Equal("1,2", Ids(db));
        }

        [Fact]
        public async Task Update_BringsTheClonesObjects()
        {
            string db = NewDatabase("fb6"), clone = NewDatabase("fb6_clona");
            // A trigger changed so that it no longer calls a procedure the clone drops.
            Sql(db, "CREATE PROCEDURE SP_VECHI (X INTEGER) RETURNS (Y INTEGER) AS BEGIN Y = X; SUSPEND; END",
                "CREATE TRIGGER T1_BU FOR T1 ACTIVE BEFORE UPDATE POSITION 0 AS BEGIN SELECT Y FROM SP_VECHI(NEW.ID) INTO NEW.ID; END");
            Sql(clone, "CREATE TRIGGER T1_BU FOR T1 ACTIVE BEFORE UPDATE POSITION 0 AS BEGIN NEW.NUME = 'x'; END",
                "CREATE TABLE T2 (ID INTEGER NOT NULL, DEN VARCHAR(20) DEFAULT 'x', CONSTRAINT PK_T2 PRIMARY KEY (ID))",
                "ALTER TABLE T1 ADD PRET NUMERIC(15,2) DEFAULT 0",
                "CREATE INDEX IX_T1_NUME ON T1 (NUME)",
                "CREATE SEQUENCE GEN_T2",
                "CREATE PROCEDURE SP_DUBLU (X INTEGER) RETURNS (Y INTEGER) AS BEGIN Y = X * 2; SUSPEND; END",
                "CREATE TRIGGER T2_BI FOR T2 ACTIVE BEFORE INSERT POSITION 0 AS BEGIN IF (NEW.ID IS NULL) THEN NEW.ID = NEXT VALUE FOR GEN_T2; END",
                "CREATE TRIGGER T2_BU FOR T2 ACTIVE BEFORE UPDATE POSITION 0 AS BEGIN SELECT Y FROM SP_DUBLU(NEW.ID) INTO NEW.ID; END");
            var messages = new List<string>();

            // The callback collects each status message so the test can check which objects were
            // added.
            TaskResult result = await Server().UpdateDatabaseNoBackup(db, clone, false, (s, e) => messages.Add(e.Status.Message));

            Assert.True(result.Success, result.Message);
            Assert.Contains("Adaugam tabela T2.", messages);
            Assert.Contains("Adaugam coloana PRET in tabela T1", messages);
            // The new PRET column has DEFAULT 0, so the existing rows read 0.00.
            Assert.Equal("0.00,0.00", Sql(db, "SELECT LIST(PRET) FROM T1").ToString());
            Assert.Equal(1, Convert.ToInt32(Sql(db, "SELECT COUNT(*) FROM RDB$INDICES WHERE RDB$INDEX_NAME = 'IX_T1_NUME'")));
            Assert.Equal(42, Convert.ToInt32(Sql(db, "SELECT Y FROM SP_DUBLU(21)")));
            // Inserting without an ID fires T2_BI, which takes 1 from GEN_T2.
            Assert.Equal(1, Convert.ToInt32(Sql(db, "INSERT INTO T2 (DEN) VALUES ('nou')", "SELECT ID FROM T2")));
            // The update fires T2_BU, which doubles the ID through SP_DUBLU: 1 becomes 2.
            Assert.Equal(2, Convert.ToInt32(Sql(db, "UPDATE T2 SET DEN = 'dublu'", "SELECT ID FROM T2")));
            Assert.Equal(0, Convert.ToInt32(Sql(db, "SELECT COUNT(*) FROM RDB$PROCEDURES WHERE RDB$PROCEDURE_NAME = 'SP_VECHI'")));
            Assert.True(Server().CanConnectToDatabase(db).Success);
        }

        [Fact]
        public async Task Update_AFailedBackupDoesNotStopIt_AFailedStepJumpsToOnline()
        {
            // notAFolder is a file, so the backup into it fails.
            string db = NewDatabase("fb6b"), clone = NewDatabase("fb6b_clona"), notAFolder = Path.Combine(_dir, "fisier.txt");
            File.WriteAllText(notAFolder, "");
            Sql(clone, "CREATE TABLE T3 (ID INTEGER)");
            var update = new FirebirdUpdate(Server(), db, clone) { BackupFolder = notAFolder, ShowProgress = false };

            // A failed backup does not stop the update, and T3 still reaches the database.
            TaskResult continued = await update.UpdateDatabaseAsync();
            // A NOT NULL column without a default cannot be added to T3, so this second update
            // fails with the message checked below.
            Sql(clone, "ALTER TABLE T3 ADD OBLIGATORIU INTEGER NOT NULL");
            TaskResult failed = await Server().UpdateDatabaseNoBackup(db, clone, false);

            Assert.True(continued.Success, continued.Message);
            Assert.Equal(1, Convert.ToInt32(Sql(db, "SELECT COUNT(*) FROM RDB$RELATIONS WHERE RDB$RELATION_NAME = 'T3'")));
            Assert.False(failed.Success);
            Assert.Contains("este NOT NULL si nu are asociata o valoare default", failed.Message);
            // MON$SHUTDOWN_MODE 0 means online, so the final online step ran despite the failed
            // step.
            Assert.Equal(0, Convert.ToInt32(Sql(db, "SELECT MON$SHUTDOWN_MODE FROM MON$DATABASE"))); // the last step ran: online
        }

        [Fact]
        public void ODS_OfAnFB3File_Is120()
        {
            string db = NewDatabase("fb7");

            // ODS 12.0, reported as 120, is the on-disk structure Firebird 3 writes. It is read
            // through the local file and through a server on the remote route.
            Assert.Equal(120, FirebirdServer.GetODS(db));
            Assert.Equal(120, FirebirdServer.GetODS(db, Server("127.1")));
            Assert.Equal(3, FirebirdServer.GetLocalServer(db).MajorVersion);
            Assert.False(FirebirdServer.Firebird3.NeedsMigration(db));
            // The same file needs migration for Firebird 4 but not for Firebird 3.
            Assert.True(FirebirdServer.Firebird4.NeedsMigration(db));
        }

        [Fact]
        public async Task Optimization_WithoutAWindow_TrimsAndRefreshesStatistics()
        {
            // Built by hand instead of through NewDatabase, so the index IX_NUME exists before the
            // rows go in.
            string db = Path.Combine(_dir, "fb8.fdb");
            Assert.True(Server().CreateDatabase(db));
            Sql(db, "CREATE TABLE T1 (ID INTEGER NOT NULL PRIMARY KEY, NUME VARCHAR(40))", "CREATE INDEX IX_NUME ON T1 (NUME)",
                "INSERT INTO T1 VALUES (1, '  a  ')", "INSERT INTO T1 VALUES (2, 'b ')");
            var optimization = new FirebirdOptimization(Server(), db) { ShowProgress = false, BackupFolder = Path.Combine(_dir, "salv") };

            TaskResult result = await optimization.OptimizeDatabaseAsync();

            Assert.True(result.Success, result.Message);
            // Both ends are trimmed: '  a  ' becomes [a] and 'b ' becomes [b].
            Assert.Equal("[a],[b]", Sql(db, "SELECT LIST('[' || NUME || ']') FROM (SELECT NUME FROM T1 ORDER BY ID)").ToString());
            // Index selectivity is 1 divided by the number of distinct keys: two distinct names
            // give 0.5, checked to 3 decimals.
            Assert.Equal(0.5, Convert.ToDouble(Sql(db, "SELECT RDB$STATISTICS FROM RDB$INDICES WHERE RDB$INDEX_NAME = 'IX_NUME'")), 3);
            // The backup taken by the optimization ends in _opt.zip and is the only file in the
            // folder.
            Assert.EndsWith("_opt.zip", Assert.Single(Directory.GetFiles(Path.Combine(_dir, "salv"))));
        }

        [Fact]
        public void Optimization_InAWindow_ItsBackupAndRestoreReportIntoIt()
        {
            string db = NewDatabase("fb8w");
            int mostWindows = 0;
            string log = null;
            Ui.Run(() =>
            {
                var optimization = new FirebirdOptimization(Server(), db) { BackupFolder = Path.Combine(_dir, "salv") };
                var timer = new Timer { Interval = 50 };
                int start = Environment.TickCount;
                timer.Tick += (s, e) =>
                {
                    // Keeps the highest number of progress windows open at once; exactly one shows
                    // that backup and restore report into the optimization's window rather than
                    // opening their own.
                    mostWindows = Math.Max(mostWindows, Application.OpenForms.OfType<Form_Progress>().Count());
                    if (optimization.UC_Progress == null || optimization.UC_Progress.IsDisposed) return;
                    // Copied on every tick, so the last log text survives the window closing.
                    log = optimization.UC_Progress.txt_Progress.Text;
                    // a window still open after 30 s is a failure: close it so the test ends
                    if (Environment.TickCount - start > 30000) { timer.Stop(); optimization.UC_Progress.FindForm()?.Close(); }
                };
                timer.Start();
                // Blocks on Result inside Ui.Run, while the timer's ticks keep polling the window.
                TaskResult result = optimization.OptimizeDatabaseAsync().Result;
                timer.Dispose();
                Assert.True(result.Success, result.Message);
            });

            Assert.Equal(1, mostWindows);
            Assert.Contains("COPIERE BAZA DE DATE RESTAURATA PESTE CEA VECHE.", log);
            // The window must be closed once the optimization has finished.
            Assert.Empty(Application.OpenForms.OfType<Form_Progress>());
        }

        [Fact]
        public void Users_CreateRenameGrantRevokeDelete()
        {
            // "FBT" plus eight uppercase GUID characters gives a user name that no other run uses.
            string db = NewDatabase("fb9"), user = "FBT" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            var server = Server();
            string userRows(string name) => Sql(db, "SELECT COUNT(*) FROM SEC$USERS WHERE SEC$USER_NAME = '" + name + "'").ToString();
            string memberRows(string name) => Sql(db, "SELECT COUNT(*) FROM RDB$USER_PRIVILEGES WHERE RDB$USER = '" + name + "' AND RDB$RELATION_NAME = 'RDB$SAGA'").ToString();
            using (var cn = server.GetFirebirdConnection(db, false))
            {
                // The password holds a single quote, so the user statement must quote it.
                Assert.True(server.CreateOrAlterFirebirdUser(cn, null, null, user, "p'1").Success);
                Assert.True(server.CanConnectToDatabase(db, user, "p'1").Success);
                // a rename drops the old user through both user managers; FB3's default has only Srp
                TaskResult renamed = server.CreateOrAlterFirebirdUser(cn, null, user, user + "X", "p2");
                Assert.True(renamed.Success, renamed.Message);
                Assert.Equal("0", userRows(user));
                Assert.True(server.CanConnectToDatabase(db, user + "X", "p2").Success);

                Assert.True(server.ChangeAccess(cn, user + "X").Success);
                // ChangeAccess makes the user a member of RDB$SAGA, which holds five privileges on
                // T1.
                Assert.Equal("1", memberRows(user + "X"));
                Assert.Equal("5", Sql(db, "SELECT COUNT(*) FROM RDB$USER_PRIVILEGES WHERE RDB$USER = 'RDB$SAGA' AND RDB$RELATION_NAME = 'T1'").ToString());
                // Passing false revokes that membership.
                Assert.True(server.ChangeAccess(cn, user + "X", false).Success);
                Assert.Equal("0", memberRows(user + "X"));
                // ADMIN cannot be limited, and ChangeAccess answers with a message instead of
                // running.
                Assert.Equal("Drepturile utilizatorului ADMIN nu pot fi limitate.", server.ChangeAccess(cn, "admin", false).Message);

                TaskResult deleted = server.DeleteFirebirdUser(cn, null, user + "X");
                Assert.True(deleted.Success, deleted.Message);
            }
            // Checked after the connection is disposed, through a new connection opened by Sql.
            Assert.Equal("0", userRows(user + "X"));
        }

        [Fact]
        public async Task Schema_ReadsEveryKindOfObject()
        {
            string db = NewDatabase("fb10");
            Sql(db, "CREATE SEQUENCE GEN_T1", "CREATE INDEX IX_T1_NUME ON T1 (NUME)",
                "CREATE FUNCTION F_DUBLU (X INTEGER) RETURNS INTEGER AS BEGIN RETURN X * 2; END",
                "CREATE PROCEDURE SP_DUBLU (X INTEGER) RETURNS (Y INTEGER) AS BEGIN Y = X * 2; SUSPEND; END",
                "CREATE TRIGGER T1_BI FOR T1 ACTIVE BEFORE INSERT POSITION 0 AS BEGIN END");
            string cs = Server().GetConnectionString(db);
            // Joins one column's values with commas, trimmed because Firebird pads CHAR fields
            // with spaces.
            string Column(DataTable t, string name) => string.Join(",", t.Rows.Cast<DataRow>().Select(r => r[name].ToString().Trim()));

            Assert.Equal("T1", Column(await FirebirdSchema.GetTableNames(cs), "table_name"));
            DataTable fields = await FirebirdSchema.GetAllFields(cs);
            Assert.Equal("ID,NUME", Column(fields, "field_name"));
            Assert.Equal("INTEGER,VARCHAR(40)", Column(fields, "field_schema"));
            Assert.Equal("NUME", Column(await FirebirdSchema.GetAllVarcharFields(cs), "field_name"));
            Assert.Equal("F_DUBLU", Column(await FirebirdSchema.GetAllFunctions(cs), "function_name"));
            Assert.Equal("SP_DUBLU", Column(await FirebirdSchema.GetAllStoredProcedures(cs), "procedure_name"));
            DataTable indexes = await FirebirdSchema.GetAllIndexes(cs);
            // Two index rows: the primary key's carries its constraint type, and IX_T1_NUME's is
            // empty, which leaves the trailing comma.
            Assert.Equal("PRIMARY KEY,", Column(indexes, "constraint_type"));
            Assert.Equal("IX_T1_NUME", Column(indexes, "index_name").Split(',').Last());
            Assert.Equal("BEFORE INSERT", Column(await FirebirdSchema.GetAllTriggers(cs), "trigger_type"));
            Assert.Equal("GEN_T1", Column(await FirebirdSchema.GetAllGenerators(cs), "generator_name"));
        }

        /// <summary>
        /// Upper-case names stay bare and spaces are dropped. Lower case, a leading underscore or
        /// existing quotes lead to quoting, with no doubled quotes, and the empty entry is dropped.
        /// </summary>
        [Theory]
        [InlineData("ID, NUME", "ID,NUME")]
        [InlineData("id,_X,,\"Ab\"", "\"id\",\"_X\",\"Ab\"")]
        public void QuotedFieldNames(string names, string expected)
        {
            Assert.Equal(expected, FirebirdSchema.GetQuotedFieldNames(names));
        }

        [Fact]
        public void DatabaseExtensions_TestOpenAndSafeString()
        {
            string db = NewDatabase("data2");
            FbConnection live = Server().GetFirebirdConnection(db);
            // Nothing listens on port 3999, so this connection can never open.
            FbConnection dead = new FirebirdServer("127.0.0.1", 3999, Pwd, false).GetFirebirdConnection(db, false, 3);

            // TestConnection returns null on success and a non-null error on failure.
            Assert.Null(live.TestConnection());
            Assert.NotNull(dead.TestConnection());
            // The display string leaves out the password but keeps the database path.
            Assert.DoesNotContain("masterkey", live.GetSafeConnectionStringForDisplay());
            Assert.Contains("initial catalog=" + db, live.GetSafeConnectionStringForDisplay());
            Assert.False(DatabaseExtensions.OpenConnection((object)null));
            Assert.True(DatabaseExtensions.OpenConnection((object)live));
            // Opening a connection that is already open still returns true.
            Assert.True(DatabaseExtensions.OpenConnection((object)live));
            live.CloseConnection();
            Assert.Equal(ConnectionState.Closed, live.State);
            // A connection that cannot open throws instead of returning false.
            Assert.ThrowsAny<Exception>(() => DatabaseExtensions.OpenConnection((object)dead));
        }
    }
}
