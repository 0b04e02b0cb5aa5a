using DRANEREL.Application.Cloning;
using DRANEREL.Application.Well.Calculations;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace DRANEREL.Application.Well.Service
{
    /// <summary>
    /// Service for lateral copies and for the single note each lateral keeps.
    /// </summary>
    public class LateralService
    {
        public CloneResults CloneIntoOffset(Guid lateralID, CurveType curveType, double startMD, double endMD, double dip, bool getDownSection)
        {
            var results = new CloneResults();
            // Only the presence of a TVD curve is checked; if it exists, the other survey curves
            // are assumed present and dip is not applied.
            var tvdExists = new DranerelRepository<Curve>().FindByPredicate(c => c.LateralID == lateralID && c.CurveType == CurveType.WB_TVD_Gamma) != null;

            //If there is no TVD curve yet then we need to calculate that first.
            if (!tvdExists)
            {
                // The message is written before the calculation runs, so it appears even if the
                // calculation then throws.
                results.Messages.AppendLine(string.Format("TVD curve was calculated from survey data, {0} degrees dip applied.", dip));
                CalculateSurveyCurves(lateralID, dip);
            }

            //Execute the copy
            using (var session = (DranerelContext)new DranerelRepository<DRANEREL.Well.Entity.Lateral>().CreateEntitySession(clearChangeTracking:false ))
            {
                // Calculation runs before this session opens and is not part of this transaction,
                // so curves it creates stay if the copy fails.
                using (var txn = session.BeginTransaction())
                {
                    var context = new CloneContext(null) { DbContextTransaction = txn, StartDepth = startMD, EndDepth = endMD };
                    // Commit happens only after Execute returns; an exception disposes the
                    // transaction uncommitted and rolls the copy back.
                    results.ClonedID = new CloneLateralAsOffset(context, lateralID, curveType, getDownSection).Execute();
                    txn.Commit();
                    return results;
                }
            }
        }


        /// <summary>
        /// This method will calculate survey curves (TVD, VSEC, NVDS, & EVDS) for the given lateral.
        /// </summary>
        /// <param name="lateralID">
        /// The ID of the lateral that we need to calculate the survey curves for.
        /// </param>
        private void CalculateSurveyCurves(Guid lateralID, double dip)
        {
            // Calculate the survey curves
            new SurveyCurvesCreator(lateralID, dip).Execute();
        }


        public string GetLateralNotes(Guid lateralID)
        {
            var noteText = new StringBuilder();

            // We only need to deal with one record in the lateral note as the offsets screen should manage
            // a singular note for a lateral.  The extra line works to ready all entry to one record for bw
            // compatiblity later.  We are keeping one on the lower end to avoid database bloat.

            var lateralNoteRepository = new DranerelRepository<LateralNote>();
            // Sorted newest first, so the note returned is the latest by UpdateDate and every
            // older one is deleted.
            var lateralNotes = lateralNoteRepository.FindAllByPredicate(ln => ln.LateralID == lateralID)
                .OrderByDescending(ln => ln.UpdateDate)
                .ToList();

            // Add the first lateral note if it exists.
            if (lateralNotes.Any())
            {
                // With no notes the result is an empty string, not null.
                noteText.Append(lateralNotes.First().LatNoteTxt);
            }

            // Since one note is all that is expect get out if there is not extra records
            if (lateralNotes.Count <= 1) return noteText.ToString();

            //Cleanup any that are not needed
            lateralNoteRepository.DeleteAll(lateralNotes.Skip(1));
           
            return noteText.ToString();
        }

        /// <summary>
        /// Upserts the lateral's note, then deletes every other note for it, leaving the one with
        /// the newest UpdateDate.
        /// </summary>
        public void AddLateralNote(Guid lateralID, string note)
        {
            var lateralNoteRepository = new DranerelRepository<LateralNote>();

            var lateralNote = lateralNoteRepository.FindByPredicate(ln => ln.LateralID == lateralID);
            if (lateralNote == null)
            {
                var lateralNoteFactory = new DranerelFactory<LateralNote>();
                lateralNote = lateralNoteFactory.Create();
                lateralNote.LateralID = lateralID;
            }
            else
            {
                // Existing rows must be flagged Modified or Save does not persist the new text.
                lateralNote.ChangeState = ChangeState.Modified;
            }

            lateralNote.LatNoteTxt = note;
            lateralNoteRepository.Save(lateralNote);

            // Sorted newest first, the same as GetLateralNotes, so the just-saved note
            // survives only if its UpdateDate is the latest.
            var lateralNotes = lateralNoteRepository.FindAllByPredicate(ln => ln.LateralID == lateralID)
                .OrderByDescending(ln => ln.UpdateDate);

            // Cleanup the unneeded previous notes that might exist.
            lateralNoteRepository.DeleteAll(lateralNotes.Skip(1));
        }
    }
}
