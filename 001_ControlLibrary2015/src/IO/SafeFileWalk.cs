/*
 * Walks a directory tree and yields file paths, passing exceptions from directory access to the
 * ExceptionHandler event instead of throwing them. EnumerateFiles gathers matching files,
 * optionally from all subdirectories. EnumerateFilesInLastModifiedDirectories descends through
 * subdirectories but takes files only from those written after a given moment, skipping the
 * recycle bin and several system and user folders. That walk checks CancellationPending, which
 * stays set until a caller assigns false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ControlLibrary2015.IO
{
    public class SafeFileWalk
    {
        public delegate void ExceptionEventHandler(Exception ex);
        private bool _cancelationPending;
        /// <summary>
        /// Folders skipped by the last-modified walk, read once per instance and compared by exact
        /// string equality with the enumerated paths.
        /// </summary>
        private string windowsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
        private string programFilesFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        private string programFilesx86Folder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
        private string desktopFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        private string userFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        private string usersparentFolder = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)).FullName;




        public event ExceptionEventHandler ExceptionHandler;

        public IEnumerable<string> EnumerateFiles(string path, string searchPattern, SearchOption searchOpt)
        {

            try
            {
                IEnumerable<string> result = Enumerable.Empty<string>();

                if (searchOpt == SearchOption.AllDirectories)
                {
                    // Each subdirectory's recursive call runs only when the caller's enumeration
                    // reaches it, and its own try covers building that subtree's sequence.
                    result = Directory.EnumerateDirectories(path).SelectMany(x => EnumerateFiles(x, searchPattern, searchOpt));
                }

                // Subdirectory files come before the files directly in path.
                return result.Concat(Directory.EnumerateFiles(path, searchPattern));
            }
            catch (Exception ex)
            {
                ExceptionHandler?.Invoke(ex); 
                return Enumerable.Empty<string>(); ;
            }
        }

        public IEnumerable<string> EnumerateFilesInLastModifiedDirectories(string path, string searchPattern, DateTime modifiedSince, bool getFilesFromMainFolder = true)
        {
            try
            {
                IEnumerable<string> result = Enumerable.Empty<string>();
                if (getFilesFromMainFolder)
                {
                    result = result.Concat(Directory.EnumerateFiles(path, searchPattern));
                }

                // Unlike EnumerateFiles, this loop and its recursion run at once, so the whole
                // tree is visited before returning; only the file lists are read later.
                foreach (var directories in Directory.EnumerateDirectories(path, "*.*", SearchOption.TopDirectoryOnly))
                {
                    // On cancellation the files gathered so far are returned, and nested calls
                    // unwind the same way.
                    if (CancellationPending)
                    {
                        return result;
                    }
                    if (Path.GetFileName(directories) == "$Recycle.Bin" ||
                        directories == windowsFolder ||
                        directories == programFilesFolder ||
                        directories == programFilesx86Folder ||
                        directories == userFolder ||
                        directories == usersparentFolder ||
                        directories == desktopFolder)
                    {
                        continue;
                    }
                    try
                    {
                        DirectoryInfo di = new DirectoryInfo(directories);
                        DirectoryInfo[] dis = di.GetDirectories();



                        // Only a directory's own files depend on its last write time; its
                        // subdirectories are always searched, with nested calls passing false.
                        if (di.LastWriteTime > modifiedSince)
                        {
                            result = result.Concat(Directory.EnumerateFiles(directories, searchPattern));
                        }
                        result = result.Concat(EnumerateFilesInLastModifiedDirectories(directories, searchPattern,
                            modifiedSince, false));
                    }
                    catch (Exception ex)
                    {

                        // An error in one subdirectory is reported and the loop goes on with its
                        // siblings.
                        ExceptionHandler?.Invoke(ex);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                ExceptionHandler?.Invoke(ex);
                return Enumerable.Empty<string>();
            }
        }

        public bool CancellationPending
        {
            get { return _cancelationPending; }
            set { _cancelationPending = value; }
        }


    }
}
