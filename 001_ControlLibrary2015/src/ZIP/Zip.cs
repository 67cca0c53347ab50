/*
 * Wraps DotNetZip archive creation and extraction behind a modal progress window. CreateZip and
 * UnZip each build a new progress control, add it to one shared static form, and start the real
 * work from the form's Shown handler, so the dialog is already visible when work begins. The
 * internal workers run off the UI thread and route every progress-bar, label and log update back
 * through Invoke on the control. After ShowDialog returns, each public method disposes and clears
 * the shared form, so the next call gets a new one from the lazy property.
 */
using Ionic.Zip;
using Ionic.Zlib;
using System;
using System.Threading.Tasks;
using ControlLibrary2015.Forms;
using ControlLibrary2015.UserControls;
using System.IO;

namespace ControlLibrary2015.ZIP
{
    [System.Runtime.InteropServices.Guid("05f05f30-1add-48bb-8fc4-e50fd7103d47")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class Zip
    {
        /// <summary>
        /// Backing field shared by every call; it is reset to null after each dialog closes.
        /// </summary>
        private static Form_Progress frmProgress;
        private static Form_Progress FRM_PROGRESS
        {
            get
            {
                // A disposed form is replaced rather than reused, and each new form starts with
                // the archiving title, which UnZip then overwrites.
                if (frmProgress == null || frmProgress.IsDisposed)
                {
                    frmProgress = new Form_Progress();
                    frmProgress.Text = "Arhivare fisiere";
                }
                return frmProgress;
            }
            set
            {
                frmProgress = value;
            }
        }

        /// <summary>
        /// Returns only after the dialog closes. tResult starts as a failure with a message, so the
        /// caller gets a failure if the Shown handler never ran.
        /// </summary>
        public static async Task<TaskResult> CreateZip(string sourcePath, string destinationPath, bool overrideExisting = false)
        {
            TaskResult tResult = new TaskResult { Success = false, Message = "Nu am putut afisa fereastra de arhivare" };
            UserControl_Progress uc_Progress = new UserControl_Progress();
            uc_Progress.txt_Progress.AppendText("");
            uc_Progress.lbl_Info_1.Text = "";
            uc_Progress.progressBarEx1.Maximum = 100;
            FRM_PROGRESS.AddControl(uc_Progress);
            // The handler is attached before ShowDialog, so the work starts only once the window
            // exists and Invoke calls from the worker have a handle to marshal to.
            FRM_PROGRESS.Shown += async (sender, e) =>
            {
                tResult = await Task.Run(() => CreateZipInternal(sourcePath, destinationPath, overrideExisting, uc_Progress));
                // Only a successful archive closes the dialog automatically; on failure the window
                // stays open showing the error written by CreateZipInternal.
                if (tResult.Success)
                {
                    FRM_PROGRESS?.Invoke(new Action(() => { FRM_PROGRESS.DialogResult = System.Windows.Forms.DialogResult.OK; }));
                }

            };
            // Blocks here until the DialogResult is set or the user closes the window.
            FRM_PROGRESS.ShowDialog();
            FRM_PROGRESS?.Dispose();
            // Goes through the setter so the next FRM_PROGRESS read creates a new form.
            FRM_PROGRESS = null;
            return tResult;
        }

        /// <summary>
        /// Runs on a thread-pool thread. The steps are: validate the destination, measure the
        /// source, add it to a ZipFile, then Save while SaveProgress updates the UI. Any exception
        /// is shown on the control and returned as a failure instead of being thrown.
        /// </summary>
        internal static async Task<TaskResult> CreateZipInternal(string sourcePath, string destinationPath, bool overrideExisting, UserControl_Progress uc_Progress)
        {
            try
            {
                // A missing destination folder is created first. An existing archive file is
                // rejected unless overrideExisting is true.
                string containerFolder = Path.GetDirectoryName(destinationPath);
                if (!Directory.Exists(containerFolder))
                {                    
                    Directory.CreateDirectory(containerFolder);
                }
                if (!overrideExisting && File.Exists(destinationPath))
                {
                    return new TaskResult { Success = false, Message = "Fisierul in care se doreste salvarea arhivei deja exista!" };
                }

                bool sourceIsFolder = false;
                // GetAttributes throws for a missing source path, which lands in the catch below.
                if ((File.GetAttributes(sourcePath) & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    sourceIsFolder = true;
                }
                else
                {
                    sourceIsFolder = false;
                }

                // totalSize is the uncompressed source size and serves as the progress
                // denominator. directoryName is the label prefix: the folder's own name for a
                // folder, the parent folder's name for a single file.
                long totalSize = 0;
                string directoryName = "";
                if (sourceIsFolder)
                {
                    var tempDir = new DirectoryInfo(sourcePath);
                    totalSize = Functions.GetFolderSize(tempDir, true);

                    directoryName = tempDir.Name;
                }
                else
                {
                    var tempFile = new FileInfo(sourcePath);
                    totalSize = tempFile.Length;

                    directoryName = tempFile.Directory.Name;
                }
                long totalRead = 0;
                using (ZipFile zipFile = new ZipFile())
                {
                    
                    long tempRead = 0;
                    // Maximum compression with one-million-byte I/O and codec buffers.
                    zipFile.CompressionLevel = CompressionLevel.Level9;
                    zipFile.BufferSize = 1000000;
                    zipFile.CodecBufferSize = 1000000;
                    if (sourceIsFolder)
                    {
                        zipFile.AddDirectory(sourcePath);
                    }
                    else
                    {
                        // The empty directory path places the single file at the archive root.
                        zipFile.AddFile(sourcePath, "");
                    }
                    zipFile.SaveProgress += (senderSave, eSave) =>
                    {
                        if (eSave.EventType == ZipProgressEventType.Saving_BeforeWriteEntry)
                        {
                            uc_Progress.Invoke(
                                new Action(() =>
                                {
                                    // Example: totalRead 300, BytesTransferred 200, totalSize 1000
                                    // gives tempRead 500 and a bar value of 500*100/1000 = 50. The
                                    // zero check avoids division by zero for an empty source.
                                    tempRead = totalRead + eSave.BytesTransferred;
                                    if (totalSize > 0)
                                    {
                                        uc_Progress.progressBarEx1.Value = (Int32)((tempRead * 100) / totalSize);
                                    }
                                })
                            );
                            // totalRead grows only when an event reports the whole entry
                            // transferred, so partial counts are not added twice.
                            if (eSave.BytesTransferred == eSave.TotalBytesToTransfer)
                            {
                                totalRead += eSave.BytesTransferred;
                            }
                        }

                        if (eSave.EventType == ZipProgressEventType.Saving_EntryBytesRead)
                        {
                            uc_Progress.Invoke(
                                new Action(() =>
                                {
                                    uc_Progress.lbl_Info_1.Text = directoryName + "\\" + eSave.CurrentEntry.FileName;
                                    uc_Progress.txt_Progress.AppendText(eSave.CurrentEntry.FileName + Environment.NewLine);
                                })
                            );
                        }
                    };
                    // Save runs synchronously on this worker thread and raises SaveProgress as it
                    // writes.
                    zipFile.Save(destinationPath);
                }
                return new TaskResult { Success = true };
            }
            catch (Exception ex)
            {
                // The error is marshalled to the UI thread. ShowButtons is called, the label turns
                // red, and the message is appended in red to the log.
                uc_Progress.Invoke(new Action(async () =>
                {
                    uc_Progress.ShowButtons();
                    uc_Progress.lbl_Info_1.ForeColor = System.Drawing.Color.Red;
                    uc_Progress.lbl_Info_1.Text = "Eroare de procesare. " + ex.Message;
                    Functions.AppendText(uc_Progress.txt_Progress, "Eroare de procesare. " + ex.Message, System.Drawing.Color.Red);
                }));
                return new TaskResult { Success = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// Synchronous counterpart of CreateZip. Here the Shown handler closes the dialog whether
        /// extraction succeeded or failed, so the caller must check the returned TaskResult.
        /// </summary>
        public static TaskResult UnZip(string sourcePath, string destinationPath, bool overrideExisting = false)
        {
            TaskResult tResult = new TaskResult { Success = false, Message = "Nu am putut afisa fereastra de dezarhivare" };
            UserControl_Progress uc_Progress = new UserControl_Progress();
            uc_Progress.txt_Progress.AppendText("");
            uc_Progress.lbl_Info_1.Text = "";
            uc_Progress.progressBarEx1.Maximum = 100;
            FRM_PROGRESS.Text = "Dezarhivare fisiere";
            FRM_PROGRESS.AddControl(uc_Progress);
            FRM_PROGRESS.Shown += async (sender, e) => 
            {
                // UnZipInternal already runs its work inside Task.Run, so awaiting it here keeps
                // the extraction off the UI thread.
                tResult = await UnZipInternal(sourcePath, destinationPath, overrideExisting, uc_Progress);
                FRM_PROGRESS.Invoke(
                    new Action(() =>
                    {
                        FRM_PROGRESS.DialogResult = System.Windows.Forms.DialogResult.OK;
                    })
                );

            };
            // Uses the field directly. The FRM_PROGRESS reads above have already created the form,
            // so the field is not null here.
            frmProgress.ShowDialog();
            frmProgress?.Dispose();
            frmProgress = null;
            return tResult;
        }

        /// <summary>
        /// Resolves relativeName under folder and returns the full path only if it stays inside
        /// folder, otherwise null. Example: folder C:\out with "a/b.txt" gives C:\out\a\b.txt; with
        /// "..\x.txt" it resolves to C:\x.txt and returns null. The trailing separator on baseFull
        /// stops C:\output\x from matching C:\out, and the comparison ignores case.
        /// </summary>
        private static string GetPathInsideFolder(string folder, string relativeName)
        {
            string baseFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(folder + "\\" + relativeName);
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase) ? full : null;
        }

        /// <summary>
        /// Extraction worker. Every entry is checked and measured before anything is written, then
        /// ExtractAll runs with progress reported through ExtractProgress. Exceptions are shown on
        /// the control and returned as a failure.
        /// </summary>
        internal static async Task<TaskResult> UnZipInternal(string sourcePath, string destinationPath, bool overrideExisting, UserControl_Progress uc_Progress)
        {
            return await Task.Run(() => 
            {
                try
                {
                    DirectoryInfo destinationFolderInfo = new DirectoryInfo(destinationPath);
                    string directoryName = destinationFolderInfo.Name;
                    long totalRead = 0;
                    long tempRead = 0;
                    long unCompressedSize = 0;
                    using (ZipFile zip = ZipFile.Read(sourcePath))
                    {
                        // This pre-scan runs before extraction. A single entry that resolves
                        // outside destinationPath aborts the whole archive with an IOException
                        // before any file is written. The same loop sums uncompressed sizes for
                        // the progress denominator.
                        foreach (ZipEntry e in zip)
                        {
                            if (GetPathInsideFolder(destinationPath, e.FileName) == null)
                            {
                                throw new IOException("Arhiva contine o cale in afara folderului destinatie: " + e.FileName);
                            }
                            unCompressedSize += e.UncompressedSize;
                        }
                        zip.ExtractProgress += (senderExtract, eExtract) =>
                        {
                            if (eExtract.EventType == ZipProgressEventType.Extracting_BeforeExtractEntry)
                            {
                                uc_Progress.Invoke(
                                    new Action(() =>
                                    {
                                        tempRead = totalRead + eExtract.BytesTransferred;
                                        if (unCompressedSize > 0)
                                        {
                                            // Same percentage formula as archiving, but measured
                                            // against the total uncompressed size of the archive's
                                            // entries.
                                            uc_Progress.progressBarEx1.Value = (Int32)((tempRead * 100) / unCompressedSize);
                                        }
                                    })
                                );
                                if (eExtract.BytesTransferred == eExtract.TotalBytesToTransfer)
                                {
                                    totalRead += eExtract.BytesTransferred;
                                }
                            }

                            if (eExtract.EventType == ZipProgressEventType.Extracting_AfterExtractEntry)
                            {
                                // In overwrite mode, after each entry a file named after the entry
                                // plus ".tmp" is deleted if its path stays inside the destination.
                                // Any error from that deletion is ignored.
                                if (overrideExisting)
                                {
                                    try
                                    {
                                        string tmpPath = GetPathInsideFolder(destinationPath, eExtract.CurrentEntry.FileName + ".tmp");
                                        if (tmpPath != null)
                                        {
                                            File.Delete(tmpPath);
                                        }
                                    }
                                    catch { }
                                }
                                uc_Progress.Invoke(
                                new Action(() =>
                                    {
                                        // Label and log show each entry name prefixed with the
                                        // destination folder's name.
                                        uc_Progress.lbl_Info_1.Text = directoryName + "\\" + eExtract.CurrentEntry.FileName;
                                        uc_Progress.txt_Progress.AppendText(eExtract.CurrentEntry.FileName + Environment.NewLine);
                                    })
                                );
                            }
                        };
                        // Existing files are overwritten silently only when overrideExisting is
                        // true; otherwise they are left in place.
                        zip.ExtractAll(destinationPath, overrideExisting ? ExtractExistingFileAction.OverwriteSilently : ExtractExistingFileAction.DoNotOverwrite);
                    }
                    return new TaskResult { Success = true };
                }
                catch (Exception ex) 
                {
                    // Same red error display as in CreateZipInternal, marshalled to the UI thread
                    // before the failure result is returned.
                    uc_Progress.Invoke(new Action(async () =>
                    {
                        uc_Progress.ShowButtons();
                        uc_Progress.lbl_Info_1.ForeColor = System.Drawing.Color.Red;
                        uc_Progress.lbl_Info_1.Text = "Eroare de procesare. " + ex.Message;
                        Functions.AppendText(uc_Progress.txt_Progress, "Eroare de procesare. " + ex.Message, System.Drawing.Color.Red);
                    }));
                    return new TaskResult { Success = false, Message = ex.Message }; 
                }
            });
        }
    }
}
