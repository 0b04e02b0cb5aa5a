/*
 * Maps Curve so that each curve belongs to exactly one lateral, stores its type in CurveTypeID,
 * and owns curve data and curve variable rows.
 */
using DRANEREL.Well.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class CurveConfiguration : EntityTypeConfiguration<Curve>
    {
        public CurveConfiguration()
        {
            HasRequired(c => c.Lateral).WithMany().HasForeignKey(c => c.LateralID);
            Property(c => c.CurveType).HasColumnName("CurveTypeID");
            // Each CurveDatum and each curve variable must point to a curve, so neither can exist
            // without a parent.
            HasMany(c => c.CurveData).WithRequired(cd => cd.Curve);
            HasMany(c => c.CurveVariables).WithRequired(cv => cv.Curve);
        }
    }
}
