using System;
using System.IO;

namespace Mitano.Common
{
    /// <summary>
    /// Appends a line per message to a file: a categorized message when its category bit is in
    /// Categories, a leveled one when its level is within Level.
    /// </summary>
    public class FileLogger
    {
        private string path;

        public FileLogger(string Path)
        {
            path = Path;
        }

        public int Categories
        {
            get;
            set;
        }

        public LogLevel Level
        {
            get;
            set;
        }

        public void Write(LogCategory Category, string Message)
        {
            if ((Categories & Category.Category) != 0)
                append(Category.ToString(), Message);
        }

        public void Write(LogLevel Level, string Message)
        {
            if (Level > LogLevel.Off && Level <= this.Level)
                append(Level.ToString(), Message);
        }

        private void append(string Kind, string Message)
        {
            // A log file that can't be written, in a folder that is gone say, loses the line; the
            // mirror that wrote it goes on.
            try
            {
                File.AppendAllText(path, string.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}\t{2}{3}", DateTime.Now, Kind, Message, Environment.NewLine));
            }
            catch (IOException) { }
        }
    }
}
