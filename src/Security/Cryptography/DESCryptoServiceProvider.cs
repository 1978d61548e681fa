using System.Security.Cryptography;

namespace Com.Beltetro.Security.Cryptography
{
    /// <summary>
    /// This class provides DES encryption (CBC mode, PKCS7 padding) of whole
    /// values, using the Key and IV arrays it holds.
    /// </summary>
    public class DESCryptoServiceProvider
    {
        private byte[] lKey;
        private byte[] lIV;
        /// <summary>
        /// Get/Set the 8-byte key. The array returned is the one used for encryption.
        /// </summary>
        public byte[] Key
        {
            get { return lKey; }
            set { lKey = value; }
        }
        /// <summary>
        /// Get/Set the 8-byte IV. The array returned is the one used for encryption.
        /// </summary>
        public byte[] IV
        {
            get { return lIV; }
            set { lIV = value; }
        }
        /// <summary>
        /// Encrypt the given value with the current Key and IV
        /// </summary>
        /// <param name="Value">Bytes to be encrypted</param>
        /// <returns>The encrypted bytes</returns>
        public byte[] EncryptValue(byte[] Value)
        {
            using (DES Provider = DES.Create())
            {
                return Provider.CreateEncryptor(lKey, lIV).TransformFinalBlock(Value, 0, Value.Length);
            }
        }
        /// <summary>
        /// Decrypt the given value with the current Key and IV
        /// </summary>
        /// <param name="Value">Bytes to be decrypted</param>
        /// <returns>The decrypted bytes</returns>
        public byte[] DecryptValue(byte[] Value)
        {
            using (DES Provider = DES.Create())
            {
                return Provider.CreateDecryptor(lKey, lIV).TransformFinalBlock(Value, 0, Value.Length);
            }
        }
    }
}
