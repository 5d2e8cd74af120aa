using System;
using System.IO;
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

        public void StoreXML(AppBase App)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            using (FileStream stream = File.Create(fileName))
                new XmlSerializer(App.GetType()).Serialize(stream, App);
        }
    }
}
