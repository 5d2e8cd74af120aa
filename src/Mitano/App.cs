/*
 * Holds the program's settings, read and written by XmlSerializer, along with the list of mirrors
 * and a map from drive letter to volume serial number read through WMI. The constructor sets
 * defaults and fills the drive map. After deserialization, Init must be called to set up the file
 * logger and give each mirror its link back to this App. Drive arrival and removal lists are
 * matched by serial against each mirror's SerialFrom and SerialTo, so a mirror follows its volume
 * whatever letter that volume gets. LogSettings is a bit mask of IgnoreReason constants, read and
 * written one bit at a time through the Log* properties.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.ComponentModel;
using System.Management;
using System.Drawing;
using Mitano.Common;
using Mitano.Controls;

namespace Mitano
{
    public class App : AppBase, IHasFormState
    {
        /// <summary>
        /// XmlSerializer runs this constructor before it sets properties from the file, so each
        /// value set here stays for any attribute the file lacks.
        /// </summary>
        public App()
        {
            State = new State();
            Mirrors = new List<Mirror>();
            devices = new Dictionary<string, string>();
            IgnoreExts = new string[0];
            IgnorePaths = new string[0];

            UpdateInterval = 10;
            MaxFileSize = 50;
            maxFiles = 500;
            MaxFolderDepth = 9;
            // 30 is 2+4+8+16, the Extension, FolderDepth, FileNotFound and Size bits of
            // IgnoreReason.
            LogSettings = 30;//Log extension, folder depth, file-not-found and size
            CheckForNewVersion = true;

            // Reads the drives present now, so Devices is filled before any arrival or removal is
            // handled.
            getSerials();
        }

        /// <summary>
        /// Static, so one set of loggers is shared by every App, cache copies from CopyTo included,
        /// and InitLog on any of them replaces the loggers for all.
        /// </summary>
        static Loggers log = LogManager.GetLoggers();

        /// <summary>
        /// Some init that can't be accomplished in constructor due to serialization
        /// </summary>
        public void Init()
        {
            InitLog();

            // Mirrors read from the file have no link back to this App until SetApp is called on
            // them.
            foreach (Mirror Mirror in Mirrors)
                Mirror.SetApp(this);
        }

        /// <summary>
        /// Sets the file logger from the log settings, in place of the one set before.
        /// </summary>
        public void InitLog()
        {
            // Clearing first means that calling InitLog again after a settings change swaps the
            // logger instead of adding a second one.
            log.Clear();
            // A LogSettings of 0 or an empty LogFile leaves no file logger at all.
            if (LogSettings != 0 && !string.IsNullOrEmpty(LogFile))
            {
                FileLogger Logger = new FileLogger(LogFile);
                // The logger gets the whole mask, so it writes only the categories whose bits are
                // set.
                Logger.Categories = LogSettings;
                Logger.Level = LogDebug ? LogLevel.Detail : LogLevel.Notice;
                log.AddLogger(Logger);
            }
        }

        public void Connect()
        {
            // Passes true to every mirror; HandleRemovals passes false for mirrors whose volume
            // went away.
            foreach (Mirror Mirror in Mirrors)
                Mirror.Connect(true);
        }

        [XmlAttribute]
        public string LogFile
        {
            get;
            set;
        }

        /// <summary>
        /// Drive letter without colon, such as "C", mapped to volume serial; a serial may be empty.
        /// </summary>
        private Dictionary<string, string> devices;

        [XmlIgnore]
        public Dictionary<string, string> Devices
        {
            get { return devices; }
        }

        /// <summary>
        /// DefaultValue only lets XmlSerializer leave the attribute out when it equals this value;
        /// the constructor must still set it.
        /// </summary>
        [DefaultValue(30), XmlAttribute]
        public int LogSettings
        {
            get;
            set;
        }

        [DefaultValue(false), XmlAttribute]
        public bool HideOnMinimise
        {
            get;
            set;
        }

        [DefaultValue(false), XmlAttribute]
        public bool TrayOnMinimise
        {
            get;
            set;
        }

        [DefaultValue(false), XmlAttribute]
        public bool CloseOnEject
        {
            get;
            set;
        }

        [DefaultValue(true), XmlAttribute]
        public bool CheckForNewVersion
        {
            get;
            set;
        }

        private int updateInterval;

        [DefaultValue(10), XmlAttribute]
        public int UpdateInterval
        {
            get { return updateInterval; }
            set
            {
                // Out-of-range values are dropped silently and the old value stays, so 0 leaves
                // 10.
                if (value >= 1 && value <= 20000)
                    updateInterval = value;
            }
        }

        private int maxFileSize;

        [DefaultValue(50), XmlAttribute]
        public int MaxFileSize
        {
            get { return maxFileSize; }
            set 
            {
                // Values outside 0 to 2000 are dropped, keeping the previous size.
                if (value >= 0 && value <= 2000)
                    maxFileSize = value;
                // Recomputed from the stored size even when value was rejected, so maxBytes keeps
                // matching MaxFileSize: 50 gives 52,428,800, and 2000 gives 2,097,152,000, which
                // still fits in int before it is widened to long.
                maxBytes = maxFileSize * 1024 * 1024;
            }
        }

        private int maxFiles;

        [DefaultValue(500), XmlAttribute]
        public int MaxFiles
        {
            get { return maxFiles; }
            set
            {
                // Values outside 0 to 10000 are dropped, keeping the previous count.
                if (value >= 0 && value <= 10000)
                    maxFiles = value;
            }
        }

        private int maxFolderDepth;

        [DefaultValue(9), XmlAttribute]
        public int MaxFolderDepth
        {
            get { return maxFolderDepth; }
            set
            {
                // Values outside 0 to 100 are dropped, keeping the previous depth.
                if (value >= 0 && value <= 100)
                    maxFolderDepth = value;
            }
        }

        /// <summary>
        /// Byte form of MaxFileSize, kept in step only by that setter.
        /// </summary>
        private long maxBytes;

        [XmlIgnore]
        public string[] IgnoreExts
        {
            get;
            set;
        }

        [XmlAttribute]
        public string IgnoreExt
        {
            // Joined with "; ", which the setter splits again, so the saved attribute reads back
            // to the same array.
            get { return string.Join("; ", IgnoreExts); }
            // Spaces and dots are removed and the text is lower-cased before splitting, so " .JPG,
            // png;; .Gif" gives jpg, png and gif, with the empty piece from ";;" dropped.
            set { IgnoreExts = value.Replace(" ", "").Replace(".", "").ToLower().Split(new char[] {',',';'}, StringSplitOptions.RemoveEmptyEntries); }
        }

        [XmlIgnore]
        public string[] IgnorePaths
        {
            get;
            set;
        }

        [XmlAttribute]
        public string IgnorePath
        {
            get { return string.Join("|", IgnorePaths); }
            // "; " and ", " come before ";" and "," so a space after a separator goes with it,
            // while spaces inside a path are kept.
            set { IgnorePaths = value.Split(new string[] { "|", "\r", "\n", "; ", ", ", ";", "," }, StringSplitOptions.RemoveEmptyEntries); }
        }

        [XmlIgnore]
        public string IgnorePathMulti
        {
            // Same list as IgnorePath, one path per line, for multi-line text editing.
            get { return string.Join("\r\n", IgnorePaths); }
            set { IgnorePaths = value.Split(new string[] { "|", "\r", "\n", "; ", ", ", ";", "," }, StringSplitOptions.RemoveEmptyEntries); }
        }

        public List<Mirror> Mirrors
        {
            get;
            set;
        }

        public State State
        {
            get;
            set;
        }

        // *** LOG SETTINGS ***

        [XmlIgnore]
        public bool LogSuccess
        {
            // Each Log* property tests or sets one bit of LogSettings; with the default 30,
            // LogSuccess reads false.
            get { return (this.LogSettings & IgnoreReason.Success) > 0; }
            set { setLogSetting(IgnoreReason.Success, value); }
        }

        [XmlIgnore]
        public bool LogExtension
        {
            get { return (this.LogSettings & IgnoreReason.Extension) > 0; }
            set { setLogSetting(IgnoreReason.Extension, value); }
        }

        [XmlIgnore]
        public bool LogFolderDepth
        {
            get { return (this.LogSettings & IgnoreReason.FolderDepth) > 0; }
            set { setLogSetting(IgnoreReason.FolderDepth, value); }
        }

        [XmlIgnore]
        public bool LogFileNotFound
        {
            get { return (this.LogSettings & IgnoreReason.FileNotFound) > 0; }
            set { setLogSetting(IgnoreReason.FileNotFound, value); }
        }

        [XmlIgnore]
        public bool LogSize
        {
            get { return (this.LogSettings & IgnoreReason.Size) > 0; }
            set { setLogSetting(IgnoreReason.Size, value); }
        }

        [XmlIgnore]
        public bool LogPath
        {
            get { return (this.LogSettings & IgnoreReason.Path) > 0; }
            set { setLogSetting(IgnoreReason.Path, value); }
        }

        [XmlIgnore]
        public bool LogIgnored
        {
            get { return (this.LogSettings & IgnoreReason.Ignored) > 0; }
            set { setLogSetting(IgnoreReason.Ignored, value); }
        }

        [XmlIgnore]
        public bool LogCurrent
        {
            get { return (this.LogSettings & IgnoreReason.Current) > 0; }
            set { setLogSetting(IgnoreReason.Current, value); }
        }

        [DefaultValue(false), XmlAttribute]
        public bool LogDebug
        {
            get;
            set;
        }

        // *** LOG SETTINGS ***

        private void setLogSetting(int bit, bool set)
        {
            // With LogSettings at 30, setting bit 1 gives 31, and then clearing bit 16 gives 15.
            if (set)
                LogSettings |= bit;
            else
                LogSettings &= ~bit;
        }

        #region IHasFormState Members

        public void InitFormState(AppStore AppStore)
        {
            // Hands the shared State object to the store, which is how form state reaches the
            // settings.
            AppStore.Init(State);
        }

        #endregion

        /// <summary>
        /// The base creates a new instance marked IsCache when Destination is null; BeginEdit and
        /// CancelEdit use this to snapshot and restore the settings.
        /// </summary>
        public override AppBase CopyTo(AppBase Destination)
        {
            App App = (App)base.CopyTo(Destination);
            App.HideOnMinimise = HideOnMinimise;
            App.TrayOnMinimise = TrayOnMinimise;
            App.CloseOnEject = CloseOnEject;
            App.CheckForNewVersion = CheckForNewVersion;
            // IgnoreExt and IgnorePath go through their string forms, so the destination gets
            // arrays of its own.
            App.IgnoreExt = IgnoreExt;
            App.IgnorePath = IgnorePath;
            App.UpdateInterval = UpdateInterval;
            App.MaxFileSize = MaxFileSize;
            App.MaxFiles = MaxFiles;
            App.MaxFolderDepth = MaxFolderDepth;
            App.LogSettings = LogSettings;
            App.LogDebug = LogDebug;
            App.LogFile = LogFile;
            // Mirrors, State and Devices are not copied; a new instance has its own from its
            // constructor.
            return App;
        }

        public void AddMirror(Mirror Mirror)
        {
            Mirrors.Add(Mirror);
            // SetApp must come before Catchup so that the mirror can reach this App while catching
            // up.
            Mirror.SetApp(this);
            Mirror.Catchup();
        }

        // *** DEVICE ***

        public static string GetSerial(string drive)
        {
            try
            {
                // Drive is a bare letter; the WMI path quotes it with a colon, as in
                // deviceid="E:".
                ManagementObject disk = new ManagementObject(@"win32_logicaldisk.deviceid=""" + drive + @":""");
                disk.Get();
                return disk["VolumeSerialNumber"].ToString();
            }
            catch (Exception E)
            {
                System.Console.WriteLine("App.GetSerial({0}) Exception: {1}", drive, E);
                // Any failure yields "", which HandleArrivals treats as no volume and skips.
                return "";
            }
        }

        /// <summary>
        /// Enumerates every logical disk once, at construction, filling devices with letter and
        /// serial.
        /// </summary>
        void getSerials()
        {
            string drive = "";
            string serial = "";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from win32_logicaldisk");
            foreach (ManagementObject queryObj in searcher.Get())
            {
                // A drive with no volume serial, an empty optical drive say, is kept with none.
                serial = "";
                try
                {
                    // DeviceID is of the form "C:", so the first character is the letter.
                    drive = queryObj["DeviceID"].ToString().Substring(0, 1);
                }
                catch (Exception E)
                {
                    System.Console.WriteLine("App.getSerials() Exception: {0}", E);
                }
                try
                {
                    serial = queryObj["VolumeSerialNumber"].ToString();
                }
                catch (Exception E)
                {
                    System.Console.WriteLine("App.getSerials() Drive: {0}, Exception: {1}", drive, E);
                }
                // Each disk is added even with an empty serial; HandleRemovals skips such entries.
                devices.Add(drive, serial);
            }
        }

        /// <summary>
        /// Perform all tasks upon all mirrors on all devices
        /// </summary>
        public void DoPendingActions()
        {
            foreach (Mirror Mirror in Mirrors)
                DoPendingActions(Mirror);
        }

        /// <summary>
        /// Perform tasks upon this mirror if disks are present.
        /// </summary>
        /// <param name="Mirror"></param>
        public void DoPendingActions(Mirror Mirror)
        {
            // Only runs the mirror's actions; any test for present disks is left to
            // ExecuteActions.
            Mirror.ExecuteActions();
        }

        public void HandleRemovals(List<string> Removed)
        {
            try
            {
                string s;
                foreach (string drive in Removed)
                {
                    // The serial comes from the stored map because the removed drive can no longer
                    // be queried.
                    if (!devices.TryGetValue(drive, out s) || s == "")
                        continue;

                    foreach (Mirror Mirror in Mirrors)
                    {
                        // A mirror is disconnected if either end is on the removed volume; its
                        // entry stays in devices.
                        if (Mirror.SerialFrom == s || Mirror.SerialTo == s)
                            Mirror.Connect(false);
                    }/*foreach Mirror*/
                }/*foreach Removed*/
                // Clearing consumes the caller's list so the same removals are not handled twice.
                Removed.Clear();
            }
            catch { }
        }

        public void HandleArrivals(List<string> Arrived)
        {
            //Add our serials
            string s;
            foreach (string drive in Arrived)
            {
                // A fresh serial is read because the letter may now belong to a different volume
                // than before.
                s = GetSerial(drive);
                if (s == "")
                    continue;
                // Replaces any older serial held for this letter.
                if (devices.ContainsKey(drive))
                    devices[drive] = s;
                else
                    devices.Add(drive, s);

                foreach (Mirror Mirror in Mirrors)
                {
                    // Mirrors with either end on the arrived volume run their pending actions
                    // right away.
                    if (Mirror.SerialFrom == s || Mirror.SerialTo == s)
                        Mirror.ExecuteActions();
                }/*foreach Mirror*/

            }/*foreach Arrived*/
            // The caller's list is cleared so these arrivals are not handled again.
            Arrived.Clear();
        }

        // *** DEVICE ***
    }
}
