using System;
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
            new CommonUtilsClass().SaveReg(@"SOFTWARE\BELTETRO\LanteVik", "TestDESKey", Key);
            XSecurityManagerClass X = new XSecurityManagerClass(true, "TestDESKey");
            Assert.Equal(Convert.ToBase64String(Encoding.ASCII.GetBytes(Key)), X.KeyIVSTR);
            Assert.Equal("text", X.DecryptToString(X.EncryptToString("text")));
        }

        [Fact]
        public void MissingRegistryKeyKeepsRandomKey()
        {
            XSecurityManagerClass X = new XSecurityManagerClass(true);
            Assert.Equal("text", X.DecryptToString(X.EncryptToString("text")));
        }
    }
}
