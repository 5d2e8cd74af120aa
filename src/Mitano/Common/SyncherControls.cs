using System;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using Mitano.Common;
using Mitano.Controls;

namespace Mitano.Common
{
    /// <summary>
    /// Represents a method that handles a method call intercepted by an InterceptionProxy.
    /// </summary>
    public delegate void CallMessageHandler(InterceptionProxy sender, IMethodCallMessage msg);

    /// <summary>
    /// Represents a method that handles a method return intercepted by an InterceptionProxy.
    /// </summary>
    public delegate void ReturnMessageHandler(InterceptionProxy sender, IMethodReturnMessage msg);

    public enum LogLevel
    {
        /// <summary>
        /// Levels are ordered by number, from Off at 0 to Detail at 7, with each step adding more
        /// detail.
        /// </summary>
        Off = 0,
        Severe = 1,
        Error = 2,
        Warning = 3,
        Notice = 4,
        Information = 5,
        Trace = 6,
        Detail = 7,
    }

    public enum FileLoggerRollover
    {
        /// <summary>
        /// None is 0, so it is the default of an unset FileLoggerRollover.
        /// </summary>
        None,
        Date,
        Execution
    }
}

namespace Mitano.Controls
{
    /// <summary>
    /// Provides an enumeration that lets the API interpreter know what to save where by default.
    /// </summary>
    /// <remarks>This is used in conjunction with StoreXML.</remarks>
    public enum StoreLocations
    {
        /// <summary>
        /// Per-user application data.
        /// </summary>
        ApplicationData = (int)Environment.SpecialFolder.ApplicationData,

        /// <summary>
        /// Application Folder
        /// </summary>
        ApplicationFolder = 1000,
        /// <summary>
        /// User's Documents
        /// </summary>
        MyDocuments = (int)Environment.SpecialFolder.MyDocuments,
        /// <summary>
        /// Applicaiton root drive or removable drive that the app was launched from
        /// </summary>
        ApplicationRoot = 1002
    }

    /// <summary>
    /// Provides an enumeration that lets the API interpreter know what to save where for removable drives by default.
    /// </summary>
    /// <remarks>This is used in conjunction with StoreXML.</remarks>
    public enum StoreLocationsRemovable
    {
        /// <summary>
        /// Save data where the application folder is located
        /// </summary>
        Same = 2001,
        /// <summary>
        /// Save data to the removable drive in a My Documents folder. Note that this will override the selected removable drive.
        /// </summary>
        RemovableMyDocuments = 2002,
        /// <summary>
        /// Save data to the local Application Folder
        /// </summary>
        ApplicationFolder = (int)StoreLocations.ApplicationFolder,
        /// <summary>
        /// Save data to the application root folder
        /// </summary>
        ApplicationRoot = (int)StoreLocations.ApplicationRoot
    }
}
