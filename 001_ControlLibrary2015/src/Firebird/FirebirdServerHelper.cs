/*
 * Checks whether a Firebird server, its ODBC driver, the fbclient libraries and the Visual C++
 * 2010 x86 runtime are present, and downloads and installs whichever are missing. The public
 * StartOrInstall methods probe with the Is...Installed checks and ask for administrator rights
 * where needed. They then queue ActionTask steps for the matching DownloadAndInstall methods and
 * hand the list to RunActionTasks. Each downloaded file is read back from
 * IOExtensions.GetDownloadFolder() under the name it was requested by, then unzipped or run as an
 * installer. Progress flows through TaskProgress objects linked with AssignSmallProgressChanged,
 * and this helper stands in when the caller gives none.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using ControlLibrary2015.Extensions.IO;

namespace ControlLibrary2015.Firebird
{
    /// <summary>
    /// Derives from TaskProgress so the helper can run its own tasks and act as the default
    /// progress target.
    /// </summary>
    public class FirebirdServerHelper : TaskProgress
    {
        public FirebirdServerHelper(FirebirdServer fbServer)
        {
            this.FirebirdServer = fbServer;
        }

        /// <summary>
        /// Supplies the version, service name, paths and status for every probe and install step,
        /// and is read at call time.
        /// </summary>
        public FirebirdServer FirebirdServer { get; set; }

        /// <summary>
        /// Porneste sau instaleaza serverul.
        /// </summary>
        /// <returns></returns>
        public async Task<TaskResult> StartOrInstallServerComponents(TaskProgress tProgress = null)
        {
            // A supplied tProgress gets this helper wired in through AssignSmallProgressChanged.
            // Without one, this helper itself is passed down to every step.
            if (tProgress != null) AssignSmallProgressChanged(tProgress);
            else tProgress = this;
            bool isRemoteServer = this.FirebirdServer.IsRemoteServer;
            TaskResult result = new TaskResult();
            result.Success = true;

            // A remote server counts as installed and running, so only the local ODBC driver and
            // client decide the path. For example, a remote server with both present returns
            // Success=true at once.
            bool isInstalled = isRemoteServer || this.FirebirdServer.IsInstalled();
            bool isODBCInstalled = this.IsODBCInstalled();
            bool isFBClientInstalled = this.IsFBClientInstalled();
            bool isRunning = isRemoteServer || this.FirebirdServer.ServiceStatus == System.ServiceProcess.ServiceControllerStatus.Running;
            // A missing server, a missing ODBC driver or a stopped service sends control down the
            // server path. A stopped service alone sets no install flags, so only the runtime
            // check and the start step run.
            if (!isInstalled || !isODBCInstalled || !isRunning)
            {
                // An unelevated process offers a restart through Functions.RunElevated and returns
                // Success=false whether or not the user accepts.
                if (!Functions.IsElevated())
                {
                    if (MessageBox.Show("Aceasta actiune necesita drepturi de administrator." + Environment.NewLine +
                                        "Doriti sa repornim aplicatia cu drepturi de administrator?", "Eroare",
                                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        Functions.RunElevated();
                    }
                    return new TaskResult() { Success = false };
                }
                result = await RunTaskAsync(() =>
                                 {
                                     // Flags are the negated probes. The client flag is passed
                                     // too, so this path also installs a missing client.
                                     return StartOrInstallServerComponentsInternal(tProgress, !isInstalled, !isODBCInstalled, !isFBClientInstalled);
                                 }, "Instalare componente server.");
                
                return result;
            }
            else
            {
                // Everything server-side is ready here. A missing client goes through the client
                // path with only installFbClient set, and since ODBC is present and the runtime
                // flag is false, that path's elevation check does not fire.
                if (!isFBClientInstalled)
                    result = await RunTaskAsync(() =>
                                 {
                                     return StartOrInstallClientComponentsInternal(tProgress, false, true, false);
                                 }, "Instalare componente server.");
                return result;
            }
        }

        /// <summary>
        /// internal.
        /// </summary>
        /// <returns></returns>
        internal async Task<TaskResult> StartOrInstallServerComponentsInternal(TaskProgress tProgress, bool installServer, bool installODBC, bool installFbClient)
        {
            // Steps are queued in a fixed order of server, ODBC, client, runtime and start, so the
            // service start comes after every install.
            var actionTasks = new List<ActionTask>();

            if (installServer)
                actionTasks.Add(new ActionTask("Instalare Firebird server.",
                    async () =>
                    {
                        return await DownloadAndInstallFirebirdServer(tProgress);
                    }));

            if (installODBC)
                actionTasks.Add(new ActionTask("Instalare Firebird ODBC.",
                    async () =>
                    {
                        return await DownloadAndInstallODBC(tProgress);
                    }));

            if (installFbClient)
                actionTasks.Add(new ActionTask("Instalare client Firebird.",
                    async () =>
                    {
                        return await DownloadAndInstallFbClient(tProgress);
                    }));

            // The runtime check is made while the list is built, not when the step runs.
            if (!IsPrerequisitesInstalled())
            {
                actionTasks.Add(new ActionTask("Instalare Visual C++ 2010 Redistributable.",
                      async () =>
                      {
                          return await DownloadAndInstallPrerequisites(tProgress);
                      }));
            }

            actionTasks.Add(new ActionTask("Pornire server.",
                      async () =>
                      {
                          // Before starting, the service startup type is set to Automatic. A
                          // service already Running is left alone, and this step reports success
                          // in both cases.
                          if (this.FirebirdServer.ServiceStatus != System.ServiceProcess.ServiceControllerStatus.Running)
                          {
                              ServiceHelper.ChangeServiceStartType(this.FirebirdServer.ServiceName, ServiceHelper.ServiceStartupType.Automatic);
                              ServiceHelper.StartService(this.FirebirdServer.ServiceName);
                          }
                          return new TaskResult() { Success = true };
                      }));

            return await RunActionTasks(actionTasks, "Instalare componente server.");
        }

        /// <summary>
        /// Porneste sau instaleaza clientul.
        /// </summary>
        /// <returns></returns>
        public async Task<TaskResult> StartOrInstallClientComponents(TaskProgress tProgress = null)
        {
            // Unlike the server path, a supplied tProgress also turns off this helper's own
            // ShowProgress.
            if (tProgress != null)
            {
                this.ShowProgress = false;
                AssignSmallProgressChanged(tProgress);
            }
            else tProgress = this;

            TaskResult result = new TaskResult();
            result.Success = true;

            bool isOdbcInstalled = this.IsODBCInstalled();
            bool isFBClientInstalled = this.IsFBClientInstalled();
            bool isPrerequisitesInstalled = this.IsPrerequisitesInstalled();

            // With all three present nothing runs, and the preset Success=true result is returned.
            if (!isOdbcInstalled || !isFBClientInstalled || !isPrerequisitesInstalled)
            {
                result = await RunTaskAsync(() =>
                 {
                     return StartOrInstallClientComponentsInternal(tProgress, !isOdbcInstalled, !isFBClientInstalled, !isPrerequisitesInstalled);
                 }, "Instalare componente client.");
            }
            return result;
        }
         
        /// <summary>
        /// internal.
        /// </summary>
        /// <returns></returns>
        internal async Task<TaskResult> StartOrInstallClientComponentsInternal(TaskProgress tProgress, bool installODBC, bool installFbClient, bool installPrerequisites)
        {
            // Elevation is demanded when the runtime is to be installed or when the ODBC driver is
            // currently not detected; the driver is probed afresh here rather than taken from
            // installODBC. Installing only the client passes without elevation when the driver is
            // found.
            if((installPrerequisites || this.IsODBCInstalled() == false) && Functions.IsElevated() == false)
            {
                if (MessageBox.Show("Aceasta actiune necesita drepturi de administrator." + Environment.NewLine +
                                    "Doriti sa repornim aplicatia cu drepturi de administrator?", "Eroare",
                                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Functions.RunElevated();
                }
                return new TaskResult() { Success = false };
            }
            
            var actionTasks = new List<ActionTask>();

            if (installODBC)
                actionTasks.Add(new ActionTask("Instalare Firebird ODBC.",
                    async () =>
                    {
                        return await DownloadAndInstallODBC(tProgress);
                    }));

            if (installFbClient)
                actionTasks.Add(new ActionTask("Instalare client Firebird.",
                    async () =>
                    {
                        return await DownloadAndInstallFbClient(tProgress);
                    }));

            if (installPrerequisites)
            {
                actionTasks.Add(new ActionTask("Instalare Visual C++ 2010 Redistributable.",
                      async () =>
                      {
                          return await DownloadAndInstallPrerequisites(tProgress);
                      }));
            }

            return await RunActionTasks(actionTasks, "Instalare componente client.");
        }

        /// <summary>
        /// Descarca in asynchronous mod fisierul de instalare a serverului Firebird, il dezarhiveaza si porneste instalarea.
        /// </summary>
        public async Task<TaskResult> DownloadAndInstallFirebirdServer(TaskProgress tProgress = null)
        {
            // A fresh TaskProgress drives the three steps and is wired to the caller's tProgress,
            // so the download, unzip and service steps all report through it.
            TaskProgress tProgressBig = new TaskProgress();
            tProgressBig.AssignSmallProgressChanged(tProgress);

            var actionTasks = new List<ActionTask>();

            string pe = Environment.Is64BitOperatingSystem ? "x64" : "x86";
            // Example: version 3.0 on 64-bit Windows gives Firebird30_x64.zip, since major and
            // minor are concatenated with no separator.
            string fileName = "Firebird" + this.FirebirdServer.MajorVersion.ToString() + this.FirebirdServer.MinorVersion.ToString() + "_" + pe + ".zip";

            actionTasks.Add(new ActionTask("Descarcare " + fileName + ".",
                async () =>
                {
                    var downloadTask = new ControlLibrary2015.Common.FileDownload();
                    downloadTask.AssignSmallProgressChanged(tProgressBig);
                    return await downloadTask.DownloadFileAsync("https://downloads.example/programe/Utils/" + fileName);
                }));

            actionTasks.Add(new ActionTask("Dezarhivare " + fileName + ".",
                async () =>
                {
                    // The archive is read from the download folder by the same name it was
                    // requested under. For version 3.0 it is extracted to Program
                    // Files\Firebird\Firebird30_Vendor.
                    var fromFile = IOExtensions.GetDownloadFolder() + "\\" + fileName;
                    var folderName = "Firebird" + this.FirebirdServer.MajorVersion.ToString() + this.FirebirdServer.MinorVersion.ToString() + "_Vendor";
                    var toFolder = IOExtensions.GetFolder(IOExtensions.GetProgramFilesFolder() + "\\Firebird\\" + folderName);
                    var dezTask = new ControlLibrary2015.ZIP.ZipFileEx();
                    dezTask.AssignSmallProgressChanged(tProgressBig);
                    return await dezTask.UnZipInternal(fromFile, toFolder, true);
                }));

            actionTasks.Add(new ActionTask("Instalare server Firebird.",
                async () =>
                {
                    // Runs synchronously inside the async lambda, reporting through tProgressBig.
                    return InstallFirebirdService(tProgressBig);
                }));

            return await tProgressBig.RunActionTasks(actionTasks, "Instalare server Firebird");
        }

        private TaskResult InstallFirebirdService(TaskProgress tProgress)
        {
            TaskResult result = new TaskResult();
            result.Success = true;
            // The executable is taken from FirebirdServer's bin folder, and folderName doubles as
            // the service instance name passed with -n.
            string instsvcPath = this.FirebirdServer.GetBinFolder() + "\\instsvc.exe";
            string folderName = "Firebird" + this.FirebirdServer.MajorVersion.ToString() + this.FirebirdServer.MinorVersion.ToString() + "_Vendor";

            // Here the call runs the other way: tProgress is the receiver and this helper is the
            // argument.
            if(tProgress != null && tProgress != this)
                tProgress.AssignSmallProgressChanged(this);
            
            result.Message = "Instalare server " + folderName;
            if (tProgress != null)
                tProgress.OnProgressChanged(result, 0, System.Drawing.Color.Empty);

            // The first run installs the service. The second run, which starts it, happens only on
            // success, with the progress value set to 50 in between.
            result = Functions.StartProcess(instsvcPath, " i -a -n " + folderName, tProgress);
            if (result.Success)
            {
                result.Message = "Pornire server " + folderName;

                if (tProgress != null)
                {
                    tProgress.AddUCProgress(() => { tProgress.ProgressValue = 50; });
                    tProgress.OnProgressChanged(result, 0, System.Drawing.Color.Empty);
                }

                result = Functions.StartProcess(instsvcPath, " sta -n " + folderName, tProgress);
                
                if (result.Success == true)
                {
                    // A firewall rule is added only when both runs succeed.
                    AddToWindowsFirewall(true);
                }
            }

            // Called on every path, including after a failed install or start.
            this.FirebirdServer.GetServerInfo();
            return result;
        }
        

        public void AddToWindowsFirewall(bool add)
        {
            try
            {
                // Nothing is done for a remote server or an empty install path, because the rule
                // binds to that program path.
                if (this.FirebirdServer.IsRemoteServer) return;
                if (this.FirebirdServer.ServiceInstallPath == string.Empty) return;
                
                // Late bound through COM (HNetCfg, FirewallAPI.dll): 1 is NET_FW_ACTION_ALLOW and NET_FW_RULE_DIR_IN.
                dynamic firewallRule = Activator.CreateInstance(
                    Type.GetTypeFromProgID("HNetCfg.FWRule"));

                firewallRule.Action = 1;
                firewallRule.Enabled = true;
                firewallRule.InterfaceTypes = "All";
                firewallRule.ApplicationName = this.FirebirdServer.ServiceInstallPath;
                // Example: version 3.0 gives "Firebird SQL Server 3.0". Removal looks the rule up
                // by this name, so it must match what was added.
                firewallRule.Name = "Firebird SQL Server " + this.FirebirdServer.MajorVersion.ToString() + "." + this.FirebirdServer.MinorVersion.ToString();
                firewallRule.Description = "Permite accesul prin retea la serverul de Firebird";
                firewallRule.Direction = 1;

                dynamic firewallPolicy = Activator.CreateInstance(
                    Type.GetTypeFromProgID("HNetCfg.FwPolicy2"));

                if (add) firewallPolicy.Rules.Add(firewallRule);
                else firewallPolicy.Rules.Remove(firewallRule.Name);
            }
            catch(Exception ex)
            {
                // Errors are shown in a message box and not rethrown, so callers cannot tell the
                // rule was left unchanged.
                MessageBox.Show(ex.Message, "Eroare.");
            }
        }
        

        #region ODBC
        /// <summary>
        /// verifica daca driverul ODBC pentru Firebird este instalat.
        /// </summary>
        /// <returns></returns>
        internal bool IsODBCInstalled()
        {
            // For the three listed executable names the driver is reported present without any
            // check.
            var exeName = IOExtensions.GetExeName().ToLower();
            if (exeName == "marketline" || exeName == "publine" || exeName == "declaratiianaf")
                return true;

            string odbcVersion = "2.0.5.156";
            string keyName = "Firebird/InterBase(r) driver".ToLower();
            bool installed = true;
            string driverPath = "";

            switch (this.FirebirdServer.MajorVersion)
            {
                case 2:
                case 3:
                    odbcVersion = "2.0.5.156";
                    keyName = "Firebird/InterBase(r) driver".ToLower();
                    break;
                case 4:
                case 5:
                    odbcVersion = "3.0.0.16";
                    keyName = "Firebird ODBC Driver".ToLower();
                    break;
                default:
                    break;
            }

            // ODBCINST.INI\ODBC Drivers lists each driver name as a value, and that driver's own
            // subkey under ODBCINST.INI holds its DLL path in the Driver value. Only the first
            // matching name is used.
            using (Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ODBC\ODBCINST.INI"))
            {
                using (Microsoft.Win32.RegistryKey rkDrivers = rk.OpenSubKey("ODBC Drivers"))
                {
                    if (rkDrivers != null)
                    {
                        foreach (string keyValueName in rkDrivers.GetValueNames())
                        {
                            if (keyValueName.ToLower() == keyName)
                            {
                                driverPath = rk.OpenSubKey(keyValueName).GetValue("Driver").ToString();
                                break;
                            }
                        }
                    }
                }
            }//using
            
            //VERIFIC DACA ESTE INSTALAT DRIVERUL ODBC PENTRU FIREBIRD SI VERIFIC VERSIUNEA.
            if (driverPath == "" || !File.Exists(driverPath))
            {
                installed = false;
            }
            else
            {
                Version fileOdbcVersion = GetProductVersion(driverPath);

                if (fileOdbcVersion < new Version(odbcVersion)) installed = false;
            }
            
            return installed;
        }

        private static Version GetProductVersion(string path)
        {
            // Uses the product version parts, not the file version, and builds a four-part Version
            // so comparisons go component by component.
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(path);
            return new Version(fvi.ProductMajorPart, fvi.ProductMinorPart, fvi.ProductBuildPart, fvi.ProductPrivatePart);
        }

        /// <summary>
        /// Descarca driverul ODBC pentru Fiebird si porneste instalarea.
        /// </summary>
        private async Task<TaskResult> DownloadAndInstallODBC(TaskProgress tProgress)
        {
            TaskResult result = new TaskResult();

            string pe = Environment.Is64BitOperatingSystem ? "x64" : "x86";
            string odbcFileName;
            
            // Major 4 or 5 selects the 3.0 driver installer, and other versions take the older
            // one. pe picks the installer's architecture.
            if (this.FirebirdServer.MajorVersion == 4 || this.FirebirdServer.MajorVersion == 5)
            {
                odbcFileName = "Firebird_ODBC_30_" + pe + ".exe";
            }
            else
            {
                odbcFileName = "Firebird_ODBC_" + pe + ".exe";
            }

            var ftask = new ControlLibrary2015.Common.FileDownload();
            ftask.ShowProgress = false;
            ftask.AssignSmallProgressChanged(tProgress);
            result = await ftask.DownloadFileAsync("https://downloads.example/programe/Utils/" + odbcFileName);

            if (result.Success == true)
            {
                // Runs only after a successful download, with switches asking for a very silent
                // install with no restart and no closing of running applications. Its result
                // replaces the download result.
                result = Functions.StartProcess(IOExtensions.GetDownloadFolder() + "\\" + odbcFileName, "/SP- /VERYSILENT /NORESTART /NOCLOSEAPPLICATIONS", tProgress);
            }
            return result;
        }
        #endregion

        #region Client
        /// <summary>
        /// verifica daca clientul de firebird este instalat (fbclient.dll nu trebuie sa lipseasca din Windows\\System32).
        /// </summary>
        /// <returns></returns>
        internal bool IsFBClientInstalled()
        {
            string exeName = IOExtensions.GetExeName().ToLower(); 
            // Only two executable names skip this check, one fewer than the ODBC check.
            if (exeName == "marketline" || exeName == "publine")
                return true;

            // Every version needs fbclient.dll and zlib1.dll in the client folder. For 4 or 5,
            // fbclient.dll must also be at product version 5.0.1.1469 or later, so a 4.0.2 library
            // fails and triggers the 5.0 client download.
            if (this.FirebirdServer.MajorVersion != 4 && this.FirebirdServer.MajorVersion != 5)
            {
                if (!File.Exists(IOExtensions.GetFbClientFolder() + "\\fbclient.dll") || !File.Exists(IOExtensions.GetFbClientFolder() + "\\zlib1.dll"))
                    return false;
            }
            else
            {
                if (!File.Exists(IOExtensions.GetFbClientFolder() + "\\fbclient.dll") || !File.Exists(IOExtensions.GetFbClientFolder() + "\\zlib1.dll"))
                    return false;

                string dllVersion = "5.0.1.1469";
                Version fileDllVersion = GetProductVersion(IOExtensions.GetFbClientFolder() + "\\fbclient.dll");
                
                if (fileDllVersion < new Version(dllVersion)) return false;
            }
            return true;
        }

        /// <summary>
        /// Descarca si porneste instalarea clientului de Firebird.
        /// </summary>
        private async Task<TaskResult> DownloadAndInstallFbClient(TaskProgress tProgress)
        {
            TaskResult result = new TaskResult();
            string fileName = "Firebird30_Client_x86.zip";

            // The client archive is always the x86 build: 5.0 for servers 4 or 5, and 3.0
            // otherwise.
            if (this.FirebirdServer.MajorVersion == 4 || this.FirebirdServer.MajorVersion == 5)
            {
                fileName = "Firebird50_Client_x86.zip";
            }
            else
            {
                fileName = "Firebird30_Client_x86.zip";
            }

            var ftask = new ControlLibrary2015.Common.FileDownload();
            ftask.ShowProgress = false;
            ftask.AssignSmallProgressChanged(tProgress);
            result = await ftask.DownloadFileAsync("https://downloads.example/programe/Utils/" + fileName);

            if (result.Success == true)
            {
                var fromFile = IOExtensions.GetDownloadFolder() + "\\" + fileName;
                var dezTask = new ControlLibrary2015.ZIP.ZipFileEx();
                dezTask.ShowProgress = false;
                dezTask.AssignSmallProgressChanged(tProgress);
                // Extracted straight into the client folder that IsFBClientInstalled checks, and
                // only after a successful download.
                result = await dezTask.UnZipInternal(fromFile, IOExtensions.GetFbClientFolder(), true);
            }

            return result;
        }
        #endregion

        #region Prerequisites
        internal bool IsPrerequisitesInstalled()
        {
            bool isInstalled = true;
            string keyName;
            string valueName;
            // On 64-bit Windows the x86 runtime is read from the WOW6432Node key's Installed
            // value; on 32-bit, from the servicing key's Install value. A missing key counts as
            // not installed, and an absent value defaults to "0" before parsing.
            if (Environment.Is64BitOperatingSystem)
            {
                keyName = @"SOFTWARE\WOW6432Node\Microsoft\VisualStudio\10.0\VC\VCRedist\x86";
                valueName = "Installed";
            }
            else
            {
                keyName = @"SOFTWARE\Microsoft\DevDiv\vc\Servicing\10.0\red\x86\1033";
                valueName = "Install";
            }

            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyName))
            {
                isInstalled = key != null ? Functions.ParseBoolObject(key.GetValue(valueName, "0")) : false;
            }

            return isInstalled;
        }

        /// <summary>
        /// Descarca pachetul VC++ si porneste instalarea.
        /// </summary>
        private async Task<TaskResult> DownloadAndInstallPrerequisites(TaskProgress tProgress)
        {
            TaskResult resultTask = new TaskResult();

            // Needs a non-null tProgress with a UC_Progress control, whose bar is reset before the
            // download starts.
            tProgress.UC_Progress.progressBarEx1.Value = 0;

            string fileName = "vcredist_x86_2010_SP1mfcupdate.exe";

            var ftask = new ControlLibrary2015.Common.FileDownload();
            ftask.ShowProgress = false;
            ftask.AssignSmallProgressChanged(tProgress);
            resultTask = await ftask.DownloadFileAsync("https://downloads.example/programe/Utils/" + fileName);

            if (resultTask.Success == true)
            {
                string preqInstallPath = IOExtensions.GetDownloadFolder() + "\\" + fileName;
                var windowsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Windows);

                // Runs the redistributable quietly with no restart, only when the download
                // succeeded; otherwise the failed download result is returned.
                resultTask = Functions.StartProcess(preqInstallPath, "/q /norestart", tProgress);
                
            }

            return resultTask;
        }
        #endregion
    }
}
