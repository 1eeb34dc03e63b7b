/*
 * Appends the salt bytes to the input and encrypts the result with RijndaelManaged under the given
 * key and IV, using the class defaults for mode and padding. The key and IV lengths must suit the
 * algorithm, or assigning them throws.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Bradario.Common.Cryptography
{
    public class RijndaelCryptographyMethod : ICryptographyMethod
    {
        #region Constructors
        RijndaelCryptographyMethod()
            : this(new byte[0], new byte[0])
        {
        }

        public RijndaelCryptographyMethod(byte[] key, byte[] initializationVector)
        {
            Key = key;
            InitializationVector = initializationVector;
        }
        #endregion

        #region Properties

        byte[] Key { get; set; }

        byte[] InitializationVector { get; set; }

        public bool IsEmpty
        {
            get { return (Key.Length == 0); }
        }

        #endregion 

        #region ICryptographyMethod

        public byte[] EncryptWithSalt(byte[] input, byte[] salt)
        {
            byte[] encrypted = null;

            // A 3-byte input and a 2-byte salt give 5 bytes, which padding expands to one 16-byte
            // block of output.
            var withSalt = new byte[input.Length + salt.Length];

            input.CopyTo(withSalt, 0);
            salt.CopyTo(withSalt, input.Length);

            var encryptor = new RijndaelManaged()
            {
                Key = Key,
                IV = InitializationVector,

            }.CreateEncryptor();

            using (var msEncrypt = new MemoryStream())
            {
                using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                {
                    csEncrypt.Write(withSalt, 0, withSalt.Length);
                }
                // ToArray runs after the CryptoStream is disposed, because disposing writes the
                // final padded block; a MemoryStream still returns its bytes once closed.
                encrypted = msEncrypt.ToArray();
            }

            return encrypted;
        }

        public string EncryptWithSalt(string input, string salt)
        {
            // Text goes in as UTF-8 and the encrypted bytes come out as Base64.
            return Convert.ToBase64String(EncryptWithSalt(Encoding.UTF8.GetBytes(input), Encoding.UTF8.GetBytes(salt)));
        }
        #endregion
    }
}
