/*
 * Exercises RSABaseSecurityClass with in-memory keys (first argument false) and with keys kept in
 * the registry (true, a lifetime value and a node name). The tests cover byte and string round
 * trips, encryption by a second instance that holds only the public key, and empty output for an
 * invalid cipher. They also cover an exception for an oversized message, a key that cannot be
 * written, and replacement of a stored key whose creation time is older than its lifetime.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Com.Beltetro.RD.Core.CommonUtils.Security;
using Xunit;

namespace Com.Beltetro.RD.Core.CommonUtils.Tests
{
    public class RSABaseSecurityClassTests
    {
        [Fact]
        public void EncryptsAndDecrypts()
        {
            RSABaseSecurityClass RSA = new RSABaseSecurityClass(false);
            byte[] Message = Encoding.ASCII.GetBytes("bytes");
            Assert.Equal(Message, RSA.Decrypt(RSA.Encrypt(Message)));
            Assert.Equal("text", RSA.DecryptToString(RSA.EncryptToString("text")));
        }

        [Fact]
        public void PublicKeyEncryptsForOwner()
        {
            RSABaseSecurityClass Owner = new RSABaseSecurityClass(false);
            RSABaseSecurityClass Sender = new RSABaseSecurityClass(false);
            Sender.PublicKey = Owner.PublicKey;
            // Sender holds only the public key, so decryption can succeed only with Owner's
            // private half.
            Assert.Equal("for owner", Owner.DecryptToString(Sender.Encrypt("for owner")));
        }

        [Fact]
        public void DecryptOfNoCipherIsEmpty()
        {
            // Bytes that are not a valid RSA block decrypt to an empty result rather than an
            // exception.
            Assert.Empty(new RSABaseSecurityClass(false).Decrypt(new byte[] { 1, 2, 3 }));
        }

        [Fact]
        public void EncryptOfTooLongMessageThrows()
        {
            // A 200-character message exceeds what one RSA block can carry for the key in use, and
            // the class lets the CryptographicException through rather than splitting the text.
            Assert.Throws<CryptographicException>(() => new RSABaseSecurityClass(false).EncryptToString(new string('x', 200)));
        }

        [Fact]
        public void UnsavableKeyThrows()
        {
            // A file where the key's folder belongs keeps Mono's registry from writing the key
            string Node = Path.Combine(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"), "LocalMachine", "software", "beltetro");
            // Creating the folder first ensures the blocking file can be written even in a fresh
            // registry store.
            Directory.CreateDirectory(Node);
            File.WriteAllText(Path.Combine(Node, "testrsablocked"), "");
            // With true and no stored key, the constructor tries to save a new key, and the
            // IOException from that write is expected to leave the constructor.
            Assert.Throws<IOException>(() => new RSABaseSecurityClass(true, 0, "TestRSABlocked"));
        }

        [Fact]
        public void KeyFromRegistryIsShared()
        {
            RSABaseSecurityClass First = new RSABaseSecurityClass(true, 0, "TestRSAShared");
            RSABaseSecurityClass Second = new RSABaseSecurityClass(true, 0, "TestRSAShared");
            // Both instances load the one key stored under the same node, so their public keys
            // match and each can decrypt the other's cipher.
            Assert.Equal(First.PublicKey, Second.PublicKey);
            Assert.Equal("shared", Second.DecryptToString(First.EncryptToString("shared")));
        }

        [Fact]
        public void ExpiredKeyIsReplacedAndKept()
        {
            CommonUtilsClass CU = new CommonUtilsClass();
            CU.REG_KEY = "TestRSAExpired";
            RSABaseSecurityClass Old = new RSABaseSecurityClass(true, 5, CU.REG_KEY);
            // Within the lifetime, the stored key is reused instead of regenerated.
            Assert.Equal(Old.PublicKey, new RSABaseSecurityClass(true, 5, CU.REG_KEY).PublicKey);
            // Backdating the stored creation time by 10 minutes, past the lifetime of 5, makes the
            // next construction treat the key as expired.
            CU.SaveReg("RSACreationDate", DateTime.Now.AddMinutes(-10));
            RSABaseSecurityClass New = new RSABaseSecurityClass(true, 5, CU.REG_KEY);
            Assert.NotEqual(Old.PublicKey, New.PublicKey);
            // The replacement is saved with a new creation time, so a further instance loads it
            // instead of generating yet another key.
            Assert.Equal(New.PublicKey, new RSABaseSecurityClass(true, 5, CU.REG_KEY).PublicKey);
        }
    }
}
