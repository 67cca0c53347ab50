using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace ControlLibrary2015
{
    /// <summary>
    /// The members of Functions that need TaskProgress.
    /// </summary>
    public static partial class Functions
    {
        /// <summary>
        /// Runs the program and waits for it; Success is an exit code of 0 and Message its output.
        /// Never throws: a program that cannot start (a Windows .exe on Linux) gives Success false.
        /// </summary>
        public static TaskResult StartProcess(string fileName, string arguments, TaskProgress taskProgress)
        {
            TaskResult tResult = new TaskResult();
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(fileName, arguments)
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                using (Process process = Process.Start(startInfo))
                {
                    Task<string> output = process.StandardOutput.ReadToEndAsync();
                    Task<string> error = process.StandardError.ReadToEndAsync();
                    process.WaitForExit();
                    tResult.Success = process.ExitCode == 0;
                    tResult.Message = (output.Result + error.Result).Trim();
                }
                // the program's output goes to the progress log; callers report the outcome
                if (taskProgress != null && !IsNullOrEmpty(tResult.Message))
                    taskProgress.OnProgressChanged(new TaskResult(true) { Message = tResult.Message });
            }
            catch (Exception ex)
            {
                tResult.Success = false;
                tResult.Message = GetFullErrorMessage(ex);
            }
            return tResult;
        }
    }
}
