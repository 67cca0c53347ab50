/*
 * Moves a Firebird database from a source server to a destination server by backing it up on the
 * source and restoring it on the destination, reporting progress through the base class.
 * MigrateDatabase fills in a local source server when none was given, stops if there is no
 * destination, and stops with success when the destination says no migration is needed.
 * MigrateDatabaseInternal then queues named steps: prepare or shut down, back up, restore, and
 * bring online. These steps share local variables captured by their lambdas (working file name,
 * backup path, restore flag), so each relies on values set by the steps before it.
 */
using FirebirdSql.Data.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.IO;

namespace ControlLibrary2015.Firebird
{
    /// <summary>
    /// The fixed Guid and ProgId are what COM clients use to find this class, and AutoDual exposes
    /// its public members to them.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("C4CC2668-924C-40F7-B38F-9FF5CF64788F")]
    [ProgId("ControlLibrary2015.Firebird.FirebirdMigration")]
    public class FirebirdMigration : FirebirdBase
    {
        /// <summary>
        /// The server the backup is restored onto. The inherited FbServer is the source.
        /// </summary>
        public FirebirdServer FbDestinationServer { get; set; }

        /// <summary>
        /// The destination comes first and the source second. The source may be null and is then
        /// resolved in MigrateDatabase.
        /// </summary>
        public FirebirdMigration(FirebirdServer fbDestinationServer, FirebirdServer fbSourceServer,
            string databasePath, string backupFolder)
        {
            this.FbServer = fbSourceServer;
            this.FbDestinationServer = fbDestinationServer;
            this.DatabasePath = databasePath;
            this.BackupFolder = backupFolder;
        }

        /// <summary>
        /// Pregatire baza de date pentru migrare si migrare.
        /// </summary>
        public async Task<TaskResult> MigrateDatabase()
        {
            TaskResult tResult = new TaskResult();

            // Only the source has a fallback, a local server found from the database path. A null
            // destination ends the call with a failure result.
            if (this.FbServer == null)
                this.FbServer = FirebirdServer.GetLocalServer(DatabasePath);

            if (this.FbDestinationServer == null)
            {
                tResult.Success = false;
                tResult.Message = "Nu ati transmis serverul catre care se face migrarea.";
                return tResult;
            }

            // The destination is asked about the same path; when it reports no need, the call
            // returns success and no file is touched.
            if (!this.FbDestinationServer.NeedsMigration(DatabasePath))
            {
                tResult.Success = true;
                tResult.Message = "Baza de date este deja migrata.";
                return tResult;
            }

            // RunTaskAsync runs the whole step pipeline under the given label.
            tResult = await RunTaskAsync(() => { return MigrateDatabaseInternal(); }, "Migrare baza de date.");
            return tResult;
        }


        /// <summary>
        /// Salvare pe serverul curent (sursa), restaurare pe firebirdDestinationServer si deschidere baza de date.
        /// </summary>
        private async Task<TaskResult> MigrateDatabaseInternal()
        {
            // Steps run in the order they are added here and are handed together to
            // RunActionTasks.
            List<ActionTask> invokeActions = new List<ActionTask>();

            // Starts as the original path. Local preparation replaces it with the renamed file, so
            // later steps always back up and clean up the file that currently holds the data.
            string dbFileName = DatabasePath;
            string backupFilePath = "";
            bool succesRestore = false;

            //pregatire db pentru migrare
            if (!this.FbServer.IsRemoteServer)
            {
                // For a local source the file is renamed and reopened; on success the step's
                // Message carries the new file name.
                invokeActions.Add(new ActionTask("Pregatire baza de date", async () =>
                {
                    TaskResult tResult = await PrepareLocalDatabaseForMigration();
                    if (tResult.Success)
                        dbFileName = tResult.Message;
                    return tResult;
                }));
            }
            else
            {
                // For a remote source the file cannot be renamed from here, so the database is
                // only fully shut down under its own path.
                invokeActions.Add(new ActionTask("Inchidere baza de date", () => { return FbServer.ShutDownDBAsync(DatabasePath, FbShutdownOnlineMode.Full); }));
            }
            invokeActions.Add(new ActionTask("Salvare baza de date", async () =>
            {
                TaskResult tResult = new TaskResult();
                // The backup reads dbFileName on the source. Its BackupFilePath is passed to the
                // restore step through the captured backupFilePath.
                FirebirdBackup fbBackup = new FirebirdBackup(FbServer, dbFileName, BackupFolder, "Migrare");
                fbBackup.DeleteFbkAfterZip = false;
                fbBackup.AssignSmallProgressChanged(this);
                tResult = await fbBackup.BackupDatabaseAsync();

                if (!tResult.Success)
                {
                    //local nu are rost sa deschid eu baza de date aici. 
                    if (!FbServer.IsRemoteServer)
                        await Task.Run(() =>
                        {
                            // Local rollback: if the renamed copy exists, whatever sits at the
                            // original path is deleted and the copy is moved back under the
                            // original name.
                            if (System.IO.File.Exists(dbFileName))
                            {
                                System.IO.File.Delete(DatabasePath);
                                System.IO.File.Move(dbFileName, DatabasePath);
                            }
                        });

                    // The failure is reported with progress 0 and returned as this step's result.
                    tResult.Message = "Eroare salvare baza de date." + Environment.NewLine + tResult.Message;
                    OnProgressChanged(tResult, 0f);
                    return tResult;
                }
                else
                    backupFilePath = fbBackup.BackupFilePath;

                return tResult;
            }));
            invokeActions.Add(new ActionTask("Restaurare baza de date", async () =>
            {
                TaskResult tResult = new TaskResult();
                // The restore target uses the same DatabasePath as the source, now on the
                // destination server.
                FirebirdRestore fbRestore = new FirebirdRestore(FbDestinationServer, DatabasePath, backupFilePath);
                fbRestore.AssignSmallProgressChanged(this);
                tResult = await fbRestore.RestoreDatabaseAsync();

                if (!tResult.Success)
                {
                    //local nu are rost sa deschid eu baza de date aici. 
                    if (!FbServer.IsRemoteServer)
                        await Task.Run(() =>
                        {
                            if (System.IO.File.Exists(dbFileName))
                            {
                                System.IO.File.Delete(DatabasePath);
                                System.IO.File.Move(dbFileName, DatabasePath);
                            }
                        });

                    tResult.Message = "Baza de date nu a putut fi restaurata." + Environment.NewLine + tResult.Message;
                    OnProgressChanged(tResult, 0f);
                }


                // The backup file is deleted whether the restore succeeded or not. succesRestore
                // tells the next step which server to bring online.
                System.IO.File.Delete(backupFilePath);
                succesRestore = tResult.Success;

                return tResult;
            }));

            // deschidere baza de date
            invokeActions.Add(new ActionTask("Deschidere baza de date", async () =>
            {
                TaskResult tResult = new TaskResult();
                // After a good restore the destination copy is opened; otherwise the source is put
                // back online at the original path.
                if (succesRestore)
                    tResult = await FbDestinationServer.OnlineDBAsync(DatabasePath, FbShutdownOnlineMode.Normal);
                else
                    tResult = await FbServer.OnlineDBAsync(DatabasePath, FbShutdownOnlineMode.Normal);


                // For a remote source both names are equal, so nothing is deleted. For a local one
                // the timestamped working copy is removed.
                if (dbFileName != DatabasePath)
                    System.IO.File.Delete(dbFileName);

                return tResult;
            }));

            return await RunActionTasks(invokeActions, DatabasePath);
        }

