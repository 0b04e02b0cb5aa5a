using System;

namespace DRANEREL.Infrastructure.StaticHelpers
{
    // This Interface allows the underlying DateTime to be mocked (e.g. providing a fake Now()), 
    // which makes testing far, far, FAR easier.
    public interface IDateTime
    {
        /// <summary>
        /// Each read may give a new time; read it once when one instant is needed across a
        /// calculation.
        /// </summary>
        DateTime Now { get; }
    }
}
