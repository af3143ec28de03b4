using System;
using System.Text;

namespace EaInfoportT3.Helpers
{
    public static partial class SecurityHelper
    {
        /// <summary>
        /// The text of a repository connection kept encrypted in the database: base 64, each byte
        /// XORed with the setup's key, read from the position the repository's offset gives.
        /// </summary>
        public static string DeXor64String(string key, string text, int offset)
        {
            var bytes = Convert.FromBase64String(text);
            for (var i = 0; i < bytes.Length; i++)
            {
                bytes[i] ^= (byte)key[(i + offset) % key.Length];
            }

            return Encoding.UTF8.GetString(bytes);
        }
    }
}
