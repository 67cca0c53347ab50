/*
 * Helpers for Visual Studio automation over COM. GetDTE scans the Running Object Table for the DTE
 * entry registered by a given process, and GetCurrentDTE uses it with the running process's id.
 * EnumerateProjects walks a solution's project tree recursively, passing through items that carry
 * a SubProject, and GetProject picks the first project whose full name ends with a given text.
 */
#region Using Directives

using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text.RegularExpressions;

#endregion Using Directives

namespace ControlLibrary2015.DTEEX
{
    internal static class EnvDteExtensions
    {
        /// <summary>
        /// Supplies the bind context needed to reach the Running Object Table and to read moniker
        /// display names.
        /// </summary>
        [DllImport("ole32.dll")]
        private static extern int CreateBindCtx(uint reserved, out IBindCtx ppbc);

        public static System.Collections.Generic.IEnumerable<EnvDTE.Project> EnumerateProjects(this EnvDTE.Solution solution)
        {
            return Enumerate(solution.Projects);
        }

        /// <summary>
        /// Depth-first: each project is yielded before the projects nested in its items, and a
        /// ProjectItem with a SubProject is replaced by that project.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<EnvDTE.Project> Enumerate(System.Collections.IEnumerable items)
        {
            foreach (var item in items)
            {
                object obj = item;
                if (item is EnvDTE.ProjectItem && ((EnvDTE.ProjectItem)item).SubProject != null)
                {
                    obj = ((EnvDTE.ProjectItem)item).SubProject;
                }
                if (obj is EnvDTE.Project)
                {
                    var proj = (EnvDTE.Project)obj;
                    yield return proj;
                    // Reading ProjectItems can throw for some projects; such a project is still
                    // yielded, but its children are skipped.
                    try
                    {
                        if (proj.ProjectItems == null)
                        {
                            continue;
                        }
                    }
                    catch (Exception)
                    {//Ignore exceptions for that project
                        continue;
                    }
                    foreach (var subProj in Enumerate(proj.ProjectItems))
                    {
                        yield return subProj;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the DTE instance for a process with given an ID.
        /// </summary>
        /// <param name="processId">Id of the process for which to retrieve DTE.</param>
        /// <returns>DTE instance or null if nothing found.</returns>
        public static EnvDTE.DTE GetDTE(int processId)
        {
            object runningObject = null;
            IBindCtx bindCtx = null;
            IRunningObjectTable rot = null;
            IEnumMoniker enumMonikenr = null;

            try
            {
                Marshal.ThrowExceptionForHR(CreateBindCtx(reserved: 0, ppbc: out bindCtx));
                bindCtx.GetRunningObjectTable(out rot);
                rot.EnumRunning(out enumMonikenr);

                // Monikers are fetched one at a time, and Next returns 0 while it still delivers
                // one.
                IMoniker[] moniker = new IMoniker[1];
                IntPtr numberFetched = IntPtr.Zero;
                while (enumMonikenr.Next(celt: 1, rgelt: moniker, pceltFetched: numberFetched) == 0)
                {
                    IMoniker runningObjectMoniker = moniker[0];

                    string name = null;

                    // Entries whose names cannot be read keep name null and are skipped by the
                    // match below.
                    try
                    {
                        if (runningObjectMoniker != null)
                        {
                            runningObjectMoniker.GetDisplayName(bindCtx, null, out name);
                        }
                    }
                    catch (UnauthorizedAccessException)
                    {
                        // Do nothing, there is something in the ROT that we do not have access to.
                    }

                    // Matches "!VisualStudio.DTE.", two numbers separated by a dot, a colon and
                    // the process id, ignoring case; for example, id 4321 matches
                    // "!VisualStudio.DTE.1.2:4321".
                    Regex monikerRegex = new Regex("!VisualStudio.DTE\\.\\d+\\.\\d+\\:" + processId, RegexOptions.IgnoreCase);
                    if (!string.IsNullOrEmpty(name) && monikerRegex.IsMatch(name))
                    {
                        // Get the corresponding running object
                        Marshal.ThrowExceptionForHR(rot.GetObject(runningObjectMoniker, out runningObject));
                        // The first matching entry wins and the scan stops.
                        break;
                    }
                }
            }
            finally
            {
                // Only the enumeration objects are released here; the returned DTE object is left
                // to the caller.
                if (enumMonikenr != null)
                {
                    Marshal.ReleaseComObject(enumMonikenr);
                }

                if (rot != null)
                {
                    Marshal.ReleaseComObject(rot);
                }

                if (bindCtx != null)
                {
                    Marshal.ReleaseComObject(bindCtx);
                }
            }

            // Null when no entry matched or the object is not a DTE.
            return runningObject as EnvDTE.DTE;
        }

        /// <summary>
        /// Gets the DTE instance for a current process.
        /// </summary>
        /// <returns>DTE instance or null if nothing found.</returns>
        public static EnvDTE.DTE GetCurrentDTE()
        {
            var pid = Process.GetCurrentProcess().Id;
            return GetDTE(pid);
        }

        public static EnvDTE.Project GetProject(this EnvDTE.DTE dte, string projectName)
        {
            // Uses a case-sensitive suffix match in enumeration order, so "Lib.csproj" returns the
            // first project whose full name ends with it, or null if none does.
            return dte.Solution.EnumerateProjects().FirstOrDefault(p => p.FullName.EndsWith(projectName));
        }
    }
}
