/*
 * Downloads one or more files over HTTP to disk, running the work through the inherited
 * TaskProgress runner and reporting progress while it goes. DownloadFileAsync creates the
 * cancellation source and hands it, together with the work, to RunTaskAsync. DownloadFileInternal
 * then handles the files one after another. For each file it reads Content-Length with a separate
 * request, streams the body into a local file in 81920-byte chunks and updates ProgressValue, the
 * result message and the UC_Progress labels through AddUCProgress.
 */
using ControlLibrary2015.Common;
using ControlLibrary2015.Extensions.IO;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ControlLibrary2015.Common
{
    public class FileDownload : TaskProgress
    {
        public FileDownload()
        {
        }

        /// <summary>
        /// fileName may hold several URLs separated by ';'. A null or empty destinationPath falls
        /// back to the downloads folder.
        /// </summary>
        public async Task<TaskResult> DownloadFileAsync(String fileName, string destinationPath = null)
        {
            TaskResult _ret = new TaskResult();
            _ret.Success = true;
            CancellationTokenSource cts = new CancellationTokenSource();

            return await base.RunTaskAsync(()=>DownloadFileInternal(fileName,destinationPath,cts.Token),"Descarcare fisier!",cts);
        }

        /// <summary>
        /// Returns on the first cancellation with a failure result and deletes that partial file.
        /// Otherwise it returns the success result left from the last file. Network and file errors
        /// are not caught here.
        /// </summary>
        private async Task<TaskResult> DownloadFileInternal(String fileNames, string destinationPath,CancellationToken token)
        {
            TaskResult tResult = new TaskResult();
            tResult.Success = true;

            long fileSize;
            long totalBytes = 0;
            int bytesRead = 0;
            // Progress is a percentage, so each file runs from 0 to 100. The value is reset to 0
            // before every file.
            this.MaximumProgress = 100;

            if (Functions.IsNullOrEmpty(destinationPath))
            {
                destinationPath = IOExtensions.GetDownloadFolder();
            }

            // RemoveEmptyEntries drops empty pieces, so "a;;b" yields two entries and Count
            // matches the real number of files.
            List<String> lstFileNames = fileNames.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries).ToList();

            for (int i = 0; i < lstFileNames.Count; i++)
            {
                String f = lstFileNames[i];

                if (!f.IsNullOrEmpty())
                {
                    this.ProgressValue = 0;
                    String downloadFilePath;

                    // With several files, destinationPath is always a folder; with one file, a
                    // path that has an extension is taken as the target file name itself. The
                    // file name comes from the address's path, without its query.
                    if (lstFileNames.Count > 1)
                    {
                        downloadFilePath = System.IO.Path.Combine(destinationPath, System.IO.Path.GetFileName(new Uri(f).AbsolutePath));
                    }
                    else if (Path.GetExtension(destinationPath).IsNullOrEmpty())
                    {
                        downloadFilePath = System.IO.Path.Combine(destinationPath, System.IO.Path.GetFileName(new Uri(f).AbsolutePath));
                    }
                    else {
                        downloadFilePath = destinationPath;
                    }
                    this.AddUCProgress(() =>
                    {
                        if (lstFileNames.Count > 1)
                        {
                            this.UC_Progress.lbl_Info_Title.Text = $"Descarcare fisier {(i + 1)}/{(lstFileNames.Count)}";
                            this.UC_Progress.lbl_Info_1.Text = destinationPath;
                        }
                        else
                        {
                            this.UC_Progress.lbl_Info_Title.Text = destinationPath;
                        }
                    });
                    this.OnProgressChanged(tResult, 0, default(Color), null);

                    var url = new Uri(f);

                    // This request serves only to read the size. Its response is closed before
                    // ContentLength is read, and the body is fetched again through WebClient
                    // below.
                    HttpWebResponse response = (HttpWebResponse)await HttpWebRequest.Create(url).GetResponseAsync();
                    response.Close();
                    fileSize = response.ContentLength;
                    totalBytes = 0;

                    using (var client = new WebClient())

                    {
                        // Renunt cancels the token; the read loop below stops at it.
                        using (var stream = client.OpenRead(url))
                        {
                            using (var target = new FileStream(downloadFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                            {
                                bytesRead = 0;
                                byte[] buffer = new byte[81920];

                                // Cancellation is checked before every read. A request therefore
                                // lets at most the chunk already read be written before the loop
                                // exits.
                                while (!token.IsCancellationRequested && (bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    target.Write(buffer, 0, bytesRead);

                                    totalBytes += bytesRead;
                                    var totalBytes_d = totalBytes;
                                    var bufLength_d = (double)fileSize;

                                    // Example: 40960 of 81920 bytes gives 50. Math.Min caps the
                                    // value at 100 if more bytes arrive than announced. When no
                                    // length is known (ContentLength -1 or 0), progress stays 0
                                    // and the message shows only the bytes received so far.
                                    var progress = fileSize > 0 ? (int)Math.Min(100, (totalBytes_d / bufLength_d) * 100) : 0;
                                    this.ProgressValue = progress;
                                    tResult.Message = fileSize > 0
                                        ? $"{IOExtensions.GetFileSize(totalBytes)} / {IOExtensions.GetFileSize((long)bufLength_d)}"
                                        : $"{IOExtensions.GetFileSize(totalBytes)}";

                                    this.AddUCProgress(() =>
                                    {
                                        this.UC_Progress.lbl_Info_1.Text = tResult.Message;
                                    });
                                    this.OnProgressChanged(tResult, 0, default(Color), null);
                                }

                                target.Close();
                            }
                            stream.Close();
                        }
                    }
                    // Only the file being written is deleted. Files finished earlier in the list
                    // stay on disk.
                    if (token.IsCancellationRequested)
                    {
                        File.Delete(downloadFilePath);
                        tResult = new TaskResult("Operatia a fost anulata!");
                        this.OnProgressChanged(tResult, 0, default(Color), null);
                        return tResult;
                    }

                    // Forces the bar to full after each completed file, because the computed
                    // percentage may stay below 100 when the length is unknown.
                    this.AddUCProgress(() =>
                    {
                        this.UC_Progress.progressBarEx1.Value = 100;
                    });
                }

            }

            // Success remains true from the start, and Message holds the size text of the last
            // chunk reported.
            return tResult;
        }
    }
}
