/*
 * Starts the main window from a settings file written into a fresh config folder and checks what
 * it shows, does and saves. start writes the file with an update interval, the given mirrors and
 * the window bounds, then shows FormMain, which reads it. Device and show-me messages are handed
 * straight to the form's protected WndProc by reflection. Dispose closes a form still open and
 * clears the shared loggers.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Mitano.Common;
using Mitano.Controls;
using Xunit;

namespace Mitano.Tests
{
    public class WindowTests : IDisposable
    {
        private string config = Helpers.NewFolder();
        private string source = Helpers.NewFolder();
        private string destination = Helpers.NewFolder();
        private FormMain form;

        public WindowTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
        }

        public void Dispose()
        {
            if (form != null && !form.IsDisposed)
                form.Close();
            LogManager.GetLoggers().Clear();
        }

        private void start(int UpdateInterval, string Mirrors)
        {
            // The State element gives the bounds the window should open at.
            Helpers.Write(Path.Combine(config, "Mitano"), "Mitano.xml",
                "<App UpdateInterval=\"" + UpdateInterval + "\"><Mirrors>" + Mirrors + "</Mirrors>" +
                "<State Left=\"120\" Top=\"80\" Width=\"640\" Height=\"300\" /></App>");
            Helpers.PostToThisThread();
            form = new FormMain();
            form.Show();
            Application.DoEvents();
        }

        [Fact]
        public void StartShowsTheSavedMirrorsAtTheSavedPlaceAndClosingSavesThem()
        {
            string pending = Helpers.Write(source, "a.txt", "a");
            start(600, "<Mirror From=\"" + source + "\" To=\"" + destination + "\"><Pending><MirrorAction Source=\"" + pending + "\" /></Pending></Mirror>" +
                "<Mirror From=\"" + Path.Combine(source, "gone") + "\" To=\"" + destination + "\" />");

            ListView list = Helpers.Find<ListView>(form, "listView1");
            // Columns 0 to 3 hold from, to, status and queue count; the count of 1 is the pending
            // action written into the file.
            Assert.Equal(new[] { source, destination, "Waiting", "1" }, new[] { 0, 1, 2, 3 }.Select(i => list.Items[0].SubItems[i].Text));
            Assert.Equal("FromNotFound", list.Items[1].SubItems[2].Text);
            Assert.Equal(new Rectangle(120, 80, 640, 300), form.Bounds);

            form.Bounds = new Rectangle(60, 40, 500, 260);
            // Closing saves the settings, so a new AppStore reads back both mirrors, the pending
            // action and the moved bounds.
            form.Close();

            AppStore store = new AppStore(StoreLocations.ApplicationData);
            App app = (App)store.RestoreXML(typeof(App));
            Assert.Equal(2, app.Mirrors.Count);
            Assert.Equal(pending, Assert.Single(app.Mirrors[0].Pending).Source);
            Assert.Equal(new[] { 60, 40, 500, 260 }, new[] { store.State.Left, store.State.Top, store.State.Width, store.State.Height });
        }

        [Fact]
        public void TimerCopiesTheQueueWithNoClick()
        {
            Helpers.Write(source, "a.txt", "a");
            // With an interval of 1 the timer runs the queue by itself; the test never calls
            // ExecuteActions.
            start(1, "<Mirror From=\"" + source + "\" To=\"" + destination + "\" />");

            Helpers.WaitFor(() => File.Exists(Path.Combine(destination, "a.txt")));
        }

        private void deviceChange(int Event, char Drive)
        {
            // DEV_BROADCAST_VOLUME as Windows builds it: size, device type 2 (volume), reserved, unit mask, flags.
            IntPtr volume = Marshal.AllocHGlobal(18);
            // Four ints fill bytes 0 to 15 and the Int16 flags fill 16 and 17, matching the size
            // of 18. The unit mask has one bit per drive from A: for E, 'E' - 'A' is 4, so the
            // mask is 16.
            Marshal.Copy(new[] { 18, 2, 0, 1 << (Drive - 'A') }, 0, volume, 4);
            Marshal.WriteInt16(volume, 16, 0);
            handMessage(Message.Create(form.Handle, 0x0219, (IntPtr)Event, volume));
            // Freed only after handMessage returns, since WndProc reads it during the call.
            Marshal.FreeHGlobal(volume);
        }

        private void handMessage(Message Message)
        {
            typeof(FormMain).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { Message });
        }

        [Fact]
        public void ArrivingDriveRunsItsMirrorsAndRemovedDriveDisconnectsThem()
        {
            // F is an empty optical drive, with no volume serial.
            Environment.SetEnvironmentVariable("WMI_LOGICAL_DISKS", "E=1A2B3C4D;F=");
            string other = Helpers.NewFolder();
            Helpers.Write(source, "a.txt", "a");
            Helpers.Write(other, "b.txt", "b");
            start(600, "<Mirror From=\"" + source + "\" To=\"" + destination + "\" SerialFrom=\"1A2B3C4D\" />" +
                "<Mirror From=\"" + other + "\" To=\"" + destination + "\" />");

            // E's arrival runs only the mirror with its serial: a.txt is copied, and the other
            // mirror's b.txt is not.
            deviceChange(0x8000, 'E');
            Helpers.WaitFor(() => File.Exists(Path.Combine(destination, "a.txt")));
            Assert.False(File.Exists(Path.Combine(destination, "b.txt")));

            // The source is removed so that after E's removal the mirror finds no source folder.
            Directory.Delete(source, true);
            ListView list = Helpers.Find<ListView>(form, "listView1");
            // G was never seen and F has no serial: neither touches the mirror nor stops a later removal.
            deviceChange(0x8004, 'G');
            deviceChange(0x8004, 'F');
            Assert.Equal("Waiting", list.Items[0].SubItems[2].Text);
            deviceChange(0x8004, 'E');
            Assert.Equal("FromNotFound", list.Items[0].SubItems[2].Text);
            Assert.Equal("Waiting", list.Items[1].SubItems[2].Text);
            Environment.SetEnvironmentVariable("WMI_LOGICAL_DISKS", null);
        }

        [Fact]
        public void NewerPublishedVersionSlidesInANote()
        {
            string version = Helpers.Write(config, "version.xml", "<App Name=\"Mitano\" Version=\"9.9.0\" Url=\"http://127.0.0.1/\" />");
            Environment.SetEnvironmentVariable("MITANO_VERSION_URL", new Uri(version).AbsoluteUri);
            start(600, "");
            Environment.SetEnvironmentVariable("MITANO_VERSION_URL", null);

            Helpers.WaitFor(() => Application.OpenForms.OfType<FormNotifyNewVersion>().Any());
            FormNotifyNewVersion note = Application.OpenForms.OfType<FormNotifyNewVersion>().Single();
            Assert.StartsWith("Version 9.9.0 of Mitano", Helpers.Find<TextBox>(note, "textBox1").Text);
            note.Close();
        }

        [Fact]
        public void ShowMeMessageBringsTheHiddenWindowBack()
        {
            start(600, "");
            form.WindowState = FormWindowState.Minimized;
            form.Hide();
            // The message number is read from the assembly's NativeMethods field, so the test uses
            // whatever value that field holds.
            int showMe = (int)typeof(App).Assembly.GetType("Mitano.NativeMethods").GetField("WM_SHOWME").GetValue(null);

            handMessage(Message.Create(form.Handle, showMe, IntPtr.Zero, IntPtr.Zero));

            // The one message both shows the hidden window and takes it out of the minimised
            // state.
            Assert.True(form.Visible);
            Assert.Equal(FormWindowState.Normal, form.WindowState);
        }
    }
}
