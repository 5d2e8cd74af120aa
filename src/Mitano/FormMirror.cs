/*
 * Edits a Mirror, or builds a new one from the App's defaults. The constructor opens an edit on
 * the mirror, copies its source, destination and account into the form, and binds the rule and
 * option controls straight to the mirror. The browse buttons and the SkyDrive dialog change only
 * the form's own fields. OK pushes those fields and both drive serials into the mirror and ends
 * the edit. Any other close cancels the edit.
 */
using System;
using System.Windows.Forms;

namespace Mitano
{
    /// <summary>
    /// Adds a mirror, or edits one: its source and destination folders, or a SkyDrive folder, its
    /// rules and options.
    /// </summary>
    public partial class FormMirror : Form
    {
        private App app;
        private Mirror mirror;
        private bool isNew;

        /// <summary>
        /// The destination's media and account, handed to the mirror on OK.
        /// </summary>
        private MirrorMedia toMedia;
        /// <summary>
        /// Only the SkyDrive dialog changes these; until then they hold the mirror's own values.
        /// </summary>
        private string toAccount;
        private string toPassword;

        /// <summary>
        /// Opens Mirror for editing, or a new mirror with the App's defaults when Mirror is null.
        /// </summary>
        public FormMirror(App App, Mirror Mirror)
        {
            InitializeComponent();

            app = App;
            isNew = (Mirror == null);
            // A new mirror reaches the App only through AddMirror in ok_Click, so a cancelled new
            // mirror is never added.
            mirror = Mirror ?? new Mirror(App.IgnoreExt, App.IgnorePath, App.MaxFileSize, App.MaxFolderDepth, App.MaxFiles);
            // Opened before the bindings are added; ok_Click closes it with EndEdit, and
            // FormMirror_FormClosing with CancelEdit.
            mirror.BeginEdit();

            // The paths are copied rather than bound, so they reach the mirror only through
            // SetFrom and SetTo on OK.
            from.Text = mirror.From;
            to.Text = mirror.To;
            toMedia = mirror.ToMedia;
            toAccount = mirror.ToAccount;
            toPassword = mirror.ToPassword;

            // These bindings write into the mirror itself while the dialog is open, inside the
            // edit opened above.
            ignoreExt.DataBindings.Add("Text", mirror, "IgnoreExt");
            ignorePath.DataBindings.Add("Text", mirror, "IgnorePathMulti");
            maxFileSize.DataBindings.Add("Text", mirror, "MaxFileSize");
            maxFolderDepth.DataBindings.Add("Text", mirror, "MaxFolderDepth");
            maxFiles.DataBindings.Add("Text", mirror, "MaxFiles");
            resizeWidth.DataBindings.Add("Text", mirror, "ResizeWidth");
            mergeVobFiles.DataBindings.Add("Checked", mirror, "MergeVobFiles");
            rotateAsPerExif.DataBindings.Add("Checked", mirror, "RotateAsPerExif");
            addDateToName.DataBindings.Add("Checked", mirror, "AddDateToName");
        }

        private void fromBrowse_Click(object sender, EventArgs e)
        {
            from.Text = browse(from.Text);
        }

        private void toBrowse_Click(object sender, EventArgs e)
        {
            to.Text = browse(to.Text);
            // A picked folder makes the destination Folder media, even if it was SkyDrive, and
            // leaves the account fields unchanged.
            toMedia = MirrorMedia.Folder;
        }

        private void toSkyDrive_Click(object sender, EventArgs e)
        {
            using (FormSkyDrive Form = new FormSkyDrive())
            {
                // If the SkyDrive dialog is cancelled, the path, media and account stay as they
                // were.
                if (Form.ShowDialog(this) != DialogResult.OK)
                    return;

                to.Text = Form.Path;
                toMedia = MirrorMedia.SkyDrive;
                toAccount = Form.Account;
                toPassword = Form.Password;
            }
        }

        private string browse(string Path)
        {
            using (FolderBrowserDialog Dialog = new FolderBrowserDialog())
            {
                Dialog.SelectedPath = Path;
                // If the dialog is cancelled, Path comes back unchanged, so the text box keeps its
                // value.
                return (Dialog.ShowDialog(this) == DialogResult.OK ? Dialog.SelectedPath : Path);
            }
        }

        private void ok_Click(object sender, EventArgs e)
        {
            // Validation pushes the focused bound control's pending text into the mirror before
            // EndEdit.
            ValidateChildren();

            mirror.SetFrom(MirrorMedia.Folder, from.Text);
            mirror.SetTo(toMedia, to.Text);
            mirror.SetToAccount(toAccount, toPassword);
            // For "E:\Photos" this is App.GetSerial("E"); a SkyDrive path with no drive letter
            // gives "".
            mirror.SerialFrom = serialOf(from.Text);
            mirror.SerialTo = serialOf(to.Text);
            mirror.EndEdit();

            if (isNew)
            {
                app.AddMirror(mirror);
            }
            else
            {
                // An existing mirror is already held by the App, so it is refreshed and
                // reconnected in place instead.
                mirror.Refresh();
                mirror.Connect(true);
            }
        }

        private void FormMirror_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel, Escape and the title-bar close all land here.
            if (DialogResult != DialogResult.OK)
                mirror.CancelEdit();
        }

        /// <summary>
        /// The serial of the drive that holds Path, "E:\Photos" say; "" for a path with no drive
        /// letter.
        /// </summary>
        private static string serialOf(string Path)
        {
            // A string shorter than two characters, such as "E", or a UNC path such as
            // "\\server\share", fails the check and gives "".
            return (Path.Length > 1 && Path[1] == ':' ? App.GetSerial(Path.Substring(0, 1)) : "");
        }
    }
}
