/*
 * Static holder class with a private initialization flag that starts false.
 */
namespace TSLMCL10
{
    public static class CMFCUtil
    {
        static bool isInitialized = false;


    }
}
