using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace Mitano.Model
{
    /// <summary>
    /// Handles folder and file transport actions (copying etc) from one local or mapped folder to another.
    /// </summary>
    public class ActionHandlerFolder : ActionHandler
    {
        #region Abstract Implementations

        /// <summary>
        /// Copies a file from one local or mapped path to another.
        /// </summary>
        /// <param name="Source">The source file.</param>
        /// <param name="Destination">The destination folder.</param>
        public override void Copy(string Source, string Destination)
        {
            // This overwrites an existing file. Destination must be the full target file path.
            File.Copy(Source, Destination, true);
        }

        /// <summary>
        /// Copies an image from one local or mapped path to another.
        /// </summary>
        /// <param name="Image">An image object from .NET Framework.</param>
        /// <param name="Rotate">Rotates the image based on embedded exif data.</param>
        /// <param name="ResizeWidth">Resizes the image, if set to something greater than zero.</param>
        /// <param name="Destination">The destination folder.</param>
        public override void Copy(Image Image, bool Rotate, int ResizeWidth, string Destination)
        {
            bool isRotated = false;
            if (Rotate)
            {
                // When the image was turned, the size limit is applied to its height instead of
                // its width.
                isRotated = ExifHelper.RotatePerExif(Image);
            }

            if (ResizeWidth > 0)
            {
                if (isRotated)
                {
                    Image = ExifHelper.ResizeHeight(Image, ResizeWidth, true);
                }
                else
                {
                    Image = ExifHelper.ResizeWidth(Image, ResizeWidth, true);
                }
            }

            // The image is always written as JPEG, whatever the source format or the destination
            // extension. A resized copy made here is let go here; the caller's image is its own.
            Image.Save(Destination, ImageFormat.Jpeg);
            if (ResizeWidth > 0)
                Image.Dispose();
        }

        /// <summary>
        /// Moves a file from one local or mapped path to another. May also be used to rename a file or folder.
        /// </summary>
        /// <param name="Source">The source file or folder.</param>
        /// <param name="Destination">The destination path.</param>
        public override void Move(string Source, string Destination)
        {
            // File.Move handles files only, and fails if Destination already exists.
            File.Move(Source, Destination);
        }

        /// <summary>
        /// Joins source files into one single destination file.
        /// </summary>
        /// <param name="Source">An array of source files.</param>
        /// <param name="Destination">The single destination file.</param>
        public override void Join(string[] Source, string Destination)
        {
            using (FileStream output = new FileStream(Destination, FileMode.Create, FileAccess.Write))
            {
                // This sorts the caller's array in place, using culture-aware string order. Parts must
                // sort in join order: "a.001" comes before "a.002", but "a.10" sorts before "a.9".
                Array.Sort(Source);

                foreach (string file in Source)
                {
                    using (FileStream input = new FileStream(file, FileMode.Open, FileAccess.Read))
                    {
                        int i = 0;
                        byte[] buffer = new byte[4096];

                        // A Read result of 0 marks end of file. Only the i bytes actually read are
                        // written, so a short last block adds no padding.
                        while ((i = input.Read(buffer, 0, 4096)) > 0)
                        {
                            output.Write(buffer, 0, i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new local or mapped folder, creating top-folders as required.
        /// </summary>
        /// <param name="Name">The folder path.</param>
        /// <returns></returns>
        public override bool CreateFolder(string Name)
        {
            // Null, empty, and paths of three characters or fewer, such as "C:\", are taken as
            // existing roots. This also ends the recursion.
            if (string.IsNullOrEmpty(Name) || Name.Length <= 3)
            {
                return(true);
            }

            // Missing parents are created first, from the top down, before this folder.
            string parent = Path.GetDirectoryName(Name);
            if (!Directory.Exists(parent))
            {
                CreateFolder(parent);
            }

            Directory.CreateDirectory(Name);
            return (true);
        }

        /// <summary>
        /// Checks whether a file or folder exists.
        /// </summary>
        /// <param name="Source">The path to a file or folder.</param>
        /// <returns></returns>
        public override bool Exists(string Source)
        {
            // This returns true for either a file or a directory at the path.
            if (File.Exists(Source))
            {
                return (true);
            }
            else
            {
                return (Directory.Exists(Source));
            }
        }

        #endregion
    }
}
