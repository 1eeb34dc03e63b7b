/*
 * Salted encryption contract, with one overload for byte arrays and one for strings.
 */
namespace Bradario.Common.Cryptography
{
    public interface ICryptographyMethod
    {
        byte[] EncryptWithSalt(byte[] input, byte[] salt);
        string EncryptWithSalt(string input, string salt);
    }
}
