/*
 * A named formation that can be tied to an offset, with audit and soft-delete fields.
 */
using System;
namespace DRANEREL.Rest.Model.Well
{
    public class Formation
    {
        public Guid FormationID { get; set; }

        public Guid? OffsetID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Has no setter and returns the same constant every time, so input cannot change it.
        /// </summary>
        public string Source
        {
            get
            {
                return "NotUsed";
            }

        }

        public DateTime CreateDate { get; set; }

        public DateTime UpdateDate { get; set; }

        public bool Deleted { get; set; }

    }
}
