using System;
using System.IO;
using System.Windows.Forms;

namespace ControlLibrary2015.Forms
{
    public partial class Form_Debug : Form_BaseEx
    {
        string separator = "================================";
        public Form_Debug()
        {
            InitializeComponent();
            TopMost = true;

        }

        public void Log(string message, string className, string memberName, bool logStackTrace = false, bool logToFile = false)
        {

            string contents;

            if (logStackTrace)
            {
                // Passing true includes file and line data where available. The trace also
                // contains this Log frame.
                var stackTrace = new System.Diagnostics.StackTrace(true);
                var stackTraceText = stackTrace.ToString();
                richTextBox1.AppendText(stackTraceText + Environment.NewLine);

                if (logToFile)
                {
                    try
                    {
                        // The file name is relative, so the file is created in the process's
                        // current working directory. Write errors are swallowed so that logging
                        // never throws.
                        using (StreamWriter outputFile = File.AppendText("debug.log"))
                        {
                            outputFile.WriteLine(stackTraceText);
                        }
                    }
                    catch
                    {

                    }
                }

            }
            contents = "ORIGIN: " + className + "." + memberName + Environment.NewLine + message + Environment.NewLine + separator + Environment.NewLine;
            richTextBox1.AppendText(contents);


            if (logToFile)
            {
                try
                {
                    using (StreamWriter outputFile = File.AppendText("debug.log"))
                    {
                        outputFile.WriteLine(contents);
                    }
                }
                catch
                {

                }
            }

            // Each call brings the window back, even if the user closed it by hiding it.
            Show();

        }

    }
}
