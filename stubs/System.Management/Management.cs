// Stand-in for System.Management (Windows Management Instrumentation), whose Mono copy throws
// NotImplementedException. It holds only the members that Mitano's App calls, and answers the
// class win32_logicaldisk (DeviceID, VolumeSerialNumber) from the logical disks that the
// environment variable WMI_LOGICAL_DISKS lists as letter=serial pairs, e.g. "E=1A2B3C4D;F=00C0FFEE".
// A letter with no serial, "G=", is a drive with no volume (an empty optical drive), whose serial is
// null as WMI gives it. With the variable unset there are no disks.
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementObject
    {
        private string deviceId;
        private Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Names one disk by its path, e.g. win32_logicaldisk.deviceid="E:".
        /// </summary>
        public ManagementObject(string Path)
        {
            deviceId = Path.Substring(Path.IndexOf('"') + 1).TrimEnd('"');
        }

        private ManagementObject(string DeviceId, string Serial)
        {
            properties["DeviceID"] = DeviceId;
            properties["VolumeSerialNumber"] = Serial;
        }

        /// <summary>
        /// Reads the disk's properties; a disk that is not listed is not found.
        /// </summary>
        public void Get()
        {
            foreach (ManagementObject disk in LogicalDisks())
            {
                if (string.Equals((string)disk["DeviceID"], deviceId, StringComparison.OrdinalIgnoreCase))
                {
                    properties = disk.properties;
                    return;
                }
            }
            throw new ArgumentException("Not found: " + deviceId);
        }

        public object this[string Name]
        {
            get
            {
                object value;
                properties.TryGetValue(Name, out value);
                return value;
            }
        }

        internal static ManagementObject[] LogicalDisks()
        {
            List<ManagementObject> disks = new List<ManagementObject>();
            string list = Environment.GetEnvironmentVariable("WMI_LOGICAL_DISKS") ?? "";
            foreach (string pair in list.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] part = pair.Split('=');
                string serial = part[1].Trim();
                disks.Add(new ManagementObject(part[0].Trim().Substring(0, 1).ToUpper() + ":", serial == "" ? null : serial));
            }
            return disks.ToArray();
        }
    }

    public class ManagementObjectSearcher
    {
        private string query;

        public ManagementObjectSearcher(string Query)
        {
            query = Query;
        }

        /// <summary>
        /// Answers "select * from win32_logicaldisk"; no other class is known.
        /// </summary>
        public ManagementObject[] Get()
        {
            if (!query.Trim().EndsWith("from win32_logicaldisk", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Unknown query: " + query);
            return ManagementObject.LogicalDisks();
        }
    }
}
