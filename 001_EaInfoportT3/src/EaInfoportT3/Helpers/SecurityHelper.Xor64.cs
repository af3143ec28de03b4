using System.Text;

namespace EaInfoportT3.Helpers
{
    public static partial class SecurityHelper
    {
        /// <summary>
        /// The text of a repository connection kept encrypted in the database: the base-64 of its
        /// UTF-8 bytes, each XORed with the key's character at the byte's place moved on by seed
        /// (the key repeats).
        /// </summary>
        public static string DeXor64String(string key, string text, int seed)
        {
            var bytes = Convert.FromBase64String(text);
            for (var i = 0; i < bytes.Length; i++)
            {
                bytes[i] ^= (byte)key[(i + seed) % key.Length];
            }

            return Encoding.UTF8.GetString(bytes);
        }
    }
}
