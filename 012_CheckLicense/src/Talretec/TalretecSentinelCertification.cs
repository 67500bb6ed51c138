/*
 * Wraps a native licensing DLL and a remote licensing web service behind one class. The instance
 * methods turn managed strings into StringBuilder buffers for the DLL calls: CheckLicense hands
 * back the raw int status, while InitLicense and RevokeLicense throw on failure. The static
 * methods call the web service at EmsUrl, which the static constructor picks from a local XML
 * option file before any member is used; each sends the product key as HTTP Basic credentials with
 * the user name pkId. Activation posts a lock code plus a selector and returns a license key.
 * Revocation is split into fetching a permission ticket and submitting a revocation ticket for an
 * activation id, and the enums and dictionary give names and texts to native int status codes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using System.Net;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System.Net.Http;

namespace Talretec
{
    /// <summary>
    /// Holds no per-call state apart from the status-code dictionary; the DLL entry points are
    /// static, so every instance drives the same native library state. For that reason InitLicense
    /// matters once per process, not once per instance.
    /// </summary>
    public class TalretecSentinelCertification
    {

        // External function - The TalretecInitLicense() must be called prior to accessing any security APIs.
        [DllImport("TalretecSentinelRMS.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 TalretecInitLicense();

        // External function - This function only for check the license of LM.
        [DllImport("TalretecSentinelRMS.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int TalretecCheckLicense(StringBuilder licenseFilePath, StringBuilder featureName, StringBuilder featureVersion, StringBuilder ipAddr, out Int32 remainTime);

        // External function - This function returns the hardware lock code of the product.
        [DllImport("TalretecSentinelRMS.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void TalretecGetLockCode(Int32 lockSelect, StringBuilder lockCode);

        // External function - This function only for revocation of ID of LM.
        [DllImport("TalretecSentinelRMS.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 TalretecRevokeLicense(StringBuilder permissionTicket, StringBuilder revocationTicket);

        /// <summary>
        /// Base address for every web call, read at call time rather than captured, so reassigning
        /// it after the static constructor redirects all later requests. The request paths are
        /// appended to it: RegisterLicenseAsync and CreatePermissionTicketAPIAsync concatenate
        /// strings, while the RestSharp methods pass it as the client base URL.
        /// </summary>
        public static string EmsUrl;

        /// <summary>
        /// Resolved under the roaming application-data folder by the static constructor; the
        /// backslash separators fit Windows paths.
        /// </summary>
        private const string RelativeXmlFilePath = @"TALRETEC\User\Common\120\optioninfo.xml";

        // sntl_lock_select.SNTL_LOCK_UUID: hardware id
        // sntl_lock_select.SNTL_LOCK_HARD_DISK_SERIAL: serial number
        public enum sntl_lock_select
        {
            /// <summary>
            /// Each member is a distinct single bit, so selectors combine with bitwise OR into one
            /// int, as GetLockSelect does; the native lock-code call receives that combined mask.
            /// </summary>
            SNTL_LOCK_ID_PROM = 0x0001,
            SNTL_LOCK_IP_ADDR = 0x0002,
            SNTL_LOCK_DISK_ID = 0x0004,   //For future use
            SNTL_LOCK_HOSTNAME = 0x0008,
            SNTL_LOCK_ETHERNET = 0x0010,
            SNTL_LOCK_PORTABLE_SERV = 0x0080,  //For future use
            /// <summary>
            /// Members marked as always failing are kept for completeness; nothing here selects
            /// them.
            /// </summary>
            SNTL_LOCK_CUSTOM = 0x0100,  //Used for OEM will always fail
            SNTL_LOCK_CUSTOMEX = 0x0400,   //Used for OEM will always fail
            /// <summary>
            /// Has its own bit (0x0800), separate from SNTL_LOCK_DISK_ID (0x0004), so the two are
            /// independent choices in a mask.
            /// </summary>
            SNTL_LOCK_HARD_DISK_SERIAL = 0x0800,
            SNTL_LOCK_CPU_INFO = 0x1000,
            /// <summary>
            /// The highest bit defined here; a mask of every member still fits comfortably within
            /// an int.
            /// </summary>
            SNTL_LOCK_UUID = 0x2000
        }


        /// <summary>
        /// Mirrors the int status values the native functions return, so a status can be cast to
        /// this enum for a readable name. Several names share a value (210007, 210077 and 210089
        /// appear more than once). Enum.ToString on such a value returns one of the aliases with no
        /// promise which, so use sntl_status_code_dict when a fixed name and text are needed.
        /// </summary>
        public enum sntl_status_codes
        {
            /**
            * Return status value for all of the API functions is success.
            */
            SNTL_SUCCESS = 0,

            /// <summary>
            /// Numbering has gaps (for example 210029 to 210033 are absent), so a cast from an
            /// arbitrary int can produce an enum value with no named member.
            /// </summary>
            SNTL_NO_LICENSE_GIVEN = 210001,
            SNTL_APP_UNNAMED = 210002,
            SNTL_HOST_UNKNOWN = 210003,
            SNTL_NO_SERVER_FILE = 210004,
            SNTL_NO_SERVER_RUNNING = 210005,
            SNTL_APP_NODE_LOCKED = 210006,
            SNTL_NO_KEY_TO_RETURN = 210007,
            /// <summary>
            /// Same value as SNTL_NO_KEY_TO_RETURN above; the dictionary lists 210007 only under
            /// the older name.
            /// </summary>
            SNTL_LOGIN_SESSION_NOT_FOUND = 210007,
            SNTL_RETURN_FAILED = 210008,
            SNTL_NO_MORE_CLIENTS = 210009,
            SNTL_NO_MORE_FEATURES = 210010,
            SNTL_CALLING_ERROR = 210011,
            SNTL_INTERNAL_ERROR = 210012,
            SNTL_SEVERE_INTERNAL_ERROR = 210013,
            SNTL_NO_SERVER_RESPONSE = 210014,
            SNTL_USER_EXCLUDED = 210015,
            SNTL_UNKNOWN_SHARED_ID = 210016,
            SNTL_NO_RESPONSE_TO_BROADCAST = 210017,
            SNTL_NO_SUCH_FEATURE = 210018,
            SNTL_ADD_LIC_FAILED = 210019,
            SNTL_DELETE_LIC_FAILED = 210020,
            SNTL_LOCAL_UPDATE = 210021,
            SNTL_REMOTE_UPDATE = 210022,
            SNTL_VENDORIDMISMATCH = 210023,
            SNTL_MULTIPLE_VENDORID_FOUND = 210024,
            SNTL_BAD_SERVER_MESSAGE = 210025,
            SNTL_CLK_TAMP_FOUND = 210026,
            SNTL_NOT_AUTHORIZED = 210027,
            SNTL_INVALID_DOMAIN = 210028,
            SNTL_LOG_FILE_NAME_NOT_FOUND = 210034,
            SNTL_LOG_FILE_NAME_NOT_CHANGED = 210035,
            SNTL_FINGERPRINT_MISMATCH = 210036,
            SNTL_TRIAL_LIC_EXHAUSTED = 210037,
            SNTL_NO_UPDATES_SO_FAR = 210038,
            SNTL_ALL_UNITS_RELEASED = 210039,
            SNTL_QUEUED_HANDLE = 210040,
            SNTL_ACTIVE_HANDLE = 210041,
            SNTL_AMBIGUOUS_HANDLE = 210042,
            SNTL_NOMORE_QUEUE_RESOURCES = 210043,
            SNTL_NO_SUCH_CLIENT = 210044,
            SNTL_CLIENT_NOT_AUTHORIZED = 210045,
            SNTL_LEADER_NOT_PRESENT = 210047,
            SNTL_SERVER_ALREADY_PRESENT = 210048,
            SNTL_SERVER_NOT_PRESENT = 210049,
            SNTL_FILE_OPEN_ERROR = 210050,
            SNTL_BAD_HOSTNAME = 210051,
            SNTL_DIFF_LIB_VER = 210052,
            SNTL_NON_REDUNDANT_SRVR = 210053,
            SNTL_MSG_TO_LEADER = 210054,
            SNTL_CONTACT_FAILOVER_SERVER = 210055,
            SNTL_UNRESOLVED_IP_ADDRESS = 210056,
            SNTL_UNRESOLVED_HOSTNAME = 210057,
            SNTL_INVALID_IP_ADDRESS = 210058,
            SNTL_SERVER_FILE_SYNC = 210059,
            SNTL_POOL_FULL = 210060,
            SNTL_ONLY_SERVER = 210061,
            SNTL_FEATURE_INACTIVE = 210062,
            SNTL_MAJORITY_RULE_FAILURE = 210063,
            SNTL_CONF_FILE_ERROR = 210064,
            SNTL_NON_REDUNDANT_FEATURE = 210065,
            SNTL_NO_TRIAL_INFO = 210066,
            SNTL_TRIAL_INFO_FAILED = 210067,
            SNTL_NOT_LINKED_TO_INTEGRATED_LIBRARY = 210069,
            SNTL_CLIENT_COMMUTER_CODE_DOES_NOT_EXIST = 210070,
            SNTL_NO_MORE_COMMUTER_CODE = 210072,
            SNTL_GET_COMMUTER_INFO_FAILED = 210073,
            SNTL_UNABLE_TO_UNINSTALL_CLIENT_COMMUTER_CODE = 210074,
            SNTL_ISSUE_COMMUTER_CODE_FAILED = 210075,
            SNTL_UNABLE_TO_ISSUE_COMM_CODE_OR_NON_COMM_LICENSE = 210076,
            SNTL_NOT_ENOUGH_COMMUTER_KEYS_AVAILABLE = 210077,
            /// <summary>
            /// Alias of SNTL_NOT_ENOUGH_COMMUTER_KEYS_AVAILABLE; both are 210077.
            /// </summary>
            SNTL_COMMUTER_INSUFFICIENTUNITS = 210077,
            SNTL_INVALID_INFO_FROM_CLIENT = 210078,
            SNTL_CLIENT_ALREADY_EXIST = 210079,
            SNTL_COMMUTER_CODE_ALREADY_EXIST = 210081,
            SNTL_SERVER_SYNC_IN_PROGRESS = 210082,
            SNTL_REMOTE_CHECKOUT = 210083,
            SNTL_UNABLE_TO_INSTALL_COMMUTER_CODE = 210084,
            SNTL_UNABLE_TO_GET_MACHINE_ID_STRING = 210085,
            SNTL_INVALID_MACHINEID_STR = 210086,
            SNTL_EXCEEDS_LICENSE_LIFE = 210087,
            SNTL_TERMINAL_SERVER_FOUND = 210088,
            SNTL_INAPPROPRIATE_LIBRARY = 210089,
            /// <summary>
            /// Together with the lines around it, this gives three names for 210089; code comparing
            /// statuses sees them as equal.
            /// </summary>
            SNTL_NOT_SUPPORTED_IN_NET_ONLY_MODE = 210089,
            SNTL_NOT_SUPPORTED_IN_NET_LIBRARY_OR_MODE = 210089,
            SNTL_INVALID_FILETYPE = 210090,
            SNTL_NOT_SUPPORTED = 210091,
            SNTL_INVALID_LICENSE = 210092,
            SNTL_DUPLICATE_LICENSE = 210093,
            SNTL_CANNOT_DELETE_UPGRADED_LIC = 210097,
            SNTL_UPGRADE_NOT_ALLOWED = 210098,
            SNTL_FEATURE_MARKED_FOR_DELETION = 210099,
            SNTL_NETWORK_SRVR = 210102,
            SNTL_PERPETUAL_OR_REPOSITORY_LICENSE = 210103,
            SNTL_COMMUTER_CHECKOUT = 210104,
            SNTL_REVOKE_ERR_NO_FEATURE = 210105,
            SNTL_REVOKE_ERR_CORRUPT_MESSAGE = 210106,
            SNTL_REVOKE_ERR_OUT_VALID_RANGE = 210107,
            SNTL_REVOKE_ERR_MD5_PLUGIN_LOAD_FAIL = 210108,
            SNTL_REVOKE_ERR_MD5_PLUGIN_EXEC_FAIL = 210109,
            SNTL_REVOKE_ERR_INSUFFICIENT_FEATURE_LICENSES = 210110,
            SNTL_REVOKE_ERR_INSUFFICIENT_DEFAULT_GROUP = 210111,
            SNTL_REVOKE_ERR_INSUFFICIENT_FREE_IN_DEFAULT = 210112,
            SNTL_REVOKE_ERR_INVALID_SESSION_ID = 210113,
            SNTL_REVOKE_ERR_INVALID_PASSWORD = 210114,
            SNTL_REVOKE_ERR_INTERNAL_SERVER = 210115,
            SNTL_REVOKE_ERR_INFINITE_GRP_DIST = 210116,
            SNTL_REVOKE_ERR_INFINITE_LIC_IN_USE = 210117,
            SNTL_REVOKE_ERR_INFINITE_LIC_FINITE_REQ = 210118,
            SNTL_REVOKE_ERR_TICKET_GENERATION = 210119,
            SNTL_REVOKE_ERR_CODGEN_VERSION_UNSUPPORTED = 210120,
            SNTL_REVOKE_ERR_RDNT_LIC_UNSUPPORED = 210121,
            SNTL_REVOKE_ERR_UNEXPECTED_AUTH_CHLG_PKT = 210123,
            SNTL_REVOKE_ERR_TRIAL_LIC_UNSUPPORED = 210124,
            SNTL_REQUIRED_LOCK_FIELDS_NOT_FOUND = 210125,
            SNTL_NOT_ENOUGH_LOCK_FIELDS = 210126,
            SNTL_REMOTECHECKOUT_NOT_ALLOWED_PERPETUAL_OR_REPOSITORY = 210127,
            SNTL_GRACE_LIC_INSTALL_FAIL = 210128,
            SNTL_NOT_SUPPORTED_IN_NONET_LIBRARY_OR_MODE = 210129,
            SNTL_NO_ACTIVE_HANDLE = 210130,
            SNTL_LIBRARY_NOT_INITIALIZED = 210131,
            SNTL_LIBRARY_ALREADY_INITIALIZED = 210132,
            SNTL_RESOURCE_LOCK_FAILURE = 210133,
            SNTL_INSTALL_STORE_NOT_SET = 210134,
            SNTL_NO_MORE_LICENSE_STORES = 210135,
            SNTL_NO_SUCH_LICENSE_STORE = 210136,
            SNTL_LICENSE_STORE_FULL = 210137,
            SNTL_STORE_SIZE_TOO_SMALL = 210138,
            SNTL_NO_MORE_LICENSES = 210139,
            SNTL_NO_SUCH_LICENSE = 210140,
            SNTL_LICENSE_IN_USE = 210141,
            SNTL_SET_LICENSE_PRECEDENCE_FAILED = 210142,
            SNTL_STORE_ACCESS_ERROR = 210143,
            SNTL_STORE_DATA_INCONSISTENT = 210144,
            SNTL_STORE_OPEN_ERROR = 210145,
            SNTL_LICENSE_STORE_QUERY_FAILED = 210146,
            SNTL_LOCK_SELECTOR_INVALID = 210147,
            SNTL_LOCK_CODE_NOT_SUPPORTED = 210148,
            SNTL_LOCK_CODE_VER_INVALID = 210149,
            SNTL_LOCK_CODE_INVALID = 210150,
            SNTL_NO_AVAILABLE_MACHINE_ID = 210151,
            SNTL_CODE_GENERATOR_LIBRARY_FAILED = 210152,
            SNTL_TRIAL_LIC_DATA_ACCESS_ERROR = 210153,
            SNTL_TRIAL_LIC_DATA_INCONSISTENT = 210154,
            SNTL_TRIAL_LIC_DATE_RESTRICTED = 210155,
            SNTL_TRIAL_LIC_NOT_ACTIVATED = 210156,
            SNTL_CALL_SEQUENCE_ERROR = 210157,
            SNTL_RECORD_NOT_FOUND = 210158,
            SNTL_NO_MORE_RECORDS = 210159,
            SNTL_LICENSE_NOT_PROCESSED = 210160,
            SNTL_CONFIGURATION_NOT_ALLOWED = 210161,
            SNTL_EXCEEDS_MAX_SIZE = 210162,
            SNTL_VALUE_OUT_OF_RANGE = 210163,
            SNTL_PERSISTENCE_CONFIGURATION_ERROR = 210164,
            SNTL_NONET_LIBRARY = 210165,
            SNTL_STORE_ALREADY_EXISTS = 210166,
            SNTL_BACKUP_CONFIGURATION_ERROR = 210167,
            SNTL_RECORD_CORRUPT = 210168,
            SNTL_LICENSE_RECORD_EMPTY = 210169,
            SNTL_SAVE_LICENSE_FILE_WRITE_ERROR = 210170,
            SNTL_SAVE_LICENSE_FILE_ALREADY_EXISTS = 210171,
            SNTL_PERSISTENCE_STORE_FULL = 210172,
            SNTL_CLEAN_REPAIR_NOT_REQUIRED = 210173,
            SNTL_CLEAN_REPAIR_ATTEMPTED = 210174,
            SNTL_CLEAN_NOT_RECOVERABLE = 210175,
            SNTL_CLEAN_WRONG_FILE = 210176,
            SNTL_CLEAN_REPAIR_FAIL = 210177,
            SNTL_CLEAN_REPAIR_COMPLETE_LOSS = 210178,
            SNTL_CLEAN_REPAIR_WITH_LOSS = 210179,
            SNTL_LICENSE_NOT_LOCKED = 210180,
            SNTL_LICENSE_NOT_EXPIRED_AND_HAS_VALID_LOCK_CODE = 210181,
            SNTL_LOCK_CODE_MISMATCH = 210182,
            SNTL_HANDLER_ALREADY_REGISTERED = 210183,
            SNTL_NON_TRIAL_LICENSE = 210184,
            SNTL_ADD_LIC_CANCELLED_BY_USER = 210185,
            SNTL_NO_UPDATE_REQUIRED = 210186,
            SNTL_LICENSE_ALREADY_REVOKED = 210187,
            SNTL_LICENSE_START_DATE_NOT_REACHED = 210188,
            SNTL_REHOST_BUFFER_TOO_SMALL = 210193,
            SNTL_REHOST_BUFFER_TOO_SMALL_UNEXPECTED = 210194,
            SNTL_REHOST_PARAMETERS_ERROR = 210195,
            SNTL_REHOST_UNSUPPORTED_ALGO = 210196,
            SNTL_REHOST_INVALID_DATA_FORMAT = 210197,
            SNTL_REHOST_INVALID_REQUEST_DATA = 210198,
            SNTL_REHOST_UNSUPPORTED_OPERATION_TYPE = 210199,
            SNTL_REHOST_ALLOCATE_MEMORY_FAILURE = 210200,
            SNTL_REHOST_TAG_NOT_FOUND = 210201,
            SNTL_REHOST_DIFFERENT_LOCK_INFO = 210202,
            SNTL_REHOST_LICENSE_IN_USE = 210203,
            SNTL_REHOST_UNEXPECTED_ERROR = 210204,
            SNTL_REHOST_HAVE_BEEN_REVOKED_BEFORE = 210205,
            SNTL_REHOST_REVOKE_OVER_TOTAL = 210206,
            SNTL_REHOST_LICENSE_EXIST = 210207,
            SNTL_REHOST_CANCELED_BY_USER = 210208,
            SNTL_REHOST_STATUS_NOT_DEFINED = 210209,
            SNTL_GRACE_CODE_LENGTH_OVERFLOW_ERROR = 210210,
            SNTL_ERROR_NO_MORE_FINGERPRINT_VALUE = 210211,
            SNTL_ERROR_FINGERPRINT_NOT_FOUND = 210212,
            SNTL_LICENSE_DELETION_NOT_ALLOWED = 210213,
            SNTL_EXPIRED_COMMUTER_CODE = 210215,
            SNTL_COMMUTER_CODE_DATE_RESTRICTED = 210216,
            SNTL_NEW_RECORD_FOUND = 210217,
            SNTL_NO_RECORDS_FOUND = 210218,
            SNTL_OPERATION_NOT_SUCCESSFUL = 210219,
            SNTL_ERROR_READING_SERVER_CONFIG_FILE = 210220,
            SNTL_CHECKOUT_NOT_ALLOWED_FROM_NONPRIMARY_LEADER = 210221,
            SNTL_REHOST_LIC_VERSION_NOT_SUPPORTED = 210222,
            SNTL_USAGE_FILE_TAMPERED = 210223,
            SNTL_NO_MATCH_FOUND = 210224,
            SNTL_INVALID_TCPIP_VERSION = 210225,
            SNTL_VIRTUAL_MACHINE_IS_DETECTED = 210226,
            SNTL_GRACE_LIC_TIME_TAMPER_INIT_FAIL = 210227,
            SNTL_REVOKE_LIC_DATA_INCONSISTENT = 210228,
            SNTL_TOO_MANY_OPERATIONS_IN_SINGLE_PT = 210229,
            SNTL_PT_ALREADY_EXECUTED_FOR_THIS_OPERATION = 210230,
            SNTL_PT_VENDOR_ID_MISMATCH = 210231,
            SNTL_REVOKE_EXPIRED_LIC_FOUND = 210232,
            SNTL_COMMUTER_CHECKOUT_NOT_ALLOWED = 210233,
            SNTL_RDP_SESSION_FOUND = 210234,
            SNTL_NOT_ENOUGH_COMMUTER_KEYS_FOR_DURATION = 210235,
            SNTL_REHOST_UNSUPPORTED_PT_VERSION = 210236,
            SNTL_DEFERRED_REVOCATION_SUCCESS = 210237,
            SNTL_LIC_ALREADY_SCHEDULED_FOR_DEFERRED_REVOKE = 210238,
            SNTL_OPERATION_NOT_ALLOWED_AFTER_DEFERRED_REVOCATION = 210239,
            SNTL_DEFERRED_REVOCATION_NOT_ALLOWED = 210240,
            SNTL_USAGE_LOG_BACKUP_DISABLED = 210241,
            SNTL_COMMUTER_DATA_INCONSISTENT = 210242,
            SNTL_NON_INTENDED_SERVER_CONTACTED = 210243,
            SNTL_OPERATION_ONLY_ALLOWED_ON_LEADER_SERVER = 210244,
            SNTL_LICENSE_UPGRADE_DENIED = 210245,
            SNTL_LOWER_SIGNING_KEYINDEX_IN_LIC = 210248,
            SNTL_INCOMPATIBLE_COMMUTER_CODE = 210250,
            SNTL_COMMUTER_CODE_TOO_OLD = 210251,
            SNTL_LEASE_LICENSE_CANCELLED = 210252,
            SNTL_LEASE_INPROGRESS = 210253,
            SNTL_CANCELLED_FROM_CLIENT = 210254,
            SNTL_SCC_COMMUNICATION_FAILED = 210255,
            SNTL_ZOMBIE_LOGIN_SESSION = 210256,
            SNTL_USER_SESSION_TERMINATED = 210257,
            SNTL_SCC_MACHINE_FINGERPRINT_CHANGED = 210258,
            SNTL_SCC_MACHINE_NOT_FOUND = 210259,
            SNTL_SCC_CUSTOMER_NOT_FOUND = 210260,
            SNTL_NONCLOUD_LIC_ADDED_ON_CLOUD_LM = 210261,
            SNTL_NOT_SUPPORTED_IN_CLOUDLM_MODE = 210262,
            SNTL_CLOUDLM_MODE_NOT_SUPPORTED_IN_NONSCP_LIBRARY = 210263,
            SNTL_CLOCK_SKEW_ERROR = 210264,

            /// <summary>
            /// A second block starts here at 214097, and a third at 220001, so codes are not
            /// contiguous across the enum.
            /// </summary>
            SNTL_INVALID_LOGIN_SESSION = 214097,
            SNTL_INSUFFICIENTUNITS = 214098,
            SNTL_LICENSESYSNOTAVAILABLE = 214099,
            SNTL_LICENSETERMINATED = 214100,
            SNTL_NOAUTHORIZATIONAVAILABLE = 214101,
            SNTL_NOLICENSESAVAILABLE = 214102,
            SNTL_NORESOURCES = 214103,
            SNTL_NO_NETWORK = 214104,
            SNTL_NO_MSG_TEXT = 214105,
            SNTL_UNKNOWN_STATUS = 214106,
            SNTL_BAD_INDEX = 214107,
            SNTL_NO_MORE_UNITS = 214108,
            SNTL_LICENSE_EXPIRED = 214109,
            SNTL_BUFFER_TOO_SMALL = 214110,
            SNTL_NO_SUCCESS = 214111,
            SNTL_GRACE_EXPIRED = 214112,
            SNTL_GRACE_INVALID_STATE = 214113,
            SNTL_GRACE_HOURS_EXHAUSTED = 214114,
            SNTL_INSUFFICIENTUNITS_ON_FOLLOWER = 214115,
            /// <summary>
            /// The highest group in this enum; values from 220001 up belong to the same enum as the
            /// 21xxxx codes despite the numeric jump.
            /// </summary>
            SNTL_INVALID_APP_CONTEXT = 220001,
            SNTL_INVALID_ATTR_KEY = 220002,
            SNTL_INVALID_ATTR_VALUE = 220003,
            SNTL_DEPRECATED_ATTR = 220004,
            SNTL_ACTIVE_LOGIN_SESSION_EXIST = 220005,
        }

        /// <summary>
        /// A separate range (510xxx) for persistence-layer results. InitLicense tolerates 510009,
        /// which is the value given here to SNTL_PERSISTENCE_FILE_INFO_EXISTS. None of these codes
        /// are in sntl_status_code_dict.
        /// </summary>
        public enum sntl_persistence_status_codes
        {
            /// <summary>
            /// Shares the value 0 with SNTL_SUCCESS, so a zero status reads as success under either
            /// enum.
            /// </summary>
            SNTL_PERSISTENCE_SUCCESS = 0,
            SNTL_PERSISTENCE_NO_SUCCESS = 510001,
            SNTL_PERSISTENCE_RESOURCE_LOCK_FAILURE = 510002,
            SNTL_PERSISTENCE_NOT_SUPPORTED = 510003, // licensed off
            SNTL_PERSISTENCE_CALLING_ERROR = 510004,
            SNTL_PERSISTENCE_NO_RESOURCES = 510005,
            SNTL_PERSISTENCE_INVALID_CONTEXT = 510006,
            SNTL_PERSISTENCE_INSUFFICIENT_PERMISIONS = 510007,
            /// <summary>
            /// Alias of the misspelled SNTL_PERSISTENCE_INSUFFICIENT_PERMISIONS; both are 510007.
            /// </summary>
            SNTL_PERSISTENCE_INSUFFICIENT_PERMISSIONS = 510007,
            SNTL_PERSISTENCE_CONFIG_FAIL = 510008,
            SNTL_PERSISTENCE_FILE_INFO_EXISTS = 510009,
            SNTL_PERSISTENCE_FILE_READ_FAIL = 510010,
            SNTL_PERSISTENCE_FILE_WRITE_FAIL = 510011,
            SNTL_PERSISTENCE_FILE_OPEN_FAIL = 510012,
            SNTL_PERSISTENCE_LOCK_ERROR = 510013, // could not get secure lock
            SNTL_PERSISTENCE_FILE_NOT_FOUND = 510014,
            SNTL_PERSISTENCE_INTERNAL_ERROR = 510015,
            SNTL_PERSISTENCE_LIBRARY_NOT_INITIALIZED = 510016,
            SNTL_PERSISTENCE_INVALID_ATTR_KEY = 510017,
            SNTL_PERSISTENCE_VENDOR_ID_ERROR = 510018,
            SNTL_PERSISTENCE_DEVICE_NOT_SUPPORTED = 510019,
            SNTL_PERSISTENCE_FILE_TAMPERED = 510020,
            SNTL_PERSISTENCE_UNABLE_TO_WRITE = 510021,
            SNTL_PERSISTENCE_FILE_ACCESS_ERROR = 510022,
            SNTL_PERSISTENCE_NOT_RECOVERABLE = 510023, // more than 50% data goes corrupt means file is not recoverable
            SNTL_PERSISTENCE_WRONG_FILE = 510024,
            SNTL_PERSISTENCE_BAD_RECORD_SIZE = 510025,
            SNTL_PERSISTENCE_REPAIR_NOT_PERFORMED = 510026,
            SNTL_PERSISTENCE_REPAIR_FAIL = 510027,
            SNTL_PERSISTENCE_REPAIR_COMPLETE_LOSS = 510028,
            SNTL_PERSISTENCE_REPAIR_WITH_LOSS = 510029,
            SNTL_PERSISTENCE_MISMATCH_FILES = 510030,
            SNTL_PERSISTENCE_REPAIR_ATTEMPTED = 510031,
            SNTL_PERSISTENCE_PATH_ACCESS_ERROR = 510032,
            SNTL_PERSISTENCE_DB_NOT_INITILIZED = 510033,
            /// <summary>
            /// Alias of SNTL_PERSISTENCE_DB_NOT_INITILIZED; both are 510033.
            /// </summary>
            SNTL_PERSISTENCE_DB_NOT_INITIALIZED = 510033,
            SNTL_PERSISTENCE_DB_NOT_SECURED = 510034,
            SNTL_PERSISTENCE_RECORD_NOT_FOUND = 510035,
            SNTL_PERSISTENCE_INTERNAL_PARAMETER_ERROR = 510036,
            SNTL_PERSISTENCE_ALREADY_SECURED = 510037,
            SNTL_PERSISTENCE_AUTH_DATA_ERROR = 510038,
            SNTL_PERSISTENCE_MAX_LIMIT_REACHED_ERROR = 510039, // store reached its threshold limit for licenseTotalCount
            SNTL_PERSISTENCE_MAX_RESOURCE_LIMIT_ERROR = 510040, // file can reach its maximum retruieval limit
            SNTL_PERSISTENCE_FILE_HANDLE_ERROR = 510041,
            SNTL_PERSISTENCE_PATH_TOO_LONG = 510042, // Trying to cross more than allowed recorsion limit
            SNTL_PERSISTENCE_SECTION_ACCESS_ERROR = 510043, // in case of named shared memory
            SNTL_PERSISTENCE_INVALID_SECTION = 510044,
            SNTL_PERSISTENCE_INVALID_SECTION_VERSION = 510045,
            SNTL_PERSISTENCE_DATA_INCONSISTENT = 510046,
            SNTL_PERSISTENCE_DB_DOES_NOT_EXIST = 510047,
            SNTL_PERSISTENCE_NO_COMMUTER_FEATURE_VERSION_IN_USE = 510048,
            SNTL_PERSISTENCE_NO_RECORDS_FOUND = 510049,
        }

        /// <summary>
        /// Runs once, before the first static member access or instance creation, so EmsUrl is set
        /// before any web method reads it. If the XML file exists but cannot be parsed,
        /// XDocument.Load throws here. The type then fails to initialise, and every later use of
        /// the class raises TypeInitializationException.
        /// </summary>
        static TalretecSentinelCertification()
        {
            // EmsUrl is either dev or prod environment
            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Path.Combine joins the per-user roaming folder with the fixed relative path, so each
            // Windows user can have a different option file.
            string fullXmlPath = Path.Combine(appDataFolder, RelativeXmlFilePath);

            // With no option file at all, the production address is chosen and no XML is touched.
            if (File.Exists(fullXmlPath))
            {
                // Loads the whole document synchronously; an unreadable or malformed file throws
                // rather than falling back to production.
                XDocument xmlDoc = XDocument.Load(fullXmlPath);
                // Walks Root, then Common, then OptionInfo, then EnableLicenseDev with
                // null-conditional steps, so any missing element along the way yields null instead
                // of throwing.
                XElement enableLicenseDevElement = xmlDoc?.Root?.Element("Common")?.Element("OptionInfo")?.Element("EnableLicenseDev");

                // Only an attribute named value equal to exactly "1" selects development; values
                // such as "true", " 1" or "01" compare unequal and fall through to production.
                if (enableLicenseDevElement != null && enableLicenseDevElement.Attribute("value")?.Value == "1")
                {
                    EmsUrl = "https://ems-dev.example/ems/api/v5";
                }
                else
                {
                    // Reached when the file exists but the flag element is missing or its value is
                    // not "1".
                    EmsUrl = "https://ems-prod.example/ems/api/v5";
                }
            }
            else
            {
                // Same address as the other production branch, so the result is identical whether
                // the file is absent or present without the flag.
                EmsUrl = "https://ems-prod.example/ems/api/v5";
            }
        }

        //!! Needs to be called first to initialize the security library before making any other security calls:
        public void InitLicense()
        {
            // The first call into the DLL is where a missing library or entry point surfaces, as
            // DllNotFoundException or EntryPointNotFoundException, before any status is returned.
            int status = TalretecInitLicense();

            // Besides 0, the value 510009 is also accepted; it equals
            // SNTL_PERSISTENCE_FILE_INFO_EXISTS in the persistence enum. Any other non-zero status
            // is treated as failure.
            if (status != (int)sntl_status_codes.SNTL_SUCCESS && status != 510009)
            {
                // The message carries only the numeric code; callers wanting a description can
                // look it up in sntl_status_code_dict, which holds no 510xxx entries.
                throw new InvalidOperationException($"Security area initialization failed. Failure code: {status}");
            }
        }


        //!! This function returns the hardware lock select of the product.    
        public int GetLockSelect()
        {
            // Builds the selector from fixed bits, with no reading of hardware or configuration,
            // so the result is the same on every call.
            int lockSelect = (int)sntl_lock_select.SNTL_LOCK_DISK_ID;
            // OR-ing in the UUID bit gives 0x0004 | 0x2000 = 0x2004, which is 8196 in decimal;
            // RegisterLicense callers sending this selector would post the string "8196".
            lockSelect |= (int)sntl_lock_select.SNTL_LOCK_UUID;

            // GetLockCode passes this same mask to the DLL, so the selector sent for activation
            // and the one used to read the lock code agree only if both come from here.
            return lockSelect;
        }

        //!! This function returns the hardware lock code of the product.
        public string GetLockCode()
        {
            // Reuses GetLockSelect so the lock code is computed for the same bit mask the rest of
            // the class uses.
            int lockSelect = GetLockSelect();

            // The capacity sets the size of the native buffer the marshaller passes, so the DLL
            // must fit the lock code and its terminator within 32 characters.
            StringBuilder lockCode = new StringBuilder(32);

            // No status is returned by this native call, so a failure shows up only as an empty or
            // partial string, not as an exception.
            TalretecGetLockCode(lockSelect, lockCode);
            // ToString yields the characters the DLL wrote up to its terminator; with nothing
            // written the result is an empty string.
            return lockCode.ToString();
        }

        //!! This function only for check the license and get a remaining death time of LM.
        public int CheckLicense(string path, string name, string version, string ip, out int deathTime)
        {
            // Each argument is copied into a StringBuilder because the DLL signature takes
            // StringBuilder buffers; with the default ANSI marshalling, characters outside the
            // system code page are not passed through intact.
            StringBuilder paths = new StringBuilder(path);
            StringBuilder names = new StringBuilder(name);
            StringBuilder versions = new StringBuilder(version);
            StringBuilder ips = new StringBuilder(ip);

            // The DLL writes the remaining time into deathTime through the out parameter; its unit
            // is set by the native side. Any text the DLL might write back into the four buffers
            // is not read.
            int status = TalretecCheckLicense(paths, names, versions, ips, out deathTime);

            // Unlike InitLicense and RevokeLicense, this returns the raw status without throwing.
            // Callers must compare it with SNTL_SUCCESS themselves, and deathTime is meaningful
            // only as far as the DLL sets it on failure.
            return status;
        }

        //!! This function only for revocation of ID of LM.
        public void RevokeLicense(string permissionPath, string revocationPath)
        {
            // Both inputs are wrapped as StringBuilder buffers for the native signature; the
            // parameter names suggest file paths, and the strings are handed over unchanged.
            StringBuilder permissionFilePath = new StringBuilder(permissionPath);
            StringBuilder revocationFilePath = new StringBuilder(revocationPath);

            // The native call's result is the only signal of success; the StringBuilder contents
            // are not read back.
            int status = TalretecRevokeLicense(permissionFilePath, revocationFilePath);
            // Any non-zero status throws, with no exception list as in InitLicense, so even
            // informational codes such as SNTL_DEFERRED_REVOCATION_SUCCESS (210237) surface as
            // failures.
            if (status != (int)sntl_status_codes.SNTL_SUCCESS)
            {
                // Carries the numeric status only, which can be matched against
                // sntl_status_code_dict for a name and text.
                throw new InvalidOperationException($"License revocation failed. Failure code: {status}");
            }
        }

        /// <summary>
        /// Queries the service for a product key and returns its availableQuantity. A non-success
        /// HTTP status returns 0, so callers cannot tell a refused request from a key with nothing
        /// left. The key serves both as the Basic password and as the last path segment.
        /// </summary>
        public static int RemainingActivationCount(String productKey)
        {
            // RestSharp를 사용해서 REST API 요청을 보냄.
            var options = new RestClientOptions(TalretecSentinelCertification.EmsUrl)
            {
                Authenticator = new HttpBasicAuthenticator("pkId", productKey)
            };

            // A new RestClient is built per call from options bound to the current EmsUrl, so a
            // changed EmsUrl takes effect on the next call.
            var client = new RestClient(options);
            // The key is appended to the path as-is, so it must be safe as a URL path segment; a
            // '/' or '?' in it would change the path the request hits.
            var request = new RestRequest("/productKeys/" + productKey, Method.Get);

            // Execute is synchronous and blocks the calling thread until the response or a failure
            // arrives.
            var response = client.Execute(request);
            var content = response.Content;  // Raw content as string
            // IsSuccessStatusCode is true only for 2xx statuses; anything else, including
            // responses with no status, takes the early return.
            if (!response.IsSuccessStatusCode)
            {
                // Zero doubles as the failure value, which matches a genuine zero quantity.
                return 0;
            }
            else
            {
                // Parsing expects a JSON object at the top level; an array, empty body or non-JSON
                // text throws JsonReaderException, which is not caught here.
                JObject jsonResponse = JObject.Parse(content);
                // Indexing a missing productKey object throws NullReferenceException, and a
                // missing or null availableQuantity makes the int cast throw. For a body such as
                // {"productKey":{"availableQuantity":3}}, the method returns 3.
                int availableQuantity = (int)jsonResponse["productKey"]["availableQuantity"];
                return availableQuantity;
            }
        }

        /// <summary>
        /// Posts one activation for the product key and returns the first license key. Every
        /// failure is caught, printed to the console and turned into an empty string, so callers
        /// must test for "" rather than catch exceptions; the nullable return type is never null on
        /// any path here.
        /// </summary>
        public static async Task<string?> RegisterLicenseAsync(String productKeyId, String lockingCode, int selector)
        {
            // A fresh HttpClient per call, with headers set on this instance only, so calls do not
            // share authorization state.
            var client = new HttpClient();

            // Builds the Basic header by hand as base64 of ASCII "pkId:" plus the key. For
            // example, key ABC gives "pkId:ABC", which encodes to cGtJZDpBQkM=. Non-ASCII
            // characters in the key become '?' under ASCII encoding.
            client.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.ASCII.GetBytes("pkId:" + productKeyId)));

            // The anonymous type's property names become the JSON field names, so renaming them
            // changes the wire format. The body holds one activation ticket with index 1 and one
            // activation that carries the lock code.
            var requestBody = new
            {
                activationTickets = new
                {
                    activationTicket = new[]
                    {
                        new { activationIndex = 1, productKeyId = productKeyId }
                    }
                },
                activations = new
                {
                    activation = new[]
                    {
                        new
                        {
                            // Fixed identifiers for the asset and the host-id field; only selector
                            // and lockingCode vary per call.
                            assetId = "CLIENT_1_CRITERIA",
                            selector = selector.ToString(),
                            to = new
                            {
                                hostIdName = "CLIENT_1_INFO",
                                hostIdValue = lockingCode,
                                isEncrypted = false,
                                isRedundant = true
                            }
                        }
                    }
                }
            };

            // Newtonsoft serializes the anonymous object with its declared property names and
            // casing, for example
            // {"activationTickets":{"activationTicket":[{"activationIndex":1,...}]},...}.
            string jsonData = JsonConvert.SerializeObject(requestBody);
            // The UTF-8 encoding and application/json media type go into the request's
            // Content-Type header.
            var data = new StringContent(jsonData, Encoding.UTF8, "application/json");

            try
            {
                // The path is concatenated directly onto EmsUrl, so EmsUrl must not end with a
                // slash or the URL gains a doubled separator.
                var response = await client.PostAsync(EmsUrl + "/activations/bulkActivate", data);
                // The body is read before the status check so the error message can include the
                // server's text.
                string content = await response.Content.ReadAsStringAsync();

                // Non-2xx responses throw here, but the catch below swallows the exception, so
                // callers only see the empty-string result.
                if (!response.IsSuccessStatusCode)
                {
                    // The exception message holds the status code and the raw response body on
                    // separate lines; it reaches the console through the catch, not the caller.
                    throw new HttpRequestException($"Error: {response.StatusCode}\n{content}");
                }

                // The response must be a JSON object; anything else throws and ends in the catch.
                JObject parsed = JObject.Parse(content);

                // Takes the key of the first licenseKey of the first activation. The
                // null-forgiving operator only silences the compiler: a missing element throws
                // NullReferenceException, which the catch turns into an empty result.
                string licenseKey = parsed["activations"]["activation"][0]["licenseKeys"]["licenseKey"][0]["key"]!.ToString();

                return licenseKey;
            }
            catch (Exception ex)
            {
                // Prints the full exception, including the stack trace, to standard output as the
                // only trace of the failure.
                Console.WriteLine(ex.ToString());
            }

            // Reached only after an exception, since the success path returns inside the try.
            return "";
        }

        /// <summary>
        /// Synchronous twin of RegisterLicenseAsync with the same request body, but failures
        /// propagate. A non-2xx status throws HttpRequestException, and bad or unexpected JSON
        /// throws from parsing or indexing, so callers must catch rather than test for an empty
        /// result.
        /// </summary>
        public static String? RegisterLicense(String productKeyId, String lockingCode, int selector)
        {
            // RestSharp's HttpBasicAuthenticator produces the same pkId:key Basic header that
            // RegisterLicenseAsync builds by hand.
            var options = new RestClientOptions(TalretecSentinelCertification.EmsUrl)
            {
                Authenticator = new HttpBasicAuthenticator("pkId", productKeyId)
            };

            var client = new RestClient(options);
            // The resource has no leading slash, while the other RestSharp calls here use one;
            // RestSharp combines either form with the base URL.
            var request = new RestRequest("activations/bulkActivate", Method.Post);

            // Sets the content type explicitly, although AddJsonBody below also marks the body as
            // JSON.
            request.AddHeader("Content-Type", "application/json");

            // Must stay field-for-field identical to the body in RegisterLicenseAsync for both
            // methods to activate the same way.
            var requestBody = new
            {
                activationTickets = new
                {
                    activationTicket = new[]
                    {
                        new { activationIndex = 1, productKeyId = productKeyId }
                    }
                },
                activations = new
                {
                    activation = new[]
                    {
                        new
                        {
                            // Same fixed asset and host-id names as the async version; a change in
                            // one method needs the same change in the other.
                            assetId = "CLIENT_1_CRITERIA",
                            selector = selector.ToString(),
                            to = new
                            {
                                hostIdName = "CLIENT_1_INFO",
                                hostIdValue = lockingCode,
                                isEncrypted = false,
                                isRedundant = true
                            }
                        }
                    }
                }
            };


            // RestSharp serializes the anonymous object with its configured JSON serializer, using
            // the declared property names.
            request.AddJsonBody(requestBody);
            // Blocks until the response arrives; transport failures are reported on the response
            // object and reach the status check below.
            var response = client.Execute(request);
            var content = response.Content;  // Raw content as string
            // Anything outside 2xx throws, unlike RemainingActivationCount, which returns 0 in the
            // same case.
            if (!response.IsSuccessStatusCode)
            {
                // The raw body goes into the message so the server's error detail is not lost.
                throw new HttpRequestException($"Error: {response.StatusCode}\n{content}");
            }

            // Parse the JSON response
            JObject parsed = JObject.Parse(content!);

            // Same response path as the async version:
            // activations.activation[0].licenseKeys.licenseKey[0].key, with a missing element
            // throwing NullReferenceException.
            String licenseKey = parsed["activations"]["activation"][0]["licenseKeys"]["licenseKey"][0]["key"]!.ToString();

            // Returned as text from JToken.ToString; for a plain JSON string this is the value
            // without quotes.
            return licenseKey;
        }

        /// <summary>
        /// Asks the service to generate a permission ticket for one activation id and returns it as
        /// text. Non-2xx responses throw HttpRequestException, and a body missing the expected
        /// fields throws while indexing.
        /// </summary>
        public static String CreatePermissionTicketAPI(String productKey, String activationId)
        {
            var options = new RestClientOptions(TalretecSentinelCertification.EmsUrl)
            {
                Authenticator = new HttpBasicAuthenticator("pkId", productKey)
            };

            var client = new RestClient(options);

            // The activation id is spliced into an aId= path segment unescaped, so it must be
            // URL-path safe.
            var request = new RestRequest("/activations/aId=" + activationId + "/generatePermissionTickets", Method.Post);
            request.AddHeader("Content-Type", "application/json");

            // The POST carries no body; only the path, headers and credentials identify the
            // request.
            var response = client.Execute(request);
            var content = response.Content;  // Raw content as string
            // Failure throws, unlike RevocationTicketAPI, which reports failure as false.
            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException($"Error: {response.StatusCode}\n{content}");
            }

            // The null-forgiving operator on content only quiets the compiler; a null or non-JSON
            // body throws from Parse.
            JObject parsed = JObject.Parse(content!);
            // If permissionTicket is a JSON string the text comes back unquoted; if it is an
            // object or array, ToString returns indented JSON text instead.
            String permissionTicket = parsed["revocation"]["permissionTickets"]["permissionTicket"]!.ToString();

            return permissionTicket;
        }

        /// <summary>
        /// Submits one revocation ticket for an activation id and reports only whether the HTTP
        /// status was 2xx. The response body is ignored, so server detail on a failure is lost. The
        /// parameter is passed into the body unchanged.
        /// </summary>
        public static Boolean RevocationTicketAPI(String productKey, String activationId, String revoccationTicket)
        {
            var options = new RestClientOptions(TalretecSentinelCertification.EmsUrl)
            {
                Authenticator = new HttpBasicAuthenticator("pkId", productKey)
            };

            var client = new RestClient(options);

            // As with permission tickets, the activation id goes into the aId= segment unescaped.
            var request = new RestRequest("/activations/aId=" + activationId + "/submitRevokeProofs", Method.Post);
            request.AddHeader("Content-Type", "application/json");

            // Serializes as {"revocationTickets":{"revocationTicket":["..."]}}, an array holding
            // exactly one ticket; the trailing commas do not add elements.
            var requestBody = new
            {
                revocationTickets = new
                {
                    revocationTicket = new[] { revoccationTicket, }
                },
            };

            // The ticket text is embedded as a JSON string value, so its characters are escaped by
            // the serializer rather than sent raw.
            request.AddJsonBody(requestBody);
            var response = client.Execute(request);
            // Transport failures also land in this branch, since Execute reports them on the
            // response instead of throwing.
            if (!response.IsSuccessStatusCode) { // 200대
                return false;
            }

            // True means only an accepted HTTP status; the content of the reply is not checked.
            return true;
        }


        /// <summary>
        /// Async counterpart of CreatePermissionTicketAPI with the same URL shape and response
        /// path. It adds an Accept: application/json header, and unlike RegisterLicenseAsync it
        /// lets every exception propagate to the awaiting caller.
        /// </summary>
        public static async Task<string> CreatePermissionTicketAPIAsync(String productKey, String activationId)
        {
            // A fresh client per call, so the headers set below apply to this request only.
            var client = new HttpClient();
            // HttpClient setup
            client.DefaultRequestHeaders.Accept.Clear();
            // Clearing first leaves application/json as the only accepted media type.
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // Same hand-built Basic credentials as RegisterLicenseAsync; non-ASCII key characters
            // become '?'.
            client.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.ASCII.GetBytes("pkId:" + productKey)));

            // Send request
            HttpResponseMessage response = await client.PostAsync(EmsUrl + "/activations/aId=" + activationId + "/generatePermissionTickets", null);
            // The body is read before the status check so a failing response's text can go into
            // the exception.
            string content = await response.Content.ReadAsStringAsync();
            // Non-2xx throws HttpRequestException with the status code and body text.
            if (!response.IsSuccessStatusCode)
            {
                throw new HttpRequestException($"Error: {response.StatusCode}\n{content}");
            }
            // Expects a JSON object; other content throws JsonReaderException to the caller.
            JObject parsed = JObject.Parse(content);
            // A missing revocation, permissionTickets or permissionTicket element throws
            // NullReferenceException despite the null-forgiving operator.
            string permissionTicket = parsed["revocation"]["permissionTickets"]["permissionTicket"]!.ToString();
            return permissionTicket;
        }

        /// <summary>
        /// Maps each listed native status to a tuple of name (Item1) and description (Item2). Each
        /// instance builds its own copy because this is an instance field. Only one entry exists
        /// per value, so aliased codes such as 210007, 210077 and 210089 resolve to one fixed name.
        /// Codes outside the list, including every 510xxx persistence code such as the 510009
        /// InitLicense accepts, make the indexer throw KeyNotFoundException, so use TryGetValue for
        /// arbitrary statuses.
        /// </summary>
        public Dictionary<int, Tuple<string, string>> sntl_status_code_dict = new Dictionary<int, Tuple<string, string>>
        {
            {0, Tuple.Create("SNTL_SUCCESS", "The function executed successfully.")},
            {210001, Tuple.Create("SNTL_NO_LICENSE_GIVEN", "Generic error when a license is denied by a server. If reasons are known, more specific errors are given.")},
            {210002, Tuple.Create("SNTL_APP_UNNAMED", "Application has not been given a name.")},
            {210003, Tuple.Create("SNTL_HOST_UNKNOWN", "Failed to resolve the server host.")},
            {210004, Tuple.Create("SNTL_NO_SERVER_FILE", "Failed to figure out the license server correctly. Set environment variable LSHOST to (tilde-separated) name(s) of server(s).")},
            {210005, Tuple.Create("SNTL_NO_SERVER_RUNNING", "License server is not RUNNING.")},
            {210006, Tuple.Create("SNTL_APP_NODE_LOCKED", "Feature is not licensed to run on this machine due to server/client lock-code mismatch.")},
            {210007, Tuple.Create("SNTL_NO_KEY_TO_RETURN", "DEPRECATED - Please use SNTL_LOGIN_SESSION_NOT_FOUND")},
            {210008, Tuple.Create("SNTL_RETURN_FAILED", "Failed to return the token issued to this client application.")},
            {210009, Tuple.Create("SNTL_NO_MORE_CLIENTS", "No more clients exist for this feature.")},
            {210010, Tuple.Create("SNTL_NO_MORE_FEATURES", "No more features available on license server.")},
            {210011, Tuple.Create("SNTL_CALLING_ERROR", "Error in calling API.")},
            {210012, Tuple.Create("SNTL_INTERNAL_ERROR", "Internal error in licensing or accessing feature.")},
            {210013, Tuple.Create("SNTL_SEVERE_INTERNAL_ERROR", "Irrecoverable Internal error in licensing or accessing feature.")},
            {210014, Tuple.Create("SNTL_NO_SERVER_RESPONSE", "On the specified machine, license server is not responding. (Probable cause - network down, wrong port number, some other application on that port, etc.).")},
            {210015, Tuple.Create("SNTL_USER_EXCLUDED", "This user/machine has been excluded from accessing the feature.")},
            {210016, Tuple.Create("SNTL_UNKNOWN_SHARED_ID", "Unknown shared id.")},
            {210017, Tuple.Create("SNTL_NO_RESPONSE_TO_BROADCAST", "No server responded to client broadcast.")},
            {210018, Tuple.Create("SNTL_NO_SUCH_FEATURE", "No such feature is available on the license server.")},
            {210019, Tuple.Create("SNTL_ADD_LIC_FAILED", "Failed to add license.")},
            {210020, Tuple.Create("SNTL_DELETE_LIC_FAILED", "Failed to delete license.")},
            {210021, Tuple.Create("SNTL_LOCAL_UPDATE", "Last update was done locally.")},
            {210022, Tuple.Create("SNTL_REMOTE_UPDATE", "Last update was done by the license server.")},
            {210023, Tuple.Create("SNTL_VENDORIDMISMATCH", "1. The vendor identification of requesting application does not match with that of the application licensed by this system. 2. License of different vendor is being added to an isolated server.")},
            {210024, Tuple.Create("SNTL_MULTIPLE_VENDORID_FOUND", "Feature is licensed by multiple vendors other than your vendor.")},
            {210025, Tuple.Create("SNTL_BAD_SERVER_MESSAGE", "An error has occurred in decrypting (or decoding) a network message.")},
            {210026, Tuple.Create("SNTL_CLK_TAMP_FOUND", "Operation is denied due to clock tamper detection.")},
            {210027, Tuple.Create("SNTL_NOT_AUTHORIZED", "The specified operation is not permitted - authorization failed.")},
            {210028, Tuple.Create("SNTL_INVALID_DOMAIN", "The domain of server is different from that of client.")},
            {210034, Tuple.Create("SNTL_LOG_FILE_NAME_NOT_FOUND", "The specified log filename not found on license server.")},
            {210035, Tuple.Create("SNTL_LOG_FILE_NAME_NOT_CHANGED", "Cannot change specified log filename on license server.")},
            {210036, Tuple.Create("SNTL_FINGERPRINT_MISMATCH", "Machine's fingerprint mismatch for feature.")},
            {210037, Tuple.Create("SNTL_TRIAL_LIC_EXHAUSTED", "Trial license usage exhausted or trial days expired.")},
            {210038, Tuple.Create("SNTL_NO_UPDATES_SO_FAR", "No updates have taken place so far.")},
            {210039, Tuple.Create("SNTL_ALL_UNITS_RELEASED", "Returned all the tokens for this feature.")},
            {210040, Tuple.Create("SNTL_QUEUED_HANDLE", "The LS_HANDLE is a queued handle.")},
            {210041, Tuple.Create("SNTL_ACTIVE_HANDLE", "The LS_HANDLE is an active handle.")},
            {210042, Tuple.Create("SNTL_AMBIGUOUS_HANDLE", "The status of client handle is ambiguous.")},
            {210043, Tuple.Create("SNTL_NOMORE_QUEUE_RESOURCES", "Could not queue the client because the queue is full.")},
            {210044, Tuple.Create("SNTL_NO_SUCH_CLIENT", "No client as specified, found with the server.")},
            {210045, Tuple.Create("SNTL_CLIENT_NOT_AUTHORIZED", "Client not authorized to make the specified request.")},
            {210047, Tuple.Create("SNTL_LEADER_NOT_PRESENT", "Processing not done because current leader is not known.")},
            {210048, Tuple.Create("SNTL_SERVER_ALREADY_PRESENT", "Tried to add a server to pool which is already there.")},
            {210049, Tuple.Create("SNTL_SERVER_NOT_PRESENT", "Tried to delete a server which is not in pool currently.")},
            {210050, Tuple.Create("SNTL_FILE_OPEN_ERROR", "File can not be opened.")},
            {210051, Tuple.Create("SNTL_BAD_HOSTNAME", "Host name is either not valid or can not be resolved.")},
            {210052, Tuple.Create("SNTL_DIFF_LIB_VER", "The License Manager fails to identify the client library version.")},
            {210053, Tuple.Create("SNTL_NON_REDUNDANT_SRVR", "A non-redundant server contacted for redundant server related information.")},
            {210054, Tuple.Create("SNTL_MSG_TO_LEADER", "Message forwarded to leader license server.")},
            {210055, Tuple.Create("SNTL_CONTACT_FAILOVER_SERVER", "Update failure. May be server died or modified.")},
            {210056, Tuple.Create("SNTL_UNRESOLVED_IP_ADDRESS", "IP address given can not be resolved.")},
            {210057, Tuple.Create("SNTL_UNRESOLVED_HOSTNAME", "Hostname given is can not be resolved.")},
            {210058, Tuple.Create("SNTL_INVALID_IP_ADDRESS", "Invalid IP address format.")},
            {210059, Tuple.Create("SNTL_SERVER_FILE_SYNC", "Server is synchronizing dist table.")},
            {210060, Tuple.Create("SNTL_POOL_FULL", "Pool is already having maximum number of servers it can handle.")},
            {210061, Tuple.Create("SNTL_ONLY_SERVER", "Pool will not exist if this only server is removed.")},
            {210062, Tuple.Create("SNTL_FEATURE_INACTIVE", "The feature is inactive on the requested server.")},
            {210063, Tuple.Create("SNTL_MAJORITY_RULE_FAILURE", "The token cannot be issued because of majority rule failure.")},
            {210064, Tuple.Create("SNTL_CONF_FILE_ERROR", "Configuration file modifications failed.")},
            {210065, Tuple.Create("SNTL_NON_REDUNDANT_FEATURE", "A non-redundant feature contacted for redundant feature related operation.")},
            {210066, Tuple.Create("SNTL_NO_TRIAL_INFO", "Can not find trial usage information for given feature.")},
            {210067, Tuple.Create("SNTL_TRIAL_INFO_FAILED", "Failure in retrieving the trial usage information for the given feature.")},
            {210069, Tuple.Create("SNTL_NOT_LINKED_TO_INTEGRATED_LIBRARY", "Application is not linked to integrated library.")},
            {210070, Tuple.Create("SNTL_CLIENT_COMMUTER_CODE_DOES_NOT_EXIST", "Client commuter code does not exist.")},
            {210072, Tuple.Create("SNTL_NO_MORE_COMMUTER_CODE", "No more checked-out commuter code exists on the client.")},
            {210073, Tuple.Create("SNTL_GET_COMMUTER_INFO_FAILED", "Failed to get client commuter information.")},
            {210074, Tuple.Create("SNTL_UNABLE_TO_UNINSTALL_CLIENT_COMMUTER_CODE", "Unable to uninstall the client commuter license.")},
            {210075, Tuple.Create("SNTL_ISSUE_COMMUTER_CODE_FAILED", "Unable to issue a commuter license to client.")},
            {210076, Tuple.Create("SNTL_UNABLE_TO_ISSUE_COMM_CODE_OR_NON_COMM_LICENSE", "A non-commuter license is requested for commuter related operation.")},
            {210077, Tuple.Create("SNTL_NOT_ENOUGH_COMMUTER_KEYS_AVAILABLE", "Not enough keys are available to check out commuter code.")},
            {210078, Tuple.Create("SNTL_INVALID_INFO_FROM_CLIENT", "Invalid commuter information from client.")},
            {210079, Tuple.Create("SNTL_CLIENT_ALREADY_EXIST", "Server has already checked out one commuter code for this client.")},
            {210081, Tuple.Create("SNTL_COMMUTER_CODE_ALREADY_EXIST", "Client has already had commuter code with this feature version.")},
            {210082, Tuple.Create("SNTL_SERVER_SYNC_IN_PROGRESS", "Redundant server synchronization in progress, not an error.")},
            {210083, Tuple.Create("SNTL_REMOTE_CHECKOUT", "This commuter license is checked out remotely, so it cannot be checked-in.")},
            {210084, Tuple.Create("SNTL_UNABLE_TO_INSTALL_COMMUTER_CODE", "Unable to install commuter code.")},
            {210085, Tuple.Create("SNTL_UNABLE_TO_GET_MACHINE_ID_STRING", "Failed to get locking code string.")},
            {210086, Tuple.Create("SNTL_INVALID_MACHINEID_STR", "Invalid locking code string.")},
            {210087, Tuple.Create("SNTL_EXCEEDS_LICENSE_LIFE", "Commuter code expiration is greater than license itself.")},
            {210088, Tuple.Create("SNTL_TERMINAL_SERVER_FOUND", "A terminal server session was found.")},
            {210089, Tuple.Create("SNTL_INAPPROPRIATE_LIBRARY", "The feature is not supported in the Net-Only mode of library.")},
            {210090, Tuple.Create("SNTL_INVALID_FILETYPE", "The specified file type is not supported.")},
            {210091, Tuple.Create("SNTL_NOT_SUPPORTED", "The requested operation is not supported on this license server.")},
            {210092, Tuple.Create("SNTL_INVALID_LICENSE", "License string is invalid.")},
            {210093, Tuple.Create("SNTL_DUPLICATE_LICENSE", "License string is duplicate and already available on the server.")},
            {210097, Tuple.Create("SNTL_CANNOT_DELETE_UPGRADED_LIC", "Deletion of upgraded feature/license is not allowed.")},
            {210098, Tuple.Create("SNTL_UPGRADE_NOT_ALLOWED", "License upgrade feature is not allowed for redundant licenses, commuter licenses and trial licenses.")},
            {210099, Tuple.Create("SNTL_FEATURE_MARKED_FOR_DELETION", "This feature is already marked for check-in.")},
            {210102, Tuple.Create("SNTL_NETWORK_SRVR", "A network server is contacted for standalone related information.")},
            {210103, Tuple.Create("SNTL_PERPETUAL_OR_REPOSITORY_LICENSE", "The contacted feature is a Perpetual/Repository License.")},
            {210104, Tuple.Create("SNTL_COMMUTER_CHECKOUT", "A commuter token has already been checked out for this license.")},
            {210105, Tuple.Create("SNTL_REVOKE_ERR_NO_FEATURE", "License with given feature/version is either not available on the server or belongs to a different vendor.")},
            {210106, Tuple.Create("SNTL_REVOKE_ERR_CORRUPT_MESSAGE", "The message received by the server was corrupted.")},
            {210107, Tuple.Create("SNTL_REVOKE_ERR_OUT_VALID_RANGE", "The received number of licenses to revoke out of range.")},
            {210108, Tuple.Create("SNTL_REVOKE_ERR_MD5_PLUGIN_LOAD_FAIL", "Error loading the MD5 plugin DLL at the server.")},
            {210109, Tuple.Create("SNTL_REVOKE_ERR_MD5_PLUGIN_EXEC_FAIL", "Error in executing the authentication plugin.")},
            {210110, Tuple.Create("SNTL_REVOKE_ERR_INSUFFICIENT_FEATURE_LICENSES", "This feature has less number of total licenses.")},
            {210111, Tuple.Create("SNTL_REVOKE_ERR_INSUFFICIENT_DEFAULT_GROUP", "Default group does not has sufficient licenses, reconfigure your user.")},
            {210112, Tuple.Create("SNTL_REVOKE_ERR_INSUFFICIENT_FREE_IN_DEFAULT", "Currently required number of licenses are not free for revoke in the default group.")},
            {210113, Tuple.Create("SNTL_REVOKE_ERR_INVALID_SESSION_ID", "Invalid SessionID sent by the client in packet.")},
            {210114, Tuple.Create("SNTL_REVOKE_ERR_INVALID_PASSWORD", "Invalid password for revocation.")},
            {210115, Tuple.Create("SNTL_REVOKE_ERR_INTERNAL_SERVER", "Revocation failed due to internal server error.")},
            {210116, Tuple.Create("SNTL_REVOKE_ERR_INFINITE_GRP_DIST", "Infinite revoke not possible with enabled group distribution.")},
            {210117, Tuple.Create("SNTL_REVOKE_ERR_INFINITE_LIC_IN_USE", "All licenses must be free for infinite revocation.")},
            {210118, Tuple.Create("SNTL_REVOKE_ERR_INFINITE_LIC_FINITE_REQ", "License has infinite keys. Only infinite license revocation request is allowed for this license.")},
            {210119, Tuple.Create("SNTL_REVOKE_ERR_TICKET_GENERATION", "Permission Ticket generation for revoke license failed.")},
            {210120, Tuple.Create("SNTL_REVOKE_ERR_CODGEN_VERSION_UNSUPPORTED", "Revocation feature is not supported for the specified license version.")},
            {210121, Tuple.Create("SNTL_REVOKE_ERR_RDNT_LIC_UNSUPPORED", "Revocation feature is not supported for redundant licenses.")},
            {210123, Tuple.Create("SNTL_REVOKE_ERR_UNEXPECTED_AUTH_CHLG_PKT", "Unexpected challenge packet received from server.")},
            {210124, Tuple.Create("SNTL_REVOKE_ERR_TRIAL_LIC_UNSUPPORED", "Revocation feature is not supported for trial licenses.")},
            {210125, Tuple.Create("SNTL_REQUIRED_LOCK_FIELDS_NOT_FOUND", "Not all required lock selectors are available.")},
            {210126, Tuple.Create("SNTL_NOT_ENOUGH_LOCK_FIELDS", "Total lock selectors available is less than minimum number.")},
            {210127, Tuple.Create("SNTL_REMOTECHECKOUT_NOT_ALLOWED_PERPETUAL_OR_REPOSITORY", "Remote checkout is not allowed for perpetual and repository licenses.")},
            {210128, Tuple.Create("SNTL_GRACE_LIC_INSTALL_FAIL", "Installation of grace license on client machine failed.")},
            {210129, Tuple.Create("SNTL_NOT_SUPPORTED_IN_NONET_LIBRARY_OR_MODE", "The feature is not supported in the No-Net lib/mode of the server.")},
            {210130, Tuple.Create("SNTL_NO_ACTIVE_HANDLE", "No active client handle exists.")},
            {210131, Tuple.Create("SNTL_LIBRARY_NOT_INITIALIZED", "Library is not in initialized state.")},
            {210132, Tuple.Create("SNTL_LIBRARY_ALREADY_INITIALIZED", "Library is already in initialized state.")},
            {210133, Tuple.Create("SNTL_RESOURCE_LOCK_FAILURE", "Fail to acquire API lock. API call should be re-tried on receiving this error.")},
            {210134, Tuple.Create("SNTL_INSTALL_STORE_NOT_SET", "No install location is set.")},
            {210135, Tuple.Create("SNTL_NO_MORE_LICENSE_STORES", "No more license stores.")},
            {210136, Tuple.Create("SNTL_NO_SUCH_LICENSE_STORE", "No such license store.")},
            {210137, Tuple.Create("SNTL_LICENSE_STORE_FULL", "License store is full.")},
            {210138, Tuple.Create("SNTL_STORE_SIZE_TOO_SMALL", "Specified size of store is too small.")},
            {210139, Tuple.Create("SNTL_NO_MORE_LICENSES", "No more licenses.")},
            {210140, Tuple.Create("SNTL_NO_SUCH_LICENSE", "No license found with the specified feature/version/hash.")},
            {210141, Tuple.Create("SNTL_LICENSE_IN_USE", "License is in use and have active clients.")},
            {210142, Tuple.Create("SNTL_SET_LICENSE_PRECEDENCE_FAILED", "Failure in setting the precedence for the specified trial license.")},
            {210143, Tuple.Create("SNTL_STORE_ACCESS_ERROR", "Failure in accessing the license or persistence store.")},
            {210144, Tuple.Create("SNTL_STORE_DATA_INCONSISTENT", "Corruption in store.")},
            {210145, Tuple.Create("SNTL_STORE_OPEN_ERROR", "Unable to create/open the store.")},
            {210146, Tuple.Create("SNTL_LICENSE_STORE_QUERY_FAILED", "License store query failed.")},
            {210147, Tuple.Create("SNTL_LOCK_SELECTOR_INVALID", "Specified lock selector is not valid.")},
            {210148, Tuple.Create("SNTL_LOCK_CODE_NOT_SUPPORTED", "The specified locking code is not supported.")},
            {210149, Tuple.Create("SNTL_LOCK_CODE_VER_INVALID", "Invalid lock code version.")},
            {210150, Tuple.Create("SNTL_LOCK_CODE_INVALID", "Invalid lock code.")},
            {210151, Tuple.Create("SNTL_NO_AVAILABLE_MACHINE_ID", "No available fingerprint for specified lock selector.")},
            {210152, Tuple.Create("SNTL_CODE_GENERATOR_LIBRARY_FAILED", "Code generator library initialization failed.")},
            {210153, Tuple.Create("SNTL_TRIAL_LIC_DATA_ACCESS_ERROR", "The specified trial feature is not accessible.")},
            {210154, Tuple.Create("SNTL_TRIAL_LIC_DATA_INCONSISTENT", "Trial License data inconsistent for this feature.")},
            {210155, Tuple.Create("SNTL_TRIAL_LIC_DATE_RESTRICTED", "Trial license date restriction error for this feature.")},
            {210156, Tuple.Create("SNTL_TRIAL_LIC_NOT_ACTIVATED", "A disabled trial license is requested.")},
            {210157, Tuple.Create("SNTL_CALL_SEQUENCE_ERROR", "Failure in calling sequence of the API.")},
            {210158, Tuple.Create("SNTL_RECORD_NOT_FOUND", "Specified record doesn't exit in the store.")},
            {210159, Tuple.Create("SNTL_NO_MORE_RECORDS", "No more record available in the store.")},
            {210160, Tuple.Create("SNTL_LICENSE_NOT_PROCESSED", "The license was not processed in the specified operation.")},
            {210161, Tuple.Create("SNTL_CONFIGURATION_NOT_ALLOWED", "Given configuration is not allowed.")},
            {210162, Tuple.Create("SNTL_EXCEEDS_MAX_SIZE", "Value exceeds the maximum size for the field.")},
            {210163, Tuple.Create("SNTL_VALUE_OUT_OF_RANGE", "Value specified is not within the valid range.")},
            {210164, Tuple.Create("SNTL_PERSISTENCE_CONFIGURATION_ERROR", "A user without administrator privileges called the VLSinitialize API when persistence is not initialized on the system.")},
            {210165, Tuple.Create("SNTL_NONET_LIBRARY", "A network request is made to the standalone library.")},
            {210166, Tuple.Create("SNTL_STORE_ALREADY_EXISTS", "The store with specified name already exists.")},
            {210167, Tuple.Create("SNTL_BACKUP_CONFIGURATION_ERROR", "Failure in specifying the backup information correctly.")},
            {210168, Tuple.Create("SNTL_RECORD_CORRUPT", "Record in license/trial/revocation store is corrupt.")},
            {210169, Tuple.Create("SNTL_LICENSE_RECORD_EMPTY", "Specified record in license store is empty.")},
            {210170, Tuple.Create("SNTL_SAVE_LICENSE_FILE_WRITE_ERROR", "Failure in writing to file in save license API.")},
            {210171, Tuple.Create("SNTL_SAVE_LICENSE_FILE_ALREADY_EXISTS", "File already exists in save license API.")},
            {210172, Tuple.Create("SNTL_PERSISTENCE_STORE_FULL", "Persistence store is full.")},
            {210173, Tuple.Create("SNTL_CLEAN_REPAIR_NOT_REQUIRED", "Cleaning is not required on the current store as it is already in good state.")},
            {210174, Tuple.Create("SNTL_CLEAN_REPAIR_ATTEMPTED", "Cleaning attempted more than twice on the same persistence context object.")},
            {210175, Tuple.Create("SNTL_CLEAN_NOT_RECOVERABLE", "Persistence store is un-recoverable when repairing/cleaning is tried.")},
            {210176, Tuple.Create("SNTL_CLEAN_WRONG_FILE", "Persistence store is not relevant.")},
            {210177, Tuple.Create("SNTL_CLEAN_REPAIR_FAIL", "Unable to clean/repair.")},
            {210178, Tuple.Create("SNTL_CLEAN_REPAIR_COMPLETE_LOSS", "All data is lost in cleaning, i.e. no recovery.")},
            {210179, Tuple.Create("SNTL_CLEAN_REPAIR_WITH_LOSS", "Partial recovery taken place on cleaning.")},
            {210180, Tuple.Create("SNTL_LICENSE_NOT_LOCKED", "License is not client locked.")},
            {210181, Tuple.Create("SNTL_LICENSE_NOT_EXPIRED_AND_HAS_VALID_LOCK_CODE", "License has not expired and has valid lock code or is unlocked.")},
            {210182, Tuple.Create("SNTL_LOCK_CODE_MISMATCH", "Mismatch between the specified lock code.")},
            {210183, Tuple.Create("SNTL_HANDLER_ALREADY_REGISTERED", "Handler function is already registered.")},
            {210184, Tuple.Create("SNTL_NON_TRIAL_LICENSE", "Specified license is not a trial one.")},
            {210185, Tuple.Create("SNTL_ADD_LIC_CANCELLED_BY_USER", "License addition cancelled by callback.")},
            {210186, Tuple.Create("SNTL_NO_UPDATE_REQUIRED", "Neither any active handle nor any pending cache update exists.")},
            {210187, Tuple.Create("SNTL_LICENSE_ALREADY_REVOKED", "This license has already been revoked.")},
            {210188, Tuple.Create("SNTL_LICENSE_START_DATE_NOT_REACHED", "License start date not yet reached.")},
            {210193, Tuple.Create("SNTL_REHOST_BUFFER_TOO_SMALL", "Buffer too small.")},
            {210194, Tuple.Create("SNTL_REHOST_BUFFER_TOO_SMALL_UNEXPECTED", "Buffer too small, it must not happen.")},
            {210195, Tuple.Create("SNTL_REHOST_PARAMETERS_ERROR", "Invalid rehost parameters.")},
            {210196, Tuple.Create("SNTL_REHOST_UNSUPPORTED_ALGO", "Algorithm not supported.")},
            {210197, Tuple.Create("SNTL_REHOST_INVALID_DATA_FORMAT", "Invalid tlv data format.")},
            {210198, Tuple.Create("SNTL_REHOST_INVALID_REQUEST_DATA", "Invalid rehost request data.")},
            {210199, Tuple.Create("SNTL_REHOST_UNSUPPORTED_OPERATION_TYPE", "Operation type not supported.")},
            {210200, Tuple.Create("SNTL_REHOST_ALLOCATE_MEMORY_FAILURE", "Memory allocation failure.")},
            {210201, Tuple.Create("SNTL_REHOST_TAG_NOT_FOUND", "Tag can not be found in tlv.")},
            {210202, Tuple.Create("SNTL_REHOST_DIFFERENT_LOCK_INFO", "Lock code mismatching.")},
            {210203, Tuple.Create("SNTL_REHOST_LICENSE_IN_USE", "License to be revoked is in use, can not be revoked.")},
            {210204, Tuple.Create("SNTL_REHOST_UNEXPECTED_ERROR", "Something unexpected has occurred.")},
            {210205, Tuple.Create("SNTL_REHOST_HAVE_BEEN_REVOKED_BEFORE", "The license has already been revoked.")},
            {210206, Tuple.Create("SNTL_REHOST_REVOKE_OVER_TOTAL", "Revocation request exceeds the available limit.")},
            {210207, Tuple.Create("SNTL_REHOST_LICENSE_EXIST", "License already exists.")},
            {210208, Tuple.Create("SNTL_REHOST_CANCELED_BY_USER", "Revoke option was cancelled by the user.")},
            {210209, Tuple.Create("SNTL_REHOST_STATUS_NOT_DEFINED", "Rehost status is not defined.")},
            {210210, Tuple.Create("SNTL_GRACE_CODE_LENGTH_OVERFLOW_ERROR", "Grace code length exceeds maximum limit.")},
            {210211, Tuple.Create("SNTL_ERROR_NO_MORE_FINGERPRINT_VALUE", "No more fingerprint information is available.")},
            {210212, Tuple.Create("SNTL_ERROR_FINGERPRINT_NOT_FOUND", "No more fingerprint information is available on specified index.")},
            {210213, Tuple.Create("SNTL_LICENSE_DELETION_NOT_ALLOWED", "License deletion is not supported for grace licenses, redundant licenses and checked out licenses.")},
            {210215, Tuple.Create("SNTL_EXPIRED_COMMUTER_CODE", "Commuter code is expired.")},
            {210216, Tuple.Create("SNTL_COMMUTER_CODE_DATE_RESTRICTED", "Commuter code start date is not reached.")},
            {210217, Tuple.Create("SNTL_NEW_RECORD_FOUND", "If the limit value has been updated by any other process after the current process has retrieved the limit value.")},
            {210218, Tuple.Create("SNTL_NO_RECORDS_FOUND", "No records for the limit in the database.")},
            {210219, Tuple.Create("SNTL_OPERATION_NOT_SUCCESSFUL", "The requested operation failed for any other reason.")},
            {210220, Tuple.Create("SNTL_ERROR_READING_SERVER_CONFIG_FILE", "Included for restricting commuter checkout to primary leader server.")},
            {210221, Tuple.Create("SNTL_CHECKOUT_NOT_ALLOWED_FROM_NONPRIMARY_LEADER", "Licenses can't be checked out only from the primary License Manager.")},
            {210222, Tuple.Create("SNTL_REHOST_LIC_VERSION_NOT_SUPPORTED", "Standalone revocation is supported for V11 licenses only.")},
            {210223, Tuple.Create("SNTL_USAGE_FILE_TAMPERED", "The usage log file is tampered.")},
            {210224, Tuple.Create("SNTL_NO_MATCH_FOUND", "The matching record is not found in the usage log file.")},
            {210225, Tuple.Create("SNTL_INVALID_TCPIP_VERSION", "TCPIP protocol version specified for client library is incorrect.")},
            {210226, Tuple.Create("SNTL_VIRTUAL_MACHINE_IS_DETECTED", "The License Manager is being run on a virtual machine.")},
            {210227, Tuple.Create("SNTL_GRACE_LIC_TIME_TAMPER_INIT_FAIL", "The system initialization failed for a grace license.")},
            {210228, Tuple.Create("SNTL_REVOKE_LIC_DATA_INCONSISTENT", "Persistence is either corrupt or doesn't exist.")},
            {210229, Tuple.Create("SNTL_TOO_MANY_OPERATIONS_IN_SINGLE_PT", "Permission ticket size is more than supported length, operations should be reduced from PT.")},
            {210230, Tuple.Create("SNTL_PT_ALREADY_EXECUTED_FOR_THIS_OPERATION", "Permission ticket operation already executed on the server.")},
            {210231, Tuple.Create("SNTL_PT_VENDOR_ID_MISMATCH", "Vendor ID mismatch of permission ticket.")},
            {210232, Tuple.Create("SNTL_REVOKE_EXPIRED_LIC_FOUND", "Expired License can not be added or revoked.")},
            {210233, Tuple.Create("SNTL_COMMUTER_CHECKOUT_NOT_ALLOWED", "Commuter code checkout not allowed for this feature.")},
            {210234, Tuple.Create("SNTL_RDP_SESSION_FOUND", "Application can not run on Remote desktop session.")},
            {210235, Tuple.Create("SNTL_NOT_ENOUGH_COMMUTER_KEYS_FOR_DURATION", "Not enough keys are available to check out commuter code for given duration.")},
            {210236, Tuple.Create("SNTL_REHOST_UNSUPPORTED_PT_VERSION", "Old permission tickets are not supported in new network revocation.")},
            {210237, Tuple.Create("SNTL_DEFERRED_REVOCATION_SUCCESS", "A deferred revocation has been performed successfully.")},
            {210238, Tuple.Create("SNTL_LIC_ALREADY_SCHEDULED_FOR_DEFERRED_REVOKE", "A deferred revocation request has already been executed for this license.")},
            {210239, Tuple.Create("SNTL_OPERATION_NOT_ALLOWED_AFTER_DEFERRED_REVOCATION", "Commuter checkout and repository request not allowed after deferred revocation operation is performed on a feature-version.")},
            {210240, Tuple.Create("SNTL_DEFERRED_REVOCATION_NOT_ALLOWED", "Deferred revocation is not allowed in case commuter keys already issued against the feature-version or repository license is already requested.")},
            {210241, Tuple.Create("SNTL_USAGE_LOG_BACKUP_DISABLED", "Logging backup disabled because '-x' option is specified at LM server startup.")},
            {210242, Tuple.Create("SNTL_COMMUTER_DATA_INCONSISTENT", "Either persistence is corrupted or doesn't exist.")},
            {210243, Tuple.Create("SNTL_NON_INTENDED_SERVER_CONTACTED", "For vendor isolation - client not communicating with intended server.")},
            {210244, Tuple.Create("SNTL_OPERATION_ONLY_ALLOWED_ON_LEADER_SERVER", "Operation is not permitted on the follower server.")},
            {210245, Tuple.Create("SNTL_LICENSE_UPGRADE_DENIED", "Insufficient tokens available at server to increase during license update.")},
            {210248, Tuple.Create("SNTL_LOWER_SIGNING_KEYINDEX_IN_LIC", "The signing key index of the requested license is lower than the one sent by the client.")},
            {210250, Tuple.Create("SNTL_INCOMPATIBLE_COMMUTER_CODE", "The feature being returned was commuted by different mechanism.")},
            {210251, Tuple.Create("SNTL_COMMUTER_CODE_TOO_OLD", "The latest commuter code is already installed.")},
            {210252, Tuple.Create("SNTL_LEASE_LICENSE_CANCELLED", "The lease license was cancelled.")},
            {210253, Tuple.Create("SNTL_LEASE_INPROGRESS", "A lease license operation is in progress.")},
            {210254, Tuple.Create("SNTL_CANCELLED_FROM_CLIENT", "The operation was cancelled from the client.")},
            {210255, Tuple.Create("SNTL_SCC_COMMUNICATION_FAILED", "Communication with SCC failed.")},
            {210256, Tuple.Create("SNTL_ZOMBIE_LOGIN_SESSION", "Input handle is associated to zombie session and is invalid to use in this API")},
            {210257, Tuple.Create("SNTL_USER_SESSION_TERMINATED", "User session terminated")},
            {210258, Tuple.Create("SNTL_SCC_MACHINE_FINGERPRINT_CHANGED", "Either fingerprint friendly name has been used before or machine fingerprint has changed.")},
            {210259, Tuple.Create("SNTL_SCC_MACHINE_NOT_FOUND", "Fingerprint friendly name does not exist on SCC.")},
            {210260, Tuple.Create("SNTL_SCC_CUSTOMER_NOT_FOUND", "Customer does not exist on SCC.")},
            {210261, Tuple.Create("SNTL_NONCLOUD_LIC_ADDED_ON_CLOUD_LM", "Non Cloud license added on cloud lm")},
            {210262, Tuple.Create("SNTL_NOT_SUPPORTED_IN_CLOUDLM_MODE", "The feature is not supported in the cloudlm mode.")},
            {210263, Tuple.Create("SNTL_CLOUDLM_MODE_NOT_SUPPORTED_IN_NONSCP_LIBRARY", "cloudlm mode is not supported in non-scp integrated library.")},
            {210264, Tuple.Create("SNTL_CLOCK_SKEW_ERROR", "Clock of client machine is skewed.")},
            {214097, Tuple.Create("SNTL_INVALID_LOGIN_SESSION", "Invalid Login Session.")},
            {214098, Tuple.Create("SNTL_INSUFFICIENTUNITS", "Not enough licensing resources are available to satisfy the request.")},
            {214099, Tuple.Create("SNTL_LICENSESYSNOTAVAILABLE", "No licensing system could be found with which to perform the function invoked.")},
            {214100, Tuple.Create("SNTL_LICENSETERMINATED", "The licensing system has determined that the resources used to satisfy a previous request are no longer granted to the calling application.")},
            {214101, Tuple.Create("SNTL_NOAUTHORIZATIONAVAILABLE", "The licensing system has no licensing resources that could satisfy the request.")},
            {214102, Tuple.Create("SNTL_NOLICENSESAVAILABLE", "All licensing tokens for the specified feature are already in use.")},
            {214103, Tuple.Create("SNTL_NORESOURCES", "Insufficient resources (such as memory) are available to complete the request.")},
            {214104, Tuple.Create("SNTL_NO_NETWORK", "The network is unavailable.")},
            {214105, Tuple.Create("SNTL_NO_MSG_TEXT", "A warning occurred while looking up an error message string for the LSGetMessage() function.")},
            {214106, Tuple.Create("SNTL_UNKNOWN_STATUS", "An unrecognised status code was passed into the LSGetMessage() function.")},
            {214107, Tuple.Create("SNTL_BAD_INDEX", "An invalid index has been specified.")},
            {214108, Tuple.Create("SNTL_NO_MORE_UNITS", "No more units are available.")},
            {214109, Tuple.Create("SNTL_LICENSE_EXPIRED", "Feature cannot run any more because the license expiration date has reached.")},
            {214110, Tuple.Create("SNTL_BUFFER_TOO_SMALL", "Input buffer is too small, need a bigger buffer.")},
            {214111, Tuple.Create("SNTL_NO_SUCCESS", "Failed in performing the requisite operation.")},
            {214112, Tuple.Create("SNTL_GRACE_EXPIRED", "Grace Days have been used up.")},
            {214113, Tuple.Create("SNTL_GRACE_INVALID_STATE", "Unexpected state of Grace License.")},
            {214114, Tuple.Create("SNTL_GRACE_HOURS_EXHAUSTED", "Grace Hours have been used up.")},
            {214115, Tuple.Create("SNTL_INSUFFICIENTUNITS_ON_FOLLOWER", "Licensing system could not locate enough available licensing resources on the follower server.")},
            {220001, Tuple.Create("SNTL_INVALID_APP_CONTEXT", "Invalid Application Context.")},
            {220002, Tuple.Create("SNTL_INVALID_ATTR_KEY", "Invalid Attribute Key.")},
            {220003, Tuple.Create("SNTL_INVALID_ATTR_VALUE", "Invalid Attribute Value.")},
            {220004, Tuple.Create("SNTL_DEPRECATED_ATTR", "Attribute Deprecated.")},
            {220005, Tuple.Create("SNTL_ACTIVE_LOGIN_SESSION_EXIST", "Active Login Session Exist Value.")}
        };
    }
}
