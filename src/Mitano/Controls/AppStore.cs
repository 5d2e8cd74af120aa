using System;

namespace Mitano.Controls
{
    /// <summary>
    /// Represents an event handler for an App Store event.
    /// </summary>
    [Serializable]
    public delegate void AppStoreEvent(object sender, EventArgs e);
}
