using System;
using System.Windows.Forms;
using Mitano.Model;

namespace Mitano
{
    /// <summary>
    /// Represents a dialog that can be used to browse the SkyDrive folders
    /// and allows the user to connect with another account and password
    /// in order to browse the SkyDrives of other users.
    /// </summary>
    public partial class FormSkyDrive : Form
    {
        /// <summary>
        /// Holds the SkyDriveConnection with methods to connect
        /// with and browse SkyDrive.
        /// </summary>
        private SkyDriveConnection connection;

        /// <summary>
        /// Holds the result path after OK has been clicked.
        /// </summary>
        private string path;

        #region Properties

        /// <summary>
        /// Gets the Selected Path.
        /// </summary>
        public string Path
        {
            get
            {
                return path;
            }
        }

        /// <summary>
        /// Gets the specified account.
        /// </summary>
        public string Account
        {
            get 
            {
                return account.Text;
            }
        }

        /// <summary>
        /// Gets the specified password.
        /// </summary>
        public string Password
        {
            get 
            {
                return password.Text;
            }
        }

        #endregion

        public FormSkyDrive()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts connecting with the SkyDrive service.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            // Each click builds a new connection from the current account and password boxes, so
            // any changed credentials apply from the next Go. The previous connection and its
            // cookies are dropped.
            connection = new SkyDriveConnection(account.Text, password.Text);
            connection.ContentRetrieved += new SkyDriveConnection.SkyDriveContentCompleted(_SkyDrive_ContentCompleted);
            connection.SkyDriveError += new SkyDriveConnection.SkyDriveException(_SkyDrive_Error);
            connection.GetFoldersAsync(null);
        }

        /// <summary>
        /// Handles the retrieval of folder data.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="Arg">Function argument.</param>
        /// <param name="Items">The retrieved folders.</param>
        private void _SkyDrive_ContentCompleted(SkyDriveConnection sender, object Arg, SkyDriveItem[] Items)
        {
            // Arg is the node passed to GetFolderContentAsync. It is null for the GetFoldersAsync
            // call, and then the reply fills the top level of the tree.
            TreeNode t = (TreeNode)Arg;
            TreeNodeCollection c = (t == null ? treeView1.Nodes : t.Nodes);
            // Clearing first removes the placeholder child, and any earlier listing, before the
            // real folders are added.
            c.Clear();
            foreach (SkyDriveItem item in Items)
            {
                // Files in a listing are skipped, so only folders can be picked.
                if (item is SkyDriveFolder)
                {
                    SkyDriveFolder f = (SkyDriveFolder)item;
                    TreeNode n = c.Add(f.Name);
                    // The Tag holds the folder's WebDAV url, which AfterExpand later sends as the
                    // listing url.
                    n.Tag = f.WebDAVUrl;

                    // One placeholder child makes the tree show an expand glyph. Its Tag of -1
                    // marks the contents as not yet fetched.
                    TreeNode dummy = n.Nodes.Add("Please wait...");
                    dummy.Tag = -1;
                }
            }
        }

        /// <summary>
        /// Shows why the folders could not be retrieved, a wrong password say.
        /// </summary>
        private void _SkyDrive_Error(SkyDriveConnection sender, object Arg, Exception ex)
        {
            MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Makes a new folder under the selected one and lists it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            TreeNode node = treeView1.SelectedNode;
            connection.SendRequest((string)node.Tag + "/New Folder", "MKCOL").Close();
            connection.GetFolderContentAsync(node, (string)node.Tag);
        }

        /// <summary>
        /// Requests the folder content when a node is expanded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // A request is sent only while the first child is still the placeholder. Re-expanding
            // a loaded folder does not fetch it again.
            if (e.Node.FirstNode.Tag.Equals(-1))
            {
                connection.GetFolderContentAsync(e.Node, (string)e.Node.Tag);
            }
        }

        /// <summary>
        /// Handles the node selection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ok.Enabled = true;
            button1.Enabled = true;
        }

        /// <summary>
        /// Handles the OK button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ok_Click(object sender, EventArgs e)
        {
            // The OK button is enabled only after a selection, so SelectedNode is set here.
            path = treeToPath(treeView1.SelectedNode);
        }

        /// <summary>
        /// Converts a node with physical children into a folder path.
        /// </summary>
        /// <param name="node">The node to expand on.</param>
        /// <returns></returns>
        private string treeToPath(TreeNode node)
        {
            // This walks up to a top-level node, so the first segment is always a root folder
            // name. For example, "Photos" under "Documents" gives "Documents/Photos", the form
            // that GetUrl resolves.
            if (node.Parent != null)
            {
                return treeToPath(node.Parent) + "/" + node.Text;
            }
            else
            {
                return node.Text;
            }
        }
    }
}
