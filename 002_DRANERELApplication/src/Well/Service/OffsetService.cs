/*
 * Answers questions about offsets and their clone lineage, recomputes formation distances from a
 * chosen datum, and copies an offset. Clone lineage comes from Clone records, which GetIsClone and
 * GetOriginalOffsetID query through a repository given the caller's transaction. CloneOffset opens
 * its own session and transaction and commits only after the copy finishes.
 */
using DRANEREL.Application.Cloning;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using System;
using System.Data.Entity;
using System.Linq;

namespace DRANEREL.Application.Well.Service
{
    public class OffsetService
    {
        public bool GetIsClone(Guid offsetID, DbContextTransaction txn)
        {
            var cloneRepo = new DranerelRepository<Clone>() { DbContextTransaction = txn };
            return cloneRepo.FindByPredicate(c => c.ClonedID == offsetID) != null;
        }


        public Guid GetOriginalOffsetID(Guid offsetID, DbContextTransaction txn)
        {
            // If no Clone record names offsetID as a copy, offsetID itself is returned.
            Guid result = offsetID;

            var cloneRepo = new DranerelRepository<Clone>() { DbContextTransaction = txn };
            var clone = cloneRepo.FindByPredicate(c => c.ClonedID == offsetID);

            // Walks back one generation per pass: if C was cloned from B and B from A, result goes
            // C, B, A and stops at A, which has no Clone record.
            while (clone != null)
            {
                result = clone.OriginalID;
                clone = cloneRepo.FindByPredicate(c => c.ClonedID == result);
            }

            return result;
        }

        public void RecalculateFormTopDistance(Guid stratagraphicDatumID, Guid offsetID)
        {
            var formPentrationsRepo = new DranerelRepository<FormationPenetration>();

            var formationPenetrations = formPentrationsRepo.FindAllByPredicate(fp => fp.Lateral.OffsetID == offsetID).ToList();
            // First throws when no penetration on this offset has the datum formation, so the
            // datum must already be penetrated.
            double datumMeasureDepth = formationPenetrations.First(fp => fp.FormationID == stratagraphicDatumID).MeasureDepth;

            foreach (var formationPenetration in formationPenetrations)
            {
                // Distances are signed: with the datum at MD 8000, a penetration at 8250 gets 250
                // and one at 7900 gets -100; the datum itself gets 0.
                formationPenetration.DistanceFromStratigraphicDatum = Math.Round(formationPenetration.MeasureDepth - datumMeasureDepth, 4);
                formationPenetration.ChangeState = ChangeState.Modified;
            }

            formPentrationsRepo.SaveAll(formationPenetrations);
        }

        public Guid CloneOffset(Guid offsetID, bool createCloneRecords = true)
        {
            DranerelRepository<Offset> offsetRepo = new DranerelRepository<Offset>();

            using (DranerelContext session = (DranerelContext)offsetRepo.CreateEntitySession(clearChangeTracking:false))
            {
                //DbContext must be openned before any explicit transaction
                using (DbContextTransaction transaction = session.BeginTransaction())
                {
                    var context = new CloneContext(null) { CreateCloneRecords = createCloneRecords, DbContextTransaction = transaction };
                    new CloneOffset(context, offsetID).Execute();
                    // Commit is reached only if Execute returns; on an exception the transaction
                    // is disposed uncommitted and rolled back.
                    transaction.Commit();

                    return context.GetNewIdOrOriginalId(offsetID);
                }
            }
        }


        public Offset GetPrimaryOffset(DRANEREL.Well.Entity.Well well)
        {
            DranerelRepository<Offset> offsetRepo = new DranerelRepository<Offset>();

            // The well's already loaded PrimaryOffset wins; the database is asked only when it is
            // null, and the result can still be null.
            var offset = well.PrimaryOffset;

            if (offset == null)
            {
                offset = offsetRepo.FindByPredicate(o => o.WellOffsets.Any(wo => wo.IsPrimary && wo.WellID == well.WellID));
            }

            return offset;
        }

        public Offset GetPrimaryOffsetForLateral(Guid lateralID)
        {
            DranerelRepository<Offset> offsetRepo = new DranerelRepository<Offset>();

            using (var session = offsetRepo.CreateEntitySession(clearChangeTracking:false))
            {
                // Include loads Laterals eagerly, so the returned offset carries them after the
                // session is disposed; null when no primary offset covers this lateral.
                return offsetRepo.QueryAll(session).Include(o => o.Laterals)
                        .FirstOrDefault(o => o.WellOffsets.Any(wo => wo.IsPrimary && wo.Well.Laterals.Any(l => l.LateralID == lateralID)));
            }
        }

        public bool GetOffsetHasCheckedOutWell(Guid lateralID)
        {
            DranerelRepository<Lateral> lateralRepo = new DranerelRepository<Lateral>();

            using (var session = lateralRepo.CreateEntitySession(clearChangeTracking:false))
            {
                // True only when the lateral exists and a well linked to its offset has a
                // CheckedOut assignment.
                return lateralRepo.QueryAll(session).Any(l => l.LateralID == lateralID && l.Offset.WellOffsets.Any(wo => wo.Well.WellAssignments.Any(wa => wa.AssignmentStatus == AssignmentStatus.CheckedOut)));
            }
        }


    }
}
