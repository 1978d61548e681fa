/*
 * Exercises the registry storage of CommonUtilsClass in its two addressing styles: value names
 * relative to the node set through REG_KEY, and value names under an explicit node path passed as
 * the first argument. Each style is checked for save, existence, read with and without a default,
 * and delete, and the last test checks that an absent node reads as missing instead of throwing.
 */
using Xunit;

namespace Com.Beltetro.RD.Core.CommonUtils.Tests
{
    public class CommonUtilsClassTests
    {
        [Fact]
        public void AppNodeSavesReadsAndDeletesValues()
        {
            CommonUtilsClass CU = new CommonUtilsClass();
            CU.REG_KEY = "TestAppNode";
            // The test fixes the path format: REG_KEY is appended to a fixed software node.
            Assert.Equal(@"SOFTWARE\BELTETRO\TestAppNode", CU.FullRegPath);
            CU.SaveReg("Name", "LanteVik");
            CU.SaveReg("Count", 42);
            Assert.True(CU.RegExists("Name"));
            Assert.Equal("LanteVik", CU.ReadReg("Name"));
            // Passes only if the number saved as 42 reads back as a boxed int and not as another
            // numeric type.
            Assert.Equal(42, CU.ReadReg("Count"));
            // The third argument is the default returned when the value name does not exist.
            Assert.Equal(0, CU.ReadReg("Missing", 0));
            CU.DeleteReg("Name");
            CU.DeleteReg("Count");
            Assert.False(CU.RegExists("Name"));
            // After deletion, ReadReg without a default yields null instead of throwing.
            Assert.Null(CU.ReadReg("Count"));
        }

        [Fact]
        public void NamedNodeSavesReadsAndDeletesValues()
        {
            const string Node = @"SOFTWARE\BELTETRO\TestNamedNode";
            CommonUtilsClass CU = new CommonUtilsClass();
            CU.SaveReg(Node, "Name", "LanteVik");
            CU.SaveReg(Node, "Count", 7);
            Assert.True(CU.RegExists(Node, "Name"));
            Assert.Equal("LanteVik", CU.ReadReg(Node, "Name"));
            // Count exists here, so the default 0 is ignored and the stored 7 is returned.
            Assert.Equal(7, CU.ReadReg(Node, "Count", 0));
            Assert.Equal(0, CU.ReadReg(Node, "Missing", 0));
            CU.DeleteReg(Node, "Name");
            Assert.False(CU.RegExists(Node, "Name"));
            Assert.Null(CU.ReadReg(Node, "Name"));
        }

        [Fact]
        public void MissingNodeHasNoValues()
        {
            CommonUtilsClass CU = new CommonUtilsClass();
            CU.REG_KEY = "TestNoSuchNode";
            Assert.False(CU.RegExists("Name"));
            Assert.Null(CU.ReadReg("Name"));
            // An explicit path whose node does not exist behaves like a missing value: false from
            // RegExists and null from ReadReg.
            Assert.False(CU.RegExists(@"SOFTWARE\NoSuchNode", "Name"));
            Assert.Null(CU.ReadReg(@"SOFTWARE\NoSuchNode", "Name"));
        }
    }
}
