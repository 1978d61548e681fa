/*
 * Joins the command-line arguments into one space-separated string, saves it as the value Text
 * under the node chosen by REG_KEY and prints the full path with the value read back. It then
 * encrypts and decrypts that same string with each of the three cipher classes, each using a
 * freshly constructed instance, and prints every cipher beside its decrypted text.
 */
using System;
using Com.Beltetro.RD.Core.CommonUtils.Security;

namespace Com.Beltetro.RD.Core.CommonUtils.Example
{
    /// <summary>
    /// Saves the text given on the command line in the registry, reads it back,
    /// then encrypts and decrypts it with each security class.
    /// </summary>
    public class Program
    {
        public static void Main(string[] Args)
        {
            // With no arguments Text is the empty string, which is still saved and encrypted.
            string Text = String.Join(" ", Args);
            CommonUtilsClass CU = new CommonUtilsClass();
            CU.REG_KEY = "Example";
            CU.SaveReg("Text", Text);
            Console.WriteLine("Registry " + CU.FullRegPath + ": " + CU.ReadReg("Text"));

            // The DES cipher comes back as a byte array, so it is printed as Base64; the RSA and
            // Triple DES classes return cipher strings themselves.
            DESBaseSecurityClass DES = new DESBaseSecurityClass();
            byte[] DESCipher = DES.Encrypt(Text);
            Console.WriteLine("DES: " + Convert.ToBase64String(DESCipher) + " -> " + DES.DecryptToString(DESCipher));

            RSABaseSecurityClass RSA = new RSABaseSecurityClass(false);
            string RSACipher = RSA.EncryptToString(Text);
            Console.WriteLine("RSA: " + RSACipher + " -> " + RSA.DecryptToString(RSACipher));

            XSecurityManagerClass TripleDES = new XSecurityManagerClass();
            string TripleDESCipher = TripleDES.EncryptToString(Text);
            Console.WriteLine("Triple DES: " + TripleDESCipher + " -> " + TripleDES.DecryptToString(TripleDESCipher));
        }
    }
}
