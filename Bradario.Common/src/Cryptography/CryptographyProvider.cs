/*
 * Returns a new BCryptMethod instance on every read of the property.
 */
namespace Bradario.Common.Cryptography
{
    public static class CryptographyProvider
    {
        public static ICryptographyMethod BCryptMethod
        {
            get
            {
                return new BCryptMethod();
            }
        }
    }
}
