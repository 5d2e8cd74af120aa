namespace Mitano.Controls
{
    /// <summary>
    /// Any form or usercontrol that implements this interface when being loaded and saved during the app StoreXML and RestoreXML events
    /// will invoke the corresponding methods passing in the AppStore object as a parameter.
    /// </summary>
    public interface IHasFormState
    {
        /// <summary>
        /// Notifies the implementing object that the RestoreXML event on the parser was called.
        /// </summary>
        /// <param name="AppStore">The restored AppStore.</param>
        void InitFormState(AppStore AppStore);
    }
}
