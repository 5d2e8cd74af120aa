/*
 * Edits the App's settings by binding each control straight to an App property, inside an edit
 * opened in the constructor. OK validates the controls so that pending text reaches the App, then
 * ends the edit. Closing the form with any result other than OK cancels the edit.
 */
using System;
using System.Windows.Forms;

namespace Mitano
{
    /// <summary>
    /// Edits the App's settings: the defaults for new mirrors, the update interval, the log and
    /// the window's options. Cancel restores them.
    /// </summary>
    public partial class FormSettings : Form
    {
        private App app;

        public FormSettings(App App)
        {
            InitializeComponent();

            app = App;
            // Opened before the bindings are added, so every change made through the controls
            // falls inside this edit.
            app.BeginEdit();

            // Changes are written straight into the App while the form is open, so they take
            // effect before OK or Cancel.
            ignoreExt.DataBindings.Add("Text", app, "IgnoreExt");
            ignorePath.DataBindings.Add("Text", app, "IgnorePathMulti");
            maxFileSize.DataBindings.Add("Text", app, "MaxFileSize");
            maxFolderDepth.DataBindings.Add("Text", app, "MaxFolderDepth");
            maxFiles.DataBindings.Add("Text", app, "MaxFiles");
            updateInterval.DataBindings.Add("Text", app, "UpdateInterval");
            logFile.DataBindings.Add("Text", app, "LogFile");
            logSuccess.DataBindings.Add("Checked", app, "LogSuccess");
            logExtension.DataBindings.Add("Checked", app, "LogExtension");
            logFolderDepth.DataBindings.Add("Checked", app, "LogFolderDepth");
            logFileNotFound.DataBindings.Add("Checked", app, "LogFileNotFound");
            logSize.DataBindings.Add("Checked", app, "LogSize");
            logPath.DataBindings.Add("Checked", app, "LogPath");
            logIgnored.DataBindings.Add("Checked", app, "LogIgnored");
            logCurrent.DataBindings.Add("Checked", app, "LogCurrent");
            logDebug.DataBindings.Add("Checked", app, "LogDebug");
            hideOnMinimise.DataBindings.Add("Checked", app, "HideOnMinimise");
            trayOnMinimise.DataBindings.Add("Checked", app, "TrayOnMinimise");
            closeOnEject.DataBindings.Add("Checked", app, "CloseOnEject");
            checkForNewVersion.DataBindings.Add("Checked", app, "CheckForNewVersion");
        }

        private void ok_Click(object sender, EventArgs e)
        {
            // Without this, text still being typed in the focused box may never reach the App
            // before EndEdit.
            ValidateChildren();
            app.EndEdit();
        }

        private void FormSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The cancel button, Escape through CancelButton, and the title-bar close all reach
            // here without OK.
            if (DialogResult != DialogResult.OK)
                app.CancelEdit();
        }
    }
}
