using System;
using System.Collections.Generic;
using System.Text;
using bNb.Sec;
using Com.Beltetro.Security.Cryptography;

namespace Com.Beltetro.RD.Core.CommonUtils.Security
{
    /// <summary>
    /// This class provides a Bae Security provider for DES
    /// based security systems
    /// </summary>
    public class DESBaseSecurityClass
    {
        /// <summary>
        /// This file does not import System.Security.Cryptography. This type therefore resolves
        /// through the namespaces imported above.
        /// </summary>
        private DESCryptoServiceProvider DESP = new DESCryptoServiceProvider();
        public DESBaseSecurityClass()  : this(null,null)
        {
        }
        public DESBaseSecurityClass(byte[] Key,byte [] IV)
        {
            // Key and IV must both be supplied. If either is null, both are replaced with fresh
            // random 8-byte values, and a lone key is discarded.
            if (Key != null && IV != null)
            {
                DESP.Key = Key;
                DESP.IV = IV;
            }
            else
            {
                // GetRandomBytes returns an empty array if random generation fails.
                DESP.Key = GetRandomBytes(8);
                DESP.IV = GetRandomBytes(8);
            }

        }
        /// <summary>
        /// Get/Set the whole key and iv in one array, which
        /// the key starts in first 8-bytes, and IV begins after, at it's end
        /// </summary>
        /// <returns></returns>
        public byte[] KeyIV
        {
            get 
            {
                // Layout is bytes 0-7 for the key and bytes 8-15 for the IV. This assumes both are
                // 8 bytes long.
                byte[] TKEYIV = new byte[16];
                DESP.Key.CopyTo(TKEYIV,0);
                Array.Copy(DESP.IV,0,TKEYIV,8,8);
                return TKEYIV;
            }
            // value must hold at least 8 plus the IV length in bytes, for example 16.
            set 
            {
                // Set the Key value
                Array.Copy(value, 0, DESP.Key, 0,  DESP.Key.Length);
                // Set the IV
                Array.Copy(value,8,DESP.IV,0,DESP.IV.Length);
            }          

        }

        public byte[] Encrypt(byte[] Message)
        {
            return DESP.EncryptValue(Message);
        }
        public byte[] Encrypt(string Message)
        {
            return Encrypt(Encoding.ASCII.GetBytes(Message));
        }
        /// <summary>
        /// Any failure returns an empty array. Callers cannot tell a failure from an empty
        /// plaintext.
        /// </summary>
        public byte[] Decrypt(byte[] Message)
        {
            try
            {
                return DESP.DecryptValue(Message);
            }
            catch
            {
                return new byte[0];
            }
        }
        public string DecryptToString(byte[] Message)
        {
            try
            {
                // ASCII decoding turns every byte above 127 into '?'.
                byte[] Buff = Decrypt(Message);
                return Encoding.ASCII.GetString(Buff, 0, Buff.Length);
            }
            catch
            {
                return String.Empty ;
            }
        }
        /// <summary>
        /// Provide a strong random base that can be used as key or IV
        /// CryptoAPI random number generator
        /// </summary>
        /// <param name="length"></param>
        /// <returns>Returns an array of random number</returns>
        public static byte[] GetRandomBytes(int length)
        {
            // The zero-filled buffer only fixes the length. Its contents are overwritten.
            byte[] seed = new byte[length];
            return GetRandomBytes(seed);
        }
        /// <summary>
        /// Provide a strong random base that can be used as key or IV
        /// CryptoAPI random number generator
        /// </summary>
        /// <param name="seed">Base byte array as seed based for random generator
        /// The size of the byte array specifies the length of the random array.
        /// </param>
        /// <returns>Returns an array of random byte with SEED base length</returns>
        public static byte[] GetRandomBytes(byte[] seed)
        {
            // declare vars
            IntPtr hProv;

            // The caller's seed array is filled in place and returned as-is. Any failure returns
            // an empty array instead.
            try
            {
                // acuire crypt context
                hProv = Context.AcquireContext(ProvType.PROV_RSA_FULL);

                // fill seed array with random bytes
                bool ret = Crypto.CryptGenRandom(hProv, seed.Length, seed);

                // validate result
                Error.HandleRetVal(ret);

                // release crypt context
                Context.ReleaseContext(hProv);

                // return the filled random array
                return seed;
            }
            catch
            {
                return new byte[0];
            }
        }
    }
}
