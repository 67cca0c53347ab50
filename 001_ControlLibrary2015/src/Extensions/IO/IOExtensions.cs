/*
 * Path and file helpers for the host application: folder locations resolved relative to the
 * assembly's folder and created on demand, size measurement and formatting, existence checks that
 * tolerate missing read rights, directory symbolic links, and merging text files into another file
 * at a marker line. The Get...Folder methods go through GetFolder, so each call may create its
 * folder. The merge methods write to a .temp file beside the output and swap it in only after all
 * lines are written. Errors raised while merging are reported in a TaskResult and the log.
 */
using ControlLibrary2015.WindowsApi;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ControlLibrary2015.Extensions.IO
{
    public static class IOExtensions
    {
        /// <summary>
        /// Creates the folder, and any missing parent folders, when absent. Either way it returns
        /// the absolute path, resolved against the current directory for a relative name.
        /// </summary>
        public static string GetFolder(string directoryName)
        {
            if (Directory.Exists(directoryName))
            {
                return Path.GetFullPath(directoryName);
            }
            Directory.CreateDirectory(directoryName);
            return Path.GetFullPath(directoryName);


        }
        public static string GetExePath()
        {
            // Folder of the assembly holding this code, not the process's working directory.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }
        public static string GetExeName()
        {
            // Process name without the .exe extension; the methods below use it to choose between
            // folder layouts.
            return Process.GetCurrentProcess().ProcessName;
        }
        public static string GetFbClientPath()
        {
            return GetFbClientFolder() + "\\fbclient.dll";
        }
        public static string GetFbClientPathOld()
        {
            return GetExePath() + "\\fbclient.dll";
        }
        public static string GetFbClientFolder()
        {
            var exe = GetExeName().ToLower();
            // For these process names the folder sits beside the executable; for any other name it
            // is a sibling of the executable's folder, reached through "..".
            if (exe == "sc" || exe == "sb" || exe == "sps" || exe == "vfp")
            {
                return GetFolder(GetExePath() + "\\FbClient");
            }
            else
            {
                return GetFolder(GetExePath() + "\\..\\FbClient");
            }
        }
        public static string GetSettingsFolder()
        {
            var exe = GetExeName();
            if (exe == "sc" || exe == "sps" || exe == "sb")
            {
                return GetFolder(GetExePath() + "\\Settings");
            }
            else
            {
                return GetFolder(GetExePath() + "\\..\\Settings");
            }
        }
        public static string GetDownloadFolder()
        {
            var exe = GetExeName().ToLower();
            // In the executable's folder this one is named Actualizari; in the sibling layout it
            // is named Download.
            if (exe == "sc" || exe == "sb" || exe == "sps")
            {
                return GetFolder(GetExePath() + "\\Actualizari");
            }
            else
            {
                return GetFolder(GetExePath() + "\\..\\Download");
            }
        }

        public static string GetFreeTabFolder()
        {
            return GetFolder(GetExePath() + "\\FreeTab");
        }

        public static string GetProgramFilesFolder()
        {
            string drive = "";
            if (Environment.Is64BitOperatingSystem == true)
            {
                // ProgramW6432 names the 64-bit Program Files folder even from a 32-bit process,
                // where SpecialFolder.ProgramFiles gives the x86 folder.
                drive = Environment.GetEnvironmentVariable("ProgramW6432");
            }

            if (drive == "")
            {
                // Used when not on 64-bit Windows, or when the variable holds an empty string.
                drive = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            }
            return drive;

        }
        public static long GetFolderSize(DirectoryInfo directoryInfo, bool recursive = true)
        {
            // Sums this folder's files, then adds each subfolder's total, each computed by a
            // recursive call run in parallel. Interlocked.Add keeps the concurrent additions to
            // the shared total from being lost.
            long startDirectorySize = 0;

            // A null or missing folder counts as 0 bytes.
            if (directoryInfo == null || !directoryInfo.Exists)
                return startDirectorySize; //Return 0 while Directory does not exist.

            //Add size of files in the Current Directory to main size.
            foreach (FileInfo fileInfo in directoryInfo.GetFiles())
                Interlocked.Add(ref startDirectorySize, fileInfo.Length);

            // When recursive is false, only the files directly in this folder count.
            if (recursive) //Loop on Sub Direcotry in the Current Directory and Calculate it's files size.
                Parallel.ForEach(directoryInfo.GetDirectories(), (subDirectory) =>
                    Interlocked.Add(ref startDirectorySize, GetFolderSize(subDirectory, recursive)));

            return startDirectorySize;  //Return full Size of this Directory.
        }
        public static string GetFileSize(string filename)
        {
            long fileSizeB = 0;
            // A missing file is reported as 0.00 Byte.
            if (File.Exists(filename) == false)
            {
                fileSizeB = 0;
            }
            else
            {
                FileInfo info = new FileInfo(filename);
                fileSizeB = info.Length;
            }
            return GetFileSize(fileSizeB);
        }
        /// <summary>
        /// Returns the size with two decimals, '.' as the decimal point and a space between
        /// thousands, dividing by 1024 at each unit step.
        /// </summary>
        public static string GetFileSize(long sizeB)
        {
            NumberFormatInfo fmt = new NumberFormatInfo();
            fmt.NumberDecimalSeparator = ".";
            fmt.NumberGroupSeparator = " ";

            double fileSizeB = sizeB;
            double fileSize;
            string format;
            // Examples: 500 gives 500.00 Byte, 1,000,000 gives 976.56 KB, and 1,500,000 gives 1.43
            // MB. The GB step starts at 1,000,000,000 bytes, so that size shows as 0.93 GB.
            if (fileSizeB >= 1099511627776.0)
            {
                fileSize = fileSizeB / 1024.0 / 1024.0 / 1024.0 / 1024.0;
                format = "TB";
            }
            else
            if (fileSizeB >= 1000000000.0)
            {
                fileSize = fileSizeB / 1024.0 / 1024.0 / 1024.0;
                format = "GB";
            }
            else
            if (fileSizeB >= 1048576)
            {
                fileSize = fileSizeB / 1024.0 / 1024.0;
                format = "MB";
            }
            else
            if (fileSizeB >= 1024.0)
            {
                fileSize = fileSizeB / 1024.0;
                format = "KB";
            }
            else
            {
                fileSize = fileSizeB;
                format = "Byte";
            }
            return fileSize.ToString("N2", fmt) + " " + format;
        }


        /// <summary>
        /// Existence check that also counts folders the user cannot read as existing. Where access
        /// control is not supported (Mono) the plain check answers; any other error means missing.
        /// </summary>
        public static bool DirectoryExists(string directory)
        {
            try
            {
                Directory.GetAccessControl(directory);
                return true;
            }
            catch (PlatformNotSupportedException)
            {
                return Directory.Exists(directory);
            }
            catch (UnauthorizedAccessException)
            {
                // User doesn't have read rights, but if the folder exists, then return true
                return true;
            }
            catch
            {
                //Directory/File does not exist
                return false;
            }
        }
        /// <summary>
        /// Same rules as DirectoryExists, applied to files: both readable and unreadable files
        /// count as existing, and on platforms without access control File.Exists decides.
        /// </summary>
        public static bool FileExists(string directory)
        {
            try
            {
                File.GetAccessControl(directory);
                return true;
            }
            catch (PlatformNotSupportedException)
            {
                return File.Exists(directory);
            }
            catch (UnauthorizedAccessException)
            {
                // User doesn't have read rights, but if the folder exists, then return true
                return true;
            }
            catch
            {
                //Directory/File does not exist
                return false;
            }
        }
        public static TaskResult CreateFolderLink(string localFolder, string targetFolder)
        {
            TaskResult result = new TaskResult();
            // Success comes straight from the Windows API wrapper.
            result.Success = WindowsApiFunctions.CreateSymbolicLink(localFolder, targetFolder, WindowsApiFunctions.SymbolicLink.Directory);
            if (result.Success == false)
            {
                // The last Win32 error is read right after the call, before any other call can
                // overwrite it, and turned into its system message.
                result.Message = new Win32Exception(Marshal.GetLastWin32Error()).Message;
            }
            return result;
        }


        /// <summary>
        /// Open inputFile and in outputFile Search in outputFile for the line with outputFileStartFrom and add after it all lines from inputFile - before are replaced inputFileStartFrom with nothing
        /// </summary>
        public static TaskResult MergeFiles(string inputFile, string outputFile, string outputFileStartFrom, string inputFileStartFrom, string inputFileEndFrom, bool deleteInputFile = true)

        {
            TaskResult result = new TaskResult(false);
            // The merged text goes to this side file first, so the output file is replaced only
            // once the whole merge has succeeded.
            string tempFileName = outputFile.Trim() + ".temp";
            try
            {
                using (StreamReader reader = new StreamReader(outputFile))
                {
                    using (StreamWriter writer = new StreamWriter(tempFileName))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // The input is inserted after every line that contains the marker, so
                            // a marker that appears twice inserts it twice. A marker found nowhere
                            // leaves the output's lines unchanged, and an empty marker matches
                            // every line.
                            if (line.Contains(outputFileStartFrom))
                            {
                                writer.WriteLine(line);
                                using (StreamReader rFile = new StreamReader(inputFile))
                                {
                                    string lineFile;
                                    while ((lineFile = rFile.ReadLine()) != null)
                                    {
                                        // Both marker strings are removed wherever they occur in
                                        // each input line, and lines that
                                        // Functions.IsNullOrEmptyEx rejects are dropped. With
                                        // markers <a> and </a>, the line <a>x</a> becomes x.
                                        // Replace throws on an empty marker, which ends the merge
                                        // as a failure.
                                        lineFile = lineFile.Replace(inputFileStartFrom, "");
                                        lineFile = lineFile.Replace(inputFileEndFrom, "");
                                        if (Functions.IsNullOrEmptyEx(lineFile) == false)
                                        {
                                            writer.WriteLine(lineFile);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                writer.WriteLine(line);
                            }
                        }
                    }
                }
                // The input is deleted before the output is replaced, so a failure during the swap
                // leaves the merged text only in the .temp file.
                if (deleteInputFile == true)
                {
                    File.Delete(inputFile);
                }
                // The output is deleted before the move because File.Move does not overwrite an
                // existing file.
                File.Delete(outputFile);
                File.Move(tempFileName, outputFile);
            }
            catch (Exception ex)
            {
                // Errors are logged with full details and reported only through the returned
                // result, with Success left as the constructor set it.
                result.Message = "Eroare la scrierea fisierului XML.";
                Functions.AddToLogAsync(result.Message + Environment.NewLine + Functions.GetFullErrorMessage(ex, true));
                return result;

            }
            result.Success = true;
            return result;
        }

        /// <summary>
        /// Open all inputFiles files  from folder and write from this into outputFile if the file from folder contains fileName text and Search in outputFile for the line with outputFileStartFrom and add after it all lines from inputFile - before are replaced inputFileStartFrom with nothing
        /// </summary>
        public static TaskResult MergeAllFilesFromFolder(string folder, string searchTextInFileName, string outputFile, string outputFileStartFrom, string inputFileStartFrom, string inputFileEndFrom, bool deleteInputFiles = true)

        {
            TaskResult result = new TaskResult(false);
            string tempFileName = outputFile.Trim() + ".temp";
            try
            {
                using (StreamReader reader = new StreamReader(outputFile))
                {
                    using (StreamWriter writer = new StreamWriter(tempFileName))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (line.Contains(outputFileStartFrom))
                            {
                                writer.WriteLine(line);
                                // Names are matched case-insensitively anywhere in the file name,
                                // so "cfg" matches App.CFG.xml, and only the folder's top level is
                                // listed. The listing is redone at each marker line, so with
                                // deletion on, a second marker finds none of the files already
                                // merged.
                                var files=Directory.GetFiles(folder).Where(file=> Path.GetFileName(file).IndexOf(searchTextInFileName, StringComparison.OrdinalIgnoreCase) >= 0);
                                foreach (var file in files)
                                {
                                    using (StreamReader rFile = new StreamReader(file))
                                    {
                                        string lineFile;
                                        while ((lineFile = rFile.ReadLine()) != null)
                                        {
                                            lineFile = lineFile.Replace(inputFileStartFrom, "");
                                            lineFile = lineFile.Replace(inputFileEndFrom, "");
                                            if (Functions.IsNullOrEmptyEx(lineFile) == false)
                                            {
                                                writer.WriteLine(lineFile);
                                            }
                                        }
                                    }
                                    if (deleteInputFiles == true)
                                    {
                                        // Each file is deleted as soon as its lines are written,
                                        // so an error later in the merge leaves earlier files
                                        // already gone.
                                        File.Delete(file);
                                    }
                                }
                            }
                            else
                            {
                                writer.WriteLine(line);
                            }
                        }
                    }
                }
                // Input files have already been deleted inside the loop, so only the output swap
                // remains here.
                File.Delete(outputFile);
                File.Move(tempFileName, outputFile);
            }
            catch (Exception ex)
            {
                result.Message = "Eroare la scrierea fisierului XML.";
                Functions.AddToLogAsync(result.Message + Environment.NewLine + Functions.GetFullErrorMessage(ex, true));
                return result;

            }
            result.Success = true;
            return result;
        }
    }
}
