/*
 * Brings the schema of a Firebird target database in line with a clone database. It reads both
 * schemas into DataTables and issues DDL for the differences it checks. UpdateDatabaseAsync wraps
 * the work in RunTaskAsync, and UpdateDatabaseInternal queues ordered ActionTask steps for
 * RunActionTasks: optional migration, online, optional backup, shutdown, object update, then
 * shutdown and online again. UpdateDatabaseObjects handles tables and columns, generators,
 * triggers, functions and procedures, and indexes in that order. Each of these steps returns a
 * TaskResultUpdate whose Success ends the chain on failure and whose LogColor colours the progress
 * log. Tables, columns, generators and triggers that exist only in the target are left in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;
using Microsoft.VisualBasic;
using FirebirdSql.Data.Isql;
using System.Data;
using System.Linq;
using System.Data.Common;
using ControlLibrary2015.Extensions.Database;
using System.Drawing;

namespace ControlLibrary2015.Firebird
{
    /// <summary>
    /// Holds the target database (FbServer and DatabasePath, both from FirebirdBase) together with
    /// the clone path. Structure is read from the clone and written into the target.
    /// </summary>
    public class FirebirdUpdate : FirebirdBase
    {
        /// <summary>
        /// Path of the database whose schema is copied. Under .NET Core or Linux it is opened
        /// through the target's server; otherwise it goes through the server that
        /// FirebirdServer.GetLocalServer picks for this path.
        /// </summary>
        public string DatabasePathClona { get; set; }
        /// <summary>
        /// When true, a backup step runs after the database is brought online and before the first
        /// shutdown.
        /// </summary>
        public bool CreateBackup { get; set; } = true;
        /// <summary>
        /// Passed to FirebirdBackup.CreateFBK, so it only has an effect when CreateBackup is true.
        /// </summary>
        public bool CreateFbkOnBackup { get; set; } = true;
        /// <summary>
        /// Flags choosing which object groups UpdateDatabaseObjects processes. A group runs when
        /// its own flag or the All flag is set.
        /// </summary>
        public UpdateObjects UpdateObjects { get; set; } = UpdateObjects.All;
        /// <summary>
        /// Stores the target server and both paths. BackupFolder, which the migration and backup
        /// steps use, comes from the base class and is not set here.
        /// </summary>
        public FirebirdUpdate(FirebirdServer fbServer, string databasePath, string databasePathClona)
        {
            FbServer = fbServer;
            DatabasePath = databasePath;
            DatabasePathClona = databasePathClona;
        }
        /// <summary>
        /// Rejects a missing server before any work starts. Otherwise it runs
        /// UpdateDatabaseInternal through RunTaskAsync under the title given and returns the
        /// TaskResult produced there.
        /// </summary>
        public async Task<TaskResult> UpdateDatabaseAsync()
        {
            if (FbServer == null)
            {
                return new TaskResult() { Success = false, Message = "Nu ati transmis serverul bazei de date." };
            }
            // The lambda returns the task from UpdateDatabaseInternal, so RunTaskAsync receives
            // the whole queued update as one unit of work.
            return await RunTaskAsync(() =>
            {
                return UpdateDatabaseInternal();
            }, "Actualizare baza de date");
        }
        /// <summary>
        /// Resolves the clone's server, checks the clone file and builds the ordered ActionTask
        /// list that RunActionTasks executes against DatabasePath. Each lambda reads FbServer when
        /// its step runs, not when it is queued, so a successful migration redirects every later
        /// step. Example on Windows with a local clone server of the same major version and
        /// CreateBackup true: online, backup, shutdown Single, update objects, shutdown Full,
        /// online.
        /// </summary>
        private async Task<TaskResult> UpdateDatabaseInternal()
        {
            TaskResult tResult = new TaskResult();
            // ExtraData starts false, and the early-return failures below carry that value.
            tResult.ExtraData = false;
            List<ActionTask> actionTasks = new List<ActionTask>();
            FirebirdServer fbServerClona = null;
            // Under .NET Core and on Linux the clone is read through the same server as the target
            // database. Otherwise a local server is found from the clone path.
            if (Functions.IsNetCore() || Functions.IsLinux())
            {
                fbServerClona = FbServer;
            }
            // The file check runs when the clone server is still unresolved or is "localhost". A
            // path containing '/' skips File.Exists, so such a path reaches the later steps
            // without being checked here.
            if (fbServerClona == null || fbServerClona.DataSource == "localhost")
            {
                if (!DatabasePathClona.Contains("/") && !File.Exists(DatabasePathClona))
                {
                    tResult.Success = false;
                    tResult.Message = "Fisierul clona: " + DatabasePathClona + " nu exista.";
                    NETCore.PrintMessage(tResult.Message);
                    // The failure is shown in red in the progress control's first info label and
                    // also sent through OnProgressChanged at 100 percent.
                    AddUCProgress(() =>
                    {
                        UC_Progress.lbl_Info_1.Text = tResult.Message;
                        UC_Progress.lbl_Info_1.ForeColor = System.Drawing.Color.Red;
                    });
                    OnProgressChanged(tResult, 100, Color.Red);
                    return tResult;
                }
            }
            if (fbServerClona == null)
            {
                // Reached when neither IsNetCore nor IsLinux returned true. GetLocalServer picks a
                // server from the clone path, and a null result is handled just below.
                fbServerClona = FirebirdServer.GetLocalServer(DatabasePathClona);
            }
            // Without a clone server nothing can be compared, so the update stops before any step
            // is queued.
            if (fbServerClona == null)
            {
                tResult.Success = false;
                tResult.Message = "fbServerClona este null.";
                NETCore.PrintMessage(tResult.Message);
                OnProgressChanged(tResult, 100, Color.Red);
                return tResult;
            }
            // Migration is queued only outside .NET Core, for a target that is not a remote
            // server, and only when the clone server's major version is higher. For example, a
            // clone server on major version 3 and a target on 2 add this step first.
            if (!Functions.IsNetCore() && !FbServer.IsRemoteServer && fbServerClona.MajorVersion > FbServer.MajorVersion)
            {
                actionTasks.Add(new ActionTask("Migrare baza de date.", async () =>
                {
                    // The migration turns off its own progress display and reports through this
                    // instance via AssignSmallProgressChanged.
                    var fbMigration = new FirebirdMigration(fbServerClona, FbServer, DatabasePath, BackupFolder);
                    fbMigration.ShowProgress = false;
                    fbMigration.AssignSmallProgressChanged(this);
                    TaskResult tResultMigration = await fbMigration.MigrateDatabase();
                    if (tResultMigration.Success)
                    {
                        // FbServer is replaced by the clone's server. The remaining steps and
                        // UpdateDatabaseObjects read the property when they run, so they all use
                        // the new server.
                        FbServer = fbServerClona;
                    }
                    return tResultMigration;
                }));
            }
            // Puts the target into Normal online mode before the backup and the shutdown steps.
            actionTasks.Add(new ActionTask("Deschidere baza de date.", () =>
            {
                return FbServer.OnlineDBAsync(DatabasePath, FbShutdownOnlineMode.Normal);
            }));
            // When CreateBackup is false, the database goes straight from online to the Single
            // shutdown.
            if (CreateBackup)
            {
                ActionTask actionBackup = new ActionTask("Backup baza de date.", async () =>
                {
                    // Uses FbServer as it stands after any migration and writes into BackupFolder;
                    // the step's result is the backup's result.
                    var fbBackup = new FirebirdBackup(FbServer, DatabasePath, BackupFolder, "update_fb3");
                    fbBackup.ShowProgress = false;
                    fbBackup.CreateFBK = CreateFbkOnBackup;
                    fbBackup.AssignSmallProgressChanged(this);
                    TaskResult tResultBackup = await fbBackup.BackupDatabaseAsync();
                    return tResultBackup;
                });
                // A failed backup is reported, but the steps after it still run.
                actionBackup.ContinueOnFailure = true;
                actionTasks.Add(actionBackup);
            }
            // Under .NET Core both shutdown phases are skipped, so the object update runs while
            // the database stays online.
            if (!Functions.IsNetCore())
            {
                actionTasks.Add(new ActionTask("Inchidere baza de date.", () =>
                {
                    // Single shutdown mode is in force while the structure is changed.
                    return FbServer.ShutDownDBAsync(DatabasePath, FbShutdownOnlineMode.Single);
                }));
            }
            actionTasks.Add(new ActionTask("Actualizare structura baza de date.", () =>
            {
                // Runs the whole object update as one step; the first sub-step that fails ends it
                // with that sub-step's result.
                return UpdateDatabaseObjects();
            }));
            if (!Functions.IsNetCore())
            {
                actionTasks.Add(new ActionTask("Inchidere baza de date.", () =>
                {
                    // A Full shutdown followed by Normal online leaves the database open again
                    // after the update.
                    return FbServer.ShutDownDBAsync(DatabasePath, FbShutdownOnlineMode.Full);
                }));
                actionTasks.Add(new ActionTask("Deschidere baza de date.", () =>
                {
                    return FbServer.OnlineDBAsync(DatabasePath, FbShutdownOnlineMode.Normal);
                }));
            }
            // RunActionTasks executes the queued steps in list order against DatabasePath and
            // returns their combined result.
            return await RunActionTasks(actionTasks, DatabasePath, true);
        }
        /// <summary>
        /// Snapshots the clone and target schemas into DataTables, then applies each enabled group
        /// in a fixed order: table structure, views, generators, triggers, functions and
        /// procedures, a trigger retry, and indexes. The same DataTable instances travel between
        /// steps, so marks written by EmptyFunctionsAndProcedures are read later by UpdateFunctions
        /// and UpdateStoredProcedures. tResult is replaced by each step's result, and a step with
        /// Success false ends the method, except for the first trigger pass.
        /// </summary>
        private async Task<TaskResult> UpdateDatabaseObjects()
        {
            NETCore.PrintMessage("Start UpdateDatabaseObjects");
            // TaskResultUpdate is used so each step's LogColor can be passed to OnProgressChanged.
            var tResult = new TaskResultUpdate();
            tResult.Success = true;
            tResult.ExtraData = false;
            FirebirdServer fbServerClona = null;
            // The clone server is resolved again here with the same platform rule, not taken from
            // UpdateDatabaseInternal.
            if (Functions.IsNetCore() || Functions.IsLinux())
            {
                fbServerClona = FbServer;
            }
            else
            {
                fbServerClona = FirebirdServer.GetLocalServer(DatabasePathClona);
            }
            // Both connections take the same arguments except the last flag, which is false for
            // the clone and true for the target. The schema reads use only their connection
            // strings, while the target connection object is also handed to every writing step.
            var fbConnClona = fbServerClona.GetFirebirdConnection(DatabasePathClona, true, 15, null, null, false, false, false);
            var fbConnCurrentDatabase = FbServer.GetFirebirdConnection(DatabasePath, true, 15, null, null, false, false, true);
            // The clone's indexes are read now, but the target's indexes are read only after the
            // earlier groups have run, further down.
            DataTable dtAllTabelsClona = await FirebirdSchema.GetTableNames(fbConnClona.ConnectionString);
            DataTable dtAllColumnsClona = await FirebirdSchema.GetAllFields(fbConnClona.ConnectionString);
            DataTable dtAllIndexesClona = await FirebirdSchema.GetAllIndexes(fbConnClona.ConnectionString);
            DataTable dtAllGeneratorsClona = await FirebirdSchema.GetAllGenerators(fbConnClona.ConnectionString);
            DataTable dtAllTriggersClona = await FirebirdSchema.GetAllTriggers(fbConnClona.ConnectionString);
            DataTable dtAllFunctionsClona = await FirebirdSchema.GetAllFunctions(fbConnClona.ConnectionString);
            DataTable dtAllStoredProceduresClona = await FirebirdSchema.GetAllStoredProcedures(fbConnClona.ConnectionString);
            // The target snapshot is taken once here. Later steps compare against it even after
            // earlier steps changed the database; only the index step reads fresh data.
            DataTable dtAllTabelsOld = await FirebirdSchema.GetTableNames(fbConnCurrentDatabase.ConnectionString);
            DataTable dtAllColumnsOld = await FirebirdSchema.GetAllFields(fbConnCurrentDatabase.ConnectionString);
            DataTable dtAllGeneratorsOld = await FirebirdSchema.GetAllGenerators(fbConnCurrentDatabase.ConnectionString);
            DataTable dtAllTriggersOld = await FirebirdSchema.GetAllTriggers(fbConnCurrentDatabase.ConnectionString);
            DataTable dtAllFunctionsOld = await FirebirdSchema.GetAllFunctions(fbConnCurrentDatabase.ConnectionString);
            DataTable dtAllStoredProceduresOld = await FirebirdSchema.GetAllStoredProcedures(fbConnCurrentDatabase.ConnectionString);
            bool databaseStructureChanged = false;
            // Set when the first trigger pass fails, so a second pass can run after functions and
            // procedures exist.
            bool triggersFailed = false;
            tResult.Success = true;
            tResult.Message = "Actualizare structura tabele.";
            // Each group reports twice: a start message before it, and its own result afterwards,
            // coloured by LogColor.
            OnProgressChanged(tResult);
            if (UpdateObjects.HasFlag(UpdateObjects.Structure) || UpdateObjects.HasFlag(UpdateObjects.All))
            {
                // Adds new tables and columns and alters changed columns. A failure here stops the
                // update before any other group runs.
                tResult = await UpdateStructure(fbConnCurrentDatabase, dtAllTabelsClona, dtAllColumnsClona, dtAllIndexesClona, dtAllTabelsOld, dtAllColumnsOld);
                if (tResult.Success == false)
                {
                    return tResult;
                }
                else
                {
                    databaseStructureChanged |= Functions.ParseBoolObject(tResult.ExtraData);
                }
            }
            else
            {
                tResult.Message = "Sarim peste actualizarea structurii.";
            }
            // The result coming back from UpdateStructure carries its LogColor, which is blue when
            // nothing changed.
            OnProgressChanged(tResult, logColor: tResult.LogColor);
            tResult.Success = true;
            tResult.Message = "Actualizare view-uri.";
            OnProgressChanged(tResult);
            if (UpdateObjects.HasFlag(UpdateObjects.Views) || UpdateObjects.HasFlag(UpdateObjects.All))
            {
                tResult.Message = "Nu a fost implementata momentan.";
                NETCore.PrintMessage(tResult.Message);
            }
            else
            {
                tResult.Message = "Sarim peste actualizarea view-urilor.";
            }
            OnProgressChanged(tResult, logColor: tResult.LogColor);
            tResult.Success = true;
            tResult.Message = "Actualizare generatori.";
            OnProgressChanged(tResult);
            if (UpdateObjects.HasFlag(UpdateObjects.Generators) || UpdateObjects.HasFlag(UpdateObjects.All))
            {
                // Only sequences missing from the target are created here.
                tResult = await UpdateGenerators(fbConnCurrentDatabase, dtAllGeneratorsClona, dtAllGeneratorsOld);
                if (tResult.Success == false)
                {
                    return tResult;
                }
                else
                {
                    databaseStructureChanged |= Functions.ParseBoolObject(tResult.ExtraData);
                }
            }
            else
            {
                tResult.Message = "Sarim peste actualizarea generatorilor.";
            }
            OnProgressChanged(tResult, logColor: tResult.LogColor);
            tResult.Success = true;
            tResult.Message = "Actualizare triggeri.";
            OnProgressChanged(tResult);
            if (UpdateObjects.HasFlag(UpdateObjects.Triggers) || UpdateObjects.HasFlag(UpdateObjects.All))
            {
                tResult = await UpdateTriggers(fbConnCurrentDatabase, dtAllTriggersClona, dtAllTriggersOld);
                // A trigger that calls a function or procedure new in the clone fails here; the
                // triggers are made again once those exist, below.
                triggersFailed = tResult.Success == false;
            }
            else
            {
                tResult.Message = "Sarim peste actualizarea trigerilor.";
            }
            OnProgressChanged(tResult, logColor: tResult.LogColor);
            // Functions and procedures run in three passes over the same DataTables.
            // EmptyFunctionsAndProcedures marks unchanged and deleted routines and installs empty
            // bodies. UpdateFunctions and UpdateStoredProcedures then write the clone's full
            // bodies for everything not marked unchanged.
            if (UpdateObjects.HasFlag(UpdateObjects.FunctionsAndStoredProcedures) || UpdateObjects.HasFlag(UpdateObjects.All))
            {
                tResult.Success = true;
                tResult.Message = "Pregatire functii si proceduri stocate.";
                OnProgressChanged(tResult);
                // This result is reported before its Success check, so a failure message reaches
                // the progress log before the method returns.
                tResult = await EmptyFunctionsAndProcedures(fbConnCurrentDatabase, dtAllFunctionsClona, dtAllStoredProceduresClona, dtAllFunctionsOld, dtAllStoredProceduresOld);
                OnProgressChanged(tResult, logColor: tResult.LogColor);
                if (tResult.Success == false)
                {
                    return tResult;
                }
                tResult.Success = true;
                tResult.Message = "Actualizare functii.";
                OnProgressChanged(tResult);
                tResult = await UpdateFunctions(fbConnCurrentDatabase, dtAllFunctionsClona);
                if (tResult.Success == false)
                {
                    return tResult;
                }
                OnProgressChanged(tResult, logColor: tResult.LogColor);
                tResult.Success = true;
                tResult.Message = "Actualizare proceduri stocate.";
                OnProgressChanged(tResult);
                tResult = await UpdateStoredProcedures(fbConnCurrentDatabase, dtAllStoredProceduresClona);
                if (tResult.Success == false)
                {
                    return tResult;
                }
                OnProgressChanged(tResult, logColor: tResult.LogColor);
            }
            else
            {
                tResult.Message = "Sarim peste actualizarea functiilor si procedurilor.";
            }
            // The retry compares against the original target snapshot, so every trigger that
            // differed is issued again. Because the statements are CREATE OR ALTER, re-issuing the
            // triggers that already succeeded can be repeated. A failure in this pass ends the
            // update.
            if (triggersFailed)
            {
                tResult = await UpdateTriggers(fbConnCurrentDatabase, dtAllTriggersClona, dtAllTriggersOld);
                OnProgressChanged(tResult, logColor: tResult.LogColor);
                if (tResult.Success == false)
                {
                    return tResult;
                }
            }
            // Read only now so the list includes constraints that AddTable created inline.
            // UpdateIndexes then treats matching ones as already present and leaves them alone.
            DataTable dtAllIndexesCurrentDatabase = await FirebirdSchema.GetAllIndexes(fbConnCurrentDatabase.ConnectionString);
            // UPDATE INDEXES
            tResult.Success = true;
            tResult.Message = "Actualizare indexi.";
            OnProgressChanged(tResult);
            // Indexes run last, after every table and column they may refer to has been created.
            if (UpdateObjects.HasFlag(UpdateObjects.Indexes) || UpdateObjects.HasFlag(UpdateObjects.All))
            {
                tResult = await UpdateIndexes(fbConnCurrentDatabase, dtAllIndexesClona, dtAllIndexesCurrentDatabase);
                if (tResult.Success == false)
                {
                    return tResult;
                }
            }
            else
            {
                tResult.Message = "Sarim peste actualizarea indexilor.";
            }
            OnProgressChanged(tResult, logColor: tResult.LogColor);
            tResult.Success = true;
            // The overall success message replaces whatever the last step reported.
            tResult.Message = "Baza de date a fost actualizata cu succes.";
            return tResult;
        }
        /// <summary>
        /// Prepares routines for redefinition in one transaction. A routine counts as unchanged
        /// only if every compared column matches the clone; it is then marked "unchanged" in both
        /// tables and skipped. Every other target routine is emptied, target routines missing from
        /// the clone are dropped, and each clone routine not marked gets a stub. Example: target
        /// F1, F2, F3 and clone F1 (same), F2 (new body), F4 give ALTER F2 empty, ALTER F3 empty,
        /// DROP F3, stub F2, stub F4.
        /// </summary>
        private async Task<TaskResultUpdate> EmptyFunctionsAndProcedures(FbConnection fbConnCurrentDatabase, DataTable dtAllFunctionsClona, DataTable dtAllStoredProceduresClona, DataTable dtAllFunctionsOld, DataTable dtAllStoredProceduresOld)
        {
            var tResult = new TaskResultUpdate();
            List<string> sqlStatements = new List<string>();
            StringBuilder sbStatement = new StringBuilder();
            // Both tables need writable "unchanged" and "delete" columns, because this loop writes
            // marks into them.
            foreach (DataRow drFunctionOld in dtAllFunctionsOld.Rows)
            {
                // Matching is by exact name text, and the first clone row with that name is used.
                DataRow drFunctionClona = dtAllFunctionsClona.Rows.Cast<DataRow>()
                    .Where(drClona => drFunctionOld["function_name"].ToString() == drClona["function_name"].ToString())
                    .FirstOrDefault();
                if (drFunctionClona != null)
                {
                    if (drFunctionOld["return_type"].ToString() == drFunctionClona["return_type"].ToString()
                        && drFunctionOld["input_parameters"].ToString() == drFunctionClona["input_parameters"].ToString()
                        && drFunctionOld["function_body"].ToString() == drFunctionClona["function_body"].ToString())
                    {
                        // AcceptChanges returns the row to the Unchanged state after the mark is
                        // written. The mark is read later in this method and by UpdateFunctions
                        // through the same DataTable.
                        drFunctionOld["unchanged"] = true;
                        drFunctionOld.AcceptChanges();
                        drFunctionClona["unchanged"] = true;
                        drFunctionClona.AcceptChanges();
                        continue;
                    }
                }
                else
                {
                    // A target function missing from the clone is marked for dropping, but it
                    // still falls through to the emptying statement below.
                    drFunctionOld["delete"] = true;
                    drFunctionOld.AcceptChanges();
                }
                // Changed and deleted functions get an empty body with their current signature, so
                // no remaining body calls another routine when the drops and stubs run.
                sbStatement = new StringBuilder();
                sbStatement.Append("ALTER FUNCTION " + drFunctionOld["function_name"].ToString());
                sbStatement.Append(Environment.NewLine + "(" + drFunctionOld["input_parameters"].ToString() + ")");
                sbStatement.Append(Environment.NewLine + " RETURNS " + drFunctionOld["return_type"].ToString());
                sbStatement.Append(Environment.NewLine + " AS BEGIN END");
                sqlStatements.Add(sbStatement.ToString());
            }
            // Procedures use the same scheme as functions, comparing both parameter counts, both
            // parameter lists, the body and procedure_type.
            foreach (DataRow drProcedureOld in dtAllStoredProceduresOld.Rows)
            {
                DataRow drProcedureClona = dtAllStoredProceduresClona.Rows.Cast<DataRow>()
                    .Where(drClona => drProcedureOld["procedure_name"].ToString() == drClona["procedure_name"].ToString())
                    .FirstOrDefault();
                if (drProcedureClona != null)
                {
                    if (drProcedureOld["iparam_count"].ToString() == drProcedureClona["iparam_count"].ToString()
                        && drProcedureOld["input_parameters"].ToString() == drProcedureClona["input_parameters"].ToString()
                        && drProcedureOld["oparam_count"].ToString() == drProcedureClona["oparam_count"].ToString()
                        && drProcedureOld["output_parameters"].ToString() == drProcedureClona["output_parameters"].ToString()
                        && drProcedureOld["procedure_body"].ToString() == drProcedureClona["procedure_body"].ToString()
                        && drProcedureOld["procedure_type"].ToString() == drProcedureClona["procedure_type"].ToString())
                    {
                        drProcedureOld["unchanged"] = true;
                        drProcedureOld.AcceptChanges();
                        drProcedureClona["unchanged"] = true;
                        drProcedureClona.AcceptChanges();
                        continue;
                    }
                }
                else
                {
                    drProcedureOld["delete"] = true;
                    drProcedureOld.AcceptChanges();
                }
                sbStatement = new StringBuilder();
                sbStatement.Append("ALTER PROCEDURE " + drProcedureOld["procedure_name"].ToString());
                // Parameter and RETURNS clauses are written only for non-zero counts. Int32.Parse
                // throws on a count that is not an integer, before any statement is run.
                if (Int32.Parse(drProcedureOld["iparam_count"].ToString()) > 0)
                {
                    sbStatement.Append(Environment.NewLine + "(" + drProcedureOld["input_parameters"].ToString() + ")");
                }
                if (Int32.Parse(drProcedureOld["oparam_count"].ToString()) > 0)
                {
                    sbStatement.Append(Environment.NewLine + " RETURNS (" + drProcedureOld["output_parameters"].ToString() + ")");
                }
                sbStatement.Append(Environment.NewLine + " AS BEGIN SUSPEND; END");
                sqlStatements.Add(sbStatement.ToString());
            }
            // The drops come after every ALTER in the list, functions before procedures.
            foreach (DataRow drOldFunction in dtAllFunctionsOld.Rows)
            {
                if (Functions.ParseBoolObject(drOldFunction["delete"]))
                {
                    sqlStatements.Add("DROP FUNCTION " + drOldFunction["function_name"].ToString());
                }
            }
            foreach (DataRow drOldStoredProcedure in dtAllStoredProceduresOld.Rows)
            {
                if (Functions.ParseBoolObject(drOldStoredProcedure["delete"]))
                {
                    sqlStatements.Add("DROP PROCEDURE " + drOldStoredProcedure["procedure_name"].ToString());
                }
            }
            // Every clone function not marked unchanged, whether changed or new to the target, is
            // created or altered with its clone signature and an empty body. The full bodies
            // written later can then refer to any routine regardless of creation order.
            foreach (DataRow drFunctionClona in dtAllFunctionsClona.Rows)
            {
                if (!Functions.ParseBoolObject(drFunctionClona["unchanged"]))
                {
                    sbStatement = new StringBuilder();
                    sbStatement.Append("CREATE OR ALTER FUNCTION " + drFunctionClona["function_name"].ToString());
                    sbStatement.Append(Environment.NewLine + "(" + drFunctionClona["input_parameters"].ToString() + ")");
                    sbStatement.Append(Environment.NewLine + " RETURNS " + drFunctionClona["return_type"].ToString());
                    sbStatement.Append(Environment.NewLine + " AS BEGIN END");
                    sqlStatements.Add(sbStatement.ToString());
                }
            }
            // Procedure stubs follow the same rule, keeping the clone's parameter clauses and an
            // empty body.
            foreach (DataRow drProcedureClona in dtAllStoredProceduresClona.Rows)
            {
                if (!Functions.ParseBoolObject(drProcedureClona["unchanged"]))
                {
                    sbStatement = new StringBuilder();
                    sbStatement.Append("CREATE OR ALTER PROCEDURE " + drProcedureClona["procedure_name"].ToString());
                    if (Int32.Parse(drProcedureClona["iparam_count"].ToString()) > 0)
                    {
                        sbStatement.Append(Environment.NewLine + "(" + drProcedureClona["input_parameters"].ToString() + ")");
                    }
                    if (Int32.Parse(drProcedureClona["oparam_count"].ToString()) > 0)
                    {
                        sbStatement.Append(Environment.NewLine + " RETURNS (" + drProcedureClona["output_parameters"].ToString() + ")");
                    }
                    sbStatement.Append(Environment.NewLine + " AS BEGIN SUSPEND; END");
                    sqlStatements.Add(sbStatement.ToString());
                }
            }
            // All collected statements run in one transaction and are committed together. With
            // nothing collected, only an empty transaction is committed.
            var fbCommand = fbConnCurrentDatabase.CreateCommand();
            try
            {
                await fbConnCurrentDatabase.OpenConnectionAsync();
                // Wait behaviour makes a statement wait on a lock conflict instead of failing at
                // once.
                fbCommand.Transaction = fbCommand.Connection.BeginTransaction(new FbTransactionOptions() { TransactionBehavior = FbTransactionBehavior.Wait });
                foreach (string sql in sqlStatements)
                {
                    fbCommand.CommandText = sql;
                    await fbCommand.ExecuteNonQueryAsync();
                }
                fbCommand.Transaction.Commit();
            }
            catch (Exception ex)
            {
                tResult.Success = false;
                // The error text includes the command that was running when the exception
                // occurred.
                tResult.Message = "Eroare la stergerea functiilor si procedurilor vechi." + Environment.NewLine + "Command: " + fbCommand.CommandText + Environment.NewLine + Functions.GetFullErrorMessage(ex, true);
                return tResult;
            }
            finally
            {
                // The connection is closed on both the success and the failure path.
                fbConnCurrentDatabase.CloseConnection();
            }
            tResult.Success = true;
            tResult.Message = "Functiile si procedurile vechi au fost pregatite pentru actualizare.";
            return tResult;
        }
        /// <summary>
        /// Walks the clone's tables. A table missing from the target is created whole, with its
        /// inline constraints. For an existing table, each clone column is added when absent or
        /// passed to AlterColumn. Tables and columns that exist only in the target are not touched.
        /// ExtraData ends true when anything was applied, and the first failing call ends the walk
        /// with its result.
        /// </summary>
        private async Task<TaskResultUpdate> UpdateStructure(FbConnection fbConnCurrentDatabase, DataTable dtAllTabelsClona, DataTable dtAllColumnsClona, DataTable dtAllIndexesClona, DataTable dtAllTabelsOld, DataTable dtAllColumnsOld)
        {
            int tableType = 0;
            bool databaseStructureChanged = false;
            string columnName;
            DataRow drOldTableColumn;
            DataTable dtTableColumnsClona;
            DataTable dtTableIndexesClona;
            var tResult = new TaskResultUpdate();
            // tableType comes from table_type and decides in AddTable whether the table is created
            // as a global temporary one.
            foreach (DataRow drTableClona in dtAllTabelsClona.Rows)
            {
                string tableNameClona = drTableClona["table_name"].ToString();
                tableType = Int32.Parse(drTableClona["table_type"].ToString());
                // The rows for one table are filtered from the full column and index snapshots
                // with a Select filter built from the table name.
                dtTableColumnsClona = Functions.CopyToDataTable(dtAllColumnsClona.Select("TABLE_NAME='" + tableNameClona + "'").ToList());
                dtTableIndexesClona = Functions.CopyToDataTable(dtAllIndexesClona.Select("TABLE_NAME='" + tableNameClona + "'").ToList());
                // Whether the table exists is checked against the target snapshot taken before
                // this step.
                if (dtAllTabelsOld.Select("table_name='" + tableNameClona + "'").Length == 0)
                {
                    tResult.Success = true;
                    tResult.Message = "Adaugam tabela " + tableNameClona + ".";
                    OnProgressChanged(tResult, logColor: Color.Blue);
                    // AddTable creates all columns and constraints in one statement, so the
                    // table's columns are not visited afterwards.
                    tResult = await AddTable(fbConnCurrentDatabase, tableNameClona, dtTableColumnsClona, dtTableIndexesClona, tableType);
                    if (tResult.Success == false)
                    {
                        return tResult;
                    }
                    tResult.ExtraData = true;
                    databaseStructureChanged = true;
                    OnProgressChanged(tResult);
                    continue;
                }
                // Only clone columns are iterated, so a column present only in the target is never
                // dropped.
                foreach (DataRow drTableColumnClona in dtTableColumnsClona.Rows)
                {
                    columnName = drTableColumnClona["field_name"].ToString();
                    // The target column is looked up by table and field name, and the first match
                    // is used.
                    drOldTableColumn = dtAllColumnsOld.Select("table_name='" + tableNameClona + "' AND field_name='" + columnName + "'").FirstOrDefault();
                    if (drOldTableColumn == null)
                    {
                        tResult.Success = true;
                        tResult.Message = "Adaugam coloana " + columnName + " in tabela " + tableNameClona;
                        OnProgressChanged(tResult, logColor: Color.Blue);
                        tResult = await AddColumn(fbConnCurrentDatabase, drTableColumnClona);
                        if (tResult.Success == false)
                        {
                            return tResult;
                        }
                        databaseStructureChanged = true;
                        OnProgressChanged(tResult);
                        continue;
                    }
                    tResult.Success = true;
                    // AlterColumn reports through ExtraData whether it actually issued statements,
                    // and that feeds databaseStructureChanged.
                    tResult = await AlterColumn(fbConnCurrentDatabase, drTableColumnClona, drOldTableColumn);
                    if (tResult.Success == false)
                    {
                        return tResult;
                    }
                    databaseStructureChanged |= Functions.ParseBoolObject(tResult.ExtraData);
                    OnProgressChanged(tResult);
                    continue;
                }
            }
            // When nothing changed the message is blue; otherwise LogColor keeps its default
            // value.
            tResult.ExtraData = databaseStructureChanged;
            if (databaseStructureChanged)
            {
                tResult.Message = "Structura tabelelor a fost actualizata cu succes.";
            }
            else
            {
                tResult.Message = "Baza de date nu contine modificari de structura a tabelelor.";
                tResult.LogColor = Color.Blue;
            }
            tResult.Success = true;
            return tResult;
        }
        /// <summary>
        /// Builds one CREATE TABLE from the clone's column rows and constraint rows and runs it as
        /// a script. tableType 4 gives CREATE GLOBAL TEMPORARY TABLE … ON COMMIT PRESERVE ROWS.
        /// tableType 5 gives a global temporary table with no ON COMMIT clause. Any other value
        /// gives a regular table.
        /// </summary>
        private async Task<TaskResultUpdate> AddTable(FbConnection fbConnCurrentDatabase, string tableName, DataTable dtColumnsClona, DataTable dtIndexesClona, int tableType)
        {
            TaskResultUpdate tResult = new TaskResultUpdate();
            List<string> sqlStatements = new List<string>();
            List<string> columnsSchemas = new List<string>();
            foreach (DataRow drColumnClona in dtColumnsClona.Rows)
            {
                columnsSchemas.Add(GetColumnSchema(drColumnClona));
            }
            // Only indexes that have a constraint_type become inline constraints, named by
            // index_name. Plain indexes are left for UpdateIndexes, which runs later.
            if (dtIndexesClona.Rows.Count > 0)
            {
                foreach (DataRow drIndexClona in dtIndexesClona.Select("constraint_type is not null"))
                {
                    columnsSchemas.Add(("CONSTRAINT " + drIndexClona["index_name"].ToString().Trim() + " " + drIndexClona["constraint_type"].ToString().Trim() + "(" + FirebirdSchema.GetQuotedFieldNames(drIndexClona["field_names"].ToString()) + ")").Trim());
                }
            }
            string tableSqlStatement = "CREATE ";
            if (tableType == 4 || tableType == 5)
            {
                tableSqlStatement += "GLOBAL TEMPORARY ";
            }
            // Definitions are joined with a comma and a new line inside the parentheses. For
            // example, two columns and one constraint give three comma-separated lines.
            tableSqlStatement += "TABLE " + tableName + Environment.NewLine + "(" + Environment.NewLine + string.Join("," + Environment.NewLine, columnsSchemas) + Environment.NewLine + ")";
            if (tableType == 4)
            {
                tableSqlStatement += " ON COMMIT PRESERVE ROWS";
            }
            sqlStatements.Add(tableSqlStatement);
            try
            {
                // The single statement is parsed as an FbScript and executed by FbBatchExecution
                // with true passed to Execute. Execute is synchronous, so it runs on a pool thread
                // via Task.Run.
                FbScript fbScriptTable = new FbScript(string.Join(";", sqlStatements));
                fbScriptTable.Parse();
                FbBatchExecution fbeCreateTable = new FbBatchExecution(fbConnCurrentDatabase);
                fbeCreateTable.AppendSqlStatements(fbScriptTable);
                await Task.Run(() =>
                {
                    fbeCreateTable.Execute(true);
                });
            }
            catch (Exception ex)
            {
                // Only the exception's own message is returned here, not the fuller text
                // GetFullErrorMessage gives in other methods.
                tResult.Message = "Eroare la adaugarea tabelei " + tableName + " in baza de date." + Environment.NewLine + ex.Message;
                return tResult;
            }
            tResult.Success = true;
            tResult.Message = "Tabela " + tableName + " a fost adaugata cu succes in baza de date";
            return tResult;
        }
        /// <summary>
        /// Adds one clone column to the target with ALTER TABLE ADD, then fills rows that already
        /// exist with the default.
        /// </summary>
        private async Task<TaskResultUpdate> AddColumn(FbConnection fbConnCurrentDatabase, DataRow drColumnClona)
        {
            TaskResultUpdate tResult = new TaskResultUpdate();
            string tableName = FirebirdSchema.GetQuotedFieldNames(drColumnClona["table_name"].ToString());
            string columnNameClona = FirebirdSchema.GetQuotedFieldNames(drColumnClona["field_name"].ToString());
            object columnDefaultValueClona = drColumnClona["default_value"];
            // A NOT NULL column with no default is refused before any SQL runs, because the rows
            // already in the target would have no value for it.
            if (!Functions.ParseBoolObject(drColumnClona["is_nullable"]) && Functions.IsNullOrDBNull(columnDefaultValueClona))
            {
                tResult.Success = false;
                tResult.Message = "Coloana '" + columnNameClona + "' nu poate fi adaugata in tabela " + tableName + " deoarece este NOT NULL si nu are asociata o valoare default pentru campurile deja existente.";
                return tResult;
            }
            var fbCommand = fbConnCurrentDatabase.CreateCommand();
            try
            {
                // GetColumnSchema already adds DEFAULT and NOT NULL from the clone row.
                fbCommand.CommandText = "ALTER TABLE " + tableName + " ADD " + GetColumnSchema(drColumnClona);
                await fbConnCurrentDatabase.OpenConnectionAsync();
                await fbCommand.ExecuteNonQueryAsync();
                // The backfill runs only when the clone column has a default.
                if (!Functions.IsNullOrDBNull(columnDefaultValueClona))
                {
                    TaskResult tResultProgress = new TaskResult() { Success = true, Message = "Actualizam valoarea DEFAULT pentru coloana nou adaugata." };
                    OnProgressChanged(tResultProgress, logColor: Color.Blue);
                    // The default text is used as an SQL expression exactly as stored. For
                    // example, default_value 0 yields UPDATE <table> SET <column>=0 WHERE <column>
                    // IS NULL, which covers rows that existed before the column.
                    fbCommand.CommandText = "UPDATE " + tableName + " SET " + columnNameClona + "=" + columnDefaultValueClona.ToString().Trim() + " WHERE " + columnNameClona + " IS NULL";
                    await fbCommand.ExecuteNonQueryAsync();
                }
            }
            catch (Exception ex)
            {
                tResult.Success = false;
                tResult.Message = "Eroare la adaugarea coloanei '" + columnNameClona + "' in tabela " + tableName + Environment.NewLine + Functions.GetFullErrorMessage(ex, true);
                return tResult;
            }
            finally
            {
                fbConnCurrentDatabase.CloseConnection();
            }
            // No message is set on success, because UpdateStructure has already reported the
            // column being added.
            tResult.Success = true;
            return tResult;
        }
        /// <summary>
        /// Compares one column between clone and target and queues the statements needed: a type
        /// change, then a default change, then a nullability change. They run in one transaction
        /// that is rolled back on error. Example: target VARCHAR(20) nullable with no default and
        /// clone VARCHAR(50) NOT NULL DEFAULT 'x' give ALTER TYPE VARCHAR(50), SET DEFAULT 'x',
        /// UPDATE … SET col='x' WHERE col IS NULL, SET NOT NULL. ExtraData is true only when
        /// statements ran.
        /// </summary>
        private async Task<TaskResultUpdate> AlterColumn(FbConnection fbConnCurrentDatabase, DataRow drColumnClona, DataRow drColumnOld)
        {
            TaskResultUpdate tResult = new TaskResultUpdate();
            tResult.ExtraData = false;
            string tableName = FirebirdSchema.GetQuotedFieldNames(drColumnClona["table_name"].ToString().Trim());
            string columnName = FirebirdSchema.GetQuotedFieldNames(drColumnClona["field_name"].ToString());
            string fieldTypeClona = drColumnClona["field_type"].ToString().Trim();
            string fieldSubTypeClona = drColumnClona["field_sub_type"].ToString().Trim();
            bool isNullableClona = Functions.ParseBoolObject(drColumnClona["is_nullable"]);
            object defaultValueClona = drColumnClona["default_value"];
            // Int32.Parse throws on a size or scale that is not an integer, before any statement
            // is built.
            int fieldSizeClona = Int32.Parse(drColumnClona["field_size"].ToString());
            int fieldScaleClona = Int32.Parse(drColumnClona["field_scale"].ToString());
            string fieldTypeOld = drColumnOld["field_type"].ToString().Trim();
            string fieldSubTypeOld = drColumnOld["field_sub_type"].ToString().Trim();
            bool isNullableOld = Functions.ParseBoolObject(drColumnOld["is_nullable"]);
            object defaultValueOld = drColumnOld["default_value"];
            int fieldSizeOld = Int32.Parse(drColumnOld["field_size"].ToString());
            int fieldScaleOld = Int32.Parse(drColumnOld["field_scale"].ToString());
            List<string> alterColumnStatements = new List<string>();
            // Any difference in type, subtype, size or scale causes a type change to the clone's
            // field_schema text.
            if (fieldTypeClona != fieldTypeOld || fieldSubTypeClona != fieldSubTypeOld || fieldSizeClona != fieldSizeOld || fieldScaleClona != fieldScaleOld)
            {
                // For this one table and its two named columns, when the target's field_type is
                // "13", the column is dropped and added again instead of altered. That discards
                // the values the column held.
                if (tableName == "DIURNE" && (columnName == "DATA_I" || columnName == "DATA_S") && fieldTypeOld == "13")
                {
                    alterColumnStatements.Add("ALTER TABLE " + tableName + " DROP " + columnName);
                    alterColumnStatements.Add("ALTER TABLE " + tableName + " ADD " + GetColumnSchema(drColumnClona));
                }
                else
                {
                    alterColumnStatements.Add("ALTER TABLE " + tableName + " ALTER " + columnName + " TYPE " + drColumnClona["field_schema"].ToString());
                }
            }
            // Defaults are compared with object.Equals, so two DBNull values count as equal, while
            // string defaults must match exactly, spaces included.
            if (!defaultValueClona.Equals(defaultValueOld))
            {
                alterColumnStatements.Add("ALTER TABLE " + tableName + " ALTER " + columnName + (Functions.IsNullOrDBNull(defaultValueClona) ? " DROP DEFAULT" : " SET DEFAULT " + defaultValueClona.ToString()));
            }
            // The direction of the nullability change decides whether a backfill is needed first.
            if (isNullableClona != isNullableOld)
            {
                if (!isNullableClona)
                {
                    // Before SET NOT NULL, existing nulls are overwritten with the clone's
                    // default. Without a default the method fails here, and none of the queued
                    // statements are run.
                    if (!Functions.IsNullOrDBNull(defaultValueClona))
                    {
                        alterColumnStatements.Add("UPDATE " + tableName + " SET " + columnName + "=" + defaultValueClona.ToString().Trim() + " WHERE " + columnName + " IS NULL");
                    }
                    else
                    {
                        tResult.Success = false;
                        tResult.Message = "Coloana " + columnName + " din tabela " + tableName + " nu a putut fi modificata in NOT NULL, deoarece nu are o valoare default asociata.";
                        return tResult;
                    }
                }
                // A nullable clone column gives DROP NOT NULL; otherwise the statement is SET NOT
                // NULL.
                alterColumnStatements.Add("ALTER TABLE " + tableName + " ALTER " + columnName + (isNullableClona ? " DROP" : " SET") + " NOT NULL");
            }
            // When nothing differs, no connection is opened and ExtraData stays false.
            if (alterColumnStatements.Count == 0)
            {
                tResult.Success = true;
                tResult.ExtraData = false;
                return tResult;
            }
            // The connection is opened outside the try block, so a failure to open propagates to
            // the caller instead of becoming a TaskResultUpdate.
            var fbCommand = fbConnCurrentDatabase.CreateCommand();
            await fbConnCurrentDatabase.OpenConnectionAsync();
            // All queued statements share one transaction, so a failing NOT NULL step also undoes
            // the type and default changes to the same column.
            fbCommand.Transaction = fbCommand.Connection.BeginTransaction();
            try
            {
                foreach (string sql in alterColumnStatements)
                {
                    fbCommand.CommandText = sql;
                    await fbCommand.ExecuteNonQueryAsync();
                }
                fbCommand.Transaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back every statement already run for this column before the error is
                // reported.
                fbCommand.Transaction.Rollback();
                tResult.Success = false; tResult.Message = "Eroare la modificarea coloanei " + columnName + " din tabela " + tableName + "." + Environment.NewLine + Functions.GetFullErrorMessage(ex, true);
                return tResult;
            }
            finally
            {
                fbCommand.CloseConnection();
            }
            tResult.Success = true;
            tResult.ExtraData = true;
            tResult.Message = "Coloana " + columnName + ", din tabela " + tableName + ", a fost modificata.";
            return tResult;
        }
        /// <summary>
        /// Builds a column definition from a schema row: the quoted name, then field_schema, an
        /// optional DEFAULT, and NOT NULL when is_nullable is false. Example: field_schema
        /// NUMERIC(15,2), default_value 0 and is_nullable false give &lt;name&gt; NUMERIC(15,2)
        /// DEFAULT 0 NOT NULL. Used for CREATE TABLE, for ADD column and for the drop-and-add case.
        /// </summary>
        public string GetColumnSchema(DataRow drColoana)
        {
            /*
                FIELD_NAME
                FIELD_POSITION
                FIELD_TYPE
                FIELD_SUB_TYPE
                FIELD_SIZE
                FIELD_SCALE
                FIELD_PRECISION
                IS_NULLABLE
                DEFAULT_VALUE
             */
            string columnSchema = drColoana["field_schema"].ToString().Trim();
            // DBNull.ToString() gives an empty string, so a null default reaches the check as
            // empty text and the DEFAULT clause is left out.
            string defaultValue = drColoana["default_value"].ToString();
            return FirebirdSchema.GetQuotedFieldNames(drColoana["field_name"].ToString()) + " " + columnSchema + (Functions.IsNullOrEmpty(defaultValue) ? "" : " DEFAULT " + defaultValue) + (Functions.ParseBoolObject(drColoana["is_nullable"]) ? "" : " NOT NULL");
        }
        /// <summary>
        /// Makes the target's indexes and constraints match the clone by name. The first pass drops
        /// target entries whose name is absent from the clone. The second pass skips clone indexes
        /// that have an identical target entry, and otherwise drops any same-named target entry and
        /// recreates it from the clone row. Statements are collected first and then run in order on
        /// one open connection, without a transaction started here.
        /// </summary>
        private async Task<TaskResultUpdate> UpdateIndexes(FbConnection fbConnCurrentDatabase, DataTable dtIndexesClona, DataTable dtIndexesOld)
        {
            TaskResultUpdate tResult = new TaskResultUpdate();
            List<string> alterIndexStatements = new List<string>();
            foreach (DataRow drIndexOld in dtIndexesOld.Rows)
            {
                if (dtIndexesClona.Rows.Cast<DataRow>()
                    .Where(drIndexClona => drIndexClona["index_name"].ToString() == drIndexOld["index_name"].ToString())
                    .Select(drIndexClona => 1).Count() == 0)
                {
                    // Constraint-backed entries are dropped by constraint_name through ALTER
                    // TABLE; plain indexes are dropped by index_name.
                    if (!Functions.IsNullOrEmpty(drIndexOld["constraint_type"]))
                    {
                        Functions.AddUniqueItem(alterIndexStatements, "ALTER TABLE " + FirebirdSchema.GetQuotedFieldNames(drIndexOld["table_name"].ToString()) + " DROP CONSTRAINT " + drIndexOld["constraint_name"].ToString().Trim());
                    }
                    else
                    {
                        Functions.AddUniqueItem(alterIndexStatements, "DROP INDEX " + drIndexOld["index_name"].ToString());
                    }
                }
            }
            foreach (DataRow drIndexClona in dtIndexesClona.Rows)
            {
                // Identical means the same name, constraint_type (compared as objects), field list
                // and uniqueness. For example, a unique index whose field list changed from A to
                // A,B is dropped and recreated.
                if (dtIndexesOld.Rows.Cast<DataRow>()
                    .Where(drIndexOld => drIndexOld["index_name"].ToString() == drIndexClona["index_name"].ToString()
                        && drIndexOld["constraint_type"].Equals(drIndexClona["constraint_type"])
                        && drIndexOld["field_names"].ToString() == drIndexClona["field_names"].ToString()
                        && drIndexOld["is_unique"].ToString() == drIndexClona["is_unique"].ToString())
                    .Select(drIndexOld => 1)
                    .FirstOrDefault() == 1)
                {
                    // This message stays whenever at least one index matched. It is replaced by
                    // the final success message only when statements run.
                    tResult.Message = "Baza de date nu contine indexi noi.";
                    tResult.LogColor = Color.Blue;
                    continue;
                }
                if (!Functions.IsNullOrEmpty(drIndexClona["constraint_type"]))
                {
                    // A constraint already present under the clone's constraint_name is dropped
                    // before it is added again with the clone's type and fields.
                    if (dtIndexesOld.Select("constraint_name='" + drIndexClona["constraint_name"].ToString() + "'").Count() > 0)
                    {
                        Functions.AddUniqueItem(alterIndexStatements, "ALTER TABLE " + FirebirdSchema.GetQuotedFieldNames(drIndexClona["table_name"].ToString()) + " DROP CONSTRAINT " + drIndexClona["constraint_name"].ToString().Trim());
                    }
                    Functions.AddUniqueItem(alterIndexStatements, "ALTER TABLE " + FirebirdSchema.GetQuotedFieldNames(drIndexClona["table_name"].ToString()) + " ADD CONSTRAINT " + drIndexClona["constraint_name"].ToString() + " " + drIndexClona["constraint_type"].ToString().Trim() + "(" + FirebirdSchema.GetQuotedFieldNames(drIndexClona["field_names"].ToString()) + ")");
                }
                else
                {
                    if (dtIndexesOld.Select("index_name='" + drIndexClona["index_name"].ToString() + "'").Count() > 0)
                    {
                        Functions.AddUniqueItem(alterIndexStatements, "DROP INDEX " + drIndexClona["index_name"].ToString());
                    }
                    // Expression indexes are created with COMPUTED BY and their stored expression;
                    // the others list their quoted fields.
                    if (!Functions.IsNullOrEmpty(drIndexClona["expression_source"]))
                    {
                        Functions.AddUniqueItem(alterIndexStatements, "CREATE" + (Functions.ParseBoolObject(drIndexClona["is_unique"]) ? " UNIQUE " : " ") + "INDEX " + drIndexClona["index_name"].ToString() + " ON " + FirebirdSchema.GetQuotedFieldNames(drIndexClona["table_name"].ToString()) + " COMPUTED BY " + drIndexClona["expression_source"].ToString());
                    }
                    else
                    {
                        Functions.AddUniqueItem(alterIndexStatements, "CREATE" + (Functions.ParseBoolObject(drIndexClona["is_unique"]) ? " UNIQUE " : " ") + "INDEX " + drIndexClona["index_name"].ToString() + " ON " + FirebirdSchema.GetQuotedFieldNames(drIndexClona["table_name"].ToString()) + "(" + FirebirdSchema.GetQuotedFieldNames(drIndexClona["field_names"].ToString()) + ")");
                    }
                }
            }
            // With nothing to run, no connection is opened.
            if (alterIndexStatements.Count == 0)
            {
                // Message is still empty only when no clone index matched a target one, as when
                // both sides have no indexes.
                if (tResult.Message == "")
                {
                    tResult.Success = true;
                    tResult.Message = "Baza de date nu contine indexi.";
                    tResult.LogColor = Color.Blue;
                }
                else
                {
                    tResult.Success = true;
                }
                return tResult;
            }
            // Statements run one by one without a rollback, so those executed before a failing one
            // are not undone by this method.
            var fbCommand = fbConnCurrentDatabase.CreateCommand();
            try
            {
                await fbConnCurrentDatabase.OpenConnectionAsync();
                foreach (string indexSql in alterIndexStatements)
                {
                    fbCommand.CommandText = indexSql;
                    await fbCommand.ExecuteNonQueryAsync();
                }
            }
            catch (Exception ex)
            {
                tResult.Success = false;
                // The failing command text is appended after the error so the statement can be
                // identified.
                tResult.Message = "Eroare la actualizarea indexilor." + Environment.NewLine + Functions.GetFullErrorMessage(ex, true) + Environment.NewLine + fbCommand.CommandText;
                return tResult;
            }
            finally
            {
                fbCommand.CloseConnection();
            }
            tResult.Success = true;
            tResult.Message = "Indexii au fost actualizati cu succes.";
            return tResult;
        }
        /// <summary>
        /// Creates a sequence for each clone generator name missing from the target. Existing
        /// sequences keep their current values, and those present only in the target stay in place.
        /// Statements run one after another on an open connection and stop at the first error.
        /// </summary>
        private async Task<TaskResultUpdate> UpdateGenerators(FbConnection fbConnCurrentDatabase, DataTable dtGeneratorsClona, DataTable dtGeneratorsOld)
        {
            TaskResultUpdate tResult = new TaskResultUpdate();
            tResult.ExtraData = false;
            List<string> createGeneratorStatements = new List<string>();
            foreach (DataRow drGeneratorClona in dtGeneratorsClona.Rows)
            {
                // Generators are matched by name only.
                if (dtGeneratorsOld.Rows.Cast<DataRow>()
                    .Where(drGeneratorOld => drGeneratorOld["generator_name"].ToString() == drGeneratorClona["generator_name"].ToString())
                    .Select(drGeneratorOld => 1)
                    .FirstOrDefault() == 1)
                {
                    tResult.Message = "Baza de date nu contine generatori noi.";
                    tResult.LogColor = Color.Blue;
                }
                else
                {
                    createGeneratorStatements.Add("CREATE SEQUENCE " + drGeneratorClona["generator_name"].ToString());
                }
            }
            if (createGeneratorStatements.Count == 0)
            {
                tResult.Success = true;
                // The "no new generators" message from the loop takes precedence; the "no
                // generators" text appears only when the loop matched none.
                if (tResult.Message == "")
                {
                    tResult.Message = "Baza de date nu contine generatori.";
                    tResult.LogColor = Color.Blue;
                }
                return tResult;
            }
            var fbCommand = fbConnCurrentDatabase.CreateCommand();
            try
            {
                await fbConnCurrentDatabase.OpenConnectionAsync();
                foreach (string createGeneratorSql in createGeneratorStatements)
                {
                    fbCommand.CommandText = createGeneratorSql;
                    await fbCommand.ExecuteNonQueryAsync();
                    // ExtraData becomes true as soon as one CREATE SEQUENCE succeeds.
                    tResult.ExtraData = true;
                }
            }
            catch (Exception ex)
            {
                tResult.Success = false;
                tResult.Message = "Eroare la crearea generatorilor." + Environment.NewLine + Functions.GetFullErrorMessage(ex, true);
                return tResult;
            }
            finally
            {
                fbCommand.CloseConnection();
            }
            tResult.Success = true;
            tResult.Message = "Generatorii au fost actualizati cu succes.";
            return tResult;
        }
        /// <summary>
        /// Issues CREATE OR ALTER for each clone trigger that has no exact target match on table,
        /// name, body, type and active flag. Triggers present only in the target are left as they
        /// are.
        /// </summary>
        private async Task<TaskResultUpdate> UpdateTriggers(FbConnection fbConnCurrentDatabase, DataTable dtTriggersClona, DataTable dtAllTriggersOld)
        {
            TaskResultUpdate tResult = new TaskResultUpdate();
            List<string> createTriggerStatements = new List<string>();
            // A difference in any one of the five compared columns makes the whole trigger be
            // issued again.
            foreach (DataRow drTriggerClona in dtTriggersClona.Rows)
            {
                if (dtAllTriggersOld.Rows.Cast<DataRow>()
                    .Where(drTriggerOld => drTriggerOld["table_name"].ToString() == drTriggerClona["table_name"].ToString()
                        && drTriggerOld["trigger_name"].ToString() == drTriggerClona["trigger_name"].ToString()
                        && drTriggerOld["trigger_body"].ToString() == drTriggerClona["trigger_body"].ToString()
                        && drTriggerOld["trigger_type"].ToString() == drTriggerClona["trigger_type"].ToString()
                        && drTriggerOld["trigger_active"].ToString() == drTriggerClona["trigger_active"].ToString())
                    .Select(drTriggerOld => 1)
                    .FirstOrDefault() != 1)
                {
                    createTriggerStatements.Add(GetTriggerSchema(drTriggerClona));
                }
            }
            if (createTriggerStatements.Count == 0)
            {
                tResult.Success = true;
                tResult.Message = "Baza de date nu contine trigeri noi.";
                tResult.LogColor = Color.Blue;
                return tResult;
            }
            // Each statement opens and closes the connection for itself. Triggers created before a
            // failure stay in place, and the first failure returns with its error.
            var fbCommand = fbConnCurrentDatabase.CreateCommand();
            foreach (string createTriggerSql in createTriggerStatements)
            {
                fbCommand.CommandText = createTriggerSql;
                try
                {
                    await fbConnCurrentDatabase.OpenConnectionAsync();
                    await fbCommand.ExecuteNonQueryAsync();
                }
                catch (Exception ex)
                {
                    tResult.Success = false;
                    tResult.Message = "Eroare la crearea trigerilor." + Environment.NewLine + Functions.GetFullErrorMessage(ex, true);
                    return tResult;
                }
                finally
                {
                    fbConnCurrentDatabase.CloseConnection();
                }
            }
            tResult.Success = true;
            tResult.Message = "Triggerii au fost actualizati cu succes.";
            return tResult;
        }
        /// <summary>
        /// Assembles CREATE OR ALTER TRIGGER from a trigger row, inserting trigger_type and
        /// trigger_body as stored with no keywords added around them. Example: name TR_A, table T,
        /// active, type BEFORE INSERT, position 0 gives CREATE OR ALTER TRIGGER TR_A FOR &lt;T&gt;
        /// ACTIVE, then BEFORE INSERT POSITION 0, then the body on the next line.
        /// </summary>
        public string GetTriggerSchema(DataRow drTriggerClona)
        {
            /*
            trigger_name
            trigger_type
            trigger_position
            trigger_active
            trigger_inactive
            trigger_body
            table_name
            table_id
            table_type
            trigger_schema
            */
            return "CREATE OR ALTER TRIGGER "
                + drTriggerClona["trigger_name"].ToString().Trim()
                + " FOR "
                + FirebirdSchema.GetQuotedFieldNames(drTriggerClona["table_name"].ToString())
                + (Functions.ParseBoolObject(drTriggerClona["trigger_active"]) ? " ACTIVE " : " INACTIVE ")
                + Environment.NewLine
                + drTriggerClona["trigger_type"].ToString()
                + " POSITION "
                + drTriggerClona["trigger_position"].ToString()
                + Environment.NewLine
                + " " + drTriggerClona["trigger_body"].ToString();
        }
        /// <summary>
        /// Writes the clone's full body for every clone function not marked unchanged by
        /// EmptyFunctionsAndProcedures. Stubs for all of them already exist, so a body may call a
        /// function that is written later in this loop.
        /// </summary>
        private async Task<TaskResultUpdate> UpdateFunctions(FbConnection fbConnCurrentDatabase, DataTable dtAllFunctionsClona)
        {
            TaskResultUpdate tResult = new TaskResultUpdate();
            List<string> functionStatements = new List<string>();
            StringBuilder sbStatement = new StringBuilder();
            // A function marked unchanged keeps its current definition and is skipped.
            foreach (DataRow drFunctionClona in dtAllFunctionsClona.Rows)
            {
                if (!Functions.ParseBoolObject(drFunctionClona["unchanged"]))
                {
                    sbStatement = new StringBuilder();
                    sbStatement.Append("CREATE OR ALTER FUNCTION " + drFunctionClona["function_name"].ToString());
                    sbStatement.Append(Environment.NewLine + "(" + drFunctionClona["input_parameters"].ToString() + ")");
                    sbStatement.Append(Environment.NewLine + " RETURNS " + drFunctionClona["return_type"].ToString());
                    // function_body is appended after AS exactly as stored.
                    sbStatement.Append(Environment.NewLine + " AS " + drFunctionClona["function_body"].ToString());
                    functionStatements.Add(sbStatement.ToString());
                }
            }
            // Each statement opens and closes the connection by itself, and the first failure
            // returns. Functions written before that failure keep their new bodies.
            var fbCommand = fbConnCurrentDatabase.CreateCommand();
            foreach (string createFunctionSql in functionStatements)
            {
                fbCommand.CommandText = createFunctionSql;
                try
                {
                    await fbConnCurrentDatabase.OpenConnectionAsync();
                    await fbCommand.ExecuteNonQueryAsync();
                }
                catch (Exception ex)
                {
                    tResult.Success = false;
                    tResult.Message = "Eroare la actualizarea functiilor." + Environment.NewLine + Functions.GetFullErrorMessage(ex, true);
                    return tResult;
                }
                finally
                {
                    fbConnCurrentDatabase.CloseConnection();
                }
            }
            tResult.Success = true;
            if (functionStatements.Count == 0)
            {
                tResult.Message = "Baza de date nu contine functii noi.";
                tResult.LogColor = Color.Blue;
            }
            else
            {
                tResult.Message = "Functiile au fost actualizate cu succes.";
            }
            return tResult;
        }
        /// <summary>
        /// Writes the clone's full body for every clone procedure not marked unchanged, in the same
        /// way as UpdateFunctions. A failure is also written to the log together with the failing
        /// statement.
        /// </summary>
        private async Task<TaskResultUpdate> UpdateStoredProcedures(FbConnection fbConnCurrentDatabase, DataTable dtAllStoredProceduresClona)
        {
            TaskResultUpdate tResult = new TaskResultUpdate();
            List<string> proceduresStatements = new List<string>();
            StringBuilder sbStatement = new StringBuilder();
            foreach (DataRow drProcedureClona in dtAllStoredProceduresClona.Rows)
            {
                if (!Functions.ParseBoolObject(drProcedureClona["unchanged"]))
                {
                    sbStatement = new StringBuilder();
                    sbStatement.Append("CREATE OR ALTER PROCEDURE " + drProcedureClona["procedure_name"].ToString());
                    // The input clause is omitted when iparam_count is 0, and RETURNS is omitted
                    // when oparam_count is 0, so no empty parentheses are emitted.
                    if (Int32.Parse(drProcedureClona["iparam_count"].ToString()) > 0)
                    {
                        sbStatement.Append(Environment.NewLine + "(" + drProcedureClona["input_parameters"].ToString() + ")");
                    }
                    if (Int32.Parse(drProcedureClona["oparam_count"].ToString()) > 0)
                    {
                        sbStatement.Append(Environment.NewLine + " RETURNS (" + drProcedureClona["output_parameters"].ToString() + ")");
                    }
                    sbStatement.Append(Environment.NewLine + " AS " + drProcedureClona["procedure_body"].ToString());
                    proceduresStatements.Add(sbStatement.ToString());
                }
            }
            var fbCommand = fbConnCurrentDatabase.CreateCommand();
            foreach (string createProcedureSql in proceduresStatements)
            {
                fbCommand.CommandText = createProcedureSql;
                try
                {
                    await fbConnCurrentDatabase.OpenConnectionAsync();
                    await fbCommand.ExecuteNonQueryAsync();
                }
                catch (Exception ex)
                {
                    tResult.Success = false;
                    tResult.Message = "Eroare la actualizarea procedurilor stocate." + Environment.NewLine + Functions.GetFullErrorMessage(ex, true);
                    // Both the error message and the failing statement are written to the log
                    // before the method returns.
                    await Functions.AddToLogAsync(tResult.Message);
                    await Functions.AddToLogAsync(fbCommand.CommandText);
                    return tResult;
                }
                finally
                {
                    fbConnCurrentDatabase.CloseConnection();
                }
            }
            tResult.Success = true;
            if (proceduresStatements.Count == 0)
            {
                tResult.Message = "Baza de date nu contine proceduri noi.";
                tResult.LogColor = Color.Blue;
            }
            else
            {
                tResult.Message = "Procedurile stocate au fost actualizate cu succes.";
            }
            return tResult;
        }
        /// <summary>
        /// Adds LogColor so each step can tell UpdateDatabaseObjects how to colour its result.
        /// </summary>
        public class TaskResultUpdate : TaskResult
        {
            /// <summary>
            /// Steps set Blue when they found nothing to do; otherwise the value stays at the
            /// default Color, which is Color.Empty.
            /// </summary>
            public Color LogColor { get; set; }
        }
    }
}
