using System.Drawing;
using System.Drawing.Imaging;

namespace Mitano.Model
{
    /// <summary>
    /// An abstract class that handles file and folder transport actions (copying, also between different file systems).
    /// </summary>
    public abstract class ActionHandler
    {
        /// <summary>
        /// Any media other than Folder yields the SkyDrive handler. Account and Password are
        /// ignored for Folder. Each SkyDrive handler builds its own connection with its own
        /// cookies, so sign-in is not shared between handlers.
        /// </summary>
        public static ActionHandler GetHandler(MirrorMedia Media, string Account, string Password)
        {
            if (Media == MirrorMedia.Folder)
            {
                return (new ActionHandlerFolder());
            }
            else
            {
                return (new ActionHandlerSkyDrive(Account, Password));
            }
        }

        /// <summary>
        /// Creates a folder on Internet or file system.
        /// </summary>
        /// <param name="Name">The folder path.</param>
        /// <returns>A bool value indicating success or failure.</returns>
        public abstract bool CreateFolder(string Name);

        /// <summary>
        /// Copies a file via the Internet, or from one file system to another if that file system is located on a
        /// different computer.
        /// </summary>
        /// <param name="Source">The source file or folder.</param>
        /// <param name="Destination">The destination folder.</param>
        public abstract void Copy(string Source, string Destination);

        /// <summary>
        /// Copies an image from one file system to the Internet.
        /// </summary>
        /// <param name="Image">An image object from .NET Framework.</param>
        /// <param name="Rotate">Rotates the image based on embedded exif data.</param>
        /// <param name="ResizeWidth">Resizes the image, if set to something greater than zero.</param>
        /// <param name="Destination">The destination folder.</param>
        public abstract void Copy(Image Image, bool Rotate, int ResizeWidth, string Destination);

        /// <summary>
        /// Moves a file via the Internet, or from one file system to another if that file system is located on a
        /// different computer.
        /// </summary>
        /// <param name="Source">The source file or folder.</param>
        /// <param name="Destination">The destination folder.</param>
        public abstract void Move(string Source, string Destination);

        /// <summary>
        /// Joins source files into one single destination file.
        /// </summary>
        /// <param name="Source">An array of source files.</param>
        /// <param name="Destination">The single destination file.</param>
        public abstract void Join(string[] Source, string Destination);

        /// <summary>
        /// Determines whether a file or folder exists at a source location.
        /// </summary>
        /// <param name="Source">The source path.</param>
        /// <returns></returns>
        public abstract bool Exists(string Source);
    }
}
