/*
 * Builds a machine identifier from WMI data: a disk serial, the baseboard serial, a MAC address,
 * the processor ID and the BIOS serial. These values are serialized as JSON and compressed through
 * Functions.Compress. Each private reader catches any exception and returns "error" for its own
 * value, so one unreadable component does not stop the others. GetHDDSerial chains three WMI
 * association queries that share a list of HardDrive records: drive letter to partition, partition
 * to physical drive, and physical drive to serial number.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Web;

namespace ControlLibrary2015
{
    public class HardwareInfo
    {
        #region Properties

        public static string GetComputerID()
        {
            // Json.NET writes these properties in declaration order, so reordering or renaming
            // them changes the resulting identifier.
            var Details = new
            {
                HDDSerial = GetHDDSerial(),
                MotherBoardSerial = GetMotherBoardSerial(),
                MACAddress = GetMACAddress(),
                CPUSerial = GetCPUSerial(),
                BiosSerial = GetBiosSerial(),
            };
            return Functions.Compress(JsonConvert.SerializeObject(Details), CompressionLevel.Fastest);
        }
        public static string GetUrlEncodedComputerID()
        {
            // Escapes characters that are not safe in a query string, so the identifier can be
            // passed in a URL.
            return HttpUtility.UrlEncode(GetComputerID());
        }

        private static string GetHDDSerial()
        {
            try
            {
                // One record per logical disk; the later queries fill it in by matching on shared
                // keys.
                var Results = new List<HardDrive>();
                ManagementObjectSearcher Search = new ManagementObjectSearcher("SELECT Antecedent, Dependent FROM Win32_LogicalDiskToPartition");

                //First, figure out which drive letter corresponds to which Disk Partition ID
                foreach (ManagementObject o in Search.Get())
                {
                    // A Dependent path containing DeviceID="C:" yields the drive letter "C".
                    Results.Add(new HardDrive()
                    {
                        DriveLetter = Functions.GetStringBetween(o["Dependent"].ToString(), "DeviceID=\"", "\"", false).Replace(":", ""),
                        DiskPartitionID = o["Antecedent"].ToString(),
                        SerialNumber = "",
                    });
                }

                //Second, match up the Disk Partition IDs with the DeviceIDs
                Search = new ManagementObjectSearcher("SELECT Antecedent, Dependent FROM Win32_DiskDriveToDiskPartition");
                foreach (ManagementObject o in Search.Get())
                {
                    // Partitions are matched by comparing the full Antecedent and Dependent path
                    // strings that the two queries return.
                    var r = Results.FirstOrDefault(d => d.DiskPartitionID == o["Dependent"].ToString());
                    if (r != null)
                    {
                        // Backslashes are removed here and from Tag below, so both sides use the
                        // same form of the physical drive name.
                        r.PhysicalDrive = Functions.GetStringBetween(o["Antecedent"].ToString(), "DeviceID=\"", "\"", false).Replace("\\", "");
                    }
                }

                //Third, find the serial number of the DeviceID
                Search = new ManagementObjectSearcher("SELECT Tag, SerialNumber FROM Win32_PhysicalMedia");
                foreach (ManagementObject o in Search.Get())
                {
                    var r = Results.FirstOrDefault(d => d.PhysicalDrive == o["Tag"].ToString().Replace("\\", ""));
                    if (r != null)
                    {
                        r.SerialNumber = o["SerialNumber"].ToString().Trim();
                    }
                }

                // Mapping "C" to the empty string sorts it first; otherwise the lowest letter
                // wins. For example, D, C, E picks C. An empty list makes [0] throw, which returns
                // "error". A drive with no matching media keeps an empty serial.
                var OrderedResults = Results.OrderBy(m => m.DriveLetter == "C" ? "" : m.DriveLetter).ToList();
                return OrderedResults[0].SerialNumber.Trim();
            }
            catch (Exception)
            {
                return "error";
            }
        }
        private static string GetMotherBoardSerial()
        {
            try
            {
                ManagementObjectSearcher moSearch = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BaseBoard");
                ManagementObjectCollection moCollection = moSearch.Get();
                // Only the first baseboard is read; if there is none, mo is null, indexing it
                // throws, and the method returns "error".
                ManagementObject mo = moCollection.OfType<ManagementObject>().FirstOrDefault();
                return mo["SerialNumber"].ToString();
            }
            catch (Exception)
            {
                return "error";
            }
        }
        private static string GetMACAddress()
        {
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_NetworkAdapter");
                ManagementObjectCollection MACAddresslst = searcher.Get();
                // Takes the first adapter in WMI enumeration order whose MACAddress is non-empty;
                // if none has one, the null result throws and "error" is returned.
                return MACAddresslst.OfType<ManagementObject>().FirstOrDefault(m => !Functions.IsNullOrEmpty(m["MACAddress"]))["MACAddress"].ToString();
            }
            catch (Exception)
            {
                return "error";
            }
        }
        private static string GetCPUSerial()
        {
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select ProcessorID From Win32_processor");
                // Only the first processor's ID is used, even on machines with several processors.
                ManagementObject mo = searcher.Get().OfType<ManagementObject>().FirstOrDefault();
                return mo["ProcessorID"].ToString();
            }
            catch (Exception)
            {
                return "error";
            }
        }
        private static string GetBiosSerial()
        {
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_BIOS");
                // Reads the first BIOS entry; an empty result throws and yields "error".
                ManagementObject mo = searcher.Get().OfType<ManagementObject>().FirstOrDefault();
                return mo["SerialNumber"].ToString();
            }
            catch (Exception)
            {
                return "error";
            }
        }
        #endregion

        #region Classes

        /// <summary>
        /// Mutable record that carries one logical drive through the three lookup stages of
        /// GetHDDSerial.
        /// </summary>
        private class HardDrive
        {
            public string DriveLetter { get; set; }
            public string DeviceID { get; set; }
            public string SerialNumber { get; set; }
            public string DiskPartitionID { get; internal set; }
            public string PhysicalDrive { get; internal set; }
        }


        #endregion
    }
}
