using System.Collections.Generic;

namespace Mitano.Common
{
    /// <summary>
    /// Hands each message to every logger added; each logger decides what it writes.
    /// </summary>
    public class Loggers
    {
        private List<FileLogger> loggers = new List<FileLogger>();

        public void AddLogger(FileLogger Logger)
        {
            lock (loggers)
                loggers.Add(Logger);
        }

        public void Clear()
        {
            lock (loggers)
                loggers.Clear();
        }

        public void Write(LogCategory Category, string Message)
        {
            lock (loggers)
                foreach (FileLogger Logger in loggers)
                    Logger.Write(Category, Message);
        }

        public void WriteFormat(LogLevel Level, string Format, params object[] Args)
        {
            lock (loggers)
                foreach (FileLogger Logger in loggers)
                    Logger.Write(Level, string.Format(Format, Args));
        }
    }

    public static class LogManager
    {
        private static Loggers loggers = new Loggers();

        /// <summary>
        /// The one set of loggers that the whole program writes to.
        /// </summary>
        public static Loggers GetLoggers()
        {
            return loggers;
        }
    }
}
