using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Organization.Entity;

namespace DRANEREL.Well.Entity
{
    /// <summary>
    /// Marked Serializable, but the copy below is still shallow and shares every navigation and
    /// collection with the source.
    /// </summary>
    [Serializable]
    public class Lateral : IEntityState, ICloneable
    {
        /// <summary>
        /// Primary Key: Unique LateralID
        /// </summary>
        public virtual Guid LateralID { get; set; }

        /// <summary>
        /// Foreign Key to the well this lateral belongs to
        /// </summary>
        public virtual Guid? WellID { get; set; }

        /// <summary>
        /// Navigation: Foreign Key to the well this lateral belongs to
        /// </summary>
        public virtual Well Well { get; set; }

        /// <summary>
        /// Foreign Key to the offset well for this lateral
        /// </summary>
        public virtual Guid? OffsetID { get; set; }

        /// <summary>
        /// Navigation: Foreign Key to the offset well for this lateral
        /// </summary>
        public virtual Offset Offset { get; set; }

        /// <summary>
        /// Foreign Key to the lateral that this lateral was cloned from.
        /// </summary>
        public virtual Guid? ParentLateralID { get; set; }

        /// <summary>
        /// Foreign Key: LAS Template ID
        /// </summary>
        public virtual Guid? LASTemplateID { get; set; }

        /// <summary>
        /// Foreign Key: Survey Template ID
        /// </summary>
        public virtual Guid? SurveyTemplateID { get; set; }

        /// <summary>
        /// Foreign Key: User that has checked out this lateral
        /// </summary>
        public virtual Guid? UserID { get; set; }

        /// <summary>
        /// Navigation: Foreign Key: User the entity is assigned to
        /// </summary>
        public virtual User User { get; set; }

        /// <summary>
        /// Name of the sidetrack or lateral.
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// APICode assigned to the lateral. Must be unique field.
        /// </summary>
        public virtual string APICode { get; set; }

        /// <summary>
        /// Identifies this lateral as being run after the drilling was completed (i.e. take inventory)
        /// </summary>
        public virtual bool? IsPostDrill { get; set; }

        /// <summary>
        /// MD Value of kickoff point.
        /// </summary>
        public virtual double? KickoffDepth { get; set; }

        /// <summary>
        /// Foreign Key to Kickoff Survey ID
        /// </summary>
        public virtual Guid? KickoffSurveyID { get; set; }

        /// <summary>
        /// Navigation: Foreign Key: Kickoff Point
        /// </summary>
        public virtual SurveyDatum KickoffSurvey { get; set; }

        /// <summary>
        /// Proposed Azimuth
        /// </summary>
        public virtual double ProposedAzimuth { get; set; }

        /// <summary>
        /// Null Value
        /// </summary>
        public virtual double? NullValue { get; set; }

        /// <summary>
        /// Step
        /// </summary>
        public virtual double? Step { get; set; }

        /// <summary>
        /// Sequence
        /// </summary>
        public virtual int Sequence { get; set; }

        /// <summary>
        /// Foreign Key: Target Formation for plan
        /// </summary>
        public virtual Guid? StratigraphicDatumID { get; set; }

        /// <summary>
        /// Navigation: Foreign Key: Strati datum
        /// </summary>
        public virtual Formation StratigraphicDatum { get; set; }

        /// <summary>
        /// True Structural Dip of the target centerline.
        /// </summary>
        public virtual double? TargetCenterLineDip { get; set; }

        /// <summary>
        /// TSP depth of the target centerline
        /// </summary>
        public virtual double? CenterLineTargetTSP { get; set; }

        /// <summary>
        /// KB depth of the center of the target
        /// </summary>
        public virtual double? CenterLineKbTVD { get; set; }

        /// <summary>
        /// Calculated Inclination From Target Line
        /// </summary>
        public virtual double? CenterLineInclination { get; set; }

        /// <summary>
        /// Last Calculated Measured Depth (used when recalcing a target line).
        /// </summary>
        public virtual double? LastCalculatedMeasureDepth { get; set; }

        /// <summary>
        /// If 'Y' then this flag indicates that there was data present after import, otherwise 'N'.
        /// </summary>
        public virtual string DataPresentFlag { get; set; }

        /// <summary>
        /// Indicates that the data in the database has changed.
        /// </summary>
        public virtual bool DataChangedFlag { get; set; }

        /// <summary>
        /// Navigation: Faults
        /// </summary>
        public virtual ICollection<Fault> Faults { get; set; }

        /// <summary>
        /// Navigation: One:Many - Curve information for a given survey well
        /// </summary>
        public virtual ICollection<Curve> Curves { get; set; }

        /// <summary>
        /// Navigation: One:Many - Formation Penetrations in which the well has drilled through
        /// </summary>
        public virtual ICollection<FormationPenetration> FormationPenetrations { get; set; }

        /// <summary>
        /// Navigation: Many:1 - Navigation: Survey readings taken while surveying the Well
        /// </summary>
        public virtual ICollection<SurveyDatum> SurveyData { get; set; }

        /// <summary>
        /// Collection of well plans. 
        /// </summary>
        public virtual ICollection<Plan> Plans { get; set; }

        /// <summary>
        /// Navigation: One:many - Offset Variances for a well
        /// </summary>
        public virtual ICollection<Variance> Variances { get; set; }

        /// <summary>
        /// Navigation: One:many - Lateral Notes for a well
        /// </summary>
        public virtual ICollection<LateralNote> LateralNotes { get; set; }

        /// <summary>
        /// Record created date.
        /// </summary>
        public virtual DateTime CreateDate { get; set; }

        /// <summary>
        /// Record update date.
        /// </summary>
        public virtual DateTime UpdateDate { get; set; }

        /// <summary>
        /// Deleted
        /// </summary>
        public virtual bool Deleted { get; set; }

        #region Property Not Mapped - Not in Database

        /// <summary>
        /// The change state of the entity. Can be Added, Edited, Deleted, or Unchanged.
        /// </summary>
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }

        /// <summary>
        /// Provide a nice name to the Lateral.
        /// </summary>
        [NotMapped]
        public string QualifiedName
        {
            // Unlike Well.QualifiedName this uses the lateral name in place of the well version,
            // and it needs Well to be loaded to show the well parts.
            get
            {
                var operatorName = string.Empty;

                // Well, OperatorContact and Operator may each be unloaded, so the chain is checked
                // with null-conditional access.
                if (Well?.OperatorContact?.Operator != null)
                {
                    operatorName = Well.OperatorContact.Operator.Name;
                }

                // When Well is not loaded these become empty and the result is just the lateral
                // name after Trim.
                var wellName = Well != null ? Well.Name : string.Empty;
                var wellNumber = Well != null ? Well.Number : string.Empty;

                // For example, with no Well loaded and Name "Lat A", the result is "Lat A".
                return $"{operatorName} {wellName} {wellNumber} {Name}".Trim();
            }
        }

        #endregion

        #region ICloneable Methods

        /// <summary>
        /// Clone the Lateral entity to a new version.
        /// </summary>
        /// <returns>A shallow copy.</returns>
        public object Clone()
        {
            // Shallow copy: LateralID, ParentLateralID and every child collection are shared with
            // the source until the caller changes them.
            return MemberwiseClone();
        }

        #endregion
    }
}
