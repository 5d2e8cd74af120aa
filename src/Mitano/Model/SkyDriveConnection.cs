using System;
using System.Net;
using System.Xml;
using System.ComponentModel;

namespace Mitano.Model
{
    /// <summary>
    /// Component used to handle connection with Microsoft SkyDrive.
    /// </summary>
    public class SkyDriveConnection : PassportConnection
    {
        #region CallState

        /// <summary>
        /// Class holding status information.
        /// </summary>
        private class CallState
        {
            /// <summary>
            /// Argument with completed event.
            /// </summary>
            public object Arg;

            /// <summary>
            /// Web url for folder content-retrieval functions.
            /// </summary>
            public string Url;

            /// <summary>
            /// Completed event data.
            /// </summary>
            public object Result;

            /// <summary>
            /// Constructs a new instance of the CallState class.
            /// </summary>
            /// <param name="Arg"></param>
            public CallState(object Arg, string Url)
            {
                // Url stays null for the root-folder listing, which does not read it.
                this.Arg = Arg;
                this.Url = Url;
            }
        }

        #endregion

        #region Public Events
        /// <summary>
        /// Delegate wrapping a successful Content Retrieved function.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="Arg"></param>
        /// <param name="Items"></param>
        public delegate void SkyDriveContentCompleted(SkyDriveConnection sender, object Arg, SkyDriveItem[] Items);

        /// <summary>
        /// A SkyDrive folder has been retrieved.
        /// </summary>
        public event SkyDriveContentCompleted ContentRetrieved;

        /// <summary>
        /// Delegate wrapping a unsuccessful Content Retrieved function.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="Arg"></param>
        /// <param name="ex">The exception that has occurred.</param>
        public delegate void SkyDriveException(SkyDriveConnection sender, object Arg, Exception ex);

        /// <summary>
        /// An issue has occurred while trying to retrieve SkyDrive items.
        /// </summary>
        public event SkyDriveException SkyDriveError;

        #endregion
        /// <summary>
        /// Constructs a new instance of the SkyDriveConnection class.
        /// </summary>
        /// <param name="userName">The user's SkyDrive account name. This will include the @ sign.</param>
        /// <param name="password">The user's SkyDrive password.</param>
        public SkyDriveConnection(string userName, string password)
            :
            base(userName, password)
        {
        }

        /// <summary>
        /// Parses a public path into internal SkyDrive webDAV terms.
        /// 
        /// Does not currently support fetching files from other account's folders.
        /// </summary>
        /// <param name="Path"></param>
        /// <returns>The WebDAV url of the path, or an empty string if its root folder was not found.</returns>
        public string GetUrl(string Path)
        {
            // Only the first segment is looked up among the root folders, case-sensitively, and
            // the rest is appended unchanged. "Documents/Photos/a.jpg" with Documents at url U
            // gives U + "/Photos/a.jpg", and "Documents" alone gives U.
            int i = Path.IndexOf('/');
            if (i < 0)
            {
                i = Path.Length;
            }
            string f = Path.Substring(0, i);

            // Every call fetches the root list over the network again.
            SkyDriveFolder[] folders = GetFolders();
            foreach (SkyDriveFolder folder in folders)
            {
                if (f == folder.Name)
                {
                    return (folder.WebDAVUrl + (i < Path.Length ? Path.Substring(i) : ""));
                }
            }

            // An empty string, not null, means no root folder matched. Exists relies on this.
            return ("");
        }

        /// <summary>
        /// Gets all root folders of the user's account.
        /// </summary>
        /// <returns></returns>
        public SkyDriveFolder[] GetFolders()
        {
            // This fixed request body asks for read-write libraries only, so read-only ones are
            // not listed.
            string soapEnvelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><GetWebAccountInfoRequest xmlns=\"http://schemas.microsoft.com/clouddocuments\"><BaseRequest xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\"><ClientAppId>Microsoft Office/14.0 (Windows NT 6.1; Microsoft Word 14.0.4536; Pro)</ClientAppId><Market>en-US</Market><SkyDocsServiceVersion>v1.0</SkyDocsServiceVersion></BaseRequest><GetReadWriteLibrariesOnly>true</GetReadWriteLibrariesOnly></GetWebAccountInfoRequest></s:Body></s:Envelope>";

            // The setting SKYDRIVE_SERVICE_URL points the call at another server.
            string service = Environment.GetEnvironmentVariable("SKYDRIVE_SERVICE_URL") ?? "https://docs.live.net/SkyDocsService.svc";
            HttpWebResponse resp = SendSoapRequest(service, "GetWebAccountInfo", soapEnvelope);

            XmlDocument xmlres = new XmlDocument();
            xmlres.LoadXml(GetResponseData(resp));

            //Support XPath queries.
            XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(xmlres.NameTable);
            // The "ms" prefix must map to the namespace of the reply, or the queries below match
            // nothing.
            xmlnsManager.AddNamespace("ms", "http://schemas.microsoft.com/clouddocuments");

            // Now get all root folders.
            XmlNodeList folders = xmlres.SelectNodes("//ms:Library", xmlnsManager);
            SkyDriveFolder[] Items = new SkyDriveFolder[folders.Count];
            for (int i = 0; i < folders.Count; i++)
            {
                XmlElement folder = folders[i] as XmlElement;
                SkyDriveFolder f = new SkyDriveFolder();
                // A Library element without DisplayName or DavUrl throws NullReferenceException
                // and fails the whole listing.
                f.Name = folder.SelectSingleNode("ms:DisplayName", xmlnsManager).InnerText;
                f.WebDAVUrl = folder.SelectSingleNode("ms:DavUrl", xmlnsManager).InnerText;
                Items[i] = f;
            }
            return (Items);
        }

