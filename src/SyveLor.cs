using eWebControl;

namespace ValdeTra {
    /// <summary>
    /// The licence, as the licence window shows and changes it. Each call goes to the licence engine,
    /// whose codes are failures when negative.
    /// </summary>
    public class SyveLor {
        public ELicenseStatus licenseStatus = ELicenseStatus.eLicense_None;
        private string m_serialNumber = "";

        /// <summary>A serial makes OK activate, an empty box makes it offer the purchase; an active licence stays.</summary>
        public void OnSerialNumberEntered(string serialNumber) {
            m_serialNumber = serialNumber;
            if (licenseStatus != ELicenseStatus.eLicense_Active)
                licenseStatus = serialNumber.Length > 0 ? ELicenseStatus.eLicense_Inactive : ELicenseStatus.eLicense_None;
        }

        public bool OnPurchase() {
            return Succeeded(LicenseEngine.Purchase(), licenseStatus);
        }

        public bool OnActivate(bool silent) {
            return Succeeded(LicenseEngine.Activate(m_serialNumber, silent), ELicenseStatus.eLicense_Active);
        }

        public bool OnDeactivate(bool silent) {
            return Succeeded(LicenseEngine.Deactivate(m_serialNumber, silent), ELicenseStatus.eLicense_Inactive);
        }

        private bool Succeeded(int code, ELicenseStatus statusOnSuccess) {
            eWebReturnValues result = (eWebReturnValues)code;
            if (result >= eWebReturnValues.E_SUCCESS) {
                licenseStatus = statusOnSuccess;
                return true;
            }
            if (result == eWebReturnValues.E_ACTIVATESN_BLACKLISTED_SN)
                licenseStatus = ELicenseStatus.eLicense_Blacklisted;
            return false;
        }
    }
}
