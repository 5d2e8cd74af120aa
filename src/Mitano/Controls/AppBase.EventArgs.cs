/*
 * Event-argument types that each carry one value to handlers: a recent file's name, a built
 * object, or the XML element describing an application version.
 */
namespace Mitano.Controls
{
    public class RecentFileEventArgs : System.EventArgs
    {
        private string filename;
        public string Filename
        {
            get { return this.filename; }
        }

        /// <summary>
        /// The name is stored once and exposed read-only, while the other two classes keep settable
        /// properties.
        /// </summary>
        public RecentFileEventArgs(string Filename)
        {
            this.filename = Filename;
        }
    }

    public class BuildEventArgs : System.EventArgs
    {
        public object Built
        {
            get;
            set;
        }

        public BuildEventArgs( object Built )
        {
            this.Built = Built;
        }
    }

    public class NewVersionEventArgs : System.EventArgs
    {
        public System.Xml.XmlElement AppXml
        {
            get;
            set;
        }

        public NewVersionEventArgs(System.Xml.XmlElement AppXml)
        {
            this.AppXml = AppXml;
        }
    }
}
