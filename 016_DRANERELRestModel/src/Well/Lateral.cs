/*
 * A lateral of a well. It holds optional links to the well, offset, parent lateral, LAS and survey
 * templates, user, kickoff survey and stratigraphic datum. It also carries target centre-line
 * geometry values and data flags. Most links and settings are nullable, while LateralID,
 * ProposedAzimuth, Sequence and DataChangedFlag always hold a value. Every member is virtual.
 */
using System;
using System.ComponentModel.DataAnnotations;
using DRANEREL.Rest.Model.Json;
using Newtonsoft.Json;

namespace DRANEREL.Rest.Model.Well
{
    public class Lateral
    {

        public virtual Guid LateralID { get; set; }
        public virtual Guid? WellID { get; set; }
        public virtual Guid? OffsetID { get; set; }
        /// <summary>
        /// Nullable, so a lateral can have no parent.
        /// </summary>
        public virtual Guid? ParentLateralID { get; set; }
        public virtual Guid? LASTemplateID { get; set; }
        public virtual Guid? SurveyTemplateID { get; set; }
        public virtual Guid? UserID { get; set; }
        public virtual string Name { get; set; }
        public virtual string APICode { get; set; }
        public virtual bool? IsPostDrill { get; set; }
        public virtual double? KickoffDepth { get; set; }
        public virtual Guid? KickoffSurveyID { get; set; }
        public virtual double ProposedAzimuth { get; set; }
        public virtual double? NullValue { get; set; }
        public virtual double? Step { get; set; }
        /// <summary>
        /// A plain int that is 0 when not supplied.
        /// </summary>
        public virtual int Sequence { get; set; }
        public virtual Guid? StratigraphicDatumID { get; set; }
        public virtual double? TargetCenterLineDip { get; set; }
        public virtual double? CenterLineTargetTSP { get; set; }
        public virtual double? CenterLineKbTVD { get; set; }
        public virtual double? CenterLineInclination { get; set; }
        public virtual double? LastCalculatedMeasureDepth { get; set; }
        public virtual string DataPresentFlag { get; set; }
        /// <summary>
        /// A non-nullable bool, so it is false unless set, unlike the string DataPresentFlag.
        /// </summary>
        public virtual bool DataChangedFlag { get; set; }
        public virtual System.DateTime CreateDate { get; set; }
        public virtual System.DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }



    }
}
