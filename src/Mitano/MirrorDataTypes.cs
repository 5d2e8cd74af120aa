namespace Mitano
{
    /// <summary>
    /// Represents a method that will handle the DriveDetectorEventArgs event.
    /// </summary>
    /// <param name="sender">The MirrorPoint object for which the drive letter changed.</param>
    /// <param name="e">An object that contains the old drive letter, new drive letter and free space.</param>
    public delegate void DriveDetectorEventHandler(object sender, DriveDetectorEventArgs e);

    /// <summary>
    /// Describes a media type for a mirror point.
    /// </summary>
    public enum MirrorMedia
    {
        /// <summary>
        /// Local or mapped folders.
        /// </summary>
        Folder,

        /// <summary>
        /// Microsoft SkyDrive.
        /// </summary>
        SkyDrive
    }

    /// <summary>
    /// Describes possible mirroring status values.
    /// </summary>
    public enum MirrorStatus
    {
        /// <summary>
        /// Waiting is the first member and so has the value 0, the default of an unset
        /// MirrorStatus.
        /// </summary>
        Waiting,
        Copying,
        Searching,
        FromNotFound,
        ToNotFound
    }
}
