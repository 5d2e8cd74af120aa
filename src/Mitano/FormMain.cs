/*
 * Runs the mirror list window. FormMain_Load rebuilds the App from the AppStore, restores the
 * saved window place and starts the update timer. FormClosing writes both back through the same
 * store. timerUpdate runs the mirrors' pending actions and timerRefresh only redraws; both end in
 * refreshList, which keeps the rows in the same order as app.Mirrors. Device-change messages reach
 * DriveDetector through WndProc, and its events pass the drive letters to the App.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Mitano.Controls;

namespace Mitano
{
    /// <summary>
    /// The main window: lists the mirrors, runs their queues every UpdateInterval seconds and
    /// saves them on closing.
    /// </summary>
    public partial class FormMain : Form
    {
        private AppStore store;
        private App app;
        private DriveDetector driveDetector = new DriveDetector();

        /// <summary>
        /// Drive letters not yet handled; App.HandleArrivals and App.HandleRemovals clear them.
        /// </summary>
        private List<string> arrived = new List<string>();
        private List<string> removed = new List<string>();

        public FormMain()
        {
            InitializeComponent();
            // Subscribed in the constructor, so the handlers are in place before any
            // WM_DEVICECHANGE reaches WndProc.
            driveDetector.DeviceArrived += new DriveDetectorEventHandler(driveDetector_DeviceArrived);
            driveDetector.DeviceRemoved += new DriveDetectorEventHandler(driveDetector_DeviceRemoved);
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            store = new AppStore(StoreLocations.ApplicationData);
            app = (App)store.RestoreXML(typeof(App));
            app.Init();
            app.Connect();

            // A Width of 0 means the window was never placed, so it keeps its designer size and
            // default position.
            if (store.State.Width > 0)
                Bounds = new Rectangle(store.State.Left, store.State.Top, store.State.Width, store.State.Height);

            // UpdateInterval is in seconds and Timer.Interval is in milliseconds, so 60 gives
            // 60000.
            timerUpdate.Interval = app.UpdateInterval * 1000;
            timerUpdate.Start();
            refreshList();

            // The setting MITANO_VERSION_URL gives the address of the version element.
            string versionUrl = Environment.GetEnvironmentVariable("MITANO_VERSION_URL");
            if (app.CheckForNewVersion && !string.IsNullOrEmpty(versionUrl))
            {
                // The handler is added before the check starts, so the event has a listener
                // whenever the store raises it.
                store.NewVersion += new AppStoreEvent(store_NewVersion);
                store.CheckForNewVersion(versionUrl);
            }
        }

        private void store_NewVersion(object sender, EventArgs e)
        {
            // The note shows itself, until it is closed.
            new FormNotifyNewVersion(((NewVersionEventArgs)e).AppXml);
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When the window is minimised or maximised, Bounds is not its normal place, so
            // RestoreBounds is saved and the next Load reopens it at normal size.
            Rectangle bounds = (WindowState == FormWindowState.Normal ? Bounds : RestoreBounds);
            store.State.Left = bounds.Left;
            store.State.Top = bounds.Top;
            store.State.Width = bounds.Width;
            store.State.Height = bounds.Height;
            // State is filled in before StoreXML, so the saved XML carries the window place along
            // with the App.
            store.StoreXML(app);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == NativeMethods.WM_SHOWME)
                showMe();

            // Every message, WM_SHOWME included, goes on to the detector and then to the base,
            // which ignore what they don't handle.
            driveDetector.WndProc(ref m);
            base.WndProc(ref m);
        }

        /// <summary>
        /// Brings the window back from the tray, hidden or minimised, to the front.
        /// </summary>
        private void showMe()
        {
            Show();
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
            notifyIcon1.Visible = false;
            Activate();
        }

        private void FormMain_Resize(object sender, EventArgs e)
        {
            if (WindowState != FormWindowState.Minimized)
                return;

            // Each setting acts on its own; showMe undoes both.
            if (app.TrayOnMinimise)
                notifyIcon1.Visible = true;
            if (app.HideOnMinimise)
                Hide();
        }

        private void notifyIcon1_Click(object sender, EventArgs e)
        {
            showMe();
        }

        private void refreshList()
        {
            // Rows match mirrors by index. With 3 rows and 2 mirrors, the last row goes. With 2
            // rows and 3 mirrors, a row is added when i reaches 2. Only cells whose text differs
            // are rewritten.
            while (listView1.Items.Count > app.Mirrors.Count)
                listView1.Items.RemoveAt(listView1.Items.Count - 1);

            for (int i = 0; i < app.Mirrors.Count; i++)
            {
                Mirror Mirror = app.Mirrors[i];
                string[] text = new string[] { Mirror.From, Mirror.To, Mirror.Status.ToString(), Mirror.ActionsPending.ToString() };
                if (i == listView1.Items.Count)
                    listView1.Items.Add(new ListViewItem(text));
                for (int j = 0; j < text.Length; j++)
                    if (listView1.Items[i].SubItems[j].Text != text[j])
                        listView1.Items[i].SubItems[j].Text = text[j];
            }
        }

        private Mirror selectedMirror()
        {
            if (listView1.SelectedIndices.Count == 0)
                return null;

            // The list allows one selection, and its index is the mirror's index because
            // refreshList keeps the rows in mirror order.
            return app.Mirrors[listView1.SelectedIndices[0]];
        }

        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            app.DoPendingActions();
            refreshList();
        }

        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            refreshList();
        }

        private void add_Click(object sender, EventArgs e)
        {
            using (FormMirror Form = new FormMirror(app, null))
                Form.ShowDialog(this);
            refreshList();
        }

        private void edit_Click(object sender, EventArgs e)
        {
            Mirror Mirror = selectedMirror();
            if (Mirror == null)
                return;

            using (FormMirror Form = new FormMirror(app, Mirror))
                Form.ShowDialog(this);
            refreshList();
        }

        private void settings_Click(object sender, EventArgs e)
        {
            using (FormSettings Form = new FormSettings(app))
            {
                if (Form.ShowDialog(this) != DialogResult.OK)
                    return;
            }

            // Reached only after OK, so the timer interval and the log are set again from the
            // settings the dialog may have changed.
            timerUpdate.Interval = app.UpdateInterval * 1000;
            app.InitLog();
        }

        private void remove_Click(object sender, EventArgs e)
        {
            Mirror Mirror = selectedMirror();
            if (Mirror == null)
                return;

            // The mirror's queued actions are cancelled before it leaves the list.
            Mirror.CancelActions();
            app.Mirrors.Remove(Mirror);
            refreshList();
        }

        private void run_Click(object sender, EventArgs e)
        {
            app.DoPendingActions();
            refreshList();
        }

        private void verify_Click(object sender, EventArgs e)
        {
            Mirror Mirror = selectedMirror();
            if (Mirror != null)
                Mirror.Verify();
            refreshList();
        }

        private void stop_Click(object sender, EventArgs e)
        {
            Mirror Mirror = selectedMirror();
            if (Mirror != null)
                Mirror.CancelActions();
        }

        private void driveDetector_DeviceArrived(object sender, DriveDetectorEventArgs e)
        {
            // Only the letter is kept, so "E:\" adds "E".
            arrived.Add(e.Drive.Substring(0, 1));
            app.HandleArrivals(arrived);
            refreshList();
        }

        private void driveDetector_DeviceRemoved(object sender, DriveDetectorEventArgs e)
        {
            removed.Add(e.Drive.Substring(0, 1));
            app.HandleRemovals(removed);
            refreshList();

            // Closing saves the App first.
            if (app.CloseOnEject && Application.ExecutablePath.StartsWith(e.Drive, StringComparison.OrdinalIgnoreCase))
                Close();
        }
    }
}
