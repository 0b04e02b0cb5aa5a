/*
 * Fixed action phrases, each read after a user name to form an audit sentence.
 */
using System.Linq;

namespace DRANEREL.Logging.Service
{
    /// <summary>
    /// Each value begins with a space so it can be appended straight after a user name: name +
    /// Login gives "&lt;name&gt; logged in.". Editing a value changes the wording of every later
    /// message that uses it.
    /// </summary>
    public static class AuditActions
    {
        public const string Login = " logged in.";
        public const string ExportData = " exported well data.";
        public const string RemoveOffset = " removed an offset.";
        public const string EditFormTops = " editted formation tops.";
        public const string ImportPlanData = " imported plan data.";
        /// <summary>
        /// This value ends in a space with no period; DecloneWell, UnarchiveWell and ImportFIle
        /// also lack a closing period, so any text appended after them runs on directly.
        /// </summary>
        public const string ArchivedWell = " archived a well ";
        public const string CreateWell = " created a new well.";
        public const string AssignedUserToWell = " assigned user to well.";
        public const string RemovedUserFromWell = " removed user from well.";
        public const string ClonedWell = " cloned a well.";
        public const string CreateSidetrack = " created a sidetrack.";
        public const string DeleteWell = " deleted a well.";
        /// <summary>
        /// This value, RoleAssigned and RoleUnassigned are phrased without the user as subject, so
        /// they read as a separate clause after the name.
        /// </summary>
        public const string DeleteSurveyData = " survey data deleted.";
        public const string ForceCheckin = " force checked in a well.";
        public const string Relog = " relogged well data.";
        public const string AddNewOffset = " added a new offset.";
        public const string DeletedOffset = " deleted offset.";
        public const string AddExistingOffset = " added existing offset.";
        public const string AddTSPOffset = " added a TSP offset.";
        public const string CreateSurveyTemplate = " created a survey template.";
        public const string CreateLASTemplate = " created an LAS template.";
        public const string ImportFIle = " imported a file";
        public const string EditWellDescription = " well edited description.";
        public const string EditWellLocation = " well location edit.";
        public const string ExportSurveyData = " exported survey data.";
        public const string ExportLASData = " exported LAS data.";
        public const string DecloneWell = " decloned a well";
        public const string UnarchiveWell = " unarchived a well";
        public const string RoleAssigned = " role was assigned.";
        public const string RoleUnassigned = " role was unassigned.";
    }
}
