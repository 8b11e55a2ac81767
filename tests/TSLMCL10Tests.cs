/*
 * A test that every licence query returns the refusing answer: the licence check, premium and
 * upgrade queries and online auth all report false, and IsAuthError reports true.
 */
using TSLMCL10;
using Xunit;

namespace Tests
{
    public class TSLMCL10Tests
    {
        [Fact]
        public void LicenceCheckRefusesWithTheRefusingModule()
        {
            using (CPasswordInterfaceCL licence = new CPasswordInterfaceCL())
            {
                // The check gets the product code as an int.
                Assert.False(licence.CheckLisence((int)CPasswordInterfaceCL.ProductCode.PWI_PN_THEPLANNER, 2016));
                Assert.False(licence.IsPremiumMember());
                Assert.False(licence.IsUpgradeLicense());
                Assert.True(licence.IsAuthError());
                Assert.False(licence.IsOnlineAuth());
            }
        }
    }
}
