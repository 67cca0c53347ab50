/*
 * Controls Windows services on the local machine in two ways. Start, stop, pause, resume and
 * restart go through WMI: a ManagementObject for the Win32_Service instance is built by name, and
 * the method named by a ServiceStatusAction member is invoked on it. Changing the start type goes
 * through the service control manager via advapi32 P/Invoke: a manager handle is opened, then a
 * service handle, and both are closed afterward. Failures are written with Functions.AddToLogAsync
 * instead of being thrown, and an empty service name makes the WMI calls return without acting.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;

namespace ControlLibrary2015
{
    public class ServiceHelper
    {
        /// <summary>
        /// The values are start type codes that ChangeServiceStartType passes unchanged as
        /// nStartType.
        /// </summary>
        public enum ServiceStartupType : uint
        {
            BootStart = 0x00000000,
            SystemStart = 0x00000001,
            Automatic = 0x00000002,
            Manual = 0x00000003,
            Disabled = 0x00000004
        }
        private const UInt32 SC_MANAGER_CONNECT = 0x00000001;
        private const UInt32 SERVICE_QUERY_CONFIG = 0x00000001;
        private const UInt32 SERVICE_CHANGE_CONFIG = 0x00000002;
        /// <summary>
        /// Passed for the service type and error control arguments so ChangeServiceConfig keeps
        /// their current values.
        /// </summary>
        private const UInt32 SERVICE_NO_CHANGE = 0xFFFFFFFF; // http://msdn.microsoft.com/en-us/library/windows/desktop/ms681987(v=vs.85).aspx

        /// <summary>
        /// Member names are passed as WMI method names via ToString, so renaming a member changes
        /// which method is invoked.
        /// </summary>
        internal enum ServiceStatusAction : int
    {
        StartService = 0,
        StopService = 1,
        PauseService = 2,
        RestartService = 3,
        ResumeService = 4
    }

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr OpenSCManager(string machineName, string databaseName, UInt32 dwAccess);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr OpenService(IntPtr hSCManager, string lpServiceName, UInt32 dwDesiredAccess);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool ChangeServiceConfig(
                 IntPtr hService,
                 UInt32 nServiceType,
                 UInt32 nStartType,
                 UInt32 nErrorControl,
                 string lpBinaryPathName,
                 string lpLoadOrderGroup,
                 IntPtr lpdwTagId,
                 [In] char[] lpDependencies,
                 string lpServiceStartName,
                 string lpPassword,
                 string lpDisplayName);

        [DllImport("advapi32.dll")]
        private static extern int CloseServiceHandle(IntPtr hSCObject);

        private static void ChangeServiceStatus(string serviceName, ServiceStatusAction status)
        {
            if (Functions.IsNullOrEmpty(serviceName))
                return;
            try
            {
                ManagementObject obj = GetServiceManagementObject(serviceName);
                // The WMI return code is not checked here; only exceptions reach the log.
                object result = obj.InvokeMethod(status.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Functions.AddToLogAsync(Functions.GetFullErrorMessage(ex, true));
            }
        }
        private static ManagementObject GetServiceManagementObject(string serviceName)
        {
            // The service name is placed inside quotes in the WMI object path, e.g.
            // Win32_service.Name='MyService'.
            return new ManagementObject(new ManagementPath()
            {
                Server = System.Environment.MachineName,
                NamespacePath = @"root\CIMV2",
                RelativePath = @"Win32_service.Name='" + serviceName + "'"
            });
        }

        public static void StartService(string serviceName)
        {
            ChangeServiceStatus(serviceName, ServiceStatusAction.StartService);
        }
        public static void StopService(string serviceName)
        {
            ChangeServiceStatus(serviceName, ServiceStatusAction.StopService);
        }
        public static void PauseService(string serviceName)
        {
            ChangeServiceStatus(serviceName, ServiceStatusAction.PauseService);
        }
        public static void ResumeService(string serviceName)
        {
            ChangeServiceStatus(serviceName, ServiceStatusAction.ResumeService);
        }
        /// <summary>
        /// Invokes stop, waits for the service to reach the stopped state when the stop was accepted,
        /// and then invokes start.
        /// </summary>
        public static void RestartService(string serviceName)
        {
            StopServiceAndWait(serviceName);
            ChangeServiceStatus(serviceName, ServiceStatusAction.StartService);
        }
        private static void StopServiceAndWait(string serviceName)
        {
            if (Functions.IsNullOrEmpty(serviceName))
                return;
            try
            {
                ManagementObject obj = GetServiceManagementObject(serviceName);
                object result = obj.InvokeMethod(ServiceStatusAction.StopService.ToString(), null, null);
                // A nonzero return means WMI did not accept the stop, so there is nothing to wait
                // for and RestartService goes straight to start.
                if (Convert.ToUInt32(result) != 0)
                    return;
                // At most 30 s, so a service stuck in Stop Pending does not hang the caller.
                for (int i = 0; i < 120; i++)
                {
                    // Get refreshes the cached properties so State reflects the service's current
                    // state on each pass.
                    obj.Get();
                    if ((string)obj["State"] == "Stopped")
                        return;
                    // 120 checks 250 ms apart give the 30 s bound.
                    Thread.Sleep(250);
                }
            }
            catch (Exception ex)
            {
                Functions.AddToLogAsync(Functions.GetFullErrorMessage(ex, true));
            }
        }
        public static void ChangeServiceStartType(string serviceName, ServiceStartupType startType)
        {
            // Connect access is enough to open service handles; the query and change rights are
            // requested on the service handle instead.
            IntPtr hSCManager = OpenSCManager(null, null, (UInt32)SC_MANAGER_CONNECT);
            if (hSCManager == null || hSCManager == IntPtr.Zero)
            {
                Functions.AddToLogAsync("Failed to obtain a handle to the service control manager database.");
                return;
            }
            IntPtr hService = OpenService(hSCManager, serviceName, (UInt32)SERVICE_QUERY_CONFIG | (UInt32)SERVICE_CHANGE_CONFIG);
            if (hService == null || hService == IntPtr.Zero)
            {
                Functions.AddToLogAsync("Failed to obtain a handle to service '" + serviceName + "'.");
                CloseServiceHandle(hSCManager);
                return;
            }
            bool result = true;
            // Only the start type changes: SERVICE_NO_CHANGE and the null strings leave every
            // other setting as it is.
            result = ChangeServiceConfig(hService, SERVICE_NO_CHANGE, (UInt32)startType, SERVICE_NO_CHANGE, null, null, IntPtr.Zero, null, null, null, null);
            if (result == false)
            {
                // GetLastWin32Error is meaningful here because the ChangeServiceConfig import sets
                // SetLastError.
                Functions.AddToLogAsync(string.Format("Failed to update service configuration for service '{0}'. ChangeServiceConfig returned error {1}.", serviceName, Marshal.GetLastWin32Error()));
                CloseServiceHandle(hService);
                CloseServiceHandle(hSCManager);
                return;
            }
            // Reached only on success; the failure branches above close whichever handles they had
            // opened before returning.
            if (hSCManager != null) CloseServiceHandle(hSCManager);
            if (hService != null) CloseServiceHandle(hService);
        }
    }
}
