using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QuabeLor.Core.Extensions
{
    /// <summary>
    /// Métodos de extensão para objetos do tipo <see cref="Stream"/>.
    /// </summary>
    public static class StreamExtensions
    {

        /// <summary>
        /// Lê todo o conteúdo do Stream, adivinhando os bytes.
        /// </summary>
        /// <param name="instream">O Stream com conteúdo.</param>
        /// <returns>Array contendo todos os bytes do Stream.</returns>
        public static byte[] ReadAllBytes(this Stream instream)
        {
            // ToArray copies the whole buffer no matter where the stream position is.
            if (instream is MemoryStream)
                return ((MemoryStream)instream).ToArray();

            using (var memoryStream = new MemoryStream())
            {
                // Copies from the current position to the end, not from the start.
                instream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }
    }
}
