/*
 * Checks DESBaseSecurityClass against the framework DES implementation using a fixed key and IV,
 * then checks key sharing between instances, failed decryption and random generation. The first
 * test compares the cipher byte for byte with DES.Create(), whose defaults are CBC mode and PKCS7
 * padding, so the class must use that same mode, padding and text encoding.
 */
using System.Text;
using Com.Beltetro.RD.Core.CommonUtils.Security;
using Xunit;

namespace Com.Beltetro.RD.Core.CommonUtils.Tests
{
    public class DESBaseSecurityClassTests
    {
        private static readonly byte[] Key = { 1, 35, 69, 103, 137, 171, 205, 239 };
        private static readonly byte[] IV = { 18, 52, 86, 120, 144, 171, 205, 239 };

        [Fact]
        public void EncryptsAsFrameworkDESAndDecrypts()
        {
            DESBaseSecurityClass DES = new DESBaseSecurityClass(Key, IV);
            byte[] Cipher = DES.Encrypt("LanteVik message");
            // The expected cipher is built from ASCII bytes, so the test relies on Encrypt(string)
            // encoding its text as ASCII.
            byte[] Text = Encoding.ASCII.GetBytes("LanteVik message");
            byte[] Expected = System.Security.Cryptography.DES.Create().CreateEncryptor(Key, IV).TransformFinalBlock(Text, 0, Text.Length);
            Assert.Equal(Expected, Cipher);
            Assert.Equal("LanteVik message", DES.DecryptToString(Cipher));
        }

        [Fact]
        public void KeyIVLetsAnotherInstanceDecrypt()
        {
            DESBaseSecurityClass First = new DESBaseSecurityClass();
            DESBaseSecurityClass Second = new DESBaseSecurityClass();
            byte[] Cipher = First.Encrypt("shared key");
            // Copying KeyIV carries both key and IV; without it Second would hold its own random
            // key material, which the last test shows differs between instances.
            Second.KeyIV = First.KeyIV;
            Assert.Equal("shared key", Second.DecryptToString(Cipher));
        }

        [Fact]
        public void DecryptOfNoCipherIsEmpty()
        {
            // Three bytes are not a whole 8-byte DES block, so decryption cannot succeed; the
            // class is expected to return an empty array rather than throw.
            Assert.Empty(new DESBaseSecurityClass(Key, IV).Decrypt(new byte[] { 1, 2, 3 }));
        }

        [Fact]
        public void RandomBytesAndKeysDiffer()
        {
            byte[] First = DESBaseSecurityClass.GetRandomBytes(16);
            Assert.Equal(16, First.Length);
            // Two 16-byte random draws are expected to differ; a collision is possible in
            // principle but negligible.
            Assert.NotEqual(First, DESBaseSecurityClass.GetRandomBytes(16));
            Assert.NotEqual(new DESBaseSecurityClass().KeyIV, new DESBaseSecurityClass().KeyIV);
        }
    }
}
