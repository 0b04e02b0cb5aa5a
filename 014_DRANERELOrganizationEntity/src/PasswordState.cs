/*
 * Two integer codes: 0 for Default and 1 for OneTime.
 */
using System;

namespace DRANEREL.Organization.Entity
{
    public struct PasswordState
    {
        public static Int32 Default = 0;
        public static Int32 OneTime = 1;
    }
}
