using System;
using System.Text;
using System.Security.Cryptography;

namespace Com.Beltetro.RD.Core.CommonUtils.Security
{
    /// <summary>
    /// This class provides RSA encryption base system
    /// it store the RSA key in registry with DateTime key
    /// and after a given time it will return a new key to be used
    /// for security. 
    /// </summary>
    public class RSABaseSecurityClass
    {
        /// <summary>
        /// Value names stored under SOFTWARE\BELTETRO\&lt;RegKeyName&gt;.
        /// </summary>
        private const string RSA_CREATION_DATE_KEY = "RSACreationDate";
        private const string RSA_KEY = "RSAKey";
        /// <summary>
        /// Holds a new key pair unless the constructor replaces it with one read from the registry.
        /// </summary>
        private RSACryptoServiceProvider RSAP = new RSACryptoServiceProvider();
        /// <summary>
        /// All registry reads and writes in this class go through CU's default node. That node is
        /// fixed by the constructor.
        /// </summary>
        private CommonUtilsClass CU = new CommonUtilsClass();

        /// <summary>
        /// Initialize a new member of RSABaseSecurityClass which reads a
        /// value from Regisgtration Key. a private key for now
        /// </summary>
        /// <param name="ReadKeyFromReg">Specifies weather read the key/key value from the registry or not.</param>
        public RSABaseSecurityClass(bool ReadKeyFromReg)
            : this(ReadKeyFromReg,0)
        {
        }
        /// <summary>
        /// Initialize a new member of RSABaseSecurityClass which reads a
        /// value from Regisgtration Key. a private key for now
        /// you can also specify that if time is specified, the key should be
        /// updated after the specified amount of minutes
        /// this security class also store the current key in a RD based registry::Security
        /// so it update and creae a key only every given period minutes. and this will provide
        /// security in that the key changes in a given period, and not after the dedecation of 
        /// the security class
        /// </summary>
        /// <param name="ReadKeyFromReg">Determine weather the key should be read from default
        /// LanteVik registry key.
        /// </param>
        /// <param name="UpdateKeyEveryMinutes">Determine how often the key should be 
        /// updated in minutes</param>
        public RSABaseSecurityClass(bool ReadKeyFromReg, int UpdateKeyEveryMinutes)
            : this(ReadKeyFromReg, UpdateKeyEveryMinutes, "Security")
        {
        }
        /// <summary>
        /// Initialize a new member of RSABaseSecurityClass which reads a
        /// value from Regisgtration Key. a private key for now
        /// you can also specify that if time is specified, the key should be
        /// updated after the specified amount of minutes
        /// this security class also store the current key in a registry
        /// RegKeyName::Security So it update and creae a key only every given
        /// period minutes. And this will provide
        /// security in that the key changes in a given period, and not after the dedecation 
        /// of the security class
        /// </summary>
        /// <param name="ReadKeyFromReg">Determine weather the key should be read from default
        /// LanteVik registry key.
        /// </param>
        /// <param name="UpdateKeyEveryMinutes">Determine how often the key should be 
        /// updated in minutes</param>
        /// <param name="RegKeyName">Registry Key to be used for saving the current used key
        /// in the registry for future and further usage</param>
        public RSABaseSecurityClass(bool ReadKeyFromReg, int UpdateKeyEveryMinutes,string RegKeyName)
        {
             
            // Must be set before any registry call, or the values land directly under
            // SOFTWARE\BELTETRO\. The default is "Security".
            CU.REG_KEY = RegKeyName;
            // Check if time dependend option is on or not
            if(UpdateKeyEveryMinutes != 0)
            {
                // With a non-zero period but ReadKeyFromReg false, the registry is neither read
                // nor written. The in-memory pair is used.
                if (ReadKeyFromReg)
	            {
		            //Read the key and date time from the registry
                    if (CU.RegExists(RSA_CREATION_DATE_KEY))
                    {
                        // The stored date is parsed from its saved string form. If it was saved at
                        // 10:00 with a period of 60, the first instance created after 11:00
                        // replaces the key. A negative period makes every stored key count as
                        // expired.
                        if (Convert.ToDateTime(CU.ReadReg(RSA_CREATION_DATE_KEY)).AddMinutes(UpdateKeyEveryMinutes) < DateTime.Now)
                        {
                            // the key is older than the defined minutes, so update the registry
                            // and key
                            CU.SaveReg(RSA_CREATION_DATE_KEY, DateTime.Now);
                            // true includes the private parameters. Later instances within the
                            // period load this same pair and can decrypt what this one encrypted.
                            CU.SaveReg(RSA_KEY, RSAP.ToXmlString(true));
                        }
                        else
                        {
                            // the key is still within the given minutes, so read the key from registry
                            RSAP.FromXmlString(CU.ReadReg(RSA_KEY).ToString());
                        }
                    }
                    else
                    {
                        // Create the date and key for the first time and save it in the registry
                        CU.SaveReg(RSA_CREATION_DATE_KEY, DateTime.Now);
                        CU.SaveReg(RSA_KEY, RSAP.ToXmlString(true));
                    }
                }
            }
            else
            {
                // A zero period means the stored key never expires.
                if (ReadKeyFromReg)
                {
                    // Only the key value is checked. The creation date is not consulted here.
                    if (CU.RegExists(RSA_KEY))
                        RSAP.FromXmlString(CU.ReadReg(RSA_KEY).ToString());
                    else
                    {
                        // Create the date and key for the first time and save it in the registry
                        CU.SaveReg(RSA_CREATION_DATE_KEY, DateTime.Now);
                        CU.SaveReg(RSA_KEY, RSAP.ToXmlString(true));
                    }
                }
                    
            }
        }
        /// <summary>
        /// Get the public key match for this RSA, in XML format
        /// </summary>
        public string PublicKey
        {
            // false excludes the private parameters. Importing public-only XML through the setter
            // replaces the pair, after which Decrypt returns empty arrays.
            get { return RSAP.ToXmlString(false); }
            set { RSAP.FromXmlString(value); }
        }
        /// <summary>
        /// Start the encryption for the bytes as message using
        /// the RSA algorythim. using the RSA Provider for making the
        /// RSA Provider.
        /// </summary>
        /// <param name="Message"></param>
        public byte[] Encrypt(string Message)
        {
            return Encrypt(Encoding.ASCII.GetBytes(Message));
        }
        /// <summary>
        /// Start the encryption for the bytes as message using
        /// the RSA algorythim. using the RSA Provider for making the
        /// RSA Provider.
        /// </summary>
        /// <param name="Message"></param>
        public byte[] Encrypt(byte[] Message)
        {
            // true selects OAEP padding, which Decrypt also uses. With a 1024-bit key and SHA-1
            // OAEP, a message can be at most 128 - 42 = 86 bytes.
            return RSAP.Encrypt(Message, true);
        }
        public string EncryptToString(string Message)
        {
            return Convert.ToBase64String( Encrypt(Message));
        }
        public byte[] Decrypt(byte[] Message)
        {
            try
            {
                // Wrong key, wrong padding or corrupt input all yield an empty array rather than
                // an exception.
                return RSAP.Decrypt(Message,true);
            }
            catch
            {
                return new byte[0];
            }
        }
        public string DecryptToString(byte[] Message)
        {
            return Encoding.ASCII.GetString(this.Decrypt(Message));
        }
        public string DecryptToString(string Message)
        {
            // Expects Base64 text as produced by EncryptToString. Invalid Base64 throws, since
            // only Decrypt catches.
            return Encoding.ASCII.GetString(Decrypt(Convert.FromBase64CharArray(Message.ToCharArray(), 0, Message.Length)));
            
        }
    }
}