        /// <summary>
        /// Gets all items in a known folder.
        /// </summary>
        /// <param name="Url">The url of the item.</param>
        /// <returns></returns>
        public SkyDriveItem[] GetFolderContent(string Url)
        {
            //Get all folder contents.
            InternalWebRequest r = new InternalWebRequest("PROPFIND", Url);
            // Depth 1 returns the folder itself plus its direct children, and nothing deeper.
            r.Headers["Depth"] = "1";
            r.Headers["translate"] = "f";
            HttpWebResponse resp = SendRequest(r);

            //Parse the folder contents into XML.
            XmlDocument xmlres = new XmlDocument();
            xmlres.LoadXml(GetResponseData(resp));
            XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(xmlres.NameTable);
            xmlnsManager.AddNamespace("d", "DAV:");
            XmlNodeList folders = xmlres.SelectNodes("//d:response", xmlnsManager);
            // The first response element describes the requested folder itself. It is skipped, so
            // the array is one shorter and item i goes to index i - 1.
            SkyDriveItem[] Items = new SkyDriveItem[folders.Count - 1];
            for (int i = 1; i < folders.Count; i++)
            {
                XmlElement folder = folders[i] as XmlElement;
                string flag = folder.SelectSingleNode("d:propstat/d:prop/d:isFolder", xmlnsManager).InnerText;

                // Only "t" marks a folder. Any other value is read as a file.
                if (flag == "t")
                {
                    // It's a folder.
                    SkyDriveFolder f = new SkyDriveFolder();
                    f.Name = folder.SelectSingleNode("d:propstat/d:prop/d:displayname", xmlnsManager).InnerText;
                    // The href is the child's own url, which becomes the url for its own listing
                    // when expanded.
                    f.WebDAVUrl = folder.SelectSingleNode("d:href", xmlnsManager).InnerText;
                    Items[i - 1] = f;
                }
                else
                {
                    // It's a file.
                    SkyDriveFile f = new SkyDriveFile();
                    f.Name = folder.SelectSingleNode("d:propstat/d:prop/d:displayname", xmlnsManager).InnerText;
                    // A missing or unparsable length or date throws and fails the whole listing.
                    f.Length = long.Parse(folder.SelectSingleNode("d:propstat/d:prop/d:getcontentlength", xmlnsManager).InnerText);
                    f.Modified = DateTime.Parse(folder.SelectSingleNode("d:propstat/d:prop/d:getlastmodified", xmlnsManager).InnerText);
                    Items[i - 1] = f;
                }
            }

            return (Items);
        }

        /// <summary>
        /// Gets all SkyDrive folders of this account in an Async fashion.
        /// </summary>
        /// <param name="Arg">An argument that will be passed along with the ContentRetrieved event.</param>
        /// <returns></returns>
        public void GetFoldersAsync(object Arg)
        {
            // Each call gets its own worker, so listings can overlap. Arg travels with each result
            // to tell them apart.
            BackgroundWorker w = new BackgroundWorker();
            w.WorkerSupportsCancellation = true;
            w.DoWork += new DoWorkEventHandler(getFolders_DoWork);
            w.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            w.RunWorkerAsync(new CallState(Arg, null));
        }

        /// <summary>
        /// Gets all items in a known folder in an Async fashion.
        /// </summary>
        /// <param name="Arg">An argument from the calling function that will be passed along with the ContentRetrieved event.</param>
        /// <param name="Url">The Url of the public path returned by GetUrl().</param>
        /// <returns></returns>
        public void GetFolderContentAsync(object Arg, string Url)
        {
            BackgroundWorker w = new BackgroundWorker();
            w.WorkerSupportsCancellation = true;
            w.DoWork += new DoWorkEventHandler(getFolderContent_DoWork);
            w.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            w.RunWorkerAsync(new CallState(Arg, Url));
        }

        private void getFolderContent_DoWork(object sender, DoWorkEventArgs e)
        {
            CallState st = (CallState)e.Argument;
            // This runs on a worker thread. An exception here is caught by BackgroundWorker and
            // arrives as e.Error.
            st.Result = GetFolderContent(st.Url);
            e.Result = st;
        }

        private void getFolders_DoWork(object sender, DoWorkEventArgs e)
        {
            CallState st = (CallState)e.Argument;
            st.Result = GetFolders();
            e.Result = st;
        }

        /// <summary>
        /// Handles the asynchronous completion event.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // When the worker was started from the UI thread, this handler runs on that thread, so
            // event handlers may touch controls.
            if (e.Error != null)
            {
                if (SkyDriveError != null)
                {
                    // The caller's Arg is not passed on errors. With no SkyDriveError subscriber,
                    // the error is silently dropped.
                    SkyDriveError(this, null, e.Error);
                }
            }
            else
            {
                CallState st = (CallState)e.Result;
                if (ContentRetrieved != null)
                {
                    // Both root folders and folder contents arrive here as SkyDriveItem[], through
                    // array covariance.
                    ContentRetrieved(this, st.Arg, (SkyDriveItem[])st.Result);
                }
            }
        }
    }
}
