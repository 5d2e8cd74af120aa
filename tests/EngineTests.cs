/*
 * Exercises the copy engine through mirrors between two fresh temp folders: a mirror is added with
 * the App's defaults, its catch-up scan queues the source files, and Helpers.Execute runs that
 * queue and waits for copying to end. Each test then reads the destination folder, the queue count
 * or ShouldIgnore's verdict to check one rule. Settings made on the App before AddMirror become
 * the mirror's own; settings made on the Mirror afterwards are set before the Verify or Execute
 * that should use them.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace Mitano.Tests
{
    public class EngineTests
    {
        private string source = Helpers.NewFolder();
        private string destination = Helpers.NewFolder();
        private App app = new App();

        [Fact]
        public void CopiesTheTreeOnExecute()
        {
            Helpers.Write(source, "a.txt", "a");
            Helpers.Write(source, Path.Combine("sub", "b.txt"), "b");
            Mirror Mirror = Helpers.AddMirror(app, source, destination);
            // Both files are queued, the one in sub included, so the catch-up scan goes into
            // subfolders.
            Assert.Equal(2, Mirror.ActionsPending);

            Helpers.Execute(Mirror);

            Assert.Equal("a", File.ReadAllText(Path.Combine(destination, "a.txt")));
            Assert.Equal("b", File.ReadAllText(Path.Combine(destination, "sub", "b.txt")));
            Assert.Equal(0, Mirror.ActionsPending);

            // A folder named in Latin-1, as an old drive gives it, can't be opened by its name under
            // Mono, and the scan fails: it is not taken as done.
            Process.Start("bash", "-c \"mkdir " + source + "/$'F\\xfcr'\"").WaitForExit();
            // Verify scans the source again, now with the folder made above in it, and the wait is
            // for that scan to end.
            Mirror.Verify();
            Helpers.WaitFor(() => Mirror.Status == MirrorStatus.Waiting);
            Assert.Equal(DateTime.MinValue, Mirror.MonitoredTo);
        }

        [Fact]
        public void EachRuleLeavesItsFilesOut()
        {
            // The list is split at commas, and a leading dot or a difference in case still
            // matches, as a.BAK shows.
            app.IgnoreExt = "tmp, .Bak";
            app.IgnorePath = "skipme";
            app.MaxFileSize = 1;
            // A file right in the destination folder stands at this depth; one folder below is allowed.
            app.MaxFolderDepth = destination.Split(Path.DirectorySeparatorChar).Length + 1;
            string ok = Helpers.Write(source, "ok.txt", "ok");
            string dot = Helpers.Write(source, ".hidden", "x");
            string ext = Helpers.Write(source, "a.BAK", "x");
            string path = Helpers.Write(source, Path.Combine("skipme", "a.txt"), "x");
            string big = Helpers.Write(source, "big.txt", new string('x', 1024 * 1024 + 1));
            string deep = Helpers.Write(source, Path.Combine("one", "two", "deep.txt"), "x");
            string shallow = Helpers.Write(source, Path.Combine("one", "shallow.txt"), "x");
            string same = Helpers.Write(source, "same.txt", "new");
            Helpers.Write(destination, "same.txt", "old");
            // The source copy is set an hour back, so the destination's same.txt written just
            // before is the newer one, and the Current rule keeps "old" in place.
            File.SetLastWriteTime(same, DateTime.Now.AddHours(-1));

            Mirror Mirror = Helpers.AddMirror(app, source, destination);

            Assert.Equal(IgnoreReason.Ignored, Mirror.ShouldIgnore(dot).Category);
            Assert.Equal(IgnoreReason.Extension, Mirror.ShouldIgnore(ext).Category);
            Assert.Equal(IgnoreReason.Path, Mirror.ShouldIgnore(path).Category);
            Assert.Equal(IgnoreReason.Size, Mirror.ShouldIgnore(big).Category);
            Assert.Equal(IgnoreReason.FolderDepth, Mirror.ShouldIgnore(deep).Category);
            Assert.Equal(IgnoreReason.Current, Mirror.ShouldIgnore(same).Category);
            // A path that does not exist gets its own reason rather than an error.
            Assert.Equal(IgnoreReason.FileNotFound, Mirror.ShouldIgnore(Path.Combine(source, "gone.txt")).Category);
            Assert.Equal(IgnoreReason.None, Mirror.ShouldIgnore(ok).Category);

            Helpers.Execute(Mirror);

            // GetFiles lists only files right in the folder, so skipme and one are not counted
            // here; same.txt is there only because it was written beforehand.
            Assert.Equal(new[] { "ok.txt", "same.txt" }, Array.ConvertAll(Directory.GetFiles(destination), Path.GetFileName));
            Assert.Equal(new[] { "shallow.txt" }, Array.ConvertAll(Directory.GetFiles(Path.Combine(destination, "one")), Path.GetFileName));
            Assert.Equal("old", File.ReadAllText(Path.Combine(destination, "same.txt")));
        }

        [Fact]
        public void WatcherQueuesNewFilesAndDropsDeletedOnes()
        {
            Mirror Mirror = Helpers.AddMirror(app, source, destination);

            string added = Helpers.Write(source, "new.txt", "n");
            // No Verify is called: the file written after the mirror was added reaches the queue
            // through the watcher alone, and its deletion takes it out again.
            Helpers.WaitFor(() => Mirror.ActionsPending == 1);
            File.Delete(added);
            Helpers.WaitFor(() => Mirror.ActionsPending == 0);
        }

        [Fact]
        public void DailyLimitKeepsTheRestQueued()
        {
            app.MaxFiles = 1;
            Helpers.Write(source, "a.txt", "a");
            Helpers.Write(source, "b.txt", "b");
            Mirror Mirror = Helpers.AddMirror(app, source, destination);

            Helpers.Execute(Mirror);

            // With MaxFiles at 1, one of the two files is copied, CanCopy turns false and the
            // other stays queued.
            Assert.Single(Directory.GetFiles(destination));
            Assert.False(Mirror.CanCopy);
            Assert.Equal(1, Mirror.ActionsPending);
        }

        [Fact]
        public void VobSetIsJoinedUnderTheFolderName()
        {
            string video = Path.Combine("Holiday", "VIDEO_TS");
            Helpers.Write(source, Path.Combine(video, "VIDEO_TS.VOB"), "menu");
            Helpers.Write(source, Path.Combine(video, "VTS_01_1.VOB"), "one");
            Helpers.Write(source, Path.Combine(video, "VTS_01_2.VOB"), "two");
            // A VOB with a one-letter name is no part of the set, and the scan goes past it.
            Helpers.Write(source, "a.vob", "a");
            // A longer file joined before is written over whole.
            File.SetLastWriteTime(Helpers.Write(destination, "Holiday.VOB", "0123456789"), DateTime.Now.AddDays(-1));
            Mirror Mirror = Helpers.AddMirror(app, source, destination);
            // MergeVobFiles is turned on after the mirror is added, so Verify rescans with it
            // before the queue is run.
            Mirror.MergeVobFiles = true;
            Mirror.Verify();
            Helpers.WaitFor(() => Mirror.Status == MirrorStatus.Waiting);

            Helpers.Execute(Mirror);

            // Only VTS_01_1 and VTS_01_2 go in, in that order, leaving out VIDEO_TS.VOB, and the
            // joined file is named after the folder that holds VIDEO_TS.
            Assert.Equal("onetwo", File.ReadAllText(Path.Combine(destination, "Holiday.VOB")));
            Assert.False(Directory.Exists(Path.Combine(destination, "Holiday")));
        }

        [Fact]
        public void PhotoIsTurnedAsItsExifSaysAndShrunk()
        {
            File.WriteAllBytes(Path.Combine(source, "photo.jpg"), JpegTurnedRight(40, 20));
            Mirror Mirror = Helpers.AddMirror(app, source, destination);
            Mirror.RotateAsPerExif = true;
            Mirror.ResizeWidth = 10;

            Helpers.Execute(Mirror);

            // The source is 40 by 20; turned upright it is 20 by 40, and scaling by a quarter
            // gives the 5 by 10 asserted, with the longer side at the ResizeWidth of 10.
            using (Image copy = Image.FromFile(Path.Combine(destination, "photo.jpg")))
                Assert.Equal(new Size(5, 10), copy.Size);
            // A turned photo is marked upright, and is not turned again.
            using (Image photo = Image.FromFile(Path.Combine(source, "photo.jpg")))
            {
                // True on the source file shows that copying left the source's orientation tag as
                // it was.
                Assert.True(ExifHelper.RotatePerExif(photo));
                Assert.False(ExifHelper.RotatePerExif(photo));
            }
        }

        [Fact]
        public void AddDateToNamePutsTheDateBeforeTheExtension()
        {
            Helpers.Write(source, "a.txt", "a");
            Mirror Mirror = Helpers.AddMirror(app, source, destination);
            Mirror.AddDateToName = true;

            Helpers.Execute(Mirror);

            // The date is formatted yyyy-MM-dd and follows a space, so a.txt becomes "a", a space,
            // the date, then ".txt".
            Assert.True(File.Exists(Path.Combine(destination, "a " + DateTime.Now.ToString("yyyy-MM-dd") + ".txt")));
        }

        /// <summary>
        /// A JPEG of the given size whose EXIF orientation (6) says it is to be turned right.
        /// </summary>
        private static byte[] JpegTurnedRight(int Width, int Height)
        {
            MemoryStream jpeg = new MemoryStream();
            using (Bitmap bitmap = new Bitmap(Width, Height))
                bitmap.Save(jpeg, ImageFormat.Jpeg);
            byte[] plain = jpeg.ToArray();

            // APP1: "Exif\0\0", a little-endian TIFF header, one IFD entry: tag 274, SHORT, 1, 6.
            byte[] exif = { 0xFF, 0xE1, 0, 34, 0x45, 0x78, 0x69, 0x66, 0, 0,
                0x49, 0x49, 0x2A, 0, 8, 0, 0, 0, 1, 0, 0x12, 0x01, 3, 0, 1, 0, 0, 0, 6, 0, 0, 0, 0, 0, 0, 0 };
            MemoryStream result = new MemoryStream();
            // A JPEG begins with a two-byte start-of-image marker, so the APP1 segment goes right
            // after it and ahead of everything the encoder wrote.
            result.Write(plain, 0, 2);
            result.Write(exif, 0, exif.Length);
            result.Write(plain, 2, plain.Length - 2);
            return result.ToArray();
        }
    }
}
