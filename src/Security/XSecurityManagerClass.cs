using System;
using System.Text;
using System.Security.Cryptography;

namespace Com.Beltetro.RD.Core.CommonUtils.Security
{
    public class XSecurityManagerClass
    {
        private const string DES_KEY = "DESKey";
        // Latin-1: each character of the key string stands for one key byte
        private static readonly Encoding KeyEncoding = Encoding.GetEncoding(28591);
        private TripleDES SAL = new TripleDESCryptoServiceProvider();
        public XSecurityManagerClass()
            : this(false)
        {

        }
        public XSecurityManagerClass(bool ReadKeyFromConfig)
            : this(ReadKeyFromConfig, DES_KEY)
        {
        }
        public XSecurityManagerClass(bool ReadKeyFromConfig, string ConfigKeyName)
        {
            CommonUtilsClass cu = new CommonUtilsClass();
            // The key is read from SOFTWARE\BELTETRO\LanteVik, under the value name ConfigKeyName,
            // which defaults to "DESKey".
            cu.REG_KEY = "LanteVik";
            // Uses the default PKCS7 padding, so output rounds up to a multiple of 8 bytes. A
            // 10-byte message becomes 16 bytes.
            SAL.Mode = CipherMode.CBC;
            // A fixed IV, so that any instance with the same key decrypts what another encrypted
            SAL.IV = new byte[8];
            // A missing value reads as "", which gives 0 bytes, so KeyIV throws and construction
            // fails. Without this, the provider keeps its own generated key.
            if (ReadKeyFromConfig)
                KeyIVSTR = cu.ReadReg(ConfigKeyName, (object)"").ToString();
        }
        /// <summary>
        /// Get/Set Key/IV based on byte array
        /// </summary>
        public byte[] KeyIV
        {
            get
            {
                return SAL.Key;
            }
            set
            {
                // Only the 24-byte form is accepted. A 16-byte key is rejected here.
                if (value.Length == 24)
                    SAL.Key = value;
                else
                    throw new CryptographicException("The Triple DES key must be 24 bytes long");
            }
        }
        /// <summary>
        /// Get/Set Key/IV based on string
        /// </summary>
        public string KeyIVSTR
        {
            set
            {
                // The string must be exactly 24 characters to pass the length check in KeyIV.
                KeyIV = KeyEncoding.GetBytes(value);
            }
            get
            {
                return KeyEncoding.GetString(SAL.Key);
            }
        }
        /// <summary>
        /// Encrypt the given message based on Triple DES Algorythim.
        /// </summary>
        /// <param name="Message">Message bytes</param>
        /// <returns>The encrypted result </returns>
        public byte[] Encrypt(byte[] Message)
        {
            // A new encryptor is made on each call, so one instance can be reused for many
            // messages.
            return SAL.CreateEncryptor().TransformFinalBlock(Message, 0, Message.Length);
        }
        /// <summary>
        /// Encrypt the given message based on Triple DES Algorythim. the method
        /// handle the process of encoding the message string to ASCII bytes array
        /// </summary>
        /// <param name="Message">Message string</param>
        /// <returns>The encrypted result in  64b base string</returns>
        public string EncryptToString(string Message)
        {
            // ASCII encoding maps characters above 127 to '?' before encryption.
            return Convert.ToBase64String(Encrypt(Encoding.ASCII.GetBytes(Message)));
        }
        /// <summary>
        /// Encrypt the given message string, encoded as ASCII bytes,
        /// using the Triple DES algorythim.
        /// </summary>
        /// <param name="Message"></param>
        public byte[] Encrypt(string Message)
        {
            return Encrypt(Encoding.ASCII.GetBytes(Message));


        }
        public string DecryptToString(byte[] Message)
        {
            return Encoding.ASCII.GetString(Decrypt(Message));
        }
        public string DecryptToString(string Message)
        {
            return Encoding.ASCII.GetString(Decrypt(Convert.FromBase64CharArray(Message.ToCharArray(), 0, Message.Length)));

        }

        /// <summary>
        /// Decrypt the given bytes using a Triple DES Algorythim and
        /// via provider CryptoServiceProvider that makes the session  for
        /// triple des service provider and decription
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        public byte[] Decrypt(byte[] Message)
        {

            // A wrong key or bad padding throws CryptographicException. It is not caught here.
            return SAL.CreateDecryptor().TransformFinalBlock(Message, 0, Message.Length);
        }

    }
}
