/*
 * Checks that entering a serial and then asking to activate or purchase leaves the license unpaid,
 * by asserting the status after each call.
 */
using Xunit;

namespace ValdeTra.Tests {
    public class LicenseTests {
        [Fact]
        public void EnteredSerialIsRefusedAndPurchaseAnswersUnpaid() {
            SyveLor license = new SyveLor();

            license.OnSerialNumberEntered("1234-5678");
            Assert.Equal(ELicenseStatus.eLicense_Inactive, license.licenseStatus);
            Assert.False(license.OnActivate(false));
            Assert.Equal(ELicenseStatus.eLicense_Inactive, license.licenseStatus);

            // An empty serial drops the status back to none rather than inactive.
            license.OnSerialNumberEntered("");
            Assert.Equal(ELicenseStatus.eLicense_None, license.licenseStatus);
            Assert.False(license.OnPurchase());
            Assert.Equal(ELicenseStatus.eLicense_None, license.licenseStatus);
        }
    }
}
