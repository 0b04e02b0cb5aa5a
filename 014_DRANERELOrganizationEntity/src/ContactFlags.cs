/*
 * Bit values 1 and 2 that combine with bitwise OR, so 3 means both.
 */
using System;

namespace DRANEREL.Organization.Entity
{
    public struct ContactFlags
    {
        public static Int32 Operator = 1 << 0;
        public static Int32 DirectionalDriller = 1 << 1;
    }
}
