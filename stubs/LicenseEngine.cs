// Stand-in for the licence engine and its licence server, which can't be had here. A purchase
// answers unpaid and the server refuses every serial number; no key exists and nothing switches it
// to accept. Its calls return the plain int codes of src/eWebControl/eWebReturnValues.
namespace eWebControl {
    public static class LicenseEngine {
        private const int E_ENGINE_PURCHASE_NOTSUCCESSFUL = unchecked((int)0xE0000004);
        private const int E_ACTIVATESN_UNKNOWN_SN = unchecked((int)0xE0050004);
        private const int E_DEACTIVATION_NO_SUCH_SERIAL_NUMBER = unchecked((int)0xE0D25001);

        public static int Purchase() {
            return E_ENGINE_PURCHASE_NOTSUCCESSFUL;
        }

        public static int Activate(string serialNumber, bool silent) {
            return E_ACTIVATESN_UNKNOWN_SN;
        }

        public static int Deactivate(string serialNumber, bool silent) {
            return E_DEACTIVATION_NO_SUCH_SERIAL_NUMBER;
        }
    }
}
