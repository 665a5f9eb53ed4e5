/*
 * Encodes an image to a byte array as PNG, whatever format the image was loaded from, using an
 * in-memory stream.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace QuabeLor.Core.Extensions
{
    public static class ImageExtension
    {
        public static byte[] ToByteArray(this Image img)
        {
            using (var stream = new MemoryStream())
            {
                img.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

    }
}
