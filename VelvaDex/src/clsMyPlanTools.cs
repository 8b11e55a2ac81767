/*
 * Declares no members; the class holds no state and has no behaviour.
 */
using Microsoft.Win32;

namespace VelvaDex
{
    class clsMyPlanTools
    {
    }
}
