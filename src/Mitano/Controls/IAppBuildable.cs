namespace Mitano.Controls
{
    /// <summary>
    /// Any form or usercontrol that implements this interface when being built on startup will provide feedback to
    /// the parser on whether or not the AppStore was new.
    /// </summary>
    public interface IAppBuildable
    {
        /// <summary>
        /// Fired after the AppStore is considered "loaded" after being deserialized from a file or some other data
        /// source. This function will also supply the ability to indicate whether or not the AppStore has been newly
        /// created.
        /// </summary>
        /// <param name="IsNew">True if the AppStore was newly created.</param>
        void BuildCompleted(bool IsNew);
    }
}
