/*
 * Applies an image's EXIF orientation to its pixels and resizes images while keeping their aspect
 * ratio. RotatePerExif reads tag 274, turns its value into a RotateFlipType, rotates, and then
 * writes the tag back as 1 so the image is not turned a second time. The resize methods draw onto
 * a new Bitmap and can copy the source's property items onto it.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Mitano
{
    public class ExifHelper
    {
        public const int TagOrientation = 274;

        public static bool RotatePerExif(Image Image)
        {
            PropertyItem item = null;
            // GetPropertyItem throws when the tag is absent; that case ends with item null and
            // returns false.
            try
            {
                item = Image.GetPropertyItem(TagOrientation);
            }
            catch { }
            if (item == null)
                return false;
            
            // Orientation 6, for example, maps to Rotate90FlipNone.
            RotateFlipType flip = orientationToFlipType(ToUInt16(item.Value));
            if (flip == RotateFlipType.RotateNoneFlipNone)
                return false;

            Image.RotateFlip(flip);
            item.Value = new byte[] { 1, 0 };//Strip orientation exif: a short of 1, as ToUInt16 reads it
            // Len must match the new two-byte value before the item is written back.
            item.Len = item.Value.Length;
            Image.SetPropertyItem(item);
            return true;

        }/*RotatePerExif*/

        public static Image ResizeWidth(Image Image, int NewWidth, bool CopyProperties)
        {
            // Integer maths truncates: 4000 by 3000 resized to width 800 gives height
            // 3000*800/4000 = 600.
            int h = Image.Height * NewWidth / Image.Width;
            Image p = new Bitmap(NewWidth, h);
            using (Graphics g = Graphics.FromImage(p))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(Image, 0, 0, NewWidth, h);
            }

            if (CopyProperties)
                ExifHelper.CopyProperties(Image, p);

            return p;
        }

        public static Image ResizeHeight(Image Image, int NewHeight, bool CopyProperties)
        {
            // Width scales the same way: 3000 by 4000 resized to height 800 gives width 600.
            int w = Image.Width * NewHeight / Image.Height;
            Image p = new Bitmap(w, NewHeight);
            using (Graphics g = Graphics.FromImage(p))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(Image, 0, 0, w, NewHeight);
            }

            if (CopyProperties)
                ExifHelper.CopyProperties(Image, p);

            return p;
        }

        public static void CopyProperties(Image From, Image To)
        {
            // Mono's GDI+ keeps no properties on a bitmap made in memory and refuses each one;
            // the picture is then copied without them.
            foreach (PropertyItem item in From.PropertyItems)
            {
                try
                {
                    To.SetPropertyItem(item);
                }
                catch (NotSupportedException) { }
            }
        }

        /// <summary>
        /// Maps EXIF orientations 1 to 8 to the matching rotation and flip; 1 and any unknown value
        /// mean no change.
        /// </summary>
        private static RotateFlipType orientationToFlipType(int orientation)
        {
            switch (orientation)
            {
                case 1:
                    return RotateFlipType.RotateNoneFlipNone;
                case 2:
                    return RotateFlipType.RotateNoneFlipX;
                case 3:
                    return RotateFlipType.Rotate180FlipNone;
                case 4:
                    return RotateFlipType.Rotate180FlipX;
                case 5:
                    return RotateFlipType.Rotate90FlipX;
                case 6:
                    return RotateFlipType.Rotate90FlipNone;
                case 7:
                    return RotateFlipType.Rotate270FlipX;
                case 8:
                    return RotateFlipType.Rotate270FlipNone;
                default:
                    return RotateFlipType.RotateNoneFlipNone;
            }
        }

        public static UInt16 ToUInt16(byte[] Value)
        {
            byte[] dataBytes;
            if (BitConverter.IsLittleEndian)
            {
                dataBytes = Value;
            }
            else
            {
                //Need to convert from big-endian to little-endian.
                dataBytes = new byte[Value.Length];
                Array.Copy(Value, 0, dataBytes, 0, Value.Length);
                Array.Reverse(dataBytes);
            }
            // Reads only the first two bytes, so a value of 1, 0 gives 1.
            return BitConverter.ToUInt16(dataBytes, 0);
        }

    }
}
