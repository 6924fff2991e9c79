/*
 * Reads identifiers of the local machine: the computer SID through the WinNT directory provider,
 * and processor, board, BIOS, disk and network adapter values through WMI. All WMI getters go
 * through GetManagementObject, which returns the first usable property value across a class's
 * instances, or "" if there is none. GetSupportID builds a grouped digit code from the license
 * key's support ID and the current month and year.
 */
using System;
using System.Linq;
using System.Management;
using System.Security.Principal;
using System.DirectoryServices;
using System.Windows.Forms;

namespace Core.Utilities
{
    public static class MachineFactory
    {
        /// <summary>
        /// Reads the SID of the computer entry's first child. AccountDomainSid keeps the domain
        /// part and drops the final relative ID. First throws when there are no children.
        /// </summary>
        public static SecurityIdentifier GetComputerSid()
        {
            DirectoryEntry dirEntry = new DirectoryEntry(string.Format("WinNT://{0},Computer", Environment.MachineName));
            SecurityIdentifier sid = new SecurityIdentifier((byte[])dirEntry.Children.Cast<DirectoryEntry>().First().InvokeGet("objectSID"), 0);
            return sid.AccountDomainSid;
        }

        public static string GetCpuID()
        {
            var serialNumber = GetManagementObject("Win32_Processor", "ProcessorId");
            return serialNumber;
        }
        public static string GetBoardID()
        {
            var serialNumber = GetManagementObject("Win32_BaseBoard", "SerialNumber");
            return serialNumber;
        }
        public static string GetBiosID()
        {
            var serialNumber = GetManagementObject("Win32_BIOS", "SerialNumber");
            return serialNumber;
        }
        public static string GetDiskID()
        {
            var serialNumber = GetManagementObject("Win32_DiskDrive", "SerialNumber");
            return serialNumber;
        }
        public static string GetMacAdress()
        {
            var serialNumber = GetManagementObject("Win32_NetworkAdapterConfiguration", "MACAddress", "IPEnabled");
            return serialNumber;
        }

        #region Helper
        /// <summary>
        /// Instances are scanned in WMI order and the first value that converts is kept. A null
        /// property throws inside the try and is skipped, so the next instance is tried.
        /// </summary>
        public static string GetManagementObject(string wmiClass, string wmiProperty)
        {
            string result = "";
            ManagementClass mc = new ManagementClass(wmiClass);
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                if (result == "")
                {
                    try
                    {
                        result = mo[wmiProperty].ToString();
                    }
                    catch
                    {
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Only instances whose flag property reads "True" count, such as IP-enabled adapters for
        /// the MAC address. A null flag throws outside the try.
        /// </summary>
        public static string GetManagementObject(string wmiClass, string wmiProperty, string wmiMustBeTrue)
        {
            string result = "";
            ManagementClass mc = new ManagementClass(wmiClass);
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                if (mo[wmiMustBeTrue].ToString() == "True")
                {
                    if (result == "")
                    {
                        try
                        {
                            result = mo[wmiProperty].ToString();
                        }
                        catch
                        {
                        }
                    }
                }
            }
            return result;
        }
        #endregion

        /// <summary>
        /// The digits of the support ID's CRC are prefixed with the last digit of the current month
        /// and of the year, then grouped in pairs. Prefix "15" and CRC digits "3072" give
        /// "15-30-72", so the code changes with the month.
        /// </summary>
        public static string GetSupportID()
        {
            var uid = Core.IO.Crc32.GetCRC(Core.License.LicenseFactory.GetInstance().LicenseKey.SupportID);
            uid = StringFactory.GetOnlyNumbers(uid);
            uid = StringFactory.GetLastChar(DateTime.Now.Month.ToString()) + StringFactory.GetLastChar(DateTime.Now.Year.ToString()) + uid;
            return StringFactory.SplitInGroups(uid, "-", 2);
        }
    }
}
