using System.Xml.Serialization;

namespace Mitano.Controls
{
    /// <summary>
    /// The main window's place and size, saved inside the App's XML; a Width of 0 means not yet
    /// placed.
    /// </summary>
    public class State
    {
        [XmlAttribute]
        public int Left { get; set; }

        [XmlAttribute]
        public int Top { get; set; }

        [XmlAttribute]
        public int Width { get; set; }

        [XmlAttribute]
        public int Height { get; set; }
    }
}
