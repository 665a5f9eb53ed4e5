using System;
using System.Drawing;
using System.IO;
using System.Linq;

namespace QuabeLor.Core.Utils
{
    public static class IOUtils
    {
        public static Image GetImage(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                return null;
            using (var ms = new MemoryStream(bytes))
                return new Bitmap(Image.FromStream(ms));
        }

        /// <summary>
        /// A copy of the image that does not hold on to the image's stream.
        /// </summary>
        public static Image CopyImage(Image image)
        {
            return image == null ? null : new Bitmap(image);
        }

        public static string GetAppDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        public static string GetAppDirectory(string folder)
        {
            return Path.Combine(GetAppDirectory(), folder);
        }

        /// <summary>
        /// Joins the parts of a URL with one "/" at each join.
        /// </summary>
        public static string CombineUrlFolders(string[] parts)
        {
            return string.Join("/", parts.Where(p => !string.IsNullOrEmpty(p))
                .Select((p, i) => i == 0 ? p.TrimEnd('/') : p.Trim('/')));
        }
    }
}
