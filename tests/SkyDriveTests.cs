/*
 * Runs the SkyDrive and sign-in code against a local Python server that serves a folder holding
 * Documents and Music. A class fixture starts that server once for all tests in the class, reads
 * its port and points the service and sign-in URLs at it through environment variables. The tests
 * browse and make a folder through the dialog, sign in with a wrong password, mirror a local tree
 * into a SkyDrive folder, and check how mirrors fare when sign-in is refused, the service can't be
 * reached, or the sign-in server named by the redirector can't be reached.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Mitano.Model;
using Xunit;

namespace Mitano.Tests
{
    /// <summary>
    /// Starts the SkyDrive stand-in of stubs/skydrive for the tests, and stops it after them.
    /// </summary>
    public class SkyDriveServer : IDisposable
    {
        /// <summary>
        /// The folder the server serves; tests look under it for what was written.
        /// </summary>
        public string Root = Helpers.NewFolder();
        private Process server;

        public SkyDriveServer()
        {
            // The server has Mono trust its certificate in this folder's store, not the user's.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Helpers.NewFolder());
            // Two libraries, so a signed-in tree shows two top nodes, Documents first.
            Directory.CreateDirectory(Path.Combine(Root, "Documents"));
            Directory.CreateDirectory(Path.Combine(Root, "Music"));
            // The script lies four folders above the test's output folder, under stubs/skydrive.
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "skydrive", "server.py"));
            ProcessStartInfo start = new ProcessStartInfo("python3", "\"" + script + "\" \"" + Root + "\" me@example.com secret");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            server = Process.Start(start);
            // ReadLine blocks until the server's first output line, of the form "port N", so the
            // URLs below are set only once the port is known.
            string port = server.StandardOutput.ReadLine().Substring("port ".Length);
            Environment.SetEnvironmentVariable("SKYDRIVE_SERVICE_URL", "http://127.0.0.1:" + port + "/SkyDocsService.svc");
            Environment.SetEnvironmentVariable("PASSPORT_NEXUS_URL", "http://127.0.0.1:" + port + "/rdr/pprdr.asp");
        }

        public void Dispose()
        {
            // xunit disposes the fixture after the class's last test, so the one server lives
            // through all of them.
            server.Kill();
        }
    }

    public class SkyDriveTests : IClassFixture<SkyDriveServer>
    {
        private SkyDriveServer server;

        public SkyDriveTests(SkyDriveServer Server)
        {
            server = Server;
        }

        [Fact]
        public void BrowseSignsInListsLibrariesAndMakesANewFolder()
        {
            Helpers.PostToThisThread();
            FormSkyDrive Form = new FormSkyDrive();
            Form.Show();
            Helpers.Find<TextBox>(Form, "account").Text = "me@example.com";
            Helpers.Find<TextBox>(Form, "password").Text = "secret";
            Helpers.Find<Button>(Form, "button2").PerformClick();
            TreeView tree = Helpers.Find<TreeView>(Form, "treeView1");
            // Clicking button2 with the account and password filled leads to the two libraries in
            // the tree; WaitFor keeps window messages flowing while the reply comes back.
            Helpers.WaitFor(() => tree.Nodes.Count == 2);
            Assert.Equal("Documents", tree.Nodes[0].Text);

            tree.SelectedNode = tree.Nodes[0];
            Helpers.Find<Button>(Form, "button1").PerformClick();
            TreeNode made = null;
            // The lambda stores the match in made as it tests it, so the node found is the one
            // selected next.
            Helpers.WaitFor(() => (made = tree.Nodes[0].Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == "New Folder")) != null);
            tree.SelectedNode = made;
            Helpers.Find<Button>(Form, "ok").PerformClick();
            Form.Close();

            Assert.True(Directory.Exists(Path.Combine(server.Root, "Documents", "New Folder")));
            // The chosen path starts at the library and uses forward slashes.
            Assert.Equal("Documents/New Folder", Form.Path);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            PassportException refused = Assert.Throws<PassportException>(() => new SkyDriveConnection("me@example.com", "wrong").GetFolders());

            Assert.Equal(PassportException.Reason.Authentication, refused.Why);
        }

        [Fact]
        public void MirrorPutsEveryFileIntoTheSkyDriveFolder()
        {
            string source = Helpers.NewFolder();
            Helpers.Write(source, "a.txt", "a");
            Helpers.Write(source, Path.Combine("sub", "b.txt"), "b");
            App app = new App();
            Mirror Mirror = new Mirror(app.IgnoreExt, app.IgnorePath, app.MaxFileSize, app.MaxFolderDepth, app.MaxFiles);
            Mirror.SetFrom(MirrorMedia.Folder, source);
            Mirror.SetTo(MirrorMedia.SkyDrive, "Documents/Backup");
            Mirror.SetToAccount("me@example.com", "secret");
            // AddMirror, unlike skyDriveMirror below, runs the catch-up that the wait is for.
            app.AddMirror(Mirror);
            Helpers.WaitFor(() => Mirror.Status == MirrorStatus.Waiting);

            Helpers.Execute(Mirror);

            Assert.Equal("a", File.ReadAllText(Path.Combine(server.Root, "Documents", "Backup", "a.txt")));
            Assert.Equal("b", File.ReadAllText(Path.Combine(server.Root, "Documents", "Backup", "sub", "b.txt")));
        }

        [Fact]
        public void AMirrorWhoseServerRefusesOrCannotBeReachedIsNotFoundAtStart()
        {
            App app = new App();
            Mirror refused = skyDriveMirror(app, "wrong");
            Mirror unreached = skyDriveMirror(app, "secret");
            Mirror missing = skyDriveMirror(app, "secret");
            missing.SetTo(MirrorMedia.SkyDrive, "Documents/Missing/Backup");
            // After Init and Connect, a refused sign-in and a missing destination path give
            // ToNotFound, and a good sign-in gives Waiting.
            app.Init();
            app.Connect();
            Assert.Equal(MirrorStatus.ToNotFound, refused.Status);
            Assert.Equal(MirrorStatus.Waiting, unreached.Status);
            Assert.Equal(MirrorStatus.ToNotFound, missing.Status);

            string service = Environment.GetEnvironmentVariable("SKYDRIVE_SERVICE_URL");
            // Nothing listens on a port freePort hands back, so the service can't be reached; the
            // finally puts the real URL back for later calls and tests.
            Environment.SetEnvironmentVariable("SKYDRIVE_SERVICE_URL", "http://127.0.0.1:" + freePort() + "/SkyDocsService.svc");
            try
            {
                app.Connect();
            }
            finally
            {
                Environment.SetEnvironmentVariable("SKYDRIVE_SERVICE_URL", service);
            }
            Assert.Equal(MirrorStatus.ToNotFound, unreached.Status);

            // With the URL back, a later Connect makes the same mirror Waiting again.
            app.Connect();
            Assert.Equal(MirrorStatus.Waiting, unreached.Status);

            // The redirector names a sign-in server that can't be reached.
            string redirector = Environment.GetEnvironmentVariable("PASSPORT_NEXUS_URL");
            HttpListener nexus = new HttpListener();
            nexus.Prefixes.Add("http://127.0.0.1:" + freePort() + "/");
            nexus.Start();
            // Only one request is answered: the reply names a sign-in server at yet another free
            // port.
            nexus.BeginGetContext(r =>
            {
                HttpListenerContext context = nexus.EndGetContext(r);
                context.Response.AddHeader("PassportURLs", "DALogin=127.0.0.1:" + freePort() + "/login.srf");
                context.Response.Close();
            }, null);
            Environment.SetEnvironmentVariable("PASSPORT_NEXUS_URL", nexus.Prefixes.First() + "rdr/pprdr.asp");
            try
            {
                unreached.Connect(true);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PASSPORT_NEXUS_URL", redirector);
                nexus.Close();
            }
            Assert.Equal(MirrorStatus.ToNotFound, unreached.Status);
        }

        private static int freePort()
        {
            // Port 0 lets the system choose a free port, which is read and then released at once.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private Mirror skyDriveMirror(App App, string Password)
        {
            Mirror Mirror = new Mirror(App.IgnoreExt, App.IgnorePath, App.MaxFileSize, App.MaxFolderDepth, App.MaxFiles);
            Mirror.SetFrom(MirrorMedia.Folder, Helpers.NewFolder());
            Mirror.SetTo(MirrorMedia.SkyDrive, "Documents/Backup");
            Mirror.SetToAccount("me@example.com", Password);
            // Added straight to the list, so nothing connects or scans until the test calls Init
            // and Connect.
            App.Mirrors.Add(Mirror);
            return Mirror;
        }
    }
}
