using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace QuabeLor.Core.Extensions
{
	public static class StringExtensions
	{
		public static string RemovePieces(this string value, IEnumerable<char> pieces)
		{
			// Each character in pieces is removed everywhere it occurs; a duplicate in pieces only
			// repeats a no-op pass, and an empty pieces returns value unchanged.
			var res = value;
			foreach (var p in pieces)
				res = res.Replace(p.ToString(), "");

			return res;
		}

		/// <summary>
		/// Splits the string into chunks of size characters from the left and reverses the order of
		/// the chunks, not the characters inside them: "A1B2C3" with size 2 gives "C3B2A1". A size
		/// below 1 is treated as 1.
		/// </summary>
		public static string Reverse(this string s, int size = 2)
		{
            if (size < 1) size = 1;
            if (String.IsNullOrEmpty(s)) return s;
            // Chunk count rounded up, so a trailing short chunk still counts: length 5, size 2
            // gives 3 chunks ("ab","cd","e").
            var n = s.Length / size + (s.Length % size == 0 ? 0 : 1);
            // The last chunk takes whatever remains, so with an odd length that short piece ends
            // up first: "abcde" gives "eabcd"... rather "e" + "cd" + "ab" = "ecdab".
            return String.Concat(Enumerable.Range(0, n).Select(i => i < n - 1 ? s.Substring(i * size, size) : s.Substring(i * size)).Reverse());
		}

        /// <summary>
        /// Converts the string representation of a number to its 64-bit signed integer equivalent.
        /// </summary>
        public static long ToLong(this string value, long defaultValue)
        {
            long retVal;
            if (Int64.TryParse(value, out retVal))
                return retVal;

            return defaultValue;
        }

		/// <summary>
		/// Cuts the size of the string.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="length">Length.</param>
		/// <param name="startIndex">Start index.</param>
		public static string SafeSubstring(this string value, int length, int startIndex = 0)
		{
            // Returns the string unchanged when it already fits; startIndex is only used when
            // cutting, and startIndex + length must not pass the end or Substring throws.
            return value == null || value.Length <= length ? value : value.Substring(startIndex, length);
		}

		/// <summary>
		/// Returns a new string that right-aligns the characters in this instance by padding them on the left
		/// with a specified Unicode character, for a specified total length.
		/// </summary>
		/// <returns>A new string that is equivalent to this instance, but right-aligned and padded on the left with as many
		/// totalWidth paddingChar characters as needed to create a length of totalWidth. However, if totalWidth is
		/// less than the length of this instance, the method returns a reference to this instance.</returns>
		/// <param name="value">Value</param>
		/// <param name="totalWidth">The number of characters in the resulting string, equal to the number of original characters plus any additional padding characters.</param>
		/// <param name="paddingChar">A Unicode padding character.</param>
		public static string SafePadLeft(this string value, int totalWidth, char paddingChar)
		{
			return value != null ? value.PadLeft(totalWidth, paddingChar) : value;
		}

		/// <summary>
		/// It truncates the string to only include the specified characters from the right of the string
		/// </summary>
		/// <param name="length">The number of characters that should be returned</param>
		public static string SubstringRight(this string source, int length)
		{
			// A null source throws here; a length at or above the string length returns the whole
			// string.
			return (length < source.Length) ? source.Substring(source.Length - length) : source;
		}

		public static string ToKendoMvcClientTemplate(this string mvcString)
		{
			// we just have to protect two things here:
			// closing well-formed scripts and stray hash marks
			var res = mvcString.Replace("</script>", "<\\/script>").Replace("#", "\\#");
			return res;
		}

		public static string ToUpperCaseFirstLetter(this string input)
		{
			if (string.IsNullOrEmpty(input))
				return input;

			// Only the first character is cased, using the current culture, so the result can
			// differ between machines with different culture settings.
			return input.Substring(0, 1).ToUpper(System.Globalization.CultureInfo.CurrentCulture) + input.Substring(1, input.Length - 1);
		}

		public static string ToLowerCaseFirstLetter(this string input)
		{
			if (string.IsNullOrEmpty(input))
				return input;

			return input.Substring(0, 1).ToLower(System.Globalization.CultureInfo.CurrentCulture) + input.Substring(1, input.Length - 1);
		}

		public static string ToUrl(this string input)
		{
			// Null or empty input yields "#" so the result can still be used as a link target.
			if (string.IsNullOrEmpty(input))
				return "#";

			var str = input.Trim().ToLower();
			// The scheme check is case-insensitive and ignores leading spaces, but the untrimmed
			// original is returned or prefixed.
			if (str.StartsWith("http://") || str.StartsWith("https://"))
				return input;

			return "http://"+input;
		}

		/// <summary>
		/// It calls <see cref="string.TrimEnd(char[])"/>, but first it performs a check whether the string is null, or empty.
		/// </summary>
		/// <param name="input">Input string.</param>
		/// <param name="trimChars">Characters to remove.</param>
		public static string SafeTrimEnd(this string input, params char[] trimChars)
		{
			// Whitespace-only input comes back as an empty string, not trimmed of trimChars; null
			// also becomes empty.
			return string.IsNullOrWhiteSpace(input) ? "" : input.TrimEnd(trimChars);
		}

		/// <summary>
		/// It calls <see cref="string.TrimStart(char[])"/>, but first it performs a check whether the string is null, or empty.
		/// </summary>
		/// <param name="input">Input string.</param>
		/// <param name="trimChars">Characters to remove.</param>
		public static string SafeTrimStart(this string input, params char[] trimChars)
		{
			return string.IsNullOrWhiteSpace(input) ? "" : input.TrimStart(trimChars);
		}
				
		/// <summary>
		/// http://stackoverflow.com/questions/6849903/compress-decompress-example-net-2-0
		/// </summary>
		public static string Compress(this string str)
		{
			// Text is UTF-8 encoded, gzip-compressed and returned as Base64; Decompress must use
			// the same three steps in reverse.
			byte[] buffer = Encoding.UTF8.GetBytes(str);
			using (var memoryStream = new MemoryStream(buffer))
			{
				using (var outputStream = new MemoryStream())
				{
					// The gzip stream must be disposed before outputStream.ToArray so the final
					// compressed block and footer are flushed into the output.
					using (var gZipStream = new GZipStream(outputStream, CompressionMode.Compress))
						memoryStream.CopyTo(gZipStream);

					return Convert.ToBase64String(outputStream.ToArray());
				}
			}
		}

		public static string Decompress(this string str)
		{
			// Throws FormatException when the input is not valid Base64 and an exception when the
			// bytes are not gzip data.
			using (var memoryStream = new MemoryStream(Convert.FromBase64String(str)))
			{
				using (var outputStream = new MemoryStream())
				{
					using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
						gZipStream.CopyTo(outputStream);

					return Encoding.UTF8.GetString(outputStream.ToArray());
				}
			}
			
		}



		/// <summary>
		/// Converte uma string para uma <see cref="String"/> ou retorna a string ifNull caso a string esteja a null.
		/// </summary>
		/// <param name="val">Valor</param>
		/// <param name="ifNull">Se nulo retorna este valor</param>
		/// <returns>String</returns>
		public static string ToString(this string val, string ifNull = "")
		{
			// An empty string is treated like null and replaced by ifNull.
			return string.IsNullOrEmpty(val) ? ifNull : val;
		}

		/// <summary>
		/// Troca os caracteres de controlo por espaços (texto seguro para o log).
		/// </summary>
		public static string Sanitize(this string value)
		{
			if (value == null) return null;
			return new string(value.Select(c => char.IsControl(c) ? ' ' : c).ToArray());
		}

		public static bool EqualsIgnoreCase(this string value, string other)
		{
			return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
		}
	}
}
