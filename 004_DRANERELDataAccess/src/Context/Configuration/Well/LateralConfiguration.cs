/*
 * Maps Lateral, the central well-data entity. It may hang off a well, an offset, a kickoff survey
 * and a stratigraphic datum, and it owns collections of faults, curves, formation penetrations,
 * survey data, plans, variances and notes, each of which requires a lateral.
 */
using DRANEREL.Well.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class LateralConfiguration : EntityTypeConfiguration<Lateral>
    {
        public LateralConfiguration()
        {
            // All four parent links are optional, so their key properties may be null and a
            // lateral can be stored without any of these parents.
            HasOptional(l => l.Well).WithMany().HasForeignKey(l => l.WellID);
            HasOptional(l => l.Offset).WithMany().HasForeignKey(l => l.OffsetID);
            HasOptional(l => l.KickoffSurvey).WithMany().HasForeignKey(l => l.KickoffSurveyID);
            HasOptional(l => l.StratigraphicDatum).WithMany().HasForeignKey(l => l.StratigraphicDatumID);

            HasMany(l => l.Faults).WithRequired(f => f.Lateral);
            HasMany(l => l.Curves).WithRequired(c => c.Lateral);
            HasMany(l => l.FormationPenetrations).WithRequired(fp => fp.Lateral);
            HasMany(l => l.SurveyData).WithRequired(sd => sd.Lateral);
            HasMany(l => l.Plans).WithRequired(p => p.Lateral);
            HasMany(l => l.Variances).WithRequired(v => v.Lateral);
            HasMany(l => l.LateralNotes).WithRequired(ln => ln.Lateral);
            // The two flag properties map to underscore-named columns, and the name of each must
            // match the database column exactly.
            Property(l => l.DataPresentFlag).HasColumnName("Data_Present_Flag");
            Property(l => l.DataChangedFlag).HasColumnName("Data_Changed_Flag");
        }
    }
}
