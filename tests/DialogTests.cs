/*
 * Drives the mirror and settings dialogs as a user would: each test fills text boxes and check
 * boxes found by name, presses a button, closes the form and then checks what reached the App or
 * the Mirror. Mirror dialogs are checked through Helpers, so that catch-up and copying have ended
 * before the queue or the destination folder is read. Each test gets a fresh App and two fresh
 * temp folders, since xunit builds a new instance of the class for every test.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Mitano.Tests
{
    public class DialogTests
    {
        private string source = Helpers.NewFolder();
        private string destination = Helpers.NewFolder();
        private App app = new App();

        private static void type(Form Form, string Name, string Text)
        {
            Helpers.Find<TextBox>(Form, Name).Text = Text;
        }

        private static void click(Form Form, string Name)
        {
            Helpers.Find<Button>(Form, Name).PerformClick();
            Form.Close();
        }

        private static FormMirror open(App App, Mirror Mirror)
        {
            // The control that worker reports are posted to is made on this thread before the
            // form, so that WaitFor's DoEvents can see a new mirror's catch-up end.
            Helpers.PostToThisThread();
            FormMirror Form = new FormMirror(App, Mirror);
            Form.Show();
            return Form;
        }

        [Fact]
        public void NewMirrorStartsFromTheDefaultsAndCopiesWhatItsRulesPass()
        {
            app.MaxFolderDepth = 50;
            Helpers.Write(source, "a.txt", "a");
            Helpers.Write(source, "b.tmp", "b");
            // One byte over 1 MiB, so the size limit of 1 typed below leaves this file out, as the
            // tmp extension leaves out b.tmp.
            Helpers.Write(source, "big.txt", new string('x', 1024 * 1024 + 1));

            // A null mirror opens the dialog for a new one, whose depth box is filled from the
            // App's MaxFolderDepth of 50 set above.
            FormMirror Form = open(app, null);
            Assert.Equal("50", Helpers.Find<TextBox>(Form, "maxFolderDepth").Text);
            type(Form, "from", source);
            type(Form, "to", destination);
            type(Form, "ignoreExt", "tmp");
            type(Form, "maxFileSize", "1");
            click(Form, "ok");

            Mirror Mirror = Assert.Single(app.Mirrors);
            Helpers.WaitFor(() => Mirror.Status == MirrorStatus.Waiting);
            Helpers.Execute(Mirror);
            Assert.Equal(new[] { "a.txt" }, System.Array.ConvertAll(Directory.GetFiles(destination), Path.GetFileName));
        }

        [Fact]
        public void CancelledEditChangesNothingAndAcceptedEditDropsWhatTheNewRulesLeaveOut()
        {
            Helpers.Write(source, "a.txt", "a");
            Helpers.Write(source, "b.tmp", "b");
            Mirror Mirror = Helpers.AddMirror(app, source, destination);

            FormMirror Form = open(app, Mirror);
            type(Form, "ignoreExt", "tmp");
            type(Form, "to", Path.Combine(destination, "other"));
            type(Form, "maxFileSize", "5000");
            // Cancel leaves the mirror's extension filter, destination and two-file queue as they
            // were.
            click(Form, "cancel");
            Assert.Equal("", Mirror.IgnoreExt);
            Assert.Equal(destination, Mirror.To);
            Assert.Equal(2, Mirror.ActionsPending);

            Form = open(app, Mirror);
            type(Form, "ignoreExt", "tmp");
            type(Form, "maxFileSize", "5000");
            // After ok the queue is rebuilt under the new filter: of a.txt and b.tmp, only a.txt
            // is left pending.
            click(Form, "ok");
            Assert.Equal("tmp", Mirror.IgnoreExt);
            Assert.Equal(50, Mirror.MaxFileSize);
            Assert.Equal(Path.Combine(source, "a.txt"), Assert.Single(Mirror.Pending).Source);
        }

        [Fact]
        public void SettingsAreKeptOnOkAndRestoredOnCancel()
        {
            FormSettings Form = new FormSettings(app);
            Form.Show();
            type(Form, "updateInterval", "30");
            Helpers.Find<CheckBox>(Form, "trayOnMinimise").Checked = true;
            Helpers.Find<CheckBox>(Form, "logDebug").Checked = true;
            click(Form, "cancel");
            // 10 and two unchecked boxes are the App's values before any dialog ran, so cancel has
            // put all three back.
            Assert.Equal(10, app.UpdateInterval);
            Assert.False(app.TrayOnMinimise);
            Assert.False(app.LogDebug);

            Form = new FormSettings(app);
            Form.Show();
            type(Form, "updateInterval", "30");
            type(Form, "ignoreExt", "tmp");
            Helpers.Find<CheckBox>(Form, "trayOnMinimise").Checked = true;
            Helpers.Find<CheckBox>(Form, "logCurrent").Checked = true;
            click(Form, "ok");
            Assert.Equal(30, app.UpdateInterval);
            Assert.Equal("tmp", app.IgnoreExt);
            Assert.True(app.TrayOnMinimise);
            Assert.True(app.LogCurrent);
        }
    }
}
