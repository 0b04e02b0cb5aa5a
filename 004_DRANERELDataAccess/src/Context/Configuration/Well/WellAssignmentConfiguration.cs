/*
 * Maps WellAssignment so that its status goes in AssignmentStatusID, the assigning user is
 * required and the assigned user may be absent.
 */
using DRANEREL.Well.Entity;
using System.Data.Entity.ModelConfiguration;


namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class WellAssignmentConfiguration : EntityTypeConfiguration<WellAssignment>
    {
        public WellAssignmentConfiguration()
        {
            Property(wa => wa.AssignmentStatus).HasColumnName("AssignmentStatusID");
            // Optional means that a null AssignedUserID leaves the assignment with no linked user,
            // whereas AssignedByUserID must always be set.
            HasOptional(wa => wa.AssignedUser).WithMany().HasForeignKey(wa => wa.AssignedUserID);
            HasRequired(wa => wa.AssignedByUser).WithMany().HasForeignKey(wa => wa.AssignedByUserID);
        }
    }
}
