/*
 * Creates ZIP archives from a file or a folder and extracts them, reporting progress through the
 * TaskProgress base and the progress control. Each public operation has a blocking form that waits
 * on its async form, and the async form runs the internal worker through RunTaskAsync. The workers
 * use Ionic.Zip: they first total the bytes involved, then turn the library's progress events into
 * a percentage, label text and OnProgressChanged calls. Exceptions are caught and returned in a
 * TaskResult. On success, its Message holds the archive path or the extracted location, not status
 * text. The class is exposed to COM with a fixed GUID and ProgID.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading.Tasks;
using ControlLibrary2015.Extensions.IO;
using static ControlLibrary2015.Extensions.WinAPI.WinAPIExtensions;

namespace ControlLibrary2015.ZIP
{
    /// <summary>
    /// Arhivari-dezarhivari fisiere
    /// </summary>
    [Guid("8e519184-d57a-4d2e-be3d-1949f97f7fdd")]
    [ClassInterface(ClassInterfaceType.AutoDual), ProgId("ControlLibrary2015.ZIP.ZipFileEx")]
    [ComVisible(true)]
    public class ZipFileEx : TaskProgress
    {
        /// <summary>
        /// Arhivare fisier sau director
        /// </summary>
        public TaskResult CreateZip(string sourcePath, string destinationPath, bool overrideExisting = default(bool))
        {
            // Blocks until the async call finishes. A maxSizeInMb of -1 means one archive that is
            // not split.
            return CreateZipAsync(sourcePath, destinationPath, overrideExisting, -1).Result;
        }

        /// <summary>
        /// Arhivare fisier sau director
        /// </summary>
        public async Task<TaskResult> CreateZipAsync(string sourcePath, string destinationPath, bool overrideExisting = default(bool), int maxSizeInMb = -1)
        {
            //Executa functia intr-un task nou!
            return await RunTaskAsync(() => { return CreateZipInternal(sourcePath, destinationPath, overrideExisting, maxSizeInMb); }, "Arhivare fisiere");
        }

        /// <summary>
        /// Checks the target, sizes the source, adds it to a new archive and saves it, updating the
        /// overall progress from running byte counts inside the SaveProgress handler.
        /// </summary>
        internal async Task<TaskResult> CreateZipInternal(string sourcePath, string destinationPath, bool overrideExisting, int maxSizeInMb = -1)
        {
            TaskResult tResult = new TaskResult();
            try
            {
                //Creez folderul de output daca nu exista                
                IOExtensions.GetFolder(Path.GetDirectoryName(destinationPath));

                //Verificare daca fisierul exista
                if (!overrideExisting && File.Exists(destinationPath))
                {
                    // An existing target is refused before any sizing or archiving, and listeners
                    // are told about it as well.
                    tResult.Success = false;
                    tResult.Message = "Fisierul in care se doreste salvarea arhivei deja exista!";
                    OnProgressChanged(tResult);
                    return tResult;
                }

                bool showMultipleProgress = false;
                // GetAttributes throws for a missing source path, and the catch below turns that
                // into an error result.
                if ((File.GetAttributes(sourcePath) & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    //sourcePath is a directory
                    showMultipleProgress = true;
                }
                else
                {
                    //source is a file
                    showMultipleProgress = false;
                }

                // Progress is a percentage, so the maximum is 100 whatever the byte count.
                MaximumProgress = 100;
                long totalSize = 0;
                string directoryName = "";

                //-----------------------------------------------------------
                //Obtin dimeniunea totala a fisierului de comprimat
                //-----------------------------------------------------------
                tResult.Success = true;
                tResult.Message = $"Calculez dimensiunea {(showMultipleProgress ? "folderului" : "fisierului")} {sourcePath}!";
                AddUCProgress(() =>
                {
                    UC_Progress.lbl_Info_1.Text = tResult.Message.Trim();
                });
                //0 reprezinta inregistrarea curenta care a fost procesata;
                OnProgressChanged(tResult, 0);

                if (showMultipleProgress)
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(sourcePath);
                    // The size is read from the file system before archiving and is the
                    // denominator of the overall percentage.
                    totalSize = dirInfo.GetFolderSize();
                    directoryName = dirInfo.Name;
                }
                else
                {
                    FileInfo fInfo = new FileInfo(sourcePath);
                    totalSize = fInfo.Length;
                    // For a single file, its parent folder's name serves only as a display prefix
                    // for the entry path.
                    directoryName = fInfo.Directory.Name;
                }
                //-----------------------------------------------------------

                long totalRead = 0;
                long tempRead = 0;
                //Creare Zip
                using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(System.Text.Encoding.UTF8))
                {
                    zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression;
                    zip.BufferSize = 1000000; //MB default is 65536*2
                    zip.CodecBufferSize = 1000000; //MB default is 64512*2                    

                    // A positive value splits the archive into segments of maxSizeInMb × 1048576
                    // bytes, so 10 gives 10485760-byte parts. Zero or a negative value keeps a
                    // single file.
                    if (maxSizeInMb > 0)
                    {
                        //Arhiva este impartita in fisiere unde se specifica dimensiunea maxima a fiecarui fisier in Megabytes!
                        zip.MaxOutputSegmentSize = 1048576 * maxSizeInMb;
                    }
                    if (showMultipleProgress)
                    {
                        // AddDirectory stores the folder's contents at the archive root. AddFile
                        // with an empty archive path also stores the file at the root, without its
                        // folders.
                        zip.AddDirectory(sourcePath);
                    }
                    else
                    {
                        zip.AddFile(sourcePath, "");
                    }
                    // More than one entry turns on the second bar, which shows the progress of the
                    // current entry.
                    bool hasMultipleEntries = zip.Entries.Count > 1;

                    if (hasMultipleEntries)
                    {
                        AddUCProgress(() =>
                        {
                            UC_Progress.panel_ExtraProgress.Visible = true;
                        });
                    }

                    string strTotalBytes = "";
                    string strTotalSize = totalSize.GetFileSize();

                    AddUCProgress(() =>
                    {
                        UC_Progress.lbl_Info_Title.Text = destinationPath.Trim();
                    });

                    // The handler runs during zip.Save below and updates tResult, totalRead and
                    // tempRead, which the enclosing method declared.
                    zip.SaveProgress += (senderSave, eSave) =>
                    {
                        // Cleared for every event, so text never carries over from the previous
                        // event.
                        tResult.Message = "";
                        switch (eSave.EventType)
                        {
                            //*****************************************************************************************************************
                            //Se salveaza arhiva
                            //*****************************************************************************************************************
                            case Ionic.Zip.ZipProgressEventType.Saving_BeforeWriteEntry:
                                tResult.Success = true;
                                if (ShowProgress)
                                {
                                    tResult.Message = eSave.CurrentEntry.FileName;
                                }
                                else
                                {
                                    tResult.Message = $"Arhivare {eSave.CurrentEntry.FileName}!";
                                }
                                OnProgressChanged(tResult);

                                break;
                            case Ionic.Zip.ZipProgressEventType.Saving_EntryBytesRead:
                                strTotalBytes = eSave.TotalBytesToTransfer.GetFileSize();

                                // Bytes from finished entries plus this entry's progress give the
                                // overall count. For example, with 300 of 1000 bytes done and 50
                                // read now, tempRead is 350 and ProgressValue is 35.
                                tempRead = totalRead + eSave.BytesTransferred;
                                ProgressValue = (int)(tempRead * 100 / totalSize);
                                tResult.Success = true;

                                AddUCProgress(() =>
                                {
                                    if (hasMultipleEntries)
                                    {
                                        UC_Progress.lbl_Info_1.Text = $"{VFP.PADL(tempRead.GetFileSize().Trim(), 10, ' ')} / {strTotalSize}";
                                        UC_Progress.lbl_ExtraProgress.Text = $"{VFP.RIGHT(Path.Combine(directoryName, eSave.CurrentEntry.FileName.Replace("/", "\\")), 150)}{Environment.NewLine}{VFP.PADL(eSave.BytesTransferred.GetFileSize(), 10, ' ')} / {strTotalBytes}";
                                        // Percentage of the current entry; 512 of 2048 bytes gives
                                        // 25.
                                        UC_Progress.progressBarEx_ExtraProgress.Value = (eSave.BytesTransferred * 100) / eSave.TotalBytesToTransfer;
                                    }
                                    else
                                    {
                                        UC_Progress.lbl_Info_1.Text = $"{VFP.RIGHT(Path.Combine(directoryName, eSave.CurrentEntry.FileName.Replace("/", "\\")), 150)}{Environment.NewLine}{VFP.PADL(tempRead.GetFileSize().Trim(), 10, ' ')} / {strTotalSize}";
                                    }
                                });
                                OnProgressChanged(tResult);

                                // An entry is added to the running total only on its last event,
                                // when all its bytes are read. Adding on every event would count
                                // the same bytes again.
                                if (eSave.BytesTransferred == eSave.TotalBytesToTransfer)
                                {
                                    totalRead += eSave.BytesTransferred;
                                }
                                break;
                            // The message is set, but no progress event is raised for it here.
                            case Ionic.Zip.ZipProgressEventType.Error_Saving:
                                tResult.Message = $"A aparut o eroare la arhivarea fisierului {eSave.CurrentEntry.FileName}!";
                                break;
                            default:
                                break;
                        }
                    };
                    //Dezactiveaza procesarea in mai multe threaduri
                    zip.ParallelDeflateThreshold = -1;
                    //Salveaza datele in zip
                    zip.Save(destinationPath);
                }

                // On success, Message carries the archive path.
                tResult.Success = true;
                tResult.Message = destinationPath;
            }
            catch (Exception ex)
            {
                tResult.Success = false;
                tResult.Message = $"Eroare arhivare!{Environment.NewLine}{ex.Message}";
                // Listeners hear about the error only when ShowProgress is set; the returned
                // result always carries it.
                if (ShowProgress)
                {
                    OnProgressChanged(tResult);
                }
                return tResult;
            }
            return tResult;
        }

        /// <summary>
        /// Dezarhivare fisier zip
        /// </summary>
        public TaskResult UnZip(string sourcePath, string destinationPath, bool overrideExisting = default(bool))
        {
            // Blocks until the async extraction finishes.
            return UnZipAsync(sourcePath, destinationPath, overrideExisting).Result;
        }

        /// <summary>
        /// Dezarhivare fisier zip
        /// </summary>
        public async Task<TaskResult> UnZipAsync(string sourcePath, string destinationPath, bool overrideExisting = default(bool))
        {
            return await RunTaskAsync(() => { return UnZipInternal(sourcePath, destinationPath, overrideExisting); }, "Dezarhivare fisiere!");
        }

        /// <summary>
        /// Sums the entries' uncompressed sizes, then extracts everything into destinationPath,
        /// turning extract events into a percentage. On success, the result names the folder when
        /// there are several entries, or the single file's full path.
        /// </summary>
        internal async Task<TaskResult> UnZipInternal(string sourcePath, string destinationPath, bool overrideExisting)
        {
            TaskResult tResult = new TaskResult();
            string strResult = "";
            try
            {
                string folderName = new DirectoryInfo(destinationPath).Name;
                long totalRead = 0;
                long tempRead = 0;
                long unCompressedSize = 0;
                string lastEntryName = "";
                using (Ionic.Zip.ZipFile arhiva = Ionic.Zip.ZipFile.Read(sourcePath))
                {
                    foreach (Ionic.Zip.ZipEntry item in arhiva)
                    {
                        // The sizes come from the archive's directory, so no data is decompressed
                        // yet. The sum is the denominator of ProgressValue.
                        unCompressedSize += item.UncompressedSize;
                    }

                    arhiva.ExtractProgress += (senderExtract, eExtract) =>
                    {
                        if (eExtract.EventType == Ionic.Zip.ZipProgressEventType.Extracting_EntryBytesWritten)
                        {
                            // Same running-total scheme as archiving: 2000 bytes from finished
                            // entries plus 500 now, out of 10000, gives 25.
                            tempRead = totalRead + eExtract.BytesTransferred;
                            ProgressValue = (tempRead * 100 / unCompressedSize);
                            tResult.Success = true;
                            tResult.Message = "";
                            OnProgressChanged(tResult);

                            if (eExtract.BytesTransferred == eExtract.TotalBytesToTransfer)
                            {
                                // Counted only once the entry's last bytes are written, so they
                                // are not added twice.
                                totalRead += eExtract.BytesTransferred;
                            }
                        }
                        if (eExtract.EventType == Ionic.Zip.ZipProgressEventType.Extracting_BeforeExtractEntry)
                        {
                            // With overwrite on, a leftover "<entry>.tmp" file at the target
                            // location is deleted before the entry is extracted, and a failed
                            // delete is ignored.
                            if (overrideExisting)
                            {
                                try
                                {
                                    //daca exista fisier temporar aferent datelor il sterg
                                    string baseFolder = Path.GetFullPath(destinationPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                                    string tmpPath = Path.GetFullPath(destinationPath + @"\" + eExtract.CurrentEntry.FileName + ".tmp");
                                    // The full-path prefix check keeps the delete inside
                                    // destinationPath. An entry name containing "..\" that
                                    // resolves outside that folder is skipped.
                                    if (tmpPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                                    {
                                        File.Delete(tmpPath);
                                    }
                                }
                                catch { }
                            }

                            tResult.Message = eExtract.CurrentEntry.FileName;
                            // The last entry seen is kept so that a single-entry archive can
                            // report the path of the extracted file.
                            lastEntryName = eExtract.CurrentEntry.FileName;
                            tResult.Success = true;
                            OnProgressChanged(tResult);
                        }
                    };

                    // Without overwrite, an existing file makes ExtractAll throw, which ends
                    // extraction with an error result.
                    arhiva.ExtractAll(destinationPath, overrideExisting ? Ionic.Zip.ExtractExistingFileAction.OverwriteSilently : Ionic.Zip.ExtractExistingFileAction.Throw);

                    //Daca arhiva contine mai multe fisiere returnez folderul care trebe sa contina fisierele dezarhivate altfel returnez calea completa a fisierului dezarhivat
                    if (arhiva.Entries.Count > 1)
                    {
                        // Several entries extracted to "out" return "out". A single entry "a.txt"
                        // returns "out\a.txt" from the branch below.
                        strResult = destinationPath;
                    }
                    else
                    {
                        strResult = Path.Combine(destinationPath, lastEntryName);
                    }
                }
            }
            catch (Exception ex)
            {
                tResult.Success = false;
                tResult.Message = ex.Message;
                // Unlike archiving, extraction errors are always sent to listeners.
                OnProgressChanged(tResult);
                return tResult;
            }
            tResult.Success = true;
            tResult.Message = strResult;
            return tResult;
        }
    }
}
