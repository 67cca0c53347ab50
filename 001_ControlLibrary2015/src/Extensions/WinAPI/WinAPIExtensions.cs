using ControlLibrary2015.Extensions.IO;
using System.IO;

namespace ControlLibrary2015.Extensions.WinAPI
{
    /// <summary>
    /// The IOExtensions size helpers in extension form.
    /// </summary>
    public static class WinAPIExtensions
    {
        public static long GetFolderSize(this DirectoryInfo directoryInfo, bool recursive = true)
        {
            return IOExtensions.GetFolderSize(directoryInfo, recursive);
        }

        /// <summary>
        /// This extends every long, not only file sizes, so it shows up on any long value.
        /// </summary>
        public static string GetFileSize(this long sizeInBytes)
        {
            return IOExtensions.GetFileSize(sizeInBytes);
        }
    }
}
