// Stand-in for the native licence module behind TSLMCL10 (not in the first commit, Windows-only).
// It is a licence check, so it always refuses: no product is held and the authentication type is an error.
using System.Runtime.InteropServices;

namespace TSLMCL10
{
    /// <summary>The native checker object; the stand-in keeps no state in it.</summary>
    public struct CPassWordInterface
    {
        public int Reserved;
    }

    internal static unsafe class TSLMCL10Dll
    {
        public static CPassWordInterface* createPassWordInterface()
        {
            return (CPassWordInterface*)Marshal.AllocHGlobal(sizeof(CPassWordInterface));
        }

        public static void deletePassWordInterface(CPassWordInterface* pCore)
        {
            Marshal.FreeHGlobal((System.IntPtr)pCore);
        }

        public static int checkLisence(CPassWordInterface* pCore, int nType, int nVersion)
        {
            return 0;
        }

        public static int getAuthenticationType(CPassWordInterface* pCore)
        {
            return (int)CPasswordInterfaceCL.AuthType.TSLM_TYPE_ERROR;
        }

        public static void VersionDialog(CPassWordInterface* pCore, int nType)
        {
        }
    }
}
