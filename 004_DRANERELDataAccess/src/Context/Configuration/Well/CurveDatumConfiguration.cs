/*
 * Maps CurveDatum to the CurveData table with an explicit key column and a required parent curve
 * that is linked through CurveID.
 */
using DRANEREL.Well.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class CurveDatumConfiguration : EntityTypeConfiguration<CurveDatum>
    {
        public CurveDatumConfiguration()
        {
            ToTable("CurveData");
            // HasKey is needed because CurveDataID matches neither Id nor CurveDatumID, the key
            // names the convention looks for.
            HasKey(c => c.CurveDataID);
            Property(c => c.CurveDataID).HasColumnName("CurveDataID");
            HasRequired(c => c.Curve).WithMany().HasForeignKey(c => c.CurveID);
        }
    }
}
