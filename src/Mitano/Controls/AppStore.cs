using System;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Serialization;

namespace Mitano.Controls
{
    /// <summary>
    /// Represents an event handler for an App Store event.
    /// </summary>
    [Serializable]
    public delegate void AppStoreEvent(object sender, EventArgs e);

    /// <summary>
    /// The settings store: restores the App from its XML file, or makes a new one when there is
    /// none, and stores it back.
    /// </summary>
    public class AppStore
    {
        private string fileName;

        public AppStore(StoreLocations Location)
        {
            fileName = Path.Combine(Path.Combine(Environment.GetFolderPath((Environment.SpecialFolder)Location), "Mitano"), "Mitano.xml");
        }

        /// <summary>
        /// The main window's place and size, handed in by the App through InitFormState.
        /// </summary>
        public State State
        {
            get;
            private set;
        }

        public void Init(State State)
        {
            this.State = State;
        }

        public AppBase RestoreXML(Type AppType)
        {
            AppBase App;
            bool isNew = !File.Exists(fileName);
            if (isNew)
            {
                App = (AppBase)Activator.CreateInstance(AppType);
            }
            else
            {
                using (FileStream stream = File.OpenRead(fileName))
                    App = (AppBase)new XmlSerializer(AppType).Deserialize(stream);
            }

            App.BuildCompleted(isNew);
            if (App is IHasFormState)
                ((IHasFormState)App).InitFormState(this);
            return App;
        }

        /// <summary>
        /// Raised with the version element when a newer version is published.
        /// </summary>
        public event AppStoreEvent NewVersion;

        /// <summary>
        /// Reads the version element at Url in the background and raises NewVersion when its
        /// Version is newer than this program's; a failed read is let go.
        /// </summary>
        public void CheckForNewVersion(string Url)
        {
            WebClient client = new WebClient();
            client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(client_DownloadStringCompleted);
            client.DownloadStringAsync(new Uri(Url));
        }

        private void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(e.Result);
                Version version = new Version(document.DocumentElement.GetAttribute("Version"));
                if (version > typeof(AppStore).Assembly.GetName().Version && NewVersion != null)
                    NewVersion(this, new NewVersionEventArgs(document.DocumentElement));
            }
            catch (Exception E)
            {
                Console.WriteLine("AppStore.CheckForNewVersion() Exception: {0}", E.Message);
            }
        }

        public void StoreXML(AppBase App)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            using (FileStream stream = File.Create(fileName))
                new XmlSerializer(App.GetType()).Serialize(stream, App);
        }
    }
}
