/*
 * Hashes input with BCrypt using a caller-supplied salt, which must be in BCrypt's salt format;
 * the byte overload converts through UTF-8 text both ways.
 */
using System.Text;

namespace Bradario.Common.Cryptography
{
    public class BCryptMethod : ICryptographyMethod
    {
        public byte[] EncryptWithSalt(byte[] input, byte[] salt)
        {
            var encryptedString = EncryptWithSalt(Encoding.UTF8.GetString(input), Encoding.UTF8.GetString(salt));

            return Encoding.UTF8.GetBytes(encryptedString);
        }

        public string EncryptWithSalt(string input, string salt)
        {
            return BCrypt.Net.BCrypt.HashPassword(input, salt);
        }
    }
}
