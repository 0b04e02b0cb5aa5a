using System;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Organization.Entity;

namespace DRANEREL.Well.Entity
{
    /// <summary>
    /// Stored as a short. Values start at 1, so the default 0 of an uninitialized field matches no
    /// named status.
    /// </summary>
    public enum AssignmentStatus : short
    {
        Unassigned = 1,
        Assigned = 2,
        CheckedOut = 3,
        CheckedIn = 4,
        Final = 5
    }

    /// <summary>
    /// Bit values that are combined into WellAssignment.DataStatusFlags. Value 256 is not assigned.
    /// </summary>
    [Flags]
    public enum WellDataStatusFlag
    {
        /// <summary>
        /// Ready bit status indicating no issues with the well.
        /// </summary>
        Ready = 0,
        /// <summary>
        /// NewWell bit status indicating the well is the first pass of check in.
        /// </summary>
        NewWell = 1,
        /// <summary>
        /// NewSurveyData bit status indicating a survey data file was received after the first pass of check in.
        /// </summary>
        NewSurveyData = 2,
        /// <summary>
        /// NewCorrelationData bit status indicting a data file with correlation data (e.g. gamma ray log) was received after the first pass of check in.
        /// </summary>
        NewCorrelationData = 4,
        /// <summary>
        /// BadSurveyTemplate bit status indicating a survey file received after the first pass of check in failed to process.
        /// </summary>
        BadSurveyTemplate = 8,
        /// <summary>
        /// BadLASTemplate bit status indicating a correlation data file received after the first pass of check in failed to process.
        /// </summary>
        BadLASTemplate = 16,
        /// <summary>
        /// Archived bit status indicating that the well is no longer in use and was archived.
        /// </summary>
        Archived = 32,
        /// <summary>
        /// NewOffset bit status indicating a new well offset file was received after the first pass of check in.
        /// </summary>
        NewOffset = 64,
        /// <summary>
        /// Relogged bit status indicting the well or lateral had its correlation data reset.
        /// </summary>
        Relogged = 128,
        /// <summary>
        /// ClientDelete bit status used to indicate the Org client deleted the well or a lateral.
        /// </summary>
        ClientDelete = 512,
        /// <summary>
        /// NewPlan bit status.
        /// </summary>
        NewPlan = 1024,
        /// <summary>
        /// Orphaned bit status.
        /// </summary>
        Orphaned = 2048
    }

    /// <summary>
    /// Links a well to the user it is assigned to, with assignment status, sync times and data
    /// status bits.
    /// </summary>
    public class WellAssignment : IEntityState
    {
        /// <summary>
        /// Primary Key: Unique WellAssignmentID
        /// </summary>
        public virtual Guid WellAssignmentID { get; set; }

        /// <summary>
        /// Foreign Key: User that the well is assigned to
        /// </summary>
        public virtual Guid? AssignedUserID { get; set; }

        /// <summary>
        /// Navigation: Foreign Key: Assigned User navigation
        /// </summary>
        public virtual User AssignedUser { get; set; }

        /// <summary>
        /// Foreign Key: The user id of the user that Assigned the well
        /// </summary>
        public virtual Guid AssignedByUserID { get; set; }

        /// <summary>
        /// Navigation: Foreign Key:  Assigned By User navigation
        /// </summary>
        public virtual User AssignedByUser { get; set; }

        /// <summary>
        /// Foreign key to the well in the catalog
        /// </summary>
        public virtual Guid WellID { get; set; }

        /// <summary>
        /// Navigation: Foreign Key: Catalog well
        /// </summary>
        public virtual Well Well { get; set; }

        /// <summary>
        /// Current status of the well (Unassigned, Assigned, CheckedOut, CheckedIn, Final)
        /// </summary>
        public virtual AssignmentStatus AssignmentStatus { get; set; }

        /// <summary>
        /// Date/time the well was assigned.
        /// </summary>
        public virtual DateTime DateAssigned { get; set; }

        /// <summary>
        /// Last time the assignement was synched up from Org 
        /// </summary>
        public virtual DateTime? LastSynchUp { get; set; }

        /// <summary>
        /// Last time the assignment was synched down to Org
        /// </summary>
        public virtual DateTime? LastSynchDown { get; set; }

        /// <summary>
        /// Data file status flags 
        /// </summary>
        public virtual int DataStatusFlags { get; set; }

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
        /// True only if every bit of flag is set. Ready is 0, so asking for Ready always returns
        /// true; to test for no flags, compare DataStatusFlags with 0.
        /// </summary>
        public bool GetDataStatusFlag(WellDataStatusFlag flag)
        {
            // For example, DataStatusFlags 6 (NewSurveyData | NewCorrelationData) gives true for 2
            // and 4 and false for 8.
            return (DataStatusFlags & (int) flag) == (int) flag;
        }

        #endregion
    }
}
