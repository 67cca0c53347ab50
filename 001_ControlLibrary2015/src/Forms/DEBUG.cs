using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using ControlLibrary2015.Forms;

namespace ControlLibrary2015
{
    /// <summary>
    /// Debug log shown in one shared Form_Debug window. The calls are compiled only in DEBUG
    /// builds.
    /// </summary>
    public static class DEBUG
    {
        private static Form_Debug _form;

        [Conditional("DEBUG")]
        public static void Log(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "")
        {
            if (_form == null || _form.IsDisposed)
            {
                _form = new Form_Debug();
            }
            _form.Log(message, Path.GetFileNameWithoutExtension(filePath), memberName);
        }
    }
}
