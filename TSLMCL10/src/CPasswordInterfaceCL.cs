/*
 * Wraps one native password-interface object behind a disposable managed class. The constructor
 * gets the native pointer from TSLMCL10Dll, every query passes that pointer back to the same
 * library, and Dispose or the finalizer releases it once. License queries turn the integer result
 * of checkLisence into a bool, treating any nonzero value as true. The authentication-type queries
 * and the version dialog each call checkLisence with -1, -1 before making their own native call.
 */
using System;
using System.Runtime.InteropServices;

namespace TSLMCL10
{
    public partial class CPasswordInterfaceCL : IDisposable
    {
        /// <summary>
        /// Values run from 0 to 100 in descending declaration order, and PWI_PN_MAXCOUNT is one
        /// past the highest code, 99. IsPremiumMember passes PWI_PN_MAXCOUNT to checkLisence as if
        /// it were a product code.
        /// </summary>
        public enum ProductCode
        {
            PWI_PN_MAXCOUNT = 100,
            PWI_PN_ONLINEFILLER10 = 99,
            PWI_PN_ONLINEFILLER09 = 98,
            PWI_PN_ONLINEFILLER08 = 97,
            PWI_PN_ONLINEFILLER07 = 96,
            PWI_PN_ONLINEFILLER06 = 95,
            PWI_PN_ONLINEFILLER05 = 94,
            PWI_PN_ONLINEFILLER04 = 93,
            PWI_PN_ONLINEFILLER03 = 92,
            PWI_PN_ONLINEFILLER02 = 91,
            PWI_PN_ONLINEFILLER01 = 90,
            PWI_PN_ONLINELICENSE20 = 89,
            PWI_PN_ONLINELICENSE19 = 88,
            PWI_PN_ONLINELICENSE18 = 87,
            PWI_PN_ONLINELICENSE17 = 86,
            PWI_PN_ONLINELICENSE16 = 85,
            PWI_PN_ONLINELICENSE15 = 84,
            PWI_PN_ONLINELICENSE14 = 83,
            PWI_PN_ONLINELICENSE13 = 82,
            PWI_PN_ONLINELICENSE12 = 81,
            PWI_PN_ONLINELICENSE11 = 80,
            PWI_PN_ONLINELICENSE10 = 79,
            PWI_PN_ONLINELICENSE09 = 78,
            PWI_PN_ONLINELICENSE08 = 77,
            PWI_PN_ONLINELICENSE07 = 76,
            PWI_PN_ONLINELICENSE06 = 75,
            PWI_PN_ONLINELICENSE05 = 74,
            PWI_PN_ONLINELICENSE04 = 73,
            PWI_PN_ONLINE_MITUMORIL = 72,
            PWI_PN_ONLINE_AUTOPERS = 71,
            PWI_PN_ONLINE_PERSTOOL = 70,
            PWI_PN_PREMIUMPLUS20 = 69,
            PWI_PN_PREMIUMPLUS19 = 68,
            PWI_PN_PREMIUMPLUS18 = 67,
            PWI_PN_PREMIUMPLUS17 = 66,
            PWI_PN_PREMIUMPLUS16 = 65,
            PWI_PN_PREMIUMPLUS15 = 64,
            PWI_PN_PREMIUMPLUS14 = 63,
            PWI_PN_PREMIUMPLUS13 = 62,
            PWI_PN_PREMIUMPLUS12 = 61,
            PWI_PN_PREMIUMPLUS11 = 60,
            PWI_PN_PREMIUMPLUS10 = 59,
            PWI_PN_PREMIUMPLUS09 = 58,
            PWI_PN_PREMIUMPLUS08 = 57,
            PWI_PN_PREMIUMPLUS07 = 56,
            PWI_PN_PREMIUMPLUS06 = 55,
            PWI_PN_PREMIUMPLUS05 = 54,
            PWI_PN_PREMIUMPLUS04 = 53,
            PWI_PN_PREMIUMPLUS03 = 52,
            PWI_PN_PREMIUMPLUS02 = 51,
            PWI_PN_PREMIUMPLUS01 = 50,
            PWI_PN_FILLER22 = 49,
            PWI_PN_FILLER21 = 48,
            PWI_PN_FILLER20 = 47,
            PWI_PN_FILLER19 = 46,
            PWI_PN_FILLER18 = 45,
            PWI_PN_FILLER17 = 44,
            PWI_PN_FILLER16 = 43,
            PWI_PN_FILLER15 = 42,
            PWI_PN_FILLER14 = 41,
            PWI_PN_FILLER13 = 40,
            PWI_PN_FILLER12 = 39,
            PWI_PN_FILLER11 = 38,
            PWI_PN_FILLER10 = 37,
            PWI_PN_FILLER09 = 36,
            PWI_PN_FILLER08 = 35,
            PWI_PN_FILLER07 = 34,
            PWI_PN_FILLER06 = 33,
            PWI_PN_FILLER05 = 32,
            PWI_PN_FILLER04 = 31,
            PWI_PN_FILLER03 = 30,
            PWI_PN_FILLER02 = 29,
            PWI_PN_FILLER01 = 28,
            PWI_PN_USBONFILLER07 = 27,
            PWI_PN_USBONFILLER06 = 26,
            PWI_PN_USBONFILLER05 = 25,
            PWI_PN_USBONFILLER04 = 24,
            PWI_PN_USBONFILLER03 = 23,
            PWI_PN_KMEWPERS = 22,
            PWI_PN_THEEIGYOUMITUMORIEX = 21,
            PWI_PN_TOSTEMEX = 20,
            PWI_PN_KANDOUMITSUMORI = 19,
            PWI_PN_KANDOUDB = 18,
            PWI_PN_CANDO = 17,
            PWI_PN_PPORTKOKYAKU = 16,
            PWI_PN_NIKKENPACK = 15,
            PWI_PN_THEMANTIONREFORM = 14,
            PWI_PN_THEKOUTEIKANRI = 13,
            PWI_PN_THEKOKYAKUKANRI = 12,
            PWI_PN_THEKANKIKEISAN = 11,
            PWI_PN_THETAISHINSINDAN = 10,
            PWI_PN_THESEINOUHYOUKA = 9,
            PWI_PN_THEKAITAIMITUMORI = 8,
            PWI_PN_THEDAIKUTEMA = 7,
            PWI_PN_THEEIGYOUMITUMORI = 6,
            PWI_PN_THEJYUUTAKUMOKEI = 5,
            PWI_PN_RADIOSITY = 4,
            PWI_PN_ARCHIMASTER = 3,
            PWI_PN_PLANNERCAD = 2,
            PWI_PN_PLANNEREX = 1,
            PWI_PN_THEPLANNER = 0,
        }
        /// <summary>
        /// Implicit numbering gives ERROR 0, USB 1, ONLINE 2 and MAXCOUNT 3, and the Is...Auth
        /// methods compare getAuthenticationType's result against these integers.
        /// </summary>
        public enum AuthType
        {
            TSLM_TYPE_ERROR=0,
            TSLM_TYPE_USB,
            TSLM_TYPE_ONLINE,
            TSLM_TYPE_MAXCOUNT
        }
        /// <summary>
        /// Native object owned by this instance; the constructor sets it and it is cleared to null
        /// once released.
        /// </summary>
        private unsafe CPassWordInterface* m_pCore;

