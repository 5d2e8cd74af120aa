/*
 * Mirror keeps a source folder copied to a destination. Connect sets up a FileSystemWatcher whose
 * callbacks queue a MirrorAction in pending for each created, changed or renamed file that
 * ShouldIgnore passes, and drop it again on delete. Catchup scans the tree on a BackgroundWorker
 * for files written since monitoredTo. ExecuteActions runs the queue on another worker, giving
 * each action a handler for the destination media, and the completion handlers then remove actions
 * marked Done. Status moves from Waiting to Searching or Copying and back, a scan or copy starts
 * only from Waiting, and pending is shared under the sync lock.
 */
using Mitano.Common;
using Mitano.Controls;
using Mitano.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Mitano
{
    public class Mirror : AppBase
    {
        #region Fields

        private static Loggers log = LogManager.GetLoggers();

        private string from;
        private string to;
        [XmlAttribute]
        public MirrorMedia FromMedia;
        [XmlAttribute]
        public MirrorMedia ToMedia;
        [XmlAttribute]
        public string SerialFrom;
        [XmlAttribute]
        public string SerialTo;
        [XmlAttribute]
        public string FromAccount;
        [XmlAttribute]
        public string FromPassword;
        [XmlAttribute]
        public string ToAccount;
        [XmlAttribute]
        public string ToPassword;

        /// <summary>
        /// Watcher on the source folder, rebuilt on each successful connect; its callbacks run on
        /// thread-pool threads, which is why every handler takes sync.
        /// </summary>
        private FileSystemWatcher watch;

        /// <summary>
        /// Guards pending and is held for a whole scan or copy run, so watcher callbacks wait until
        /// that run ends.
        /// </summary>
        private object sync = new object();
        /// <summary>
        /// Guards currFiles, which CanCopy reads and CopyDone increments.
        /// </summary>
        private object lockCount = new object();
        private MirrorStatus status;
        private List<MirrorAction> pending;

        private int maxFileSize;
        private int maxFolderDepth;
        private int maxFiles;
        /// <summary>
        /// Files copied on currDate; ExecuteActions zeroes it when the day changes, and CanCopy
        /// compares it with maxFiles.
        /// </summary>
        private int currFiles;
        private int resizeWidth;
        private DateTime currDate;

        /// <summary>
        /// The scan or copy worker last started; CancelActions signals it, and the copy completion
        /// sets it back to null.
        /// </summary>
        private System.ComponentModel.BackgroundWorker worker;
        /// <summary>
        /// Cutoff for catchup scans: only files written or created after it are queued, so
        /// DateTime.MinValue makes the next scan take every file.
        /// </summary>
        private DateTime monitoredTo;

        #endregion

        #region Construction

        /// <summary>
        /// Defaults are 50 MB per file, 500 files a day, depth 9, empty ignore lists and a new Id.
        /// MaxFileSize goes through its setter so maxBytes is filled in too, while maxFiles is set
        /// directly.
        /// </summary>
        public Mirror()
        {
            pending = new List<MirrorAction>();

            MaxFileSize = 50;
            maxFiles = 500;
            MaxFolderDepth = 9;
            currDate = DateTime.Today;
            IgnoreExts = new string[0];
            IgnorePaths = new string[0];
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// The ignore strings are parsed by their property setters, and each numeric setter drops
        /// out-of-range values, so such a limit keeps its default.
        /// </summary>
        public Mirror(string IgnoreExt, string IgnorePath, int MaxFileSize, int MaxFolderDepth, int MaxFiles)
            : this()
        {
            this.IgnoreExt = IgnoreExt;
            this.IgnorePath = IgnorePath;
            this.MaxFileSize = MaxFileSize;
            this.MaxFolderDepth = MaxFolderDepth;
            this.MaxFiles = MaxFiles;
        }

        /// <summary>
        /// Copies the folders and the file-selection and naming settings onto the object returned
        /// by the base copy, which must be a Mirror or the cast throws.
        /// </summary>
        public override AppBase CopyTo(AppBase Destination)
        {
            Mirror c = (Mirror)base.CopyTo(Destination);

            c.From = From; // source folder
            c.To = To; // destination folder

            c.MaxFileSize = MaxFileSize;
            c.MaxFiles = MaxFiles;
            c.MaxFolderDepth = MaxFolderDepth;
            c.MergeVobFiles = MergeVobFiles;
            c.RotateAsPerExif = RotateAsPerExif;
            c.ResizeWidth = ResizeWidth;
            c.IgnoreExt = IgnoreExt;
            c.IgnorePath = IgnorePath;
            c.AddDateToName = AddDateToName;

            return c;
        }

        /// <summary>
        /// Only asks the worker to stop; the scan checks between files and folders and the copy
        /// between actions, so the current step finishes first.
        /// </summary>
        public void CancelActions()
        {
            if (worker != null)
                worker.CancelAsync();
        }

        #endregion

        #region Instance Methods

        private App app;

        /// <summary>
        /// Stores the owner, then connects without checking the destination, so the source watcher
        /// starts even when the destination is absent; fixDriveLetter needs app for its device
        /// lookup.
        /// </summary>
        internal void SetApp(App App)
        {
            this.app = App;
            Connect(false);
        }

        public void ClearPending()
        {
            lock (sync)
                pending.Clear();
        }

        /// <summary>
        /// Rescans the whole source: clearing pending and setting monitoredTo to MinValue makes the
        /// catchup queue every file not ignored, and with executeActionsAfterCatchup false the scan
        /// only fills the queue.
        /// </summary>
        public void Verify()
        {
            if (!connected)
                Connect(true);

            if (Status != MirrorStatus.Waiting)
                return;

            ClearPending();
            caughtUp = false;
            monitoredTo = DateTime.MinValue;

            executeActionsAfterCatchup = false;

            Catchup();
        }

        /// <summary>
        /// Starts copying the queue in the background and returns true when a worker is started. If
        /// no scan has finished yet it starts one instead, and the flag set here makes that scan's
        /// completion call back into this method.
        /// </summary>
        public bool ExecuteActions()
        {
            // On the first call of a new day currFiles starts again from 0, so maxFiles is a daily
            // limit.
            if (!currDate.Equals(DateTime.Today))
            {
                currDate = DateTime.Today;
                currFiles = 0;
            }

            if (!connected)
                Connect(true);

            if (Status != MirrorStatus.Waiting)
                return false;

            executeActionsAfterCatchup = true;
            if (!caughtUp)
                return Catchup();

            if (!connected || pending.Count == 0)
                return false;

            // Set before the worker starts so another call to this method or to Catchup sees a
            // status other than Waiting and returns.
            status = MirrorStatus.Copying;

            worker = new System.ComponentModel.BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWorkExecute);
            worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(worker_RunWorkerCompletedExecute);

            worker.RunWorkerAsync();

            return true;
        }

        private bool caughtUp;
        private bool connected;
        /// <summary>
        /// Set by ExecuteActions and cleared by Verify; tells the catchup completion whether to go
        /// on to copying.
        /// </summary>
        private bool executeActionsAfterCatchup;

        /// <summary>
        /// Returns false without scanning unless the mirror is Waiting and the source folder
        /// exists; otherwise marks it Searching and walks the tree on a worker.
        /// </summary>
        public bool Catchup()
        {
            if (Status != MirrorStatus.Waiting)
                return false;

            if (!Directory.Exists(from))
                return false;

            log.WriteFormat(LogLevel.Detail, "Catchup Starting...{0}", Id);

            status = MirrorStatus.Searching;

            worker = new System.ComponentModel.BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWorkCatchup);
            worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(worker_RunWorkerCompletedCatchup);

            worker.RunWorkerAsync();

            return true;
        }

        /// <summary>
        /// Holds sync for the whole walk, so watcher events wait behind it and pending is not
        /// changed during the scan.
        /// </summary>
        private void worker_DoWorkCatchup(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            lock (sync)
            {
                catchupFolder(from);

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                e.Result = "Done";
            }
        }

        /// <summary>
        /// Depth-first walk: the files of this folder, then each subfolder recursively; addIfNew
        /// skips sources that are already queued.
        /// </summary>
        private void catchupFolder(string name)
        {
            log.WriteFormat(LogLevel.Detail, "Catchup {0} Folder '{1}'", Id, name);

            foreach (string f in Directory.GetFiles(name))
            {
                if (worker.CancellationPending)
                    return;

                if (ShouldIgnore(f).Category != IgnoreReason.None)
                    continue;

                FileInfo fi = new FileInfo(f);
                // Either time being newer is enough: with monitoredTo at yesterday noon, a file
                // last written last week but created this morning is still queued.
                if (fi.LastWriteTime > monitoredTo || fi.CreationTime > monitoredTo)
                    addIfNew(f, from.Length);
            }

            foreach (string n in Directory.GetDirectories(name))
            {
                if (worker.CancellationPending)
                    break;

                catchupFolder(n);
            }
        }

        /// <summary>
        /// Runs after the scan even when it was cancelled or threw; in every case the mirror
        /// returns to Waiting and counts as caught up.
        /// </summary>
        private void worker_RunWorkerCompletedCatchup(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            lock (sync)
            {
                log.WriteFormat(LogLevel.Detail, "Catchup {0} Finished", Id);

                pending.RemoveAll(removeDone);
                // remove if it has been marked to remove

                // A scan that was stopped or failed leaves monitoredTo, so the next one looks again.
                if (!e.Cancelled && e.Error == null)
                    monitoredTo = DateTime.Now;

                caughtUp = true;
                status = MirrorStatus.Waiting;

                // Status is already Waiting here, so ExecuteActions passes its check; the copy
                // worker it starts blocks on sync until this handler leaves the lock.
                if (executeActionsAfterCatchup)
                    ExecuteActions();
            }
        }

        /// <summary>
        /// Runs the pending actions in list order on the worker thread, holding sync so watcher
        /// callbacks cannot change the list during the loop.
        /// </summary>
        private void worker_DoWorkExecute(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            ActionHandler ah;

            lock (sync)
            {
                foreach (MirrorAction action in pending)
                {
                    ah = ActionHandler.GetHandler(ToMedia, ToAccount, ToPassword);
                    // On cancel the remaining actions stay in pending for a later run.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    action.Execute(this, ah);
                }

                e.Result = "Done";
            }
        }
        /// <summary>
        /// Runs even after cancel or error; removing only done actions keeps unfinished ones for
        /// the next ExecuteActions.
        /// </summary>
        private void worker_RunWorkerCompletedExecute(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Cleared so CancelActions does nothing once copying has ended.
            worker = null;

            lock (sync)
            {
                pending.RemoveAll(removeDone);

                status = MirrorStatus.Waiting;
            }
        }

        /// <summary>Calculates full destination path for source</summary>
        public string GetDestination(string Source)
        {
            // Source must start with from, and its remainder is appended to to: from C:\Src, to
            // D:\Dst and source C:\Src\a\b.jpg give D:\Dst\a\b.jpg.
            var destination = to + Source.Substring(from.Length);
            if (MergeVobFiles && Path.GetExtension(Source).Equals(".vob", StringComparison.InvariantCultureIgnoreCase))
            {
                // D:\Dst\Film\VIDEO_TS\VTS_01_1.vob becomes D:\Dst\Film.vob, so that part lands
                // beside the disc folder under the folder's name.
                destination = destination.Replace(@"\VIDEO_TS\VTS_01_1".Replace('\\', Path.DirectorySeparatorChar), "");
            }

            if (this.AddDateToName)
            {
                // The date goes before the last dot, or at the end when there is none:
                // D:\Dst\a\b.jpg becomes b, a space and today's yyyy-MM-dd, then .jpg. The name
                // therefore changes from day to day.
                var ix = destination.LastIndexOf('.');
                if (ix < 0)
                    ix = destination.Length;

                destination = destination.Substring(0, ix) + DateTime.Now.ToString(" yyyy-MM-dd") + destination.Substring(ix);
            }

            return destination;
        }

        /// <summary>Predicate that specifies if an action is done.</summary>
        private static bool removeDone(MirrorAction action)
        {
            return action.Done;
        }

        private static bool notDone(MirrorAction action)
        {
            return !action.Done;
        }

        /// <summary>
        /// Logs each decision under the log category with the same numeric value as the reason,
        /// then returns it.
        /// </summary>
        public IgnoreReason ShouldIgnore(string Filename)
        {
            IgnoreReason v = getShouldIgnore(Filename);
            log.Write((LogCategory)v, Filename);
            return v;
        }
        /// <summary>
        /// Checks run from name, extension and path patterns to file-system lookups, and the first
        /// match wins; Copy is returned only when every check passes.
        /// </summary>
        private IgnoreReason getShouldIgnore(string Filename)
        {
            if (Path.GetFileName(Filename).Substring(0, 1) == ".")
                return IgnoreReason.DotFile;

            // C:\Src\IMG.JPG gives jpg, the lower-case, dot-free form that the IgnoreExt setter
            // stores.
            string ext = Path.GetExtension(Filename).Replace(".", "").ToLower();
            if (Array.IndexOf(IgnoreExts, ext) >= 0)
                return IgnoreReason.ExtDisabled;

            // Each entry is a case-insensitive substring test on the full path, so an entry temp
            // also skips C:\Src\Attempts\x.txt.
            foreach (string exc in IgnorePaths)
                if (Filename.IndexOf(exc, StringComparison.InvariantCultureIgnoreCase) >= 0)
                    return IgnoreReason.PathDisabled;

            if (!File.Exists(Filename))
                return IgnoreReason.NotFound;

            string destination = GetDestination(Filename);
            // A limit of 0 turns the depth check off; the depth is counted on the destination
            // path, not the source.
            if (maxFolderDepth > 0)
            {
                if (getDepth(destination) > maxFolderDepth)
                    return IgnoreReason.TooDeep;
            }

            FileInfo s = new FileInfo(Filename);

            // Not if exists and was modified before...
            if (File.Exists(destination))
            {
                FileInfo d = new FileInfo(destination);
                // A destination whose write time equals the source's also counts as unchanged.
                if (s.LastWriteTime <= d.LastWriteTime)
                    return IgnoreReason.Unchanged;
            }

            // MaxFileSize 0 gives maxBytes 0, which turns the size limit off.
            if (maxBytes > 0)
            {
                if (s.Length > maxBytes)
                    return IgnoreReason.FileSize;
            }

            if (MergeVobFiles && ext == "vob")
            {
                string filename = Path.GetFileNameWithoutExtension(Filename);
                // Only the part whose name ends in "_1" is copied when merging; every other vob
                // part is skipped.
                if (!filename.EndsWith("_1", StringComparison.Ordinal))
                    return IgnoreReason.Merge;
            }

            return IgnoreReason.Copy;
        }

        /// <summary>
        /// MaxFileSize in bytes, recomputed by its setter: 50 gives 52,428,800.
        /// </summary>
        private long maxBytes;

        /// <summary>
        /// Counts path separators, so "D:\B\x\y.jpg" has depth 3; the destination root counts
        /// toward the depth.
        /// </summary>
        private int getDepth(string Filename)
        {
            int ix = 0, res = 0;
            while ((ix = Filename.IndexOf(Path.DirectorySeparatorChar, ix)) >= 0)
            {
                res++;
                ix++;
            }

            return res;
        }

        public bool CanCopy
        {
            get
            {
                lock (lockCount)
                {
                    // MaxFiles 0 means no daily limit; otherwise true while fewer copies than
                    // MaxFiles were counted today.
                    return (maxFiles == 0 || currFiles < maxFiles);
                }
            }
        }

        public void CopyDone()
        {
            lock (lockCount)
            {
                currFiles++;
            }
        }

        #endregion

        #region Properties

        [XmlAttribute]
        public Guid Id { get; set; }

        [XmlAttribute]
        public string From
        {
            get { return this.from; }
            set { this.from = value; }
        }

        [XmlAttribute]
        public string To
        {
            get { return this.to; }
            set { this.to = value; }
        }

        public void SetFromAccount(string Account, string Password)
        {
            this.FromAccount = Account;
            this.FromPassword = Password;
        }
        public void SetToAccount(string Account, string Password)
        {
            this.ToAccount = Account;
            this.ToPassword = Password;
        }
        public void SetFrom(MirrorMedia Media, string Path)
        {
            FromMedia = Media;
            from = Path;
        }
        public void SetTo(MirrorMedia Media, string Path)
        {
            ToMedia = Media;
            to = Path;
        }

        /// <summary>
        /// Saved with CurrFiles so the daily count carries over when the mirror is reloaded on the
        /// same day.
        /// </summary>
        [XmlAttribute]
        public DateTime CurrDate
        {
            get { return currDate; }
            set { currDate = value; }
        }

        /// <summary>
        /// Saved so a later catchup only looks at files changed after the last scan that finished.
        /// </summary>
        [XmlAttribute]
        public DateTime MonitoredTo
        {
            get { return monitoredTo; }
            set { monitoredTo = value; }
        }

        [System.ComponentModel.DefaultValue(50)] // default 50Mb
        [XmlAttribute]
        public int MaxFileSize
        {
            get { return maxFileSize; }
            // Out-of-range values are dropped, yet maxBytes is recomputed from the kept size; the
            // largest allowed value, 2000, gives 2,097,152,000, which still fits in an int.
            set { if (value >= 0 && value <= 2000) maxFileSize = value; this.maxBytes = maxFileSize * 1024 * 1024; }
        }
        [XmlAttribute]
        public int CurrFiles
        {
            get { return currFiles; }
            set { currFiles = value; }
        }
        [System.ComponentModel.DefaultValue(500)]
        [XmlAttribute]
        public int MaxFiles
        {
            get { return maxFiles; }
            // Values outside 0 to 10000 are ignored and the old limit stays; 0 means no limit in
            // CanCopy.
            set { if (value >= 0 && value <= 10000) maxFiles = value; }
        }

        [System.ComponentModel.DefaultValue(9)]
        [XmlAttribute]
        public int MaxFolderDepth
        {
            get { return maxFolderDepth; }
            set { if (value >= 0 && value <= 100) maxFolderDepth = value; }
        }

        [System.ComponentModel.DefaultValue(false)]
        [XmlAttribute]
        public bool MergeVobFiles { get; set; }

        [System.ComponentModel.DefaultValue(false)]
        [XmlAttribute]
        public bool RotateAsPerExif { get; set; }

        [System.ComponentModel.DefaultValue(false)]
        [XmlAttribute]
        public bool AddDateToName { get; set; }

        [System.ComponentModel.DefaultValue(0)]
        [XmlAttribute]
        public int ResizeWidth
        {
            get { return resizeWidth; }
            set { if (value >= 0 && value <= 10000) resizeWidth = value; }
        }

        [XmlIgnore]
        public string[] IgnoreExts { get; set; }

        [XmlAttribute]
        public string IgnoreExt
        {
            get
            {
                return string.Join("; ", IgnoreExts);
            }
            set
            {
                // " .JPG; png,,Tmp" becomes jpg, png and tmp: spaces and dots are removed, the
                // text is lower-cased and empty pieces are dropped. The getter joins them back
                // with "; ".
                this.IgnoreExts = value.Replace(" ", "").Replace(".", "").ToLower().Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        [XmlIgnore]
        public string[] IgnorePaths { get; set; }

        [XmlAttribute]
        public string IgnorePath
        {
            get
            {
                return string.Join("|", IgnorePaths);
            }
            set
            {
                // The separators with a trailing space come before the bare ones in the array, so
                // Split takes the space along: "temp; cache|bin" gives temp, cache and bin.
                this.IgnorePaths = value.Split(new string[] { "|", "\r", "\n", "; ", ", ", ";", "," }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        /// <summary>
        /// Same parsing as IgnorePath, but the getter puts one entry per line and the property is
        /// not serialized.
        /// </summary>
        [XmlIgnore]
        public string IgnorePathMulti
        {
            get
            {
                return string.Join("\r\n", IgnorePaths);
            }
            set
            {
                this.IgnorePaths = value.Split(new string[] { "|", "\r", "\n", "; ", ", ", ";", "," }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        [XmlIgnore]
        public MirrorStatus Status
        {
            get { return status; }
        }

        [XmlIgnore]
        public int ActionsPending
        {
            // Counts only actions not yet done, so it can be lower than Pending.Count until a
            // completion handler removes the done ones.
            get { return pending.FindAll(notDone).Count; }
        }

        /// <summary>
        /// Not marked XmlIgnore, so XmlSerializer writes the queue out together with the settings.
        /// </summary>
        public List<MirrorAction> Pending
        {
            get { return this.pending; }
            set { this.pending = value; }
        }

        #endregion

        /// <summary>
        /// Mirrors with IsCache set never connect and keep their current status; otherwise the
        /// status comes from doConnect and is logged once an app is attached.
        /// </summary>
        public void Connect(bool Force)
        {
            if (IsCache)
                return;

            status = doConnect(Force);
            if (app != null)
                log.WriteFormat(LogLevel.Detail, "Connect {0} Status {1}", Id, status);
        }

        public void Refresh()
        {
            // remove if extension is no more monitored...
            List<MirrorAction> toBeRemoved = new List<MirrorAction>();
            // Collected first and removed afterwards because removing from pending while
            // enumerating it would throw; entries that the current ignore settings exclude are
            // dropped.
            lock (sync)
            {
                foreach (MirrorAction a in pending)
                {
                    if (ShouldIgnore(a.Source).Category != IgnoreReason.None)
                        toBeRemoved.Add(a);
                }

                foreach (MirrorAction n in toBeRemoved)
                {
                    pending.Remove(n);
                }
            }
        }

        /// <summary>
        /// Returns the path unchanged if it exists or the serial is unknown. Otherwise the key
        /// stored for that serial in app.Devices replaces the first character: with key F,
        /// E:\Photos becomes F:\Photos.
        /// </summary>
        private string fixDriveLetter(string path, string serial)
        {
            if (Directory.Exists(path))
                return path;

            if (string.IsNullOrEmpty(serial) || !app.Devices.ContainsValue(serial))
                return path;

            string drive = findKey(app.Devices, serial);
            if (!string.IsNullOrEmpty(drive))
                path = drive + path.Substring(1);

            return path;
        }

        /// <summary>
        /// connected stays false on every early return, so Verify and ExecuteActions try again on
        /// their next call. Only a forced connect resolves and checks the destination.
        /// </summary>
        private MirrorStatus doConnect(bool Force)
        {
            this.connected = false;

            var handler = ActionHandler.GetHandler(ToMedia, ToAccount, ToPassword);

            // Try to find path based on serial if drive letter is wrong...
            from = fixDriveLetter(from, SerialFrom);

            if (!Directory.Exists(from))
            {
                watch = null;
                return MirrorStatus.FromNotFound;
            }

            // The old watcher is unhooked and disposed before the new one is made, so one change
            // is not queued through two watchers.
            if (watch != null)
            {
                watch.Changed -= watch_Changed;
                watch.Created -= watch_Created;
                watch.Renamed -= watch_Renamed;
                watch.Deleted -= watch_Deleted;
                watch.Dispose();
            }
            watch = new FileSystemWatcher(from);
            watch.Changed += watch_Changed;
            watch.Created += watch_Created;
            watch.Renamed += watch_Renamed;
            watch.Deleted += watch_Deleted;
            watch.IncludeSubdirectories = true;
            watch.EnableRaisingEvents = true;

            if (Force)
            {
                to = fixDriveLetter(to, SerialTo);
                // Only the destination's parent folder has to exist, and it is checked through the
                // handler for ToMedia.
                if (!handler.Exists(Path.GetDirectoryName(to)))
                    return MirrorStatus.ToNotFound;
            }

            connected = true;

            return MirrorStatus.Waiting;
        }

        /// <summary>
        /// Linear search by value; the empty string returned when nothing matches makes
        /// fixDriveLetter keep the path.
        /// </summary>
        private string findKey(Dictionary<string, string> dictionary, string value)
        {
            foreach (KeyValuePair<string, string> kv in dictionary)
                if (kv.Value == value)
                    return kv.Key;

            return "";
        }

        /// <summary>
        /// Exact, case-sensitive match on Source; callers hold sync.
        /// </summary>
        private MirrorAction FindAction(string Name)
        {
            foreach (MirrorAction action in pending)
                if (action.Source == Name)
                    return action;

            return null;
        }

        #region Events

        private void watch_Renamed(object sender, RenamedEventArgs e)
        {
            lock (sync)
            {
                log.WriteFormat(LogLevel.Detail, "Renamed {0}: From '{1}' to '{2}'", this.Id, e.OldFullPath, e.FullPath);

                if (!File.Exists(e.FullPath))
                    return;

                if (ShouldIgnore(e.FullPath).Category != IgnoreReason.None)
                    return;

                // A queued action for the old path is pointed at the new one; otherwise a new
                // action carries both the new and the old path.
                MirrorAction a = FindAction(e.OldFullPath);
                if (a == null)
                    a = FindAction(e.FullPath); // should never happen

                if (a == null)
                    pending.Add(new MirrorAction(e.FullPath, e.OldFullPath));
                else
                    a.RenamedTo(e.FullPath);
            }
        }

        /// <summary>
        /// Ignored paths, and files already gone when the event is handled, are not queued;
        /// addIfNew drops duplicates.
        /// </summary>
        private void watch_Created(object sender, FileSystemEventArgs e)
        {
            lock (sync)
            {
                log.WriteFormat(LogLevel.Detail, "Created {0}: '{1}'", this.Id, e.FullPath);

                if (ShouldIgnore(e.FullPath).Category != IgnoreReason.None)
                    return;

                if (File.Exists(e.FullPath))
                    addIfNew(e.FullPath, from.Length);
            }
        }

        /// <summary>
        /// Same as Created, but only files that pass the ignore check are logged.
        /// </summary>
        private void watch_Changed(object sender, FileSystemEventArgs e)
        {
            lock (sync)
            {
                if (ShouldIgnore(e.FullPath).Category != IgnoreReason.None)
                    return;

                log.WriteFormat(LogLevel.Detail, "Changed {0}: '{1}'", this.Id, e.FullPath);

                if (File.Exists(e.FullPath))
                    addIfNew(e.FullPath, from.Length);
            }
        }

        /// <summary>
        /// Dropping the queued action keeps a deleted file from being copied; nothing is removed
        /// from the destination here.
        /// </summary>
        private void watch_Deleted(object sender, FileSystemEventArgs e)
        {
            lock (sync)
            {
                log.WriteFormat(LogLevel.Detail, "Deleted {0}: '{1}'", this.Id, e.FullPath);

                MirrorAction a = FindAction(e.FullPath);
                if (a != null)
                    pending.Remove(a);
            }
        }

        /// <summary>
        /// Puts the path at the front of pending unless an action for it exists; the empty second
        /// argument is where a rename passes its old path. Callers hold sync.
        /// </summary>
        private void addIfNew(string name, int offset)
        {
            if (FindAction(name) != null)
                return;

            log.WriteFormat(LogLevel.Detail, "Added {0}: '{1}'", this.Id, name);

            pending.Insert(0, new MirrorAction(name, ""));
        }

        #endregion
    }
}
