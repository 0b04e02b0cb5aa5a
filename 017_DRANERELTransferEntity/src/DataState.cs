/*
 * Entity for one state record tied to a lateral, holding a start and end depth, a save marker,
 * timestamps, a deleted marker and an integer Flags field that is read back as DataStateFlags.
 */
using DRANEREL.Infrastructure.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRANEREL.Transfer.Entity
{
    public class DataState : IEntityState
    {
        public const double MaxValue = 1.0e12;

        public virtual Guid DataStateID { get; set; }
        public virtual Guid LateralID { get; set; }
        public virtual bool OffsetNeedsSave { get; set; }
        public virtual double StartDepth { get; set; }
        public virtual double EndDepth { get; set; }
        public virtual int Flags { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
        [NotMapped]
        public ChangeState ChangeState { get; set; }

        [NotMapped]
        private DataStateFlags DsFlags => (DataStateFlags) Flags;
        /// <summary>
        /// True only when the ClientSideImport bit of Flags is set, and other bits are ignored:
        /// Flags 3 gives true, Flags 2 gives false.
        /// </summary>
        [NotMapped]
        public bool HasClientSideDataImport => (DsFlags & DataStateFlags.ClientSideImport) == DataStateFlags.ClientSideImport;
    }
}