        public unsafe CPasswordInterfaceCL()
        {
            m_pCore = TSLMCL10Dll.createPassWordInterface();
        }

        ~CPasswordInterfaceCL()
        {
            Dispose(false);
        }

        /// <summary>
        /// Dispose calls this with true and the finalizer calls it with false, and both paths free
        /// the native object the same way. The null check plus the reset make any later call do
        /// nothing.
        /// </summary>
        protected virtual unsafe void Dispose(bool disposing)
        {
            if (m_pCore != null)
            {
                TSLMCL10Dll.deletePassWordInterface(m_pCore);
                m_pCore = null;
            }
        }
        /// <summary>
        /// nType and nVersion are passed through unchanged, so callers can supply ProductCode
        /// values cast to int for nType.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CheckLisence(int nType, int nVersion)
        {
            // Any nonzero result counts as licensed, so a return of 2 yields true and only 0
            // yields false.
            if (TSLMCL10Dll.checkLisence(m_pCore, nType, nVersion) == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsPremiumMember()
        {
            if (TSLMCL10Dll.checkLisence(m_pCore, (int)ProductCode.PWI_PN_MAXCOUNT, 0) == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsUpgradeLicense()
        {
            // Checks two premium-plus codes, 52 and 56. The result is false only when both counts
            // are 0, so counts of 0 and 3 give true.
            int nCount = TSLMCL10Dll.checkLisence(m_pCore, (int)ProductCode.PWI_PN_PREMIUMPLUS03, 0);
            int nCount2 = TSLMCL10Dll.checkLisence(m_pCore, (int)ProductCode.PWI_PN_PREMIUMPLUS07, 0);
            if (nCount == 0 && nCount2 == 0)
            {
                return false;
            }
            return true;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsOnlineAuth()
        {
            // The result of this check is discarded, and it runs before the type is read so that
            // getAuthenticationType follows a license check. The same pair of calls appears in
            // IsUSBAuth, IsAuthError and VersionDialog.
            TSLMCL10Dll.checkLisence(m_pCore, -1, -1);
            return (TSLMCL10Dll.getAuthenticationType(m_pCore) == (int)AuthType.TSLM_TYPE_ONLINE);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsUSBAuth()
        {
            TSLMCL10Dll.checkLisence(m_pCore, -1, -1);
            return (TSLMCL10Dll.getAuthenticationType(m_pCore) == (int)AuthType.TSLM_TYPE_USB);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsAuthError()
        {
            TSLMCL10Dll.checkLisence(m_pCore, -1, -1);
            // TSLM_TYPE_ERROR is 0, so a native result of 0 makes this true.
            return (TSLMCL10Dll.getAuthenticationType(m_pCore) == (int)AuthType.TSLM_TYPE_ERROR);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool VersionDialog(int nType)
        {
            TSLMCL10Dll.checkLisence(m_pCore, -1, -1);
            TSLMCL10Dll.VersionDialog(m_pCore, nType);
            // Returns true whatever the dialog call does, and no native result is read.
            return true;
        }
        /// <summary>
        /// Frees the native object now and stops the finalizer from running Dispose(false) later.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
