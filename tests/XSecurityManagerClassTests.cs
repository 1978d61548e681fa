/*
 * Tests XSecurityManagerClass, which the example labels Triple DES, with a key it makes itself,
 * with a key string read from the registry, and with a key string copied between instances through
 * KeyIVSTR. The registry tests show that the stored string alone is enough for a second instance
 * to decrypt, and that reading a key that is not stored fails.
 */
using System.Security.Cryptography;
using System.Text;
using Com.Beltetro.RD.Core.CommonUtils.Security;
using Xunit;

namespace Com.Beltetro.RD.Core.CommonUtils.Tests
{
    public class XSecurityManagerClassTests
    {
        [Fact]
        public void EncryptsAndDecrypts()
        {
            XSecurityManagerClass X = new XSecurityManagerClass();
            byte[] Message = Encoding.ASCII.GetBytes("bytes");
            Assert.Equal(Message, X.Decrypt(X.Encrypt(Message)));
            Assert.Equal("text", X.DecryptToString(X.EncryptToString("text")));
        }

        [Fact]
        public void KeyIsReadFromRegistry()
        {
            const string Key = "0123456789abcdefghijklmn";
            // The constructor with true reads the named value from this node, so the test stores
            // it there first.
            new CommonUtilsClass().SaveReg(@"SOFTWARE\BELTETRO\LanteVik", "TestDESKey", Key);
            XSecurityManagerClass X = new XSecurityManagerClass(true, "TestDESKey");
            Assert.Equal(Key, X.KeyIVSTR);
            // This plain text spans several cipher blocks, so more than a single block is
            // round-tripped.
            string Cipher = X.EncryptToString("first block, then more text");
            // A second instance that loads the same stored string decrypts the cipher without any
            // other shared state.
            Assert.Equal("first block, then more text", new XSecurityManagerClass(true, "TestDESKey").DecryptToString(Cipher));
        }

        [Fact]
        public void KeyIVSTRLetsAnotherInstanceDecrypt()
        {
            XSecurityManagerClass First = new XSecurityManagerClass();
            XSecurityManagerClass Second = new XSecurityManagerClass();
            Second.KeyIVSTR = First.KeyIVSTR;
            Assert.Equal("shared key", Second.DecryptToString(First.EncryptToString("shared key")));
        }

        [Fact]
        public void MissingRegistryKeyThrows()
        {
            // Asking for the registry key when none is stored under the default name must fail
            // with CryptographicException rather than fall back to a new key.
            Assert.Throws<CryptographicException>(() => new XSecurityManagerClass(true));
        }
    }
}
