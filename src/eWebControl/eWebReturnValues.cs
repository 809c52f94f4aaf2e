/*
 * Defines the integer status codes that eWebControl calls return, in the HRESULT layout. Failures
 * set the top bit and so read as negative ints. Success and informational results keep that bit
 * clear and stay non-negative, so a caller can tell success from failure by the sign alone.
 */
using System.Runtime.InteropServices;

namespace eWebControl
{
    /// <summary>
    /// The Guid attribute gives the enum a fixed identity when it is exported to a COM type
    /// library.
    /// </summary>
    [Guid("06A34FFA-E7C6-400C-9416-74490686DBC4")]
    public enum eWebReturnValues : int
    {
        E_SUCCESS = 0x00000000,
        /// <summary>
        /// unchecked is needed because 0xE0000000 exceeds int.MaxValue, and the cast reinterprets
        /// those bits as a negative int.
        /// </summary>
        E_ENGINE_BAD_SDK_INPUT = unchecked((int)0xE0000000),

        /// <summary>
        /// Success codes keep bit 31 clear, so both update outcomes stay positive and a sign check
        /// treats neither as a failure.
        /// </summary>
        E_ENGINE_SKU_UPDATE_AVAILABLE = 0x60000006,// MUST TO BE SUCCESSCODE
        E_ENGINE_SKU_NO_UPDATE_AVAILABLE = 0x60000007, // MUST TO BE SUCCESSCODE

        E_ENGINE_INTERNAL_ERROR = unchecked((int)0xE0000003),
        E_ENGINE_PURCHASE_NOTSUCCESSFUL = unchecked((int)0xE0000004),

        E_VALIDATEACTIVATION_MACHINE_MISMATCH = unchecked((int)0xE0050000),
        /// <summary>
        /// The match result differs from the mismatch code above only in its top nibble and low
        /// digit, which clears the failure bit and makes it a success code.
        /// </summary>
        E_VALIDATEACTIVATION_MACHINE_MATCH = 0x20050001, // MUST TO BE SUCCESSCODE

        E_ACTIVATION_INVALID_ACTIVATION_KEY = unchecked((int)0xE0050001),
        E_ACTIVATION_UNKNOWN_ACTIVATION_KEY = unchecked((int)0xE0050002),
        E_ACTIVATESN_UNKNOWN_SERVER_ERROR = unchecked((int)0xE0050003),
        E_ACTIVATESN_UNKNOWN_SN = unchecked((int)0xE0050004),
        E_ACTIVATESN_IMPROPER_USAGE = unchecked((int)0xE0050005),
        E_ACTIVATESN_BLACKLISTED_SN = unchecked((int)0xE0050006),
        E_ACTIVATESN_INVALID_ORDER = unchecked((int)0xE0050007),
        E_ACTIVATESN_LIMIT_MET = unchecked((int)0xE0050008),
        E_ACTIVATESN_NOT_UNIQUE = unchecked((int)0xE0050009),
        E_ACTIVATESN_FINALIZATION_ERROR = unchecked((int)0xE005000A),
        E_ACTIVATESN_NO_SN_FROM_SERVER = unchecked((int)0xE005000B),
        E_ACTIVATION_MANUAL_CANCEL = unchecked((int)0xE005000C),

        E_OS_FUNCTIONALITY_UNSUPPORTED = unchecked((int)0xE0030000),

        E_SDK_LATEST_ENGINE_ALREADY_INSTALLED = 0x20010000, // MUST TO BE SUCCESSCODE
        E_SDK_INSTALLED_ENGINE = 0x20010001, // MUST TO BE SUCCESSCODE

        E_SDK_ERROR_REGISTERING_ENGINE = unchecked((int)0xE0010003),
        E_SDK_ENGINE_NOT_INSTALLED = unchecked((int)0xE0010004),
        E_SDK_CREATE_ENTRY_ERROR = unchecked((int)0xE0010005),
        E_SDK_ENGINE_CORRUPTED = unchecked((int)0xE0010006),
        E_SDK_ENGINE_RES_ERR = unchecked((int)0xE0010007),
        E_SDK_BAD_PARAMETER = unchecked((int)0xE0010008),
        E_SDK_OBJECT_NOT_FOUND = unchecked((int)0xE0010009),

        E_INET_CONNECTION_FAILURE = unchecked((int)0xE0020000),

        E_INET_SILENT_CONNECTION_FAILURE = unchecked((int)0xE0020002),

        E_INET_DEVICE_CONNECTION_FAILURE = unchecked((int)0xE0020003),

        /// <summary>
        /// Confirmation and deactivation codes reuse the same low-order suffixes, for example 25001
        /// for an unknown serial number and 25009 for a non-unique one. Only the C or D in the
        /// group digit tells them apart.
        /// </summary>
        E_CONFIRMATION_UNEXPECTED_FAILURE = unchecked((int)0xE0C00001),
        E_CONFIRMATION_NO_SUCH_SERIAL_NUMBER = unchecked((int)0xE0C25001),
        E_CONFIRMATION_BLACKLISTED_SERIAL_NUMBER = unchecked((int)0xE0C25003),
        E_CONFIRMATION_INVALID_ORDER = unchecked((int)0xE0C25004),
        E_CONFIRMATION_NONUNIQUE_SERIAL_NUMBER = unchecked((int)0xE0C25009),

        E_DEACTIVATION_UNEXPECTED_FAILURE = unchecked((int)0xE0D00001),
        E_DEACTIVATION_NO_SUCH_SERIAL_NUMBER = unchecked((int)0xE0D25001),
        E_DEACTIVATION_BLACKLISTED_SERIAL_NUMBER = unchecked((int)0xE0D25003),
        E_DEACTIVATION_INVALID_ORDER = unchecked((int)0xE0D25004),
        E_DEACTIVATION_MISSING_ACTIVATION_KEY = unchecked((int)0xE0D25006),
        E_DEACTIVATION_MACHINE_MISMATCH = unchecked((int)0xE0D25007),
        E_DEACTIVATION_INVALID_ACTIVATION_KEY = unchecked((int)0xE0D25008),
        E_DEACTIVATION_NONUNIQUE_SERIAL_NUMBER = unchecked((int)0xE0D25009),
        /// <summary>
        /// The literals are hexadecimal, so 0xE0D25010 comes seven after 0xE0D25009, not one.
        /// </summary>
        E_DEACTIVATION_NO_SUCH_ACTIVATION_KEY = unchecked((int)0xE0D25010),
        E_DEACTIVATION_DEACTIVATION_LIMIT_MET = unchecked((int)0xE0D25011),
    }
}
