/*
 * Runs a maintenance sequence on one Firebird database. It brings the database online, can shut it
 * to single mode, trims every varchar column, recalculates index statistics, and backs up and
 * restores the file before bringing it online again. Each enabled step becomes an ActionTask in a
 * list that is handed to RunActionTasks from the base class, and the public entry point wraps that
 * run in RunTaskAsync. The backup and restore steps share the FirebirdBackup instance through a
 * captured variable, so the restore step reads the BackupFilePath that the backup step produced.
 */
using ControlLibrary2015.Extensions.Database;
using ControlLibrary2015.ZIP;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ControlLibrary2015.Firebird
{
    public class FirebirdOptimization : FirebirdBase
    {
        /// <summary>
        /// These three switches default to true, so a new instance queues every step unless the
        /// caller turns some of them off.
        /// </summary>
        public bool RebuildStatistics { get; set; } = true;
        public bool TrimFields { get; set; } = true;
        public bool ApplyBackupRestore { get; set; } = true;
        /// <summary>
        /// These values are passed to the FirebirdBackup created in the backup step;
        /// FileNameInfoText falls back to "opt" when it is null.
        /// </summary>
        public string? BackupFolder { get; set; }
        public string? BackupFileName { get; set; }  
        public string? FileNameInfoText { get; set; }
        /// <summary>
        /// When true, a shutdown to single mode is queued right after the first online step, and
        /// the last online step reopens the database in normal mode.
        /// </summary>
        public bool CloseDataBaseDuringOperation { get; set; }
      

        /// <summary>
        /// Stores the server and database path on base-class properties that every step reads; no
        /// connection is opened here.
        /// </summary>
        public FirebirdOptimization(FirebirdServer fbServer, string databasePath) : base()
        {
            FbServer = fbServer;
            DatabasePath = databasePath;
        }

        /// <summary>
        /// Public entry point: the internal sequence runs through RunTaskAsync with a Romanian
        /// caption, and its TaskResult is returned unchanged.
        /// </summary>
        public async Task<TaskResult> OptimizeDatabaseAsync()
        {
            TaskResult tResult =   new TaskResult(); tResult.Success = true; 
            CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
            return await RunTaskAsync(() => OptimizeDatabaseInternalAsync(), "Optimizare baza de date.");
        }

        /// <summary>
        /// Builds the step list from the flags in the order open, optional shutdown, trim,
        /// statistics, backup, restore, open, and runs it against DatabasePath. The list starts and
        /// ends with an online step in normal mode, so with every flag off the run only opens the
        /// database.
        /// </summary>
        private async Task<TaskResult> OptimizeDatabaseInternalAsync()
        {
            List<ActionTask> lActionTasks = new List<ActionTask>();

            lActionTasks.Add(new ActionTask("Deschidere baza de date",
                () => FbServer.OnlineDBAsync(DatabasePath, FbShutdownOnlineMode.Normal)));

            if (CloseDataBaseDuringOperation)
            {
                lActionTasks.Add(new ActionTask("Inchidere baza de date",
                () => FbServer.ShutDownDBAsync(DatabasePath, FbShutdownOnlineMode.Single)));
            }            

            if (TrimFields)
            {
                lActionTasks.Add(
                   new ActionTask("Optimizare tabele", () => TrimFieldsInternal()));
            }
            if (RebuildStatistics)
            {
                lActionTasks.Add(
                    new ActionTask("Actualizare indexi tabele", () => RebuildStatisticsInternal()));
            }
            if (ApplyBackupRestore)
            {
                // Declared outside both lambdas so that the restore step can read the path
                // produced by the backup step; it holds no object until the backup step has run.
                FirebirdBackup? fbBackup = null;
                lActionTasks.Add(
                    new ActionTask("Salvare baza de date", 
                        async () =>
                        {
                            
                            fbBackup = new FirebirdBackup(FbServer, DatabasePath, BackupFolder, FileNameInfoText ??"opt");
                            fbBackup.BackupFileName = BackupFileName;
                            fbBackup.ShowProgress = false;
                            // The .fbk file is kept after zipping because the restore step below
                            // restores from BackupFilePath and then deletes that file itself.
                            fbBackup.DeleteFbkAfterZip = false;
                            fbBackup.AssignSmallProgressChanged(this);
                            return await fbBackup.BackupDatabaseAsync();
                        }
                    )
                );

                lActionTasks.Add(
                    new ActionTask("Restaurare baza de date", 
                        async () => 
                        {
                            TaskResult tResult = new TaskResult(); tResult.Success = true;
                            string backupFilePath = fbBackup.BackupFilePath;
                            FirebirdRestore fbRestore = new FirebirdRestore(FbServer, DatabasePath, backupFilePath);
                            fbRestore.ShowProgress = false;
                            fbRestore.AssignSmallProgressChanged(this);
                            tResult = await fbRestore.RestoreDatabaseAsync();

                            // The deletion of the backup file is reported only as progress; a
                            // failure here leaves tResult, the restore result, unchanged.
                            TaskResult mResult = new TaskResult(); mResult.Success = true;
                            mResult.Message = "Stergere fisiere temporare.";
                            OnProgressChanged(mResult);
                            //stergem fisierul de restaurare
                            try { File.Delete(backupFilePath); }
                            catch (Exception ex)
                            {
                                mResult.Message = "Eroare la stergerea fisierului " + backupFilePath + "." + Environment.NewLine + Functions.GetFullErrorMessage(ex);
                                OnProgressChanged(mResult);
                            }

                            return tResult;
                        }
                    )
                );

            }
            // Reopens the database in normal mode as the last step, which undoes the single-mode
            // shutdown when that step was queued.
            lActionTasks.Add(new ActionTask("Deschidere baza de date",
                () => FbServer.OnlineDBAsync(DatabasePath, FbShutdownOnlineMode.Normal)));

            return await RunActionTasks(lActionTasks, DatabasePath);
        }

        /// <summary>
        /// Reads every varchar column from the schema, groups the rows by table, and runs one
        /// UPDATE per table that sets each column to its TRIM value. For a table with columns A and
        /// B, the statement is UPDATE table SET quoted A = TRIM(quoted A),quoted B = TRIM(quoted
        /// B), and the table name is inserted unquoted.
        /// </summary>
        internal async Task<TaskResult> TrimFieldsInternal()
        {
            TaskResult tResult = new TaskResult(); tResult.Success = true;

            AddUCProgress(() => { UC_Progress.panel_ExtraProgress.Visible = true; UC_Progress.lbl_ExtraProgress.Text = "Citire campuri din baza de date."; });
            DataTable dtVarCharFields = await FirebirdSchema.GetAllVarcharFields(FbServer.GetFirebirdConnection(DatabasePath, true, 15).ConnectionString);

            var groupTables = from drColumn in dtVarCharFields.AsEnumerable()
                              group drColumn by drColumn["table_name"] into gTabels
                              select new
                              {
                                  TableName = gTabels.Key.ToString(),
                                  Columns = (from a in gTabels select a["field_name"].ToString()).ToList()
                              };

            // Keyed by table name; the keys come from a group-by, so Add never meets a duplicate.
            Dictionary<string, string> trimStatements = new Dictionary<string, string>();

            foreach (var item in groupTables)
            {
                List<string> lCustomColumns = new List<string>();
                foreach (var column in item.Columns)
                {
                    lCustomColumns.Add(FirebirdSchema.GetQuotedFieldNames(column) + " = TRIM(" + FirebirdSchema.GetQuotedFieldNames(column) + ")");
                }
                trimStatements.Add(item.TableName, $"UPDATE {item.TableName} SET " + string.Join(",", lCustomColumns));
            }

            // The extra progress bar counts tables, with one step for each UPDATE statement.
            AddUCProgress(() => { UC_Progress.progressBarEx_ExtraProgress.Maximum = trimStatements.Count; });

            FbConnection fbConnection = FbServer.GetFirebirdConnection(DatabasePath);
            // One command and one connection are reused for every statement, and the finally block
            // closes them whether or not a statement fails.
            FbCommand fbCommand = fbConnection.CreateCommand();
            try
            {

                await fbCommand.Connection.OpenConnectionAsync();
                // This is a float so that i divided by the table count gives a fraction from 0 to below 1
                // rather than integer division. With 4 tables the values are 0, 0.25, 0.5 and
                // 0.75.
                float i = 0;
                foreach (var trimStatement in trimStatements)
                {
                    tResult.Message = "Optimizare tabela " + trimStatement.Key.ToString();
                    AddUCProgress(() => { UC_Progress.lbl_ExtraProgress.Text = tResult.Message; UC_Progress.progressBarEx_ExtraProgress.Value = i; });
                    OnProgressChanged(tResult, i / trimStatements.Count);
                    i++;

                    fbCommand.CommandText = trimStatement.Value;
                    await fbCommand.ExecuteNonQueryAsync();
                    
                }
            }
            catch (Exception ex)
            {
                // The first failing UPDATE stops the loop; tables already updated keep their
                // trimmed values, and the error text becomes the result message.
                tResult.Success = false;
                tResult.Message = "Eroare la optimizrea campurilor." + Environment.NewLine + Functions.GetFullErrorMessage(ex);
                return tResult;
            }
            finally
            {
                fbCommand.CloseConnection();
            }

            tResult.Success = true;
            tResult.Message = "Campurile au fost optimizate.";
            return tResult;
        }
        /// <summary>
        /// Lists the user indexes (system flag 0) with their tables, groups them by table, and
        /// issues SET STATISTICS INDEX for each one, which makes Firebird recompute the selectivity
        /// that its optimizer uses. Unlike the trim step, this method has no catch, so a failing
        /// statement propagates to the caller.
        /// </summary>
        internal async Task<TaskResult> RebuildStatisticsInternal()
        {
            TaskResult tResult = new TaskResult(); tResult.Success = true;

            AddUCProgress(() => { UC_Progress.panel_ExtraProgress.Visible = true; UC_Progress.lbl_ExtraProgress.Text = "Citire indexi baza de date."; });
            FbConnection fbConnection = FbServer.GetFirebirdConnection(DatabasePath);
            FbCommand fbCommand = fbConnection.CreateCommand();
            fbCommand.CommandText = @"SELECT RDB$INDEX_NAME as index_name, RDB$RELATION_NAME as relation_name FROM RDB$INDICES WHERE RDB$SYSTEM_FLAG=0 ORDER BY RDB$RELATION_NAME";
            DataTable dtIndexes = new DataTable();

            await fbCommand.Connection.OpenConnectionAsync();
            Functions.LoadUsingDataAdapter(dtIndexes, fbCommand, LoadOption.Upsert);
            // The reading connection is closed after loading and then reopened below for the
            // statistics statements.
            fbCommand.Connection.CloseConnection();

            var groupByTable = from drIndex in dtIndexes.AsEnumerable()
                                 group drIndex by drIndex["relation_name"] into gIndexes
                                 select new
                                 {
                                     // Names are trimmed because the RDB$ system columns are
                                     // fixed-width CHAR fields padded with spaces, and the padded
                                     // names would otherwise end up in the SET STATISTICS text.
                                     TableName = gIndexes.Key.ToString().Trim(),
                                     Indexes = (from a in gIndexes select a["index_name"].ToString().Trim()).ToList()
                                 };

            AddUCProgress(() => { UC_Progress.progressBarEx_ExtraProgress.Maximum = groupByTable.Count(); });
            await fbCommand.Connection.OpenConnectionAsync();
            float i = 0;

            foreach (var table in groupByTable)
            {
                tResult.Message = "Actualizare indexi pentru tabela " + table.TableName;
                AddUCProgress(() => { UC_Progress.lbl_ExtraProgress.Text =  tResult.Message; UC_Progress.progressBarEx_ExtraProgress.Value = i; });
                // Progress is reported per table, not per index; with 3 tables the fractions are
                // 0, 0.33 and 0.67.
                OnProgressChanged(tResult, i / groupByTable.Count());
                i++;
                foreach (var index in table.Indexes)
                {
                    fbCommand.CommandText = "SET STATISTICS INDEX " + index;
                    await fbCommand.ExecuteNonQueryAsync();                   
                }
            }
            fbConnection.CloseConnection();          

            tResult.Success = true;
            tResult.Message = "Indexii au fost actualizati cu succes.";
            return tResult;
        }

    }
}
