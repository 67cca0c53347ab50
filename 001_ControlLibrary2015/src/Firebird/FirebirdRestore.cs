/*
 * Restores a Firebird database from a file that may be a Firebird backup, a zip archive or a plain
 * .fdb copy. RestoreDatabaseAsync checks its inputs and then runs RestoreDatabaseInternalAsync,
 * which queues these steps: check server components, shut the database down, unzip if needed,
 * restore, and bring the database online. The restore step either swaps in an .fdb file directly
 * or creates a second FirebirdRestore on the extracted file. That second instance calls
 * RestoreLocalDatabase, which restores to a side file and moves it over the database, or
 * RestoreRemoteDatabase, which streams the backup to the server. Progress values come from the
 * verbose service output or from the stream position.
 */
using ControlLibrary2015.Extensions.Database;
using ControlLibrary2015.ZIP;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.AccessControl;
using System.Threading.Tasks;

namespace ControlLibrary2015.Firebird
{
    public class FirebirdRestore : FirebirdBase
    {
        #region Properties
        /// <summary>
        /// Full path of the file to restore from; after unzipping, the nested restore receives the
        /// path of the extracted file here instead.
        /// </summary>
        public string BackupFileName { get; set; }

        #endregion

        #region Fields
        /// <summary>
        /// Fragments of verbose restore output, listed in the order the service emits them; the
        /// index of the first fragment found in an output line becomes ProgressValue. With 16
        /// entries the maximum is 15, and a line containing "restoring data" sets the value to 6.
        /// </summary>
        internal List<string> restoreLines = new List<string>
        {
            "created database","started transaction", "restoring domain", "restoring table", "restoring generator", "restoring stored procedure",
            "restoring data", "restoring trigger", "restoring privilege", "creating indexes", "fixing views dbkey length","updating ownership of packages, procedures and tables",
            "adding missing privileges", "adjusting system generators", "finishing, closing, and going home", "adjusting the ONLINE and FORCED WRITES flags"
        };
        #endregion

        #region Constructors
        /// <summary>
        /// Stores the server, the target database path and the backup path; nothing is validated
        /// until RestoreDatabaseAsync runs.
        /// </summary>
        public FirebirdRestore(FirebirdServer fbServer, string databasePath, string backupFileName) : base()
        {
            FbServer = fbServer;
            DatabasePath = databasePath;
            BackupFileName = backupFileName;
        }

        #endregion

        #region Methodes       
        /// <summary>
        /// Rejects a null server or an empty backup path with a reported failure before any step is
        /// queued, then runs the internal restore under RunTaskAsync.
        /// </summary>
        public async Task<TaskResult> RestoreDatabaseAsync()
        {
            TaskResult tResult = new TaskResult();
            if (FbServer == null)
            {
                tResult.Success = false; tResult.Message = "Nu ati transmis serverul bazei de date.";
                OnProgressChanged(tResult);
                return tResult;
            }
            if(Functions.IsNullOrEmpty(BackupFileName))
            {
                tResult.Success = false; tResult.Message = "Nu ati transmis arhiva din care se face restaurarea.";
                OnProgressChanged(tResult);
                return tResult;
            }
            tResult = await RunTaskAsync(() => RestoreDatabaseInternalAsync(), "Restaurare baza de date.");
            return tResult;
        }

