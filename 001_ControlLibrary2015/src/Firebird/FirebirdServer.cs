/*
 * Describes one Firebird server instance, local or remote, and wraps the work other code does
 * against it. It finds the matching Windows service and its executable through the registry and
 * WMI, and builds client connection strings. It also reads a database's on-disk structure (ODS)
 * version, takes databases online or offline, and manages users and a shared role. Backup,
 * restore, migration, update and install work is handed to helper classes, which get this instance
 * so they can reuse its connection settings. Constructors on Windows call GetServerInfo, which
 * fills ServiceName, InstanceName and ServiceInstallPath. Install checks, uninstall, service
 * status and the config and bin paths all read those fields, and an empty ServiceInstallPath means
 * no service was matched.
 */
using ControlLibrary2015.Extensions.Database;
using ControlLibrary2015.Extensions.IO;
using FirebirdSql.Data.FirebirdClient;
using FirebirdSql.Data.Services;
using Microsoft.Win32;
using Svg;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Forms;
using System.Data.Common;
using System.Runtime.Remoting.Messaging;

namespace ControlLibrary2015.Firebird
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("ControlLibrary2015.Firebird.FirebirdServer")]
    [Guid("06445053-21F6-4C57-81AA-B39FB0236AE9")]
    [ComVisible(true)]
    public class FirebirdServer
    {
        /// <summary>
        /// Backing value for the IsRemoteServer setter; the getter reads it only on .NET Core.
        /// </summary>
        private bool _isRemoteServer = false;
        /// <summary>
        /// Lazily created shared instances, one per major version, handed out by the Firebird15 to
        /// Firebird5 properties at the end of the class.
        /// </summary>
        private static FirebirdServer fbServer15 = null;
        private static FirebirdServer fbServer25 = null;
        private static FirebirdServer fbServer30 = null;
        private static FirebirdServer fbServer40 = null;
        private static FirebirdServer fbServer50 = null;
        #region Constructor
        /// <summary>
        /// Builds an instance for a known version against the default DataSource, leaving the port
        /// unset so Port falls back to DefaultPort. GetServerInfo re-queries the running server
        /// only when the major version is -1, 1 or 2. Otherwise it only looks up the service.
        /// </summary>
        public FirebirdServer(int majorVersion, int minorVersion, string password = null)
        {
            this.MajorVersion = majorVersion;
            this.MinorVersion = minorVersion;
            this.Password = password;

            // Service discovery uses the Windows registry, WMI and file version info, so it is
            // skipped on Linux and the service fields stay empty.
            if (!Functions.IsLinux())
            {
                this.GetServerInfo();
            }
        }

        /// <summary>
        /// Remote-style constructor that always runs service discovery; the version is set to -1 so
        /// GetServerInfo asks the server for it.
        /// </summary>
        public FirebirdServer(string dataSource, int port = 3060, string password = null)
            : this(dataSource, port, password, true)
        {
        }

        /// <summary>
        /// With getServerInfo false, no registry, WMI or network call is made and MajorVersion
        /// stays -1, so Port, Password and the version switches use their default branches.
        /// </summary>
        public FirebirdServer(string dataSource, int port, string password, bool getServerInfo)
        {
            this.DataSource = dataSource;
            this.Port = port;
            this.Password = password;
            this.MajorVersion = -1;
            this.MinorVersion = -1;

            // On .NET Core the backing flag is cleared, so IsRemoteServer treats the server as
            // local until a caller sets it to true.
            if(Functions.IsNetCore())
            {
                this.IsRemoteServer = false;
            }
            if (!Functions.IsLinux())
            {
                if (getServerInfo)
                {
                    this.GetServerInfo();
                }
            }
        }
        #endregion

        #region Properties

        public bool IsRemoteServer
        {
            get
            {
                bool returnValue = this.DataSource == "127.0.0.1" || this.DataSource.ToLower() == "localhost";

                if (Functions.IsNetCore())
                {
                    // On .NET Core a false flag forces the local answer even for a non-loopback
                    // DataSource.
                    returnValue = returnValue || !_isRemoteServer;
                }

                return !returnValue;
            }
            set
            {
                this._isRemoteServer = value;
            }
        }

        /// <summary>
        /// When true, GetConnectionString ignores its other settings and returns the embedded
        /// connection string.
        /// </summary>
        public bool UseEmbeddedConnection { get; set; }

        /// <summary>
        /// The version fields pick the port, default password, service names, ODS threshold and
        /// client library. GetServerInfo may overwrite them with what the server reports.
        /// </summary>
        public int MajorVersion { get; internal set; } = 3;

        public int MinorVersion { get; internal set; }

        public int BuildVersion { get; set; }

        /// <summary>
        /// Host name or IP used in every connection string built here; IsRemoteServer compares it
        /// against loopback names.
        /// </summary>
        public string DataSource { get; internal set; } = "127.0.0.1";

        /// <summary>
        /// -1 means no explicit port was given, and the getter then uses the version default.
        /// </summary>
        private int _port = -1;
        public int Port
        {
            get {
                if(_port != -1)
                {
                    return _port;
                }
                return DefaultPort;
            }
            private set
            {
                this._port = value;
            }
        }

        /// <summary>
        /// Port chosen by major version so that several server versions can listen side by side.
        /// For example, 4 gives 3070, while 1, 2, -1 or any unlisted version gives 3050.
        /// </summary>
        private int DefaultPort 
        { 
            get
            {
                switch (this.MajorVersion)
                {
                    case 1:
                    case 2:
                        return 3050;
                    case 3:
                        return 3060;
                    case 4:
                        return 3070;
                    case 5:
                        return 3080;
                    default:
                        return 3050;
                }
            }
        }

        /// <summary>
        /// Windows service name matched by GetServerInfo; empty means none found, and ServiceStatus
        /// then reports Stopped.
        /// </summary>
        internal string ServiceName { get; set; } = "";

        /// <summary>
        /// Instance name passed to instsvc.exe by Uninstall, taken from the -s argument of the
        /// service image path or from the service name.
        /// </summary>
        private string InstanceName { get; set; } = "";

        /// <summary>
        /// Holds a caller-supplied password; null or empty makes the getter fall back to the
        /// per-version default.
        /// </summary>
        string _customPassword = null;
        /// <summary>
        /// Used as the SYSDBA password for version queries and for connection strings when no
        /// explicit password is given.
        /// </summary>
        public string Password
        {
            get
            {
                if (Functions.IsNullOrEmpty(_customPassword))
                {
                    switch (this.MajorVersion)
                    {
                        case 1:
                        case 2:
                            return "masterkey";
                        case 3:
                            return "<FB30_SYSDBA_PASSWORD>";
                        case 4:
                            return "<FB40_SYSDBA_PASSWORD>";
                        case 5:
                            return "<FB50_SYSDBA_PASSWORD>";
                        default:
                            return "<FB30_SYSDBA_PASSWORD>";
                    }
                }
                else
                {
                    return _customPassword;
                }

            }
            set
            {
                _customPassword = value;
            }
        }

        #endregion

        #region Firebird and Windows services

        /// <summary>
        /// Fills ServiceName, InstanceName and ServiceInstallPath for the service whose executable
        /// matches this version, and leaves them empty when none matches. Every failure is logged
        /// or ignored, so callers test ServiceInstallPath instead of catching exceptions.
        /// </summary>
        internal void GetServerInfo()
        {
            try
            {
                try
                {
                    // Only instances with an unknown (-1) or 1.x/2.x major ask the server.
                    // Instances built for 3 and above keep their configured version.
                    if (this.MajorVersion == -1 || this.MajorVersion == 1 || this.MajorVersion == 2)
                    {
                        // GetServerVersion returns null on failure, and reading Major then throws
                        // into the empty catch below, leaving the version fields as they were.
                        Version serverVersion = this.GetServerVersion();
                        this.MajorVersion = serverVersion.Major;
                        this.MinorVersion = serverVersion.Minor;
                        this.BuildVersion = serverVersion.Build;
                    }
                }
                catch
                {
                }

                // Cleared first so a lookup that matches nothing leaves the instance reported as
                // not installed rather than keeping stale values.
                this.ServiceInstallPath = "";
                this.ServiceName = "";

                string installPath = "";
                string instanceName = "";

                List<string> serviceNames;
                // Known majors try fixed service names; any other major, including -1 after a
                // failed version query, enumerates every service whose name starts with
                // FirebirdServer.
                switch (this.MajorVersion)
                {
                    case 1:
                        serviceNames = new List<string>() { "FirebirdServerDefaultInstance" };
                        break;
                    case 2:
                        serviceNames = new List<string>() { "FirebirdServerDefaultInstance", "FirebirdServerFirebird25_Saga" };
                        break;
                    case 3:
                        serviceNames = new List<string>() { "FirebirdServerFirebird30_Saga" };
                        break;
                    case 4:
                        serviceNames =  new List<string>() { "FirebirdServerFirebird40_Saga" };
                        break;
                    case 5:
                        serviceNames = new List<string>() { "FirebirdServerFirebird50_Saga" };
                        break;
                    default:
                        serviceNames = this.GetFirebirdServiceNames();
                        break;
                }

                foreach (string serviceName in serviceNames)
                {
                    // ImagePath is the command line Windows uses to start the service, so it can
                    // include quotes and arguments as well as the executable path.
                    installPath = this.GetServiceInstallPath(serviceName);
                    if (!Functions.IsNullOrEmpty(installPath))
                    {
                        // A command line such as "C:\fb\firebird.exe" -s Firebird30_X is split
                        // into the executable path before -s and the instance name after it, with
                        // quotes removed from both.
                        if (installPath.Contains("-s"))
                        {
                            //Fix pentru firebird 3.0_x64 saga care are denumirea FirebirdServerDefaultInstance in regedit
                            instanceName = installPath.Substring(installPath.IndexOf("-s") + 2).Replace("\"", "").Trim();
                            installPath = installPath.Substring(0, installPath.IndexOf("-s")).Replace("\"", "").Trim();
                        }
                        else
                        {
                            // Without -s the instance comes from the service name, so
                            // FirebirdServerDefaultInstance yields FirebirdServer.
                            instanceName = serviceName.Replace("DefaultInstance", "");
                        }


                        // The executable's file version must have the same major and a minor at
                        // least as high; for example a 3.0 instance accepts a 3.0.x executable but
                        // not 2.5 or 4.0.
                        if (File.Exists(installPath))
                        {
                            FileVersionInfo f = FileVersionInfo.GetVersionInfo(installPath);
                            if (f.FileMajorPart == MajorVersion && f.FileMinorPart >= MinorVersion)
                            {
                                // For majors above 2 the instance name must also equal Firebird,
                                // then the major and minor digits, then the fixed suffix, so a
                                // second 3.x service installed under another name is skipped.
                                if (MajorVersion > 2)
                                {
                                    //Pentru orice major version de firebird in afara de 2.5 cautam logica Saga
                                    if (instanceName != "Firebird" + MajorVersion + MinorVersion + "_Saga")
                                    {
                                        continue;
                                    }
                                }

                                // The first match wins and stops the search; the three fields are
                                // set together so later calls see a consistent service.
                                this.ServiceName = serviceName;
                                this.InstanceName = instanceName;
                                this.ServiceInstallPath = installPath;
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                // Any unexpected failure, such as registry or WMI access errors, is only logged
                // asynchronously and the method returns with the fields cleared.
                Functions.AddToLogAsync(Functions.GetFullErrorMessage(x, true));
            }
        }

        /// <summary>
        /// Uninstall windows service. Works for both 2.1 3.0
        /// </summary>
        public void Uninstall()
        {
            // Remote servers are never uninstalled from this machine.
            if (this.IsRemoteServer)
            {
                return;
            }

            // Refreshes the service fields so the instsvc.exe path and instance name match what is
            // installed now.
            this.GetServerInfo();
            if (this.ServiceInstallPath == "")
            {
                return;
            }

            // instsvc.exe is expected next to the service executable; sto stops the named instance
            // and r removes it.
            Process.Start(Path.GetDirectoryName(ServiceInstallPath) + @"\instsvc.exe", " sto -n " + this.InstanceName);

            // Process.Start does not wait for the tool to exit, so this pause gives the stop
            // command time to begin before removal is issued; neither exit code is checked.
            Thread.Sleep(500);

            Process.Start(Path.GetDirectoryName(ServiceInstallPath) + @"\instsvc.exe", " r -n " + this.InstanceName);
        }

        /// <summary>
        /// Lists Windows services through the WMI Win32_Service class, keeping names that begin
        /// with FirebirdServer (case-sensitive). When WMI fails the error is logged and the names
        /// collected so far are returned, possibly none.
        /// </summary>
        private List<string> GetFirebirdServiceNames()
        {
            List<string> returnValue = new List<string>();
            try
            {
                ManagementClass mgmtClass = new ManagementClass("Win32_Service");
                foreach (ManagementObject query in mgmtClass.GetInstances())
                {
                    if (query.GetPropertyValue("Name").ToString().StartsWith("FirebirdServer"))
                    {
                        string fbName = query.GetPropertyValue("Name").ToString();
                        returnValue.Add(fbName);
                    }
                }
            }
            catch (Exception x)
            {
                // The log message suggests re-registering the WMI class definitions with mofcomp,
                // since enumeration fails when that provider is broken.
                Functions.AddToLogAsync("GetFirebirdServiceNames: " + x.Message + Environment.NewLine + "Incercati sa reinregistrati libraria folosind comanda mofcomp %windir%\\system32\\wbem\\cimwin32.mof");
            }

            return returnValue;
        }

        /// <summary>
        /// Reads the ImagePath value of the service's registry key, returning null when the key is
        /// absent or any error occurs.
        /// </summary>
        private string GetServiceInstallPath(string serviceName)
        {
            string returnValue = null;

            try
            {
                string serviceKey = "SYSTEM\\CurrentControlSet\\Services\\" + serviceName;

                using (RegistryKey localMachineKey = Registry.LocalMachine)
                {
                    RegistryKey regKey;
                    // With a machine name present the key is opened through the remote-registry
                    // API against this same machine; the plain local hive is only used when the
                    // name is empty.
                    if (Environment.MachineName != "")
                    {
                        regKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, Environment.MachineName).OpenSubKey(serviceKey);
                    }
                    else
                    {
                        regKey = localMachineKey.OpenSubKey(serviceKey);
                    }

                    returnValue = regKey?.GetValue("ImagePath").ToString();
                    regKey?.Close();
                    regKey?.Dispose();
                }
            }
            catch (Exception x)
            {
                Functions.AddToLogAsync(Functions.GetFullErrorMessage(x, true));
            }

            return returnValue;
        }

        /// <summary>
        /// Reports the live state of the matched Windows service. An empty ServiceName, or any
        /// error such as a missing service, is reported as Stopped, so Stopped also covers not
        /// installed.
        /// </summary>
        public ServiceControllerStatus ServiceStatus
        {
            get
            {
                try
                {
                    if (this.ServiceName == string.Empty)
                    {
                        return ServiceControllerStatus.Stopped;
                    }

                    ServiceController ctrl = new ServiceController(this.ServiceName);
                    return ctrl.Status;
                }
                catch (Exception x)
                {
                    Functions.AddToLogAsync(x.Message + " - " + this.ServiceName);
                    return ServiceControllerStatus.Stopped;
                }
            }

        }

        internal string ServiceInstallPath { get; set; } = "";

        /// <summary>
        /// Asks the server for its version through the Firebird services API, logging in as sysdba
        /// with this instance's password, port and DataSource. It returns null on any failure,
        /// including a server that does not answer within the 2-second connection timeout.
        /// </summary>
        public Version GetServerVersion()
        {
            try
            {
                FbServerProperties serverProperties = new FbServerProperties();
                FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
                cs.UserID = "sysdba";
                cs.Password = this.Password;
                cs.Port = this.Port;
                cs.DataSource = this.DataSource;
                cs.ConnectionTimeout = 2; //daca nu poate conecta in 2 secunde nu mai incearca
                serverProperties.ConnectionString = cs.ToString();
                // The library parses the server's version string into a Version whose Major, Minor
                // and Build feed GetServerInfo.
                return FbServerProperties.ParseServerVersion(serverProperties.GetServerVersion());
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Apeleaza GetServerInfo() pentru a cauta detaliile serviciului
        /// </summary>
        /// <returns></returns>
        public bool IsInstalled()
        {
            // A remote server is assumed installed, since its service cannot be inspected from
            // here.
            if (this.IsRemoteServer)
            {
                return true;
            }

            // Every call repeats the registry and file lookup, so the answer reflects the current
            // machine state.
            this.GetServerInfo();
            if (this.ServiceInstallPath != "")
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Connection

        /// <summary>
        /// Aceasta functie nu mai este lansata in executie decat daca nu se poate conecta la server
        /// start firebird service sau instaleaza firebird service, start firebird service
        /// </summary>
        /// <returns></returns>
        public async Task<TaskResult> StartOrInstallServerComponents()
        {
            // Install and start work lives in FirebirdServerHelper, which receives this instance
            // for its version and paths.
            FirebirdServerHelper helper = new FirebirdServerHelper(this);
            TaskResult result = await helper.StartOrInstallServerComponents();
            return result;
        }

        /// <summary>
        /// Aceasta functie nu mai este lansata in executie decat daca nu serverul are nevoie de clientul local sau baza de date folosita
        /// install firebird 
        /// In seteup trebuie selectata optiunea install client libraries
        /// </summary>
        /// <returns></returns>
        public async Task<TaskResult> StartOrInstallClientComponents()
        {
            // Client library setup is done by FirebirdServerHelper as well, with the same instance
            // passed in.
            FirebirdServerHelper helper = new FirebirdServerHelper(this);
            TaskResult result = await helper.StartOrInstallClientComponents();
            return result;
        }


        /// <summary>
        /// Returns the ODS version as major and minor digits joined, for example 13 and 0 give 130,
        /// or -1 on failure. A remote server is queried over a connection; otherwise the database
        /// file header is read directly, so a null fbServer means a local file read.
        /// </summary>
        public static int GetODS(string databasePath, FirebirdServer fbServer = null)
        {
            if (fbServer != null)
            {
                if (fbServer.IsRemoteServer)
                {
                    // Pooling is off and compression is off, and the 15-second timeout applies;
                    // the client library path and charset are included.
                    FirebirdSql.Data.FirebirdClient.FbConnection cn = new FirebirdSql.Data.FirebirdClient.FbConnection(fbServer.GetConnectionString(databasePath, false, 15, null, null, false, true, true));
                    try
                    {
                        cn.OpenConnection();
                        FirebirdSql.Data.FirebirdClient.FbCommand cm = (FirebirdSql.Data.FirebirdClient.FbCommand)cn.CreateCommand();
                        // The monitoring table gives the ODS of the attached database; joining
                        // with an empty string makes 12 and 0 into the text 120.
                        cm.CommandText = "SELECT MON$ODS_MAJOR||''||MON$ODS_MINOR from MON$DATABASE";
                        return int.Parse(cm.ExecuteScalar().ToString());
                    }
                    catch (FirebirdSql.Data.FirebirdClient.FbException fbEx)
                    {
                        // A server that cannot open the file reports an unsupported ODS error. The
                        // text after " support" up to the line break is used with dots removed, so
                        // " 13.0" parses as 130, which is what the server supports and not the
                        // file's own version.
                        if (fbEx.Message.ToLower().Contains("unsupported on-disk structure for file"))
                        {
                            string s = Functions.GetStringBetween(fbEx.Message, " support", Environment.NewLine);
                            return int.Parse(s.Replace(".", ""));
                        }
                        Task.Run(() => Functions.AddToLogAsync("GetODS:" + fbEx.Message));
                        return -1;
                    }
                    catch (Exception x)
                    {
                        Task.Run(() => Functions.AddToLogAsync("GetODS: " + x.Message));
                        return -1;
                    }
                    finally
                    {
                        // Runs on every path, including the early returns inside try and catch.
                        cn.CloseConnection();
                    }

                }
            }

            // The local path needs the file itself, so a missing file is logged and reported as
            // -1.
            if (!File.Exists(databasePath))
            {
                Task.Run(() => Functions.AddToLogAsync("GetODS: Fisierul " + databasePath + " nu exista."));
                return -1;
            }


            int ODSVersion;
            try
            {

                // FileShare.ReadWrite lets the header be read while a running server holds the
                // file open for writing.
                using (FileStream stream = new FileStream(databasePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    byte[] header = new byte[1024];

                    //read the database header
                    stream.Read(header, 0, 1024);

                    // Two-byte little-endian fields: bytes 18-19 hold the major and bytes 64-65
                    // the minor. Each byte is formatted as hex and the pair reversed, so bytes 0C
                    // 80 become 800C.
                    string ODSMajor = string.Join("", header.Skip(18).Take(2).Select(x => x.ToString("X2")).Reverse());
                    string ODSMinor = string.Join("", header.Skip(64).Take(2).Select(x => x.ToString("X2")).Reverse());

                    // The top bit of the major field is cleared, so 0x800C becomes 12.
                    int intODSMajor = Convert.ToInt32(ODSMajor, 16) & ~Convert.ToInt32("8000", 16);
                    int intODSMinor = Convert.ToInt32(ODSMinor, 16);

                    // The digits are joined as text, not added, so major 12 and minor 2 give 122,
                    // and major 13 with minor 1 gives 131.
                    ODSVersion = int.Parse(string.Format("{0}", intODSMajor) + string.Format("{0}", intODSMinor));
                }
                return ODSVersion;
            }
            catch (Exception x)
            {
                Task.Run(() => Functions.AddToLogAsync("GetODS: " + Functions.GetFullErrorMessage(x, true)));
                return -1;
            }
        }

        /// <summary>
        /// Instance form; it always passes this server, so the remote branch runs whenever
        /// IsRemoteServer is true.
        /// </summary>
        public int GetODS(string databasePath)
        {
            return GetODS(databasePath, this);
        }

        /// <summary>
        /// Prin ConnectionStringBuilder.ConnectionString si Connection.ConnectionString rezulta stringul de conexiune diferit.
        /// De exemplu espace-ul este convertit in %20 pentru FBCS
        /// </summary>
        /// <param name="dataBasePath"></param>
        /// <param name="pooling"></param>
        /// <returns></returns>
        public string GetEmbeddedConnectionString(string dataBasePath, bool pooling = true)
        {
            // Builds an embedded-server connection string; it ignores DataSource, Port and the
            // instance Password and always uses sysdba with masterkey.
            FbConnectionStringBuilder cb = new FbConnectionStringBuilder();
            cb.Database = dataBasePath;
            cb.Dialect = 3;
            cb.ServerType = FbServerType.Embedded;
            cb.DataSource = "localhost";
            cb.Pooling = pooling;
            cb.UserID = "sysdba";
            cb.Password = "masterkey";
            // Majors 1 and 2 load FbEmbededPath, which stays null unless a caller sets it; later
            // majors use the regular client library from FbClientPath.
            switch (this.MajorVersion)
            {
                case 1:
                case 2:
                    cb.ClientLibrary = this.FbEmbededPath;
                    break;
                default:
                    cb.ClientLibrary = this.FbClientPath;
                    break;
            }
            return cb.ConnectionString;
        }

        /// <summary>
        /// Transaction multidb si header pentru useFbClientPath
        /// </summary>
        /// <param name="dataBasePath"></param>
        /// <param name="pooling"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public string GetConnectionString(string dataBasePath, bool pooling = true, int timeout = 15, string username = null, string password = null, bool useCompression = false, bool useFbClientPath = true, bool useCharset = true)
        {
            // With UseEmbeddedConnection set, every caller of this method gets an embedded string,
            // and timeout, credentials, compression and charset are ignored.
            if (this.UseEmbeddedConnection)
            {
                return this.GetEmbeddedConnectionString(dataBasePath, pooling);
            }
            FbConnectionStringBuilder cs = new FbConnectionStringBuilder();
            cs.DataSource = this.DataSource;
            cs.ServerType = FbServerType.Default;

            cs.Database = dataBasePath;
            cs.Port = this.Port;
            // A null username or password falls back to sysdba and the instance password; an empty
            // string is used as given.
            cs.UserID = username ?? "sysdba";
            cs.Password = password ?? this.Password;
            cs.Dialect = 3;
            cs.Pooling = pooling;
            cs.ConnectionTimeout = timeout;
            // Turning the charset off leaves it to the library default. GetDatabaseCharset and the
            // online/shutdown paths do this so the connection does not depend on WIN1252.
            if (useCharset)
            {
                cs.Charset = "WIN1252";
            }
            if (useFbClientPath)
            {
                cs.ClientLibrary = this.FbClientPath;
            }
            // Compression also raises packet size and fetch size to 32767 and the page cache to
            // 4096 pages for this connection.
            if (useCompression)
            {
                cs.PacketSize = 32767;
                cs.FetchSize = 32767;
                cs.DbCachePages = 4096;
                cs.Compression = true;
            }
            return cs.ConnectionString;
        }

        /// <summary>
        /// Simplified overload for COM callers; pooling on, 15-second timeout, client path and
        /// charset on.
        /// </summary>
        public FbConnection GetFirebirdConnectionVFP(string dataBasePath, string username = null, string password = null, bool useCompression = false)
        {
            // Only four arguments are forwarded after pooling and timeout, so the client path and
            // charset take their default true values.
            FbConnection cn = new FbConnection(this.GetConnectionString(dataBasePath, true, 15, username, password, useCompression));
            return cn;
        }

        /// <summary>
        /// Header FbClientPath
        /// </summary>
        /// <param name="dataBasePath"></param>
        /// <returns></returns>
        public FbConnection GetFirebirdConnection(string dataBasePath, bool pooling = true, int timeout = 15, string username = null, string password = null, bool useCompression = false, bool useFbClientPath = true, bool useCharset = true)
        {
            // The connection is returned unopened; the caller opens and closes it.
            FbConnection cn = new FbConnection(this.GetConnectionString(dataBasePath, pooling, timeout, username, password, useCompression, useFbClientPath, useCharset));
            return cn;
        }

        /// <summary>
        /// Blocks on the async version through .Result, so calling it on a thread with a
        /// single-threaded synchronization context can deadlock if the awaited logging resumes
        /// there.
        /// </summary>
        public bool OnlineDB(string databasePath)
        {
            if (this.OnlineDBAsync(databasePath).Result.Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks credentials and reachability by opening a non-pooled connection with a 4-second
        /// timeout. Success is true only when Open completes; any exception's message is returned
        /// as the failure text.
        /// </summary>
        public TaskResult CanConnectToDatabase(string databasePath, string username = null, string password = null)
        {
            TaskResult tResult = new TaskResult();

            FbConnection cn = new FbConnection(this.GetConnectionString(databasePath, false, 4, username, password));

            try
            {
                cn?.Open();
            }
            catch (Exception x)
            {
                tResult.Success = false;
                tResult.Message = x.Message;
                return tResult;
            }
            finally
            {
                // Pooling is off, so closing here really detaches from the database instead of
                // leaving an idle pooled attachment.
                cn?.CloseConnection();
            }

            tResult.Success = true;
            return tResult;
        }

        /// <summary>
        /// Returneaza caracterul databasee
        /// </summary>
        /// <param name="databasePath"></param>
        /// <returns></returns>
        public async Task<string> GetDatabaseCharset(string databasePath)
        {
            // Pooling and charset are off. On .NET Core no client library path is set, leaving the
            // library to find the client itself.
            FbConnection cn = this.GetFirebirdConnection(databasePath, false, 15, null, null, false, Functions.IsNetCore() ? false : true, false);
            FbCommand cm = cn.CreateCommand();
            // RDB$DATABASE always has one row, which gives the default character set name.
            cm.CommandText = "SELECT FIRST 1 RDB$CHARACTER_SET_NAME FROM RDB$DATABASE";
            cm.OpenConnection();
            // ToString on a null scalar, such as a database with no default charset recorded,
            // throws, and the exception goes to the caller.
            string returnValue = (await cm.ExecuteScalarAsync()).ToString();
            cm.CloseConnection();
            return returnValue;
        }

        /// <summary>
        /// Aceasta functie asteapta ca userul sa ii deschida explicit baza de date: e nevoie un await ca sa 
        /// faca programul "serial" si sa nu execute urmatoarele coemnzi fara ce le execute daoenDatabase sa aiba loc 
        /// </summary>
        /// <param name="databasePath"></param>
        /// <returns></returns>
        public async Task<TaskResult> OnlineDBAsync(string databasePath, FbShutdownOnlineMode fbOnlineMode = FbShutdownOnlineMode.Normal)
        {
            // Success is set true here and again on the normal path; only the non-tolerated catch
            // branch sets it false.
            TaskResult tResult = new TaskResult();
            tResult.Success = true;
            FbConnection.ClearAllPools(); //Fara Clear all pools userul sesiuni in firebird management, mon$attachment nu dispar cum vrea el
            FbConfiguration fbConfig = new FbConfiguration();
            // Non-pooled, without a client library path, with the charset on except under .NET
            // Core.
            fbConfig.ConnectionString = this.GetConnectionString(databasePath, false, 15, null, null, false, false, Functions.IsNetCore() ? false : true);

            try
            {
                // Brings the database online in the given mode through the services API, logged in
                // as sysdba unless overridden by the instance password.
                fbConfig.DatabaseOnline2(fbOnlineMode);
            }
            catch (Exception ex)
            {
                if (ex.Message.ToLower().Contains("target shutdown mode is invalid")) //Daca mode este Normal, fie ca baza se afla (full) shutdown, fie ca este Shutdown2 (shutdown single)
                {
                    tResult.Success = true;
                    return tResult;
                }
                await Functions.AddToLogAsync(Functions.GetFullErrorMessage(ex, true));
                tResult.Success = false;

                // On .NET Core the message also carries the full connection string, including the
                // password, for diagnosis.
                if (Functions.IsNetCore())
                {
                    tResult.Message = ex.Message + " connstring:" + fbConfig.ConnectionString;
                }
                else
                {
                    tResult.Message = Functions.GetFullErrorMessage(ex, true);
                }

                return tResult;
            }
            tResult.Success = true;
            return tResult;
        }

        /// <summary>
        /// Returneaza true daca operatiunea a reusit
        /// </summary>
        /// <param name="databasePath"></param>
        /// <returns></returns>
        public bool ShutDownDB(string databasePath)
        {
            // Uses Full mode and blocks on .Result; the returned bool only reflects Success.
            if (this.ShutDownDBAsync(databasePath, FbShutdownOnlineMode.Full).Result.Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returneaza rezultatui operatiunii
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public async Task<TaskResult> ShutDownDBAsync(string databasePath, FbShutdownOnlineMode mode = FbShutdownOnlineMode.Full)
        {
            FbConfiguration fbConfig = new FbConfiguration();
            // Pooling is on here while the online path turns it off, and neither the client path
            // nor the charset is set.
            fbConfig.ConnectionString = this.GetConnectionString(databasePath, true, 15, null, null, false, false, false); //la shutdown si online userul noastre trebuie sa fie sysdba ca sa aiba drept
            
            try
            {
                // Forces the shutdown, disconnecting attachments that remain after the 10-second
                // timeout.
                fbConfig.DatabaseShutdown2(mode, FbShutdownType.ForceShutdown, 10);//targetDatabaseOnlineMode are sens sa fie "Full" din cauza faptului ca fiecare baza de date are aplicatii / conexiuni separate si daca userul le opreste data viitoare altele le vor reporni
            }
            catch (FbException fbEx)
            {
                // A server that rejects the target mode as invalid is treated as done, just as in
                // OnlineDBAsync.
                if(fbEx.Message.ToLower().Contains("target shutdown mode is invalid"))
                {
                    return new TaskResult { Success = true };
                }
                
                await Functions.AddToLogAsync(fbEx.Message);
                return new TaskResult { Success = false, Message = fbEx.Message };
            }
            catch (Exception x)
            {
                await Functions.AddToLogAsync(x.Message);
                return new TaskResult { Success = false, Message = x.Message };
            }

            return new TaskResult { Success = true };
        }

        #endregion

        #region Check For Update
        /// <summary>
        /// Returneaza versiunea cerute de server la momentul curent
        /// </summary>
        internal int SupportedODSVersion
        {
            get
            {
                // ODS each major is expected to open natively, in the same joined-digit form
                // GetODS returns. Unknown majors, including -1, give -1, so NeedsMigration then
                // never reports true for local files.
                switch (this.MajorVersion)
                {
                    case 1:
                        return 101;
                    case 2:
                        return 112;
                    case 3:
                        return 120;
                    case 4:
                        return 130;
                    case 5:
                        return 131;
                    default:
                        return -1;
                }
            }
        }

        /// <summary>
        /// Local files compare GetODS with SupportedODSVersion; for example ODS 120 on a 4.0
        /// instance (130) needs migration. A GetODS failure returns -1, which counts as needing
        /// migration whenever the version is known.
        /// </summary>
        public bool NeedsMigration(string databasePath)
        {
            // A remote file cannot be read, so the check tries a pooled connection and treats only
            // the unsupported-ODS error as needing migration; other failures report false.
            if (this.IsRemoteServer)
            {
                FbConnection cn = new FbConnection(this.GetConnectionString(databasePath, true, 15, null, null, false, true, true));
                try
                {
                    cn.Open();
                    return false;
                }
                catch (FbException fbEx)
                {
                    if (fbEx.Message.ToLower().Contains("unsupported on-disk structure for file"))
                    {
                        return true;
                    }
                    return false;
                }
                catch (Exception x)
                {
                    Functions.AddToLogAsync("Needs migration: " + x.Message);
                    return false;
                }
                finally
                {
                    cn.Close();
                }

            }

            if (this.GetODS(databasePath) < this.SupportedODSVersion)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The config path is derived from the matched service executable; majors 1 and 2 look one
        /// folder up, and later majors look in the executable's own folder. An empty
        /// ServiceInstallPath makes Path.GetDirectoryName return null, so only the file name
        /// remains.
        /// </summary>
        internal string GetFbConfPath()
        {
            switch (this.MajorVersion)
            {
                case 1:
                case 2:
                    return Path.GetDirectoryName(ServiceInstallPath) + @"\..\firebird.conf";
                case 3:
                    return Path.GetDirectoryName(ServiceInstallPath) + @"\firebird.conf";
                default:
                    return Path.GetDirectoryName(ServiceInstallPath) + @"\firebird.conf";
            }
        }

        /// <summary>
        /// When no service was matched, the Program Files install folder is built from the version
        /// digits, for example major 2 minor 5 gives Firebird\Firebird25 plus the suffix and \bin.
        /// With a matched service, the executable's folder is returned.
        /// </summary>
        internal string GetBinFolder()
        {
            if (MajorVersion == 2)
            {
                if (ServiceInstallPath == "")
                {
                    return IOExtensions.GetProgramFilesFolder() + @"\Firebird\Firebird" + this.MajorVersion.ToString() + this.MinorVersion.ToString() + @"_Saga\bin";
                }
            }
            else
            {
                if (ServiceInstallPath == "")
                {
                    return IOExtensions.GetProgramFilesFolder() + @"\Firebird\Firebird" + this.MajorVersion.ToString() + this.MinorVersion.ToString() + @"_Saga";
                }
            }

            return Path.GetDirectoryName(ServiceInstallPath);
        }


        /// <summary>
        /// Returneaza versiunea de firebird client bliblioteca necesara pentru accesarea bazel de date databasePath
        /// </summary>
        /// <param name="databasePath"></param>
        /// <returns></returns>
        public static FirebirdServer GetLocalServer(string databasePath)
        {
            // A missing file returns the 3.0 singleton, so new databases default to that server.
            if (!File.Exists(databasePath))
            {
                return FirebirdServer.Firebird3;
            }

            // A null server forces the header read, even if the caller later uses a remote server.
            int ODS = FirebirdServer.GetODS(databasePath, null);
            switch (ODS)
            {
                // Both 12.0 (120) and 12.2 (122) map to the 3.x server; -1 means the header could
                // not be read and is returned as null without an extra log entry.
                case 101:
                    return FirebirdServer.Firebird15;
                case 112:
                    return FirebirdServer.Firebird2;
                case 120:
                case 122:
                    return FirebirdServer.Firebird3;
                case 130:
                    return FirebirdServer.Firebird4;
                case 131:
                    return FirebirdServer.Firebird5;
                case -1:
                    return null;
                default:
                    // Unknown ODS values are logged and give null, so callers such as
                    // MigrateDatabaseAsync may pass a null source server on.
                    Task.Run(() => Functions.AddToLogAsync("GetLocalServer: Nu am putut identifica serverul de Firebird. Versiune ODS baza de date: " + ODS));
                    return null;
            }
        }
        #endregion


        /// <summary>
        /// Returneaza marimea bazei de date in bytes
        /// </summary>
        /// <param name="databasePath"></param>
        /// <returns></returns>
        public decimal GetRemoteDataBaseSizeBytes(string databasePath)
        {
            // Size is page size times allocated pages from the monitoring table; for example
            // 4096-byte pages times 25,000 pages gives 102,400,000 bytes. The connection is pooled
            // and left open if the query throws.
            FbConnection cn = new FbConnection(this.GetConnectionString(databasePath, true, 15, null, null, false, true, true));
            FbCommand cm = cn.CreateCommand();
            cm.CommandText = "SELECT MON$PAGE_SIZE*MON$PAGES as size FROM MON$DATABASE";

            cn.OpenConnection();
            decimal dataBaseSize = decimal.Parse(cm.ExecuteScalar().ToString());
            cn.CloseConnection();
            return dataBaseSize;
        }

        /// <summary>
        /// Enables ExternalFileAccess = Full in the local firebird.conf and restarts the service,
        /// doing nothing for remote or uninstalled servers. Read or write errors, for example from
        /// missing permissions, end the method silently.
        /// </summary>
        public void AllowExternalFiles()
        {
            string fbConfFilePath = null;
            string fileContents = null;

            // IsInstalled also refreshes ServiceInstallPath and ServiceName, which the config path
            // and the restart below depend on.
            if (this.IsRemoteServer || !this.IsInstalled())
            {
                return;
            }

            fbConfFilePath = this.GetFbConfPath();

            try
            {
                fileContents = File.ReadAllText(fbConfFilePath);

                // Multiline mode anchors ^ at each line start, so an existing uncommented Full
                // setting anywhere skips the rewrite and the restart.
                if (!Regex.Match(fileContents, @"^ExternalFileAccess = Full.*", RegexOptions.Multiline).Success)
                {
                    // Replacing "#ExternalFileAccess = None" with the uncommented line shortens
                    // the text by one character per match. An unchanged length therefore means
                    // nothing was replaced, and the setting is appended on a new line.
                    int oldLen = fileContents.Length;
                    fileContents = fileContents.Replace("#ExternalFileAccess = None", "ExternalFileAccess = Full");
                    if (oldLen == fileContents.Length)
                    {
                        fileContents = fileContents + Environment.NewLine + "ExternalFileAccess = Full";
                    }
                    File.WriteAllText(fbConfFilePath, fileContents);
                    // The server reads firebird.conf when it starts, so the service restart is
                    // needed for the change to take effect.
                    ServiceHelper.RestartService(this.ServiceName);
                }
            }
            catch (Exception)
            {
                return;
            }

            return;
        }

        /// <summary>
        /// Path of the client library that connection strings load. Major 2 falls back to the old
        /// location when the current one is missing, and every other major uses the current
        /// location.
        /// </summary>
        public string FbClientPath
        {
            get
            {
                switch (this.MajorVersion)
                {
                    case 2:
                        string path = IOExtensions.GetFbClientPath();
                        if (!File.Exists(path))
                        {
                            path = IOExtensions.GetFbClientPathOld();
                        }
                        return path;
                    case 3:
                        return IOExtensions.GetFbClientPath();
                    default:
                        return IOExtensions.GetFbClientPath();
                }
            }
        }

        string _fbEmbededPath;
        /// <summary>
        /// Embedded library used only by GetEmbeddedConnectionString for majors 1 and 2; it must be
        /// set by the caller first.
        /// </summary>
        public string FbEmbededPath
        {
            get
            {
                return _fbEmbededPath;
            }
            set
            {
                _fbEmbededPath = value;
            }
        }

        /// <summary>
        /// Shows a message box with the loaded assembly's location, so COM callers can confirm
        /// which copy of the library was loaded.
        /// </summary>
        public static void Test()
        {
            System.Windows.Forms.MessageBox.Show("Libraria a fost incarcata cu succes din calea " + System.Reflection.Assembly.GetExecutingAssembly().Location + ".");
        }

        /// <summary>
        /// Creeaza baza de date in firebird
        /// </summary>
        /// <param name="databasePath"></param>
        /// <returns></returns>
        public bool CreateDatabase(string databasePath)
        {
            try
            {
                string connString = this.GetConnectionString(databasePath, false, 15, null, null, false, true, true);
                // Creates the database with 4096-byte pages, forced writes on and overwrite off,
                // so an existing file makes the call fail and return false after logging.
                FbConnection.CreateDatabase(this.GetConnectionString(databasePath, true, 15, null, null, false, true, true), 4096, true, false);
            }
            catch (Exception x)
            {
                Functions.AddToLogAsync(x.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returneaza rezultatul migrarii bazei de date
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="backupFolder"></param>
        /// <param name="showProgress"></param>
        /// <returns></returns>
        public TaskResult MigrateDatabase(string databasePath, string backupFolder, bool showProgress = true)
        {
            // Blocks on the async migration through .Result.
            return this.MigrateDatabaseAsync(databasePath, backupFolder, showProgress).Result;
        }

        public async Task<TaskResult> MigrateDatabaseAsync(string databasePath, string backupFolder, bool showProgress = true)
        {
            // The source server is chosen from the file's ODS, so migration converts from the
            // version that wrote the file to this instance.
            FirebirdServer fbServerSource = FirebirdServer.GetLocalServer(databasePath);
            FirebirdMigration _migrator = new FirebirdMigration(this, fbServerSource, databasePath, backupFolder);
            _migrator.ShowProgress = showProgress;
            TaskResult tResult = await _migrator.MigrateDatabase();
            return tResult;
        }

        /// <summary>
        /// Synchronous wrapper; CreateFBK keeps its async default of false.
        /// </summary>
        public TaskResult BackupDatabase(string databasePath, string backupFolderName = null, string fileNameInfoText = null, bool createZip = true, bool showProgress = true)
        {
            return this.BackupDatabaseAsync(databasePath, backupFolderName, fileNameInfoText, createZip, showProgress).Result;
        }

        /// <summary>
        /// Always zips and shows progress; only the FBK flag is passed through.
        /// </summary>
        public TaskResult BackupDatabase_v1(string databasePath, string backupFolderName = null, string fileNameInfoText = null, bool createFbk = true)
        {
            return this.BackupDatabaseAsync(databasePath, backupFolderName, fileNameInfoText, true, true, createFbk).Result;
        }

        public async Task<TaskResult> BackupDatabaseAsync(string databasePath, string backupFolderName = null, string fileNameInfoText = null, bool createZip = true, bool showProgress = true, bool createFbk = false)
        {
            // FirebirdBackup takes this instance for connections and reads the flags set below
            // before BackupDatabaseAsync runs.
            FirebirdBackup _backuper = new FirebirdBackup(this, databasePath, backupFolderName, fileNameInfoText);
            _backuper.ShowProgress = showProgress;
            _backuper.CreateFBK = createFbk;
            _backuper.CreateZip = createZip;
            TaskResult tResult = await _backuper.BackupDatabaseAsync();
            return tResult;
        }

        /// <summary>
        /// Returneaza rezultatul restaurarii
        /// </summary>
        /// <param name="databasePath"></param>
        /// <param name="backupFileName"></param>
        /// <param name="showProgress"></param>
        public TaskResult RestoreDatabase(string databasePath, string backupFileName, bool showProgress = true)
        {
            // Blocks on RestoreDatabaseAsync through .Result.
            return this.RestoreDatabaseAsync(databasePath, backupFileName, showProgress).Result;
        }

        public async Task<TaskResult> RestoreDatabaseAsync(string databasePath, string backupFileName, bool showProgress = true)
        {

            FirebirdRestore _restorer = new FirebirdRestore(this, databasePath, backupFileName);
            _restorer.ShowProgress = showProgress;

            TaskResult tResult = await _restorer.RestoreDatabaseAsync();
            return tResult;
        }

        /// <summary>
        /// Same as UpdateDatabase but turns CreateBackup off before the update runs.
        /// </summary>
        public async Task<TaskResult> UpdateDatabaseNoBackup(string databasePath, string databasePathClona, bool showProgress = true, TaskProgressEventHandler updateProgressHandler = null)
        {
            FirebirdUpdate _UpdateHelper = new FirebirdUpdate(this, databasePath, databasePathClona);
            _UpdateHelper.CreateBackup = false;
            _UpdateHelper.ShowProgress = showProgress;
            // Adding a null handler to an event is allowed and leaves the event without a
            // subscriber.
            _UpdateHelper.ProgressChanged += updateProgressHandler;
            TaskResult tResult = await _UpdateHelper.UpdateDatabaseAsync();
            return tResult;
        }

        /// <summary>
        /// Lets the caller choose whether a backup is made and whether that backup includes an FBK;
        /// no progress handler is attached.
        /// </summary>
        public async Task<TaskResult> UpdateDatabase_v1(string databasePath, string databasePathClona, bool showProgress = true, bool createBackup = true, bool createFBKOnBackup = true)
        {
            FirebirdUpdate _UpdateHelper = new FirebirdUpdate(this, databasePath, databasePathClona);
            _UpdateHelper.CreateBackup = createBackup;
            _UpdateHelper.CreateFbkOnBackup = createFBKOnBackup;

            _UpdateHelper.ShowProgress = showProgress;
            TaskResult tResult = await _UpdateHelper.UpdateDatabaseAsync();
            return tResult;
        }

        /// <summary>
        /// The update keeps FirebirdUpdate's own backup defaults; only progress display and the
        /// optional handler are set.
        /// </summary>
        public async Task<TaskResult> UpdateDatabase(string databasePath, string databasePathClona, bool showProgress = true, TaskProgressEventHandler updateProgressHandler = null)
        {
            FirebirdUpdate _UpdateHelper = new FirebirdUpdate(this, databasePath, databasePathClona);
            _UpdateHelper.ShowProgress = showProgress;
            _UpdateHelper.ProgressChanged += updateProgressHandler;
            TaskResult tResult = await _UpdateHelper.UpdateDatabaseAsync();
            return tResult;
        }

        /// <summary>
        /// Creates or updates a server user whose name is upper-cased and passed through VFP.LEFT
        /// with 31 and then written as a quoted identifier. A different old name, after the same
        /// normalization, is dropped first, so renaming means delete and recreate. Empty inputs
        /// return early with only Message set.
        /// </summary>
        public TaskResult CreateOrAlterFirebirdUser(FbConnection fbConn, FbTransaction fbTransaction, string oldUserName, string newUserName, string passWord)
        {
            TaskResult tResult = new TaskResult();

            if (Functions.IsNullOrEmpty(newUserName))
            {
                tResult.Message = "Parametru incorect: username.";
                return tResult;
            }
            if (Functions.IsNullOrEmpty(passWord))
            {
                tResult.Message = "Parola nu poate fi goala.";
                return tResult;
            }
            FbCommand fbCommand = fbConn.CreateCommand();
            fbCommand.Transaction = fbTransaction;
            string fbUserNameToUpper = VFP.LEFT(newUserName.ToUpper(), 31);
            try
            {
                // Names that differ only in case or past the first 31 characters are treated as
                // the same user and just get a new password.
                if (!Functions.IsNullOrEmpty(oldUserName) && VFP.LEFT(oldUserName.ToUpper(), 31) != fbUserNameToUpper)
                {
                    tResult = this.DeleteFirebirdUser(fbConn, fbTransaction, oldUserName);

                    if (!tResult.Success)
                    {
                        return tResult;
                    }
                }

                // Double quotes in the name and single quotes in the password are doubled, so they
                // stay inside the quoted identifier and string literal.
                string query = "CREATE OR ALTER USER \"" + fbUserNameToUpper.Replace("\"", "\"\"") + "\" SET PASSWORD '" + passWord.Replace("'", "''") + "'";
                // The user is always written through the Srp plugin.
                fbCommand.CommandText = query + " USING PLUGIN Srp";

                //USING PLUGIN urmatoarea linie permite compatibilitate intre firebir 2.1 si 3.0. 
                //userul si parola sunt furnizati intr-o functie diferita prin plugin si se traduc astfel si plugin-ul se ocupa cu autentificarea
                fbCommand.OpenConnection();
                fbCommand.ExecuteNonQuery();
            }
            catch (Exception x)
            {
                tResult.Success = false;
                tResult.Message = "Eroare creare user." + x.Message;
                return tResult;
            }
            finally
            {
                // Closing here relies on the connection helper; the caller's transaction remains
                // the caller's to commit.
                fbCommand.CloseConnection();
            }

            tResult.Success = true;
            return tResult;
        }

        /// <summary>
        /// Drops the user through the legacy plugin and then through Srp. "record not found" is
        /// tolerated from both, and a missing management plugin from the first only. Success is
        /// true only when both attempts either succeed or fail with a tolerated message.
        /// </summary>
        public TaskResult DeleteFirebirdUser(FbConnection fbConn, FbTransaction fbTransaction, string userName)
        {
            TaskResult tResult = new TaskResult();

            if (Functions.IsNullOrEmpty(userName))
            {
                tResult.Message = "Parametru incorect: username.";
                return tResult;
            }

            // Normalized the same way as in CreateOrAlterFirebirdUser so both methods address the
            // same stored name.
            string fbUserNameToUpper = VFP.LEFT(userName.ToUpper(), 31);
            FbCommand fbCommand = fbConn.CreateCommand();
            fbCommand.Transaction = fbTransaction;

            string query = "DROP USER \"" + fbUserNameToUpper.Replace("\"", "\"\"") + "\"";


            try
            {
                // The user may exist under either the legacy user manager or Srp, so the drop is
                // tried with both plugins. "record not found" from either is not an error, nor is
                // a server without the legacy plugin (FB3's default).
                fbCommand.CommandText = query + " USING PLUGIN Legacy_UserManager";
                fbCommand.OpenConnection();
                fbCommand.ExecuteNonQuery();
            }
            catch (Exception x)
            {
                // Any other error stops before the Srp attempt and returns with only Message set.
                if (!x.Message.Contains("record not found") && !x.Message.Contains("Missing requested management plugin"))
                {
                    tResult.Message = "Eroare stergere user." + Environment.NewLine + x.Message;
                    return tResult;
                }
            }

            try
            {

                // Runs on the same command; its connection is closed only by the finally after
                // this second attempt.
                fbCommand.CommandText = query + " USING PLUGIN Srp";
                fbCommand.ExecuteNonQuery();
            }
            catch (Exception x)
            {
                if (!x.Message.Contains("record not found"))
                {
                    tResult.Message = "Eroare stergere user." + Environment.NewLine + x.Message;
                    return tResult;
                }
            }
            finally
            {
                fbCommand.CloseConnection();
            }

            tResult.Success = true;
            return tResult;
        }

        /// <summary>
        /// Ensures the shared role exists and, with updateAllGrants, rebuilds its privileges from
        /// scratch. A role that already exists, found either by the lookup or by the error text, is
        /// not an error.
        /// </summary>
        public TaskResult CreateFirebirdRole(FbConnection fbConn, bool updateAllGrants = true)
        {
            TaskResult tResult = new TaskResult();

            FbCommand fbCommand = fbConn.CreateCommand();
            //Creeare role
            try
            {
                fbCommand.OpenConnection();
                // Compared in lower case because role names are stored upper-case in the system
                // table.
                fbCommand.CommandText = "SELECT 1 FROM RDB$ROLES WHERE LOWER(RDB$ROLE_NAME)='rdb$saga'";

                if (Functions.IsNullOrDBNull(fbCommand.ExecuteScalar()))
                {
                    //Creeaza role
                    fbCommand.CommandText = "CREATE ROLE rdb$saga";
                    fbCommand.ExecuteNonQuery();
                }
            }
            catch (Exception x)
            {
                if (!x.Message.ToLower().Contains("already exists"))
                {
                    tResult.Message = "Eroare creare rol." + x.Message;
                    return tResult;
                }
            }
            finally
            {
                fbCommand.CloseConnection();
            }

            // Skipping the grant rebuild leaves any existing role privileges unchanged.
            if (!updateAllGrants)
            {
                tResult.Success = true;
                return tResult;
            }
            //Update role
            try
            {
                // Revoking everything first means objects dropped since the last run lose their
                // grants, and the block below then grants only what exists now.
                fbCommand.CommandText = "REVOKE ALL ON ALL FROM ROLE rdb$saga";
                fbCommand.OpenConnection();
                fbCommand.ExecuteNonQuery();

                // Grants ALL on every user table (system flag null or 0, not views), EXECUTE on
                // procedures and functions, and USAGE on sequences. Each name is quoted, so
                // mixed-case names work; the procedure, sequence and function names are trimmed of
                // padding.
                fbCommand.CommandText = @"EXECUTE BLOCK
                                AS
                                DECLARE VARIABLE object_name VARCHAR(100);
                                BEGIN
                                    FOR SELECT rdb$relation_name
                                        FROM rdb$relations
                                        WHERE rdb$view_blr IS NULL
                                        AND(rdb$system_flag IS NULL OR rdb$system_flag = 0)
                                        INTO: object_name DO
                                    BEGIN
                                        EXECUTE STATEMENT('GRANT ALL ON table ""' || :object_name || '"" TO ROLE rdb$saga');
                                    END
                                
                                    FOR SELECT TRIM(rdb$procedure_name) FROM RDB$PROCEDURES WHERE (rdb$system_flag IS NULL OR rdb$system_flag = 0) INTO :object_name DO
                                    BEGIN
                                        EXECUTE STATEMENT('GRANT EXECUTE ON PROCEDURE ""' || :object_name || '"" TO ROLE rdb$saga');
                                    END

                                    FOR SELECT TRIM(RDB$GENERATOR_NAME) FROM RDB$GENERATORS WHERE (rdb$system_flag IS NULL OR rdb$system_flag = 0) INTO :object_name DO
                                    BEGIN
                                        EXECUTE STATEMENT('GRANT USAGE ON SEQUENCE ""' || :object_name || '"" TO ROLE rdb$saga');
                                    END

                                    FOR SELECT TRIM(RDB$FUNCTION_NAME) FROM RDB$FUNCTIONS WHERE (rdb$system_flag IS NULL OR rdb$system_flag = 0) INTO :object_name DO
                                    BEGIN
                                        EXECUTE STATEMENT('GRANT EXECUTE ON FUNCTION ""' || :object_name || '"" TO ROLE rdb$saga');
                                    END
                                END;";
                // Opening again is harmless on an open connection and covers a helper that closed
                // it after the revoke.
                fbCommand.OpenConnection();
                fbCommand.ExecuteNonQuery();
            }
            catch (Exception x)
            {
                tResult.Message = "Eroare setare drepturi rol." + Environment.NewLine + Functions.GetFullErrorMessage(x, true);
                return tResult;
            }
            finally
            {
                fbCommand.CloseConnection();
            }

            tResult.Success = true;
            return tResult;
        }

        /// <summary>
        /// Grants the shared role to a user or revokes it from them, after CreateFirebirdRole has
        /// rebuilt the role's grants. Because updateAllGrants keeps its default true, each call
        /// re-runs the full revoke and grant pass.
        /// </summary>
        public TaskResult ChangeAccess(FbConnection fbConn, string userName, bool grantAccess = true)
        {
            TaskResult tResult = new TaskResult();

            tResult = this.CreateFirebirdRole(fbConn); //daca rolul exista nu returneaza eroare

            if (!tResult.Success)
            {
                return tResult;
            }

            if (Functions.IsNullOrEmpty(userName))
            {
                tResult.Success = false;
                tResult.Message = "Nu ati transmis utilizatorul.";
                return tResult;
            }

            string fbUserNameToUpper = VFP.LEFT(userName.ToUpper(), 31);
            // ADMIN, after upper-casing and VFP.LEFT with 31, can be granted the role but never
            // have it revoked.
            if (fbUserNameToUpper == "ADMIN" && !grantAccess)
            {
                tResult.Success = false;
                tResult.Message = "Drepturile utilizatorului ADMIN nu pot fi limitate.";
                return tResult;
            }

            FbCommand fbCommand = fbConn.CreateCommand();
            try
            {
                if (grantAccess)
                {
                    // The role is given by name; the user is upper-cased, passed through VFP.LEFT
                    // with 31, and quoted with doubled quotes, as in CreateOrAlterFirebirdUser.
                    fbCommand.CommandText = "GRANT rdb$saga TO USER \"" + fbUserNameToUpper.Replace("\"", "\"\"") + "\"";
                }
                else
                {
                    fbCommand.CommandText = "REVOKE rdb$saga FROM USER \"" + fbUserNameToUpper.Replace("\"", "\"\"") + "\"";
                }
                fbCommand.OpenConnection();
                fbCommand.ExecuteNonQuery();
            }
            catch (Exception x)
            {
                tResult.Success = false;
                tResult.Message = "Eroare " + (grantAccess ? "grant" : "revoke") + " access." + Environment.NewLine + x.Message;
                return tResult;
            }
            finally
            {
                fbCommand.CloseConnection();
            }
            tResult.Success = true;
            return tResult;
        }



        #region Singleton

        /// <summary>
        /// Created on first access and kept for the process lifetime; no lock guards creation, so
        /// first access from two threads can build two instances, and only the last one assigned is
        /// kept.
        /// </summary>
        public static FirebirdServer Firebird15
        {
            get
            {
                if (fbServer15 == null)
                {
                    // Construction runs GetServerInfo on Windows, so the first access checks the
                    // registry and may contact the server.
                    fbServer15 = new FirebirdServer(1, 5);
                }
                return fbServer15;
            }
        }


        /// <summary>
        /// Named Firebird2 but built as version 2.5, which GetServerInfo may replace with the
        /// version reported by the server.
        /// </summary>
        public static FirebirdServer Firebird2
        {
            get
            {
                if (fbServer25 == null)
                {
                    fbServer25 = new FirebirdServer(2, 5);
                }
                return fbServer25;
            }
        }


        /// <summary>
        /// Also the fallback that GetLocalServer returns when the database file does not exist.
        /// </summary>
        public static FirebirdServer Firebird3
        {
            get
            {
                if (fbServer30 == null)
                {
                    fbServer30 = new FirebirdServer(3, 0);
                }
                return fbServer30;
            }
        }

        /// <summary>
        /// Built as 4.0, so it uses port 3070 and ODS threshold 130.
        /// </summary>
        public static FirebirdServer Firebird4
        {
            get
            {
                if (fbServer40 == null)
                {
                    fbServer40 = new FirebirdServer(4, 0);
                }
                return fbServer40;
            }
        }

        /// <summary>
        /// Built as 5.0, so it uses port 3080 and ODS threshold 131.
        /// </summary>
        public static FirebirdServer Firebird5
        {
            get
            {
                if (fbServer50 == null)
                {
                    fbServer50 = new FirebirdServer(5, 0);
                }
                return fbServer50;
            }
        }
        #endregion

    }
}
