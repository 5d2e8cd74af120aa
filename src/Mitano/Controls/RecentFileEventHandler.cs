namespace Mitano.Controls
{
    /// <summary>
    /// Represents a method that will handle the BeforeRecentFileNew 
    /// and AfterRecentFileNew events.
    /// </summary>
    /// <param name="sender">The form or usercontrol that fired the event.</param>
    /// <param name="e">RecentFile event data.</param>
    public delegate void RecentFileEventHandler(object sender, RecentFileEventArgs e);
}