        internal async Task<TaskResult> RestoreDatabaseInternalAsync()
        {
            TaskResult tResult = new TaskResult();
            // This fallback is reached only when the internal method is called without the checks
            // in RestoreDatabaseAsync.
            if (FbServer == null)
                FbServer = FirebirdServer.Firebird3;

            List<ActionTask> lActionTasks = new List<ActionTask>();

            bool isRemoteServer = FbServer.IsRemoteServer;

            // Checking or installing the server components applies only to a local server under
            // .NET Framework on Windows.
            if (!isRemoteServer && !Functions.IsNetCore() && !Functions.IsLinux())
            {
                lActionTasks.Add(new ActionTask("Verificare componente Firebird",
                    async () =>
                    {
                        TaskResult tResult = new TaskResult();
                        // A failed check keeps its Success value, but its message is replaced by
                        // one naming the server version; the major and minor numbers are joined
                        // without a separator, so 3 and 0 give 30.
                        tResult = await new FirebirdServerHelper(FbServer).StartOrInstallServerComponents(null);
                        if (!tResult.Success)
                            tResult.Message = "Componentele serverului Firebird " + FbServer.MajorVersion.ToString() + FbServer.MinorVersion.ToString() + " nu au putut fi instalate.";
                        return tResult;
                    }
                ));
            }

            // Locally, the shutdown is queued only when the database file exists, because a fresh
            // restore has nothing to close. For a remote server the file cannot be checked from
            // here, so the full-mode shutdown is always queued.
            if (!isRemoteServer)
            {
                if(File.Exists(DatabasePath))
                    lActionTasks.Add(new ActionTask("Inchidere baza de date", () => FbServer.ShutDownDBAsync(DatabasePath, FbShutdownOnlineMode.Full))); 
            }
            else
            {
                lActionTasks.Add(new ActionTask("Inchidere baza de date", () => FbServer.ShutDownDBAsync(DatabasePath, FbShutdownOnlineMode.Full))); 
            }

            string restoredFileName = BackupFileName;
            bool isZip = false;
            // Zip detection uses Ionic.Zip and runs only outside .NET Core; otherwise isZip stays
            // false, and the file goes straight to the restore step.
            if (!Functions.IsNetCore())
            {
                isZip = Ionic.Zip.ZipFile.IsZipFile(BackupFileName);
            }

            #region Zip
            string restorePath = null;
            if (isZip)
            {
                lActionTasks.Add(new ActionTask("Extragere fisier din arhiva",
                    async () =>
                    {
                        ZipFileEx zUnzip = new ZipFileEx();
                        zUnzip.ShowProgress = false;
                        zUnzip.AssignSmallProgressChanged(this);
                        // Extracts into a folder next to the database that is named after the
                        // archive: database C:\db\shop.fdb and archive D:\bk\shop.zip give
                        // C:\db\shop. The message of the unzip result is then used as the path of
                        // the extracted file that the restore step works from.
                        restorePath = Path.Combine(Path.GetDirectoryName(DatabasePath), Path.GetFileNameWithoutExtension(BackupFileName));
                        tResult = await zUnzip.UnZipAsync(BackupFileName, restorePath, true);
                        restoredFileName = tResult.Message;
                        return tResult;
                    }
                ));
            }
            #endregion            

            lActionTasks.Add(new ActionTask("Restaurare baza de date" + (isRemoteServer ? " remote." : "."),
               async () =>
               {
                TaskResult tResultRestore = new TaskResult(); 
                   tResultRestore.Success = true;
                   // An .fdb file is already a database, so it is first opened to confirm it is
                   // valid; the current database is then deleted and the file moved into its
                   // place. Any other extension goes through a Firebird restore.
                   if(restoredFileName.ToLower().EndsWith(".fdb"))
                   {
                       //se verifica inainte daca fisierul fdb este valid
                       TaskResult tResultOpenFdb = await FbServer.OnlineDBAsync(restoredFileName, FbShutdownOnlineMode.Normal);
                       if (!tResultOpenFdb.Success)
                       {
                           OnProgressChanged(tResultOpenFdb);
                           return tResultOpenFdb;
                       }
                       //stergem baza de date
                       try
                       {
                           if (File.Exists(DatabasePath))
                               File.Delete(DatabasePath);
                       }
                       catch (Exception ex)
                       {
                           tResult.Success = false;
                           tResult.Message = ex.Message;
                           OnProgressChanged(tResult);
                           return tResult;
                       }                           

                       //mutam fisierul fdb
                       try
                       {
                           File.Move(restoredFileName, DatabasePath);
                       }
                       catch (Exception ex)
                       {
                           tResult.Success = false; 
                           tResult.Message = ex.Message;
                           OnProgressChanged(tResult);
                           return tResult;
                       }     

                   }
                   else
                   {
                        // A nested restore handles the extracted or original backup; it reports
                        // progress through this instance and picks the local or remote route from
                        // the server type.
                        FirebirdRestore firebirdRestore = new FirebirdRestore(FbServer, DatabasePath, restoredFileName);
                        firebirdRestore.ShowProgress = false;
                        firebirdRestore.AssignSmallProgressChanged(this);
                        if (!isRemoteServer)
                        {
                            tResultRestore = await firebirdRestore.RestoreLocalDatabase();
                        }
                        else
                        {
                            tResultRestore = firebirdRestore.RestoreRemoteDatabase();
                        }
                   }
                   if(!tResultRestore.Success)
                    {
                        OnProgressChanged(tResultRestore);
                        return tResultRestore;
                    }
                   if (isZip)
                   {
                       TaskResult tResultDelete = new TaskResult(); tResultDelete.Success = true;
                       tResultDelete.Message = "Stergere fisiere temporare.";
                       OnProgressChanged(tResultDelete);
                       //stergem fisierele temporare daca sunt diferite de folderul bazei de date
                       try
                       {
                           // The extraction folder is removed only when it differs, compared
                           // case-insensitively, from the database folder, so a restore never
                           // deletes the folder that holds the database.
                           if (Path.GetDirectoryName(DatabasePath).ToLower() != restorePath.ToLower())
                           {
                               Directory.Delete(restorePath, true);
                           }
                       }
                       catch (Exception ex)
                       {
                           tResultDelete.Message = "Eroare la stergerea folderului " + restorePath + "." + Environment.NewLine + Functions.GetFullErrorMessage(ex);
                           OnProgressChanged(tResultDelete);
                       }
                       // After a zip restore this step reports success even when removing the
                       // temporary folder failed; that failure is only reported as progress.
                       return new TaskResult { Success = true };                            
                   }
                   return tResultRestore;
               }
               ));


            // Brings the database back online in normal mode after the full-mode shutdown.
            lActionTasks.Add(new ActionTask("Deschidere baza de date",
                () => FbServer.OnlineDBAsync(DatabasePath, FbShutdownOnlineMode.Normal)));

            tResult = await RunActionTasks(lActionTasks, DatabasePath);
            return tResult;
        }

