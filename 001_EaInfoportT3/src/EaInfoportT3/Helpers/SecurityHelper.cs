using System.Security.Cryptography;

namespace EaInfoportT3.Helpers
{
    public static partial class SecurityHelper
    {
        private const string Xor64Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";

        /// <summary>
        /// A random key of <paramref name="length"/> characters of the base-64 alphabet (the
        /// setup's encryption key for the repository passwords kept in the database).
        /// </summary>
        public static string GenerateXor64String(int length)
        {
            return RandomNumberGenerator.GetString(Xor64Alphabet, length);
        }
    }
}
