/*
 * Summary of a well assigned for listing: its identity, project, status and data state, with
 * optional sync times and integer flags.
 */
namespace DRANEREL.Rest.Model.Well
{
    public class AssignedWell
    {
        public System.Guid WellID { get; set; }

        public string Operator { get; set; }

        public string Name { get; set; }

        public string Number { get; set; }

        public string Version { get; set; }

        public string DataState { get; set; }
        
        public string ProjectName { get; set; }
        
        public string Status { get; set; }

        public int? DataStatusFlags { get; set; }

        public int? AssignmentStatus { get; set; }

        /// <summary>
        /// These sync times have no UTCDateTimeConverter, so they use the serializer's default date
        /// handling.
        /// </summary>
        public System.DateTime? LastSyncUp { get; set; }

        public System.DateTime? LastSyncDown { get; set; }

        /// <summary>
        /// Nullable, so an absent flag differs from zero.
        /// </summary>
        public int? FlagToClear { get; set; }
    }
}
