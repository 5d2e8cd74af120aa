using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The program's loggers and the settings folder are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mitano.Tests
{
    static class Helpers
    {
        public static string NewFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "mitano-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        public static string Write(string Folder, string Name, string Text)
        {
            string path = Path.Combine(Folder, Name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, Text);
            return path;
        }

        /// <summary>
        /// Waits for Condition, handling window messages meanwhile: a worker started from a
        /// window's thread reports back through them.
        /// </summary>
        public static void WaitFor(Func<bool> Condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!Condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 20000, "timed out");
                Thread.Sleep(50);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Under Mono every WindowsFormsSynchronizationContext posts to one control, made on the thread
        /// of the first window. The program has that one thread; xunit may run a later test on another,
        /// whose DoEvents would never see a worker's report. This makes that control anew on this thread.
        /// </summary>
        public static void PostToThisThread()
        {
            Control control = new Control();
            control.CreateControl();
            typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, control);
        }

        public static T Find<T>(Control Parent, string Name) where T : Control
        {
            return (T)Parent.Controls.Find(Name, true)[0];
        }

        /// <summary>
        /// A mirror from Source to Destination with the App's defaults, joined as App.AddMirror
        /// joins it; its catch-up has finished.
        /// </summary>
        public static Mirror AddMirror(App App, string Source, string Destination)
        {
            Mirror Mirror = new Mirror(App.IgnoreExt, App.IgnorePath, App.MaxFileSize, App.MaxFolderDepth, App.MaxFiles);
            Mirror.SetFrom(MirrorMedia.Folder, Source);
            Mirror.SetTo(MirrorMedia.Folder, Destination);
            App.AddMirror(Mirror);
            WaitFor(() => Mirror.Status == MirrorStatus.Waiting);
            return Mirror;
        }

        /// <summary>
        /// Runs the mirror's queue as the timer does, and waits until the copying has ended.
        /// </summary>
        public static void Execute(Mirror Mirror)
        {
            Assert.True(Mirror.ExecuteActions());
            WaitFor(() => Mirror.Status == MirrorStatus.Waiting);
        }
    }
}
