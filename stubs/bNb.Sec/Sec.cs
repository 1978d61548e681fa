// Stand-in for bNb.Sec, a wrapper of the Windows CryptoAPI (advapi32.dll) that
// these machines lack and no package registry serves. It holds only the members
// DESBaseSecurityClass calls; the random bytes come from the framework's
// System.Security.Cryptography.RandomNumberGenerator.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace bNb.Sec
{
    /// <summary>
    /// CryptoAPI provider types
    /// </summary>
    public enum ProvType
    {
        PROV_RSA_FULL = 1
    }

    /// <summary>
    /// Acquires and releases the provider a handle stands for
    /// </summary>
    public static class Context
    {
        private static Dictionary<IntPtr, RandomNumberGenerator> lProviders = new Dictionary<IntPtr, RandomNumberGenerator>();
        private static int lLastHandle = 0;

        /// <summary>
        /// Acquire a new provider of the given type
        /// </summary>
        /// <param name="Type">Provider type</param>
        /// <returns>Handle of the provider</returns>
        public static IntPtr AcquireContext(ProvType Type)
        {
            lock (lProviders)
            {
                IntPtr hProv = new IntPtr(++lLastHandle);
                lProviders.Add(hProv, RandomNumberGenerator.Create());
                return hProv;
            }
        }

        /// <summary>
        /// Release the provider of the given handle
        /// </summary>
        /// <param name="hProv">Handle of the provider</param>
        public static void ReleaseContext(IntPtr hProv)
        {
            RandomNumberGenerator Provider = GetProvider(hProv);
            if (Provider == null)
                return;
            lock (lProviders)
            {
                lProviders.Remove(hProv);
            }
            Provider.Dispose();
        }

        /// <summary>
        /// Get the provider of the given handle, or null if it is not acquired
        /// </summary>
        internal static RandomNumberGenerator GetProvider(IntPtr hProv)
        {
            RandomNumberGenerator Provider;
            lock (lProviders)
            {
                lProviders.TryGetValue(hProv, out Provider);
            }
            return Provider;
        }
    }

    /// <summary>
    /// CryptoAPI calls
    /// </summary>
    public static class Crypto
    {
        /// <summary>
        /// Fill the first length bytes of buffer with random bytes
        /// </summary>
        /// <param name="hProv">Handle of an acquired provider</param>
        /// <param name="length">Number of bytes to fill</param>
        /// <param name="buffer">Buffer to be filled</param>
        /// <returns>False if the handle is not acquired</returns>
        public static bool CryptGenRandom(IntPtr hProv, int length, byte[] buffer)
        {
            RandomNumberGenerator Provider = Context.GetProvider(hProv);
            if (Provider == null)
                return false;
            Provider.GetBytes(buffer, 0, length);
            return true;
        }
    }

    /// <summary>
    /// Error handling of CryptoAPI return values
    /// </summary>
    public static class Error
    {
        /// <summary>
        /// Throw if a CryptoAPI call failed
        /// </summary>
        /// <param name="ret">Return value of the call</param>
        public static void HandleRetVal(bool ret)
        {
            if (!ret)
                throw new CryptographicException("CryptoAPI call failed");
        }
    }
}