        /// <summary>
        /// Pregatire baza de date pentru migrare. Se fac urmatoarele actiuni
        /// 1. Inchidere baza de date
        /// 2. Redenumirea bazei de date adaugand numele bazei de date + dataora
        /// 3. Redeschidere baza de date sub noul nume, cu extensia .fdb
        /// </summary>
        /// <returns>returneaza string cu numele noii baze de date. In campul Success se gasese true, daca baza de date a putut fi redenumita.</returns>
        private async Task<TaskResult> PrepareLocalDatabaseForMigration()
        {
            // Returns either a failure with a message or success with the renamed file path in
            // Message.
            TaskResult tResult = new TaskResult();

            bool exists = await Task.Run(() => { return File.Exists(DatabasePath); });

            if (!exists)
            {
                tResult.Success = false;
                tResult.Message = "Fisierul " + DatabasePath + " nu exista.";
                return tResult;
            }

            tResult.Success = true;
            tResult.Message = "Inchidere baza de date.";
            OnProgressChanged(tResult, 0f);

            // A full shutdown comes first so the file is not in use when it is moved.
            tResult = await Task.Run(() => { return FbServer.ShutDownDBAsync(DatabasePath, FbShutdownOnlineMode.Full); });

            if (!tResult.Success)
            {
                tResult.Message = "Eroare inchidere baza de date." + Environment.NewLine + tResult.Message;
                return tResult;
            }

            string _dbName = Path.GetFileNameWithoutExtension(DatabasePath);
            // Builds a name such as shop.gdb → shop_<day-month-year_hour-minute-second>.fdb in the
            // same folder, so the extension always becomes .fdb.
            string dbFileName = Path.Combine(Path.GetDirectoryName(DatabasePath), _dbName + "_" + DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss") + ".fdb");

            try
            {
                tResult.Success = true;
                tResult.Message = "Redenumire baza de date curenta.";
                OnProgressChanged(tResult, 0f);

                // A failed move returns both paths and the exception text, and the database stays
                // shut down.
                await Task.Run(() => { File.Move(DatabasePath, dbFileName); });
            }
            catch (Exception ex)
            {
                tResult.Success = false;
                tResult.Message = "Eroare redenmire baza de date  " + DatabasePath + " in " + dbFileName + "." + Environment.NewLine + ex.Message;
                return tResult;
            }

            tResult.Success = true;
            tResult.Message = "Redeschidere baza de date.";
            OnProgressChanged(tResult, 0f);

            // The renamed file is brought online so the backup step can read it from the server.
            tResult = await Task.Run(() => { return FbServer.OnlineDBAsync(dbFileName, FbShutdownOnlineMode.Normal); });

            if (!tResult.Success)
            {
                tResult.Message = "Eroare redeschidere baza de date " + dbFileName + "." + Environment.NewLine + tResult.Message;
                // The error is logged before the file is moved back under its original name. If
                // that move throws, its message replaces the logged one.
                await Functions.AddToLogAsync(tResult.Message);

                try
                {
                    await Task.Run(() => { File.Move(dbFileName, DatabasePath); });
                }
                catch (Exception ex)
                {
                    tResult.Success = false;
                    tResult.Message = ex.Message;
                    return tResult;
                }
                return tResult;
            }

            // MigrateDatabaseInternal reads this Message into dbFileName.
            tResult.Success = true;
            tResult.Message = dbFileName;
            return tResult;
        }
    }
}
