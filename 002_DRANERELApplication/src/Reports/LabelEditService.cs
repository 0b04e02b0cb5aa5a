/*
 * Creates, edits, finds and deletes chart labels and the rows linking them to formation
 * penetrations, through repositories the service builds itself. Each delete path removes link rows
 * before the labels they point at, then records every removed ID in the delete queue under the
 * given lateral. Formation labels are matched on a track by text equal to the formation name, so
 * repeated calls update the same labels rather than adding new ones. Edits mark the entity
 * Modified before saving, and most write methods pass an optional transaction to their saves and
 * deletes.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using DRANEREL.Application.Transfer.Service;
using DRANEREL.Application.Well.Service;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Application.Reports
{
    public class LabelEditService
    {
        private readonly IEntityRepository<Graph> _graphRepository = new DranerelRepository<Graph>();
        private readonly IEntityRepository<GraphLabel> _graphLabelRepository = new DranerelRepository<GraphLabel>();
        private readonly IEntityFactory<GraphLabel> _graphLabelFactory = new DranerelFactory<GraphLabel>();
        private readonly IEntityRepository<GraphLabelFormationPenetration> _glfpRepository = new DranerelRepository<GraphLabelFormationPenetration>();
        private readonly IEntityFactory<GraphLabelFormationPenetration> _glfpFactory = new DranerelFactory<GraphLabelFormationPenetration>();
        /// <summary>
        /// Receives the IDs of removed link rows and labels, keyed by lateral, right after each
        /// delete below.
        /// </summary>
        private readonly DeleteQueueClientService _deleteQueueService = new DeleteQueueClientService();

        /// <summary>
        /// An unknown labelID returns without doing anything; otherwise the one link row found for
        /// the label goes first, then the label, and each ID is queued right after its own delete.
        /// </summary>
        public void DeleteLabel(Guid lateralID, Guid labelID, DbContextTransaction txn = null)
        {
            GraphLabel label = _graphLabelRepository.FindById(labelID, txn);
            if (label == null)
                return;
            // The link row refers to the label by GraphLabelID and is removed ahead of it.
            GraphLabelFormationPenetration glfp = _glfpRepository.FindByPredicate(gl => gl.GraphLabelID == label.GraphLabelID, txn);
            if (glfp != null)
            {
                _glfpRepository.Delete(glfp, txn);
                _deleteQueueService.AddItemToDeleteQueue(lateralID, DeleteQueueItemType.GraphLabelFormationPenetrations, glfp.GraphLabelFormPenID);
            }
            _graphLabelRepository.Delete(label, txn);
            _deleteQueueService.AddItemToDeleteQueue(lateralID, DeleteQueueItemType.GraphLabels, label.GraphLabelID);
        }

        /// <summary>
        /// Same child-before-parent order as DeleteLabel, for every label on any track of the
        /// report; within the given transaction when one is passed.
        /// </summary>
        public void DeleteLabels(Guid lateralID, Guid reportID, DbContextTransaction txn = null)
        {
            // Links are matched through their label's track, so only labels on this report's
            // tracks are hit; ToList fixes the set before the delete, otherwise the query would
            // rerun afterwards and there would be no IDs left to queue.
            List<GraphLabelFormationPenetration> gLabelFormPens = _glfpRepository.FindAllByPredicate(gl => gl.GraphLabel.Track.ReportID == reportID, txn).ToList();
            _glfpRepository.DeleteAll(gLabelFormPens, txn);

            List<GraphLabel> graphLabels = _graphLabelRepository.FindAllByPredicate(g => g.Track.ReportID == reportID, txn).ToList();
            _graphLabelRepository.DeleteAll(graphLabels, txn);

            // add deleted items to delete queue
            _deleteQueueService.AddItemsToDeleteQueue(lateralID, DeleteQueueItemType.GraphLabelFormationPenetrations, gLabelFormPens.Select(glfp => glfp.GraphLabelFormPenID));
            _deleteQueueService.AddItemsToDeleteQueue(lateralID, DeleteQueueItemType.GraphLabels, graphLabels.Select(gl => gl.GraphLabelID));
        }

        /// <summary>
        /// Same order as DeleteLabels, but scoped by the label's GraphID, so labels on the report
        /// that are not attached to this graph are left alone.
        /// </summary>
        public void DeleteAttachedLabels(Guid lateralID, Guid graphID, DbContextTransaction txn = null)
        {
            List<GraphLabelFormationPenetration> gLabelFormPens = _glfpRepository.FindAllByPredicate(gl => gl.GraphLabel.GraphID == graphID, txn).ToList();
            _glfpRepository.DeleteAll(gLabelFormPens, txn);

            List<GraphLabel> graphLabels = _graphLabelRepository.FindAllByPredicate(gl => gl.GraphID == graphID, txn).ToList();
            _graphLabelRepository.DeleteAll(graphLabels, txn);

            // add deleted items to delete queue
            _deleteQueueService.AddItemsToDeleteQueue(lateralID, DeleteQueueItemType.GraphLabelFormationPenetrations, gLabelFormPens.Select(glfp => glfp.GraphLabelFormPenID));
            _deleteQueueService.AddItemsToDeleteQueue(lateralID, DeleteQueueItemType.GraphLabels, graphLabels.Select(gl => gl.GraphLabelID));
        }

        public IEnumerable<GraphLabel> GetLabels(Guid reportID)
        {
            // The session is disposed when the using block ends, so ToList has to run the query
            // inside it; Include loads each label's Track so callers can still read it afterwards.
            using (IEntitySession session = _graphLabelRepository.CreateEntitySession())
            {
                // Results come grouped by the track's position on the report, then alphabetically
                // by label text within a track.
                return _graphLabelRepository.QueryAll(session)
                    .Include(gl => gl.Track)
                    .Where(gl => gl.Track.ReportID == reportID)
                    .OrderBy(gl => gl.Track.PositionOnReport)
                    .ThenBy(gl => gl.LabelText)
                    .ToList();
            }
        }

        /// <summary>
        /// Builds or refreshes one label on the track for each primary formation penetration of the
        /// lateral, all at height y, and returns them in the order the penetrations came back.
        /// </summary>
        public IEnumerable<GraphLabel> CreateOrGetFormationLabels(Guid lateralID, Guid trackID, double y, DbContextTransaction txn = null)
        {
            List<GraphLabel> labels = new List<GraphLabel>();
            FormPenService formPenService = new FormPenService();
            IEnumerable<DRANEREL.Well.Entity.FormationPenetration> formPens = formPenService.GetPrimaryFormPensByLateral(lateralID);
            foreach (DRANEREL.Well.Entity.FormationPenetration top in formPens)
            {
                // A label with this track and the formation's name as its text is reused and
                // marked Modified; without one, a new label is created for the track.
                GraphLabel gl = _graphLabelRepository.FindByPredicate(l =>
                    l.TrackID == trackID &&
                    l.LabelText == top.Formation.Name);
                if (gl == null)
                {
                    gl = _graphLabelFactory.Create(new GraphLabel());
                    gl.TrackID = trackID;
                }
                else
                {
                    gl.ChangeState = ChangeState.Modified;
                }
                // The label is attached to the track's graph whose Extensions text contains the
                // formation ID string; when no graph matches, both Graph and GraphID become null
                // and the label stays unattached.
                Graph g = _graphRepository.FindByPredicate(t =>
                    t.TrackID == trackID &&
                    t.Extensions.Contains(top.FormationID.ToString()));
                gl.Graph = g;
                gl.GraphID = g?.GraphID;
                gl.IsXY = false;
                // A missing distance from the stratigraphic datum is stored as 0.
                gl.XValue = top.DistanceFromStratigraphicDatum ?? 0;
                gl.YValue = y;
                gl.LabelText = top.Formation.Name;
                gl.IsConnected = true;
                gl.Offset = 1;
                gl.Rotate = 2;
                gl.FontName = "Microsoft Sans Sarif";
                gl.FontSize = 8;
                _graphLabelRepository.Save(gl, txn);
                labels.Add(gl);

                // The link is looked up by the label's ID only after the label is saved; an
                // existing link is reused and repointed at the current penetration, so a reused
                // label does not gain a second link row.
                GraphLabelFormationPenetration glfp = _glfpRepository.FindByPredicate(x => x.GraphLabelID == gl.GraphLabelID);
                if (glfp == null)
                {
                    glfp = _glfpFactory.Create(new GraphLabelFormationPenetration());
                    glfp.GraphLabelID = gl.GraphLabelID;
                }
                else
                {
                    glfp.ChangeState = ChangeState.Modified;
                }
                glfp.FormationPenetrationID = top.FormationPenetrationID;
                _glfpRepository.Save(glfp, txn);
            }
            return labels;
        }

        /// <summary>
        /// Saves a new label on the track with the default font and size, not attached to any
        /// graph; the remaining fields keep whatever the factory gives them.
        /// </summary>
        public GraphLabel CreateGraphLabel(Guid trackID, string text, bool isXY, double x, double y, DbContextTransaction txn = null)
        {
            GraphLabel gLabel = _graphLabelFactory.Create(new GraphLabel());
            gLabel.TrackID = trackID;
            gLabel.LabelText = text;
            gLabel.IsXY = isXY;
            gLabel.XValue = x;
            gLabel.YValue = y;
            gLabel.FontName = "Microsoft Sans Sarif";
            gLabel.FontSize = 8;
            _graphLabelRepository.Save(gLabel, txn);

            return gLabel;
        }

        /// <summary>
        /// Overwrites every editable field of an existing label from the location and appearance,
        /// then saves it; location, appearance and appearance.Font must all be non-null.
        /// </summary>
        public void SetLabelAttributes(GraphLabel graphLabel, string text, LabelLocation location, LabelAppearance appearance, DbContextTransaction txn = null)
        {
            graphLabel.ChangeState = ChangeState.Modified;
            graphLabel.LabelText = text;

            graphLabel.Graph = location.AttachedToGraph;
            // A null AttachedToGraph detaches the label by clearing both the navigation property
            // and the key.
            graphLabel.GraphID = location.AttachedToGraph?.GraphID;

            graphLabel.IsXY = location.IsXY;
            graphLabel.XValue = location.X;
            graphLabel.YValue = location.Y;
            graphLabel.IsConnected = location.IsConnected;
            graphLabel.Offset = location.Offset;
            // Enums are stored as short codes, which the LabelLocation(GraphLabel) constructor
            // casts back.
            graphLabel.Orientation = (short)location.Orientation;
            graphLabel.Rotate = (short)location.Rotation;
            graphLabel.HorizontalAlignment = (short)location.HorizontalAlignment;

            graphLabel.BorderType = (short)appearance.Border;

            graphLabel.FontName = appearance.Font.Name;
            // Font.Size is a float and the cast truncates, so a 9.75-point font is saved as size
            // 9.
            graphLabel.FontSize = (short)appearance.Font.Size;
            graphLabel.FontBold = appearance.Font.Bold;
            graphLabel.FontItalic = appearance.Font.Italic;

            _graphLabelRepository.Save(graphLabel, txn);
        }

        /// <summary>
        /// Only position, offset and orientation change, while text, attachment and appearance keep
        /// their values; this method takes no transaction argument.
        /// </summary>
        public void SaveLabelMove(GraphLabel graphLabel, LabelLocation location)
        {
            graphLabel.ChangeState = ChangeState.Modified;
            graphLabel.XValue = location.X;
            graphLabel.YValue = location.Y;
            graphLabel.Offset = location.Offset;
            graphLabel.Orientation = (short)location.Orientation;
            _graphLabelRepository.Save(graphLabel);
        }

        public GraphLabel FindLabel(Guid graphID, double x, double y)
        {
            // Coordinates must equal the stored doubles exactly, so a recomputed value that
            // differs in the last bit finds nothing and null comes back.
            GraphLabel label = _graphLabelRepository.FindByPredicate(gl => gl.GraphID == graphID && gl.XValue == x && gl.YValue == y);
            return label;
        }
    }
}
