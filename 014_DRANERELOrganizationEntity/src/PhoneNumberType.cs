/*
 * Int16-backed codes starting at 1, so default(PhoneNumberType), zero, names none.
 */
using System;

namespace DRANEREL.Organization.Entity
{
    public enum PhoneNumberType : Int16
    {
        Work = 1,
        Mobile = 2,
        Home = 3,
        WorkFax = 4,
        WorkFaxAlt = 5,
        Pager = 6,
        HomeFax = 7
    }
}
