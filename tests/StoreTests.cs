/*
 * Checks saving and restoring settings, the log file and the call-intercepting proxy. Each test
 * points XDG_CONFIG_HOME at a new folder, so an AppStore under ApplicationData starts with nothing
 * stored, and Dispose clears the loggers, which the whole process shares.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mitano.Common;
using Mitano.Controls;
using Xunit;

namespace Mitano.Tests
{
    public class StoreTests : IDisposable
    {
        private string source = Helpers.NewFolder();
        private string destination = Helpers.NewFolder();

        public StoreTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Helpers.NewFolder());
        }

        public void Dispose()
        {
            LogManager.GetLoggers().Clear();
        }

        [Fact]
        public void StoredAppComesBackWithMirrorsPendingActionsAndState()
        {
            Helpers.Write(source, "a.txt", "a");
            AppStore store = new AppStore(StoreLocations.ApplicationData);
            // With nothing stored yet, RestoreXML still yields an App to set up.
            App app = (App)store.RestoreXML(typeof(App));
            app.UpdateInterval = 30;
            app.IgnoreExt = "tmp";
            Mirror Mirror = Helpers.AddMirror(app, source, destination);
            Mirror.ResizeWidth = 800;
            store.State.Width = 640;
            store.StoreXML(app);

            // A second AppStore reads back what StoreXML wrote.
            AppStore restored = new AppStore(StoreLocations.ApplicationData);
            App back = (App)restored.RestoreXML(typeof(App));

            Assert.Equal(30, back.UpdateInterval);
            Assert.Equal("tmp", back.IgnoreExt);
            Assert.Equal(640, restored.State.Width);
            // The window state set on the store comes back as the App's own State object.
            Assert.Same(back.State, restored.State);
            Mirror mirror = Assert.Single(back.Mirrors);
            Assert.Equal(Mirror.Id, mirror.Id);
            Assert.Equal(source, mirror.From);
            Assert.Equal(800, mirror.ResizeWidth);
            // 500 is never set here; it is the App default the mirror was given when Helpers made
            // it.
            Assert.Equal(500, mirror.MaxFiles);
            Assert.Equal(Path.Combine(source, "a.txt"), Assert.Single(mirror.Pending).Source);
        }

        [Fact]
        public void LogFileHoldsChosenCategoriesAndDetailOnlyWithLogDebug()
        {
            string log = Path.Combine(destination, "mitano.log");
            string tmp = Helpers.Write(source, "a.tmp", "x");
            App app = new App();
            app.LogFile = log;
            // Only the Extension category is written, so the FileNotFound verdict for gone.txt
            // below adds no line.
            app.LogSettings = IgnoreReason.Extension;
            app.IgnoreExt = "tmp";
            app.Init();
            Mirror Mirror = Helpers.AddMirror(app, source, Path.Combine(destination, "copy"));
            Mirror.ShouldIgnore(Path.Combine(source, "gone.txt"));

            // The first 20 characters of each line are skipped; what is left is the category, a
            // tab and the path.
            Assert.Equal(new[] { "Extension\t" + tmp }, Array.ConvertAll(File.ReadAllLines(log), l => l.Substring(20)));

            app.LogDebug = true;
            // InitLog runs again so the LogDebug change takes effect before the next scan.
            app.InitLog();
            Mirror.Verify();
            Helpers.WaitFor(() => Mirror.Status == MirrorStatus.Waiting);

            Assert.Contains(File.ReadAllLines(log), l => l.EndsWith("Detail\tCatchup " + Mirror.Id + " Finished"));

            // A log file in a folder that is gone loses its lines, not the decisions.
            app.LogFile = Path.Combine(destination, "gone", "mitano.log");
            app.InitLog();
            // ShouldIgnore still answers though its log line can't be written.
            Assert.Equal(IgnoreReason.Extension, Mirror.ShouldIgnore(tmp).Category);
        }

        [Fact]
        public void InterceptionProxyHandsOnEachCallAndReturn()
        {
            App app = new App();
            InterceptionProxy proxy = new InterceptionProxy(app);
            List<string> seen = new List<string>();
            proxy.CallIntercepted += (sender, msg) => seen.Add("call " + msg.MethodName);
            proxy.ReturnIntercepted += (sender, msg) => seen.Add("return " + msg.ReturnValue);
            App proxied = (App)proxy.GetTransparentProxy();

            proxied.UpdateInterval = 42;
            int interval = proxied.UpdateInterval;

            Assert.Equal(42, app.UpdateInterval);
            Assert.Equal(42, interval);
            // Setting the property returns nothing, so that return is logged empty.
            Assert.Equal(new[] { "call set_UpdateInterval", "return ", "call get_UpdateInterval", "return 42" }, seen);
        }
    }
}
