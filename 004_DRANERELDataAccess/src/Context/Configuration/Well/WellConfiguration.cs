/*
 * Maps Well so that each well needs a company, an operator contact, a directional driller contact
 * and a well location, all linked through ID columns. Laterals may reference a well optionally,
 * while every well offset must reference one.
 */
using DRANEREL.Well.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class WellConfiguration : EntityTypeConfiguration<DRANEREL.Well.Entity.Well>
    {
        public WellConfiguration()
        {
            // The ReportScheme property is stored in the underscore-named Report_Scheme column.
            Property(w => w.ReportScheme).HasColumnName("Report_Scheme");
            HasRequired(w => w.Company).WithMany().HasForeignKey(v => v.CompanyID);
            HasRequired(w => w.OperatorContact).WithMany().HasForeignKey(v => v.OperatorContactID);
            HasRequired(w => w.DirectionalDrillerContact).WithMany().HasForeignKey(v => v.DirectionalDrillerContactID);
            HasRequired(w => w.WellLocation).WithMany().HasForeignKey(v => v.WellLocationID);
            // This pairs with the optional Well link on Lateral, so a lateral without a well is
            // allowed while each WellOffset must have one.
            HasMany(w => w.Laterals).WithOptional(l => l.Well);
            HasMany(w => w.WellOffsets).WithRequired(wo => wo.Well);
        }
    }
}