        /// <summary>
        /// Restores into a side file named after the database with a _restore.fdb suffix, so
        /// shop.fdb becomes shop_restore.fdb in the same folder, using Replace and Create, page
        /// size 4096 and 2048 buffers. Only after the service call returns is the old file deleted
        /// and the side file moved onto DatabasePath.
        /// </summary>
        async private Task<TaskResult> RestoreLocalDatabase(bool useOldStyleBackup = false)
        {              
            TaskResult tResult = new TaskResult();
            tResult.Success = true;          

            MaximumProgress = restoreLines.Count() -1;
            UC_Progress?.AddProgress(() => { UC_Progress.progressBarEx1.Maximum = MaximumProgress; });
            string destinationDatabase = Path.Combine(Path.GetDirectoryName(DatabasePath), Path.GetFileNameWithoutExtension(DatabasePath) + "_restore.fdb");
            string restoreConnection = FbServer.GetConnectionString(destinationDatabase);

            FbBackupFile backupFile = new FbBackupFile(BackupFileName);
            FbRestore restoreService = new FbRestore(restoreConnection);
            restoreService.BackupFiles.Add(backupFile);
            restoreService.Verbose = true;
            restoreService.PageSize = 4096;
            restoreService.PageBuffers = 2048;
            restoreService.Options = FbRestoreFlags.Replace | FbRestoreFlags.Create;
            // Every verbose line is forwarded as progress, but only lines that contain a known
            // fragment move the bar.
            restoreService.ServiceOutput += (sender, e) =>
            {
                int foundPosition = restoreLines.FindIndex(a => e.Message.Contains(a));
                if (foundPosition >= 0)
                {
                    ProgressValue = foundPosition;
                    AddUCProgress(() => { UC_Progress.lbl_Info_1.Text = e.Message; });
                }             
                tResult.Success = true; tResult.Message = e.Message; 
                OnProgressChanged(tResult);  
            };


            // Pooled connections are cleared so that none keeps the database file open during the
            // restore and the delete and move that follow it.
            FbConnection.ClearAllPools();
            try
            {
               restoreService.Execute();
                UC_Progress?.AddProgress(() => { UC_Progress.progressBarEx1.Value = MaximumProgress; });
                
                if(!tResult.Success)
                {
                    OnProgressChanged(tResult);
                    return tResult;
                }                

                tResult.Message = ("Copiere baza de date restaurata peste cea veche.").ToUpper();
                AddUCProgress(() => { UC_Progress.lbl_Info_1.Text = tResult.Message; });
                OnProgressChanged(tResult);
                //stergem baza de date
                try
                {
                    if (File.Exists(DatabasePath))
                        File.Delete(DatabasePath);
                }
                catch (Exception ex)
                {
                    tResult.Success = false;
                    tResult.Message = ex.Message;
                    OnProgressChanged(tResult);
                    return tResult;
                }

                //mutam baza de date restaurata
                try {
                    File.Move(destinationDatabase, DatabasePath);
                }
                catch (Exception ex)
                {
                    tResult.Success = false;
                    tResult.Message = ex.Message;
                    OnProgressChanged(tResult);
                    return tResult;
                }
            }
            catch (Exception ex)
            {
                // When the service rejects its parameter block, the method calls itself once with
                // useOldStyleBackup set; that flag prevents a second retry, and any other error is
                // returned as a failure.
                if(!useOldStyleBackup && ex.Message == "unrecognized service parameter block")
                {
                    return await RestoreLocalDatabase(true);
                }
                tResult.Success = false;
                tResult.Message = ex.Message;
                OnProgressChanged(tResult);
                return tResult;
            }

            return tResult;
        }

