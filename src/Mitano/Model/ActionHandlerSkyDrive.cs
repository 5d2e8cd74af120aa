using System;
using System.IO;
using System.Net;
using System.Drawing;

namespace Mitano.Model
{
    /// <summary>
    /// Handles mirror action scenarios related to SkyDrive.
    /// </summary>
    public class ActionHandlerSkyDrive : ActionHandler
    {
        /// <summary>
        /// The account with SkyDrive to use.
        /// </summary>
        private string account;

        /// <summary>
        /// The password with SkyDrive to use.
        /// </summary>
        private string password;

        /// <summary>
        /// The connection object to use.
        /// </summary>
        private SkyDriveConnection connection;
        
        /// <summary>
        /// Constructs a new SkyDrive action handler.
        /// </summary>
        /// <param name="Account">The account to use.</param>
        /// <param name="Password">The password to use.</param>
        public ActionHandlerSkyDrive(string Account, string Password)
        {
            this.account = Account;
            this.password = Password;
            
            // One connection serves every call on this handler, so cookies from a sign-in carry
            // over to later GetUrl calls.
            this.connection = new SkyDriveConnection(account, password);
        }

        /// <summary>
        /// Copies files into a SkyDrive folder.
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="Destination"></param>
        public override void Copy(string Source, string Destination)
        {
            FileInfo input = new FileInfo(Source);

            //Encode destination path.
            string path = connection.GetUrl(Destination);

            //Get the destination stream.
            HttpWebRequest req = WebRequest.Create(path) as HttpWebRequest;
            // The upload request carries plain network credentials of its own, not the
            // connection's cookies.
            req.Credentials = new NetworkCredential(account, password);
            req.Method = "PUT";
            req.ContentLength = input.Length;

            req.SendChunked = true;
            req.Headers.Add("Translate: f");
            req.AllowWriteStreamBuffering = true;

            using (Stream output = req.GetRequestStream())
            using (FileStream fileIn = new FileStream(Source, FileMode.Open, FileAccess.Read))
            {
                int i = 0;
                byte[] buffer = new byte[4096];
                // The file is streamed into the request body in 4096-byte blocks.
                while ((i = fileIn.Read(buffer, 0, 4096)) > 0)
                {
                    output.Write(buffer, 0, i);
                }
            }

            // The upload completes only when the response is requested, and is closed so that its
            // connection serves the next one. An error status throws a WebException here.
            req.GetResponse().Close();
        }

        public override void Copy(Image Image, bool Rotate, int ResizeWidth, string Destination)
        {
            throw new NotSupportedException();
        }

        public override void Move(string Source, string Destination)
        {
            throw new NotSupportedException();
        }

        public override void Join(string[] Source, string Destination)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Creates a SkyDrive folder, creating top-folders as required; the root folder must exist.
        /// </summary>
        /// <param name="Name">The folder path.</param>
        /// <returns></returns>
        public override bool CreateFolder(string Name)
        {
            int i = Name.LastIndexOf('/');
            if (i < 0)
            {
                return (true);
            }

            // Parents first; a folder that is already there is answered 405 and left as it is.
            CreateFolder(Name.Substring(0, i));
            connection.SendRequest(connection.GetUrl(Name), "MKCOL").Close();
            return (true);
        }

        /// <summary>
        /// Checks whether a file or folder exists.
        /// </summary>
        /// <param name="Source">The path to a file or folder.</param>
        /// <returns></returns>
        public override bool Exists(string Source)
        {
            // The root folder is looked up, then the path below it is asked for; a missing one is
            // answered 404. A server that can't be reached or signed in to finds nothing.
            try
            {
                string path = connection.GetUrl(Source);
                if (string.IsNullOrEmpty(path))
                    return (false);

                HttpWebResponse resp = connection.SendRequest(path, "PROPFIND");
                resp.Close();
                return (resp.StatusCode != HttpStatusCode.NotFound);
            }
            catch (WebException)
            {
                return (false);
            }
            catch (PassportException)
            {
                return (false);
            }
        }
    }
}
