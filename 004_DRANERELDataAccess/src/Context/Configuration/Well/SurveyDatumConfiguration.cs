/*
 * Maps SurveyDatum to the SurveyData table with an explicit key and a required lateral; the key is
 * explicit because SurveyDataID fits no key-naming convention.
 */
using DRANEREL.Well.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class SurveyDatumConfiguration : EntityTypeConfiguration<SurveyDatum>
    {
        public SurveyDatumConfiguration()
        {
            ToTable("SurveyData");
            HasKey(s => s.SurveyDataID);
            HasRequired(sd => sd.Lateral).WithMany().HasForeignKey(sd => sd.LateralID);
        }
    }
}