        /// <summary>
        /// Streams the backup file to the server through FbStreamingRestore, so the file only needs
        /// to exist on this machine; the target is DatabasePath itself, replaced in place.
        /// </summary>
        private TaskResult RestoreRemoteDatabase()
        {   
            TaskResult tResult = new TaskResult();            

            string restoreConnection = FbServer.GetConnectionString(DatabasePath);

            using(FileStreamEx backupFile = new FileStreamEx(BackupFileName, FileMode.Open))
            {
                int linePosition = 0;

                // The progress maximum is the file length divided by progressScale, so that it
                // fits in an int.
                long progressScale = backupFile.Length / int.MaxValue + 1;
                // For a 5,000,000,000-byte file the scale is 5,000,000,000 / 2,147,483,647 + 1 =
                // 3, giving a maximum of 1,666,666,666. A file smaller than int.MaxValue bytes
                // gets scale 1, so its maximum is its byte count.
                MaximumProgress = (int)(backupFile.Length / progressScale);
                // Appends two line breaks to the progress text box and keeps the index of the line
                // two from the end, which each read then rewrites with the current byte position.
                UC_Progress?.AddProgress(() => { 
                    UC_Progress.txt_Progress.AppendText(Environment.NewLine + Environment.NewLine);
                    linePosition = UC_Progress.txt_Progress.Lines.Count() - 2;
                    UC_Progress.progressBarEx1.Maximum = MaximumProgress;
                });

                FbStreamingRestore restoreService = new FbStreamingRestore(restoreConnection);
                restoreService.Options = FbRestoreFlags.Replace;
                restoreService.InputStream = backupFile;                
                // On each read from the stream, the current file position divided by the scale
                // becomes the progress value.
                backupFile.StreamRead += (sender, e) => { 
                    long bytePosition = (sender as FileStream).Position;
                    ProgressValue = (int)(bytePosition / progressScale);
                    AddUCProgress(() => 
                    { 
                        UC_Progress.progressBarEx1.Value = ProgressValue;
                        Functions.ChangeLine(UC_Progress.txt_Progress, linePosition, bytePosition.ToString(), null);
                    });
                    tResult.Success = true; tResult.Message = bytePosition.ToString(); 
                    OnProgressChanged(tResult); 
                };
                try
                {
                    restoreService.Execute();
                    AddUCProgress(() => { UC_Progress.progressBarEx1.Value = MaximumProgress; });
                }
                catch (Exception ex)
                {
                    tResult.Success = false;
                    tResult.Message = ex.Message;
                    OnProgressChanged(tResult);
                    return tResult;
                }
            }

            // Success is set only after the using block has closed the backup stream.
            tResult.Success = true;
            tResult.Message = "Restaurarea bazei de date a fost finalizata cu succes.";
            OnProgressChanged(tResult); 
            return tResult;
        }

        #endregion
    }
}
