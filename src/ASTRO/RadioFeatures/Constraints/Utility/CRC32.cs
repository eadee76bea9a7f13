using System.IO.Hashing;
using System.Text;

namespace ASTRO.RadioFeatures.Constraints.Utility
{
    /// <summary>
    /// CRC-32 checksums of text.
    /// </summary>
    public static class CRC32
    {
        /// <summary>
        /// The CRC-32 of the text's UTF-8 bytes.
        /// </summary>
        public static uint CalculateHashCode(string text)
        {
            return Crc32.HashToUInt32(Encoding.UTF8.GetBytes(text));
        }
    }
}
