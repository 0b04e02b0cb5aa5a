/*
 * Edits a visualizer report's colour segments: measured-depth ranges with a line colour, held
 * under colour user settings matched by track ID. A null track matches the settings that have no
 * track. The removal methods hand each segment, with its owning collection, to
 * MemoryManager.Delete and queue a delete item keyed by the setting ID. RecordSegSave adds a
 * segment after trimming, splitting or deleting whatever existing segments it overlaps, so the new
 * range overrides what lay under it. CopyColorSegmentsFromTSPToReport chains
 * RemoveAllColorSegments and RecordSegSave, then redraws and persists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DRANEREL.Application.Transfer.Service;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using log4net;

namespace LatNavNet.Custom.Classes
{
    public static class SegmentColorFunctions
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(SegmentColorFunctions));

        public static void RemoveColorSegment(VisualizerReport report, ColorDynamicSegment cd)
        {
            // A null segment is ignored, and so is one whose setting ID is not among this report's
            // settings; in that case nothing is queued either.
            if (cd == null)
                return;

            ICollection<ColorDynamicSegment> colorDynamicSegments =
                report.Report.ColorUserSettings
                    .FirstOrDefault(cus => cus.ColorUserSettingID == cd.ColorUserSettingID)
                    ?.ColorDynamicSegments;
            if (colorDynamicSegments == null)
                return;
            modMain.MemoryManager.Delete(cd, colorDynamicSegments);

            // The queue item names the owning setting, not the segment.
            new DeleteQueueClientService().AddItemToDeleteQueue(
                modMain.MemoryManager.Lateral.LateralID,
                DeleteQueueItemType.ColorDynamicSegments,
                cd.ColorUserSetting.ColorUserSettingID,
                (DeleteQueueTable?)null, null);
        }

        public static void RemoveColorSegment(VisualizerReport report, double depth, Track track = null)
        {
            ICollection<ColorDynamicSegment> colorDynamicSegments =
                report.Report.ColorUserSettings.FirstOrDefault(cus => cus.TrackID == track?.TrackID)
                    ?.ColorDynamicSegments;
            ColorDynamicSegment cd = colorDynamicSegments?.FirstOrDefault(cds1 =>
                cds1.StartMeasureDepth <= depth && cds1.EndMeasureDepth >= depth);
            if (cd == null)
                return;
            modMain.MemoryManager.Delete(cd, colorDynamicSegments);

            new DeleteQueueClientService().AddItemToDeleteQueue(
                modMain.MemoryManager.Lateral.LateralID,
                DeleteQueueItemType.ColorDynamicSegments,
                cd.ColorUserSetting.ColorUserSettingID,
                (DeleteQueueTable?)null, null);
        }

        public static void RemoveAllColorSegments(VisualizerReport report, Track track = null)
        {
            // Takes the report-wide setting (no track) plus the track's own setting; with a null
            // track, both clauses pick the same track-less settings.
            List<ColorUserSetting> cus1 = report.Report.ColorUserSettings.Where(cus =>
                (cus.ReportID == report.Report.ReportID && cus.TrackID == null) ||
                cus.TrackID == track?.TrackID).ToList();
            if (!cus1.Any())
                return;
            foreach (ColorUserSetting cus2 in cus1)
            {
                // Iterates a copy, so the loop stays valid if Delete changes the collection it is
                // given.
                foreach (ColorDynamicSegment cd in cus2.ColorDynamicSegments.ToList())
                    modMain.MemoryManager.Delete(cd, cus2.ColorDynamicSegments);

                // One queue item per setting, added even when the setting had no segments.
                new DeleteQueueClientService().AddItemToDeleteQueue(
                    modMain.MemoryManager.Lateral.LateralID,
                    DeleteQueueItemType.ColorDynamicSegments,
                    cus2.ColorUserSettingID,
                    (DeleteQueueTable?)null, null);
            }
        }

        public static void RecordSegSave(VisualizerReport report, Track track, double mdStart, double mdEnd,
            Color lColor)
        {
            try
            {
                ColorUserSetting colorUserSetting =
                    report.Report.ColorUserSettings.FirstOrDefault(cus => cus.TrackID == track?.TrackID);
                // No setting for this track yet, so one is created for the track and saved before
                // any segment refers to its ID.
                if (colorUserSetting == null)
                {
                    var repo = new DranerelRepository<ColorUserSetting>();
                    var fac = new DranerelFactory<ColorUserSetting>();

                    colorUserSetting = new ColorUserSetting
                    {
                        ReportID = report.Report.ReportID,
                        TrackID = track?.TrackID,
                        LateralID = PublicDef.gLateralNumber,
                        ColorDynamicSegments = new List<ColorDynamicSegment>(),
                    };

                    colorUserSetting.Report = report.Report;
                    // The segments below take their setting ID from the object that fac.Create
                    // returns.
                    colorUserSetting = fac.Create(colorUserSetting);

                    repo.Save(colorUserSetting);
                }
                else
                {
                    // An existing setting is only flagged as modified here; this method does not
                    // save it.
                    colorUserSetting.ChangeState = ChangeState.Modified;
                }

                var cdsFac = new DranerelFactory<ColorDynamicSegment>();

                try
                {
                    // The colour is stored as its ARGB integer, which
                    // CopyColorSegmentsFromTSPToReport turns back with Color.FromArgb; IndexUsed
                    // starts at 0.
                    ColorDynamicSegment colorDynamicSegment = new ColorDynamicSegment
                    {
                        ColorUserSettingID = colorUserSetting.ColorUserSettingID,
                        ColorUserSetting = colorUserSetting,
                        StartMeasureDepth = mdStart,
                        LineColor = lColor.ToArgb(),
                        EndMeasureDepth = mdEnd,
                        IndexUsed = 0,
                    };
                    colorDynamicSegment = cdsFac.Create(colorDynamicSegment);
                    ICollection<ColorDynamicSegment> dynamicSegments = colorUserSetting.ColorDynamicSegments;
                    bool deleted = false;
                    // Overlap is strict, so a segment that only touches the new range at an end is
                    // left alone, such as 100–150 against a new 150–200. The list is a copy, so
                    // adding to and deleting from dynamicSegments below does not disturb the loop.
                    var coll = dynamicSegments.Where(x =>
                        x.ColorDynamicSegmentID != colorDynamicSegment.ColorDynamicSegmentID &&
                        x.StartMeasureDepth < colorDynamicSegment.EndMeasureDepth &&
                        x.EndMeasureDepth > colorDynamicSegment.StartMeasureDepth).ToList();
                    foreach (var x in coll)
                    {
                        // The existing segment lies wholly inside the new range, so it is deleted.
                        if (x.StartMeasureDepth >= colorDynamicSegment.StartMeasureDepth &&
                            x.EndMeasureDepth <= colorDynamicSegment.EndMeasureDepth)
                        {
                            deleted = true;
                            modMain.MemoryManager.Delete(x, dynamicSegments);
                        }
                        else if (x.StartMeasureDepth >= colorDynamicSegment.StartMeasureDepth)
                        {
                            // The existing segment starts inside the new range and runs past its
                            // end, so it keeps only its tail: for example, 170–250 under a new
                            // 150–200 becomes 200–250.
                            x.StartMeasureDepth = colorDynamicSegment.EndMeasureDepth;
                            x.ChangeState = ChangeState.Modified;
                            modMain.MemoryManager.Change(x, dynamicSegments);
                        }
                        else if (x.EndMeasureDepth <= colorDynamicSegment.EndMeasureDepth)
                        {
                            // The existing segment starts before the new range and ends inside it:
                            // for example, 100–180 under a new 150–200 becomes 100–150.
                            x.EndMeasureDepth = colorDynamicSegment.StartMeasureDepth;
                            x.ChangeState = ChangeState.Modified;
                            modMain.MemoryManager.Change(x, dynamicSegments);
                        }
                        else
                        {
                            //split.
                            ColorDynamicSegment cdsBelow = new ColorDynamicSegment
                            {
                                ColorUserSettingID = colorUserSetting.ColorUserSettingID,
                                ColorUserSetting = colorUserSetting,
                                StartMeasureDepth = x.StartMeasureDepth,
                                EndMeasureDepth = colorDynamicSegment.StartMeasureDepth,
                                LineColor = x.LineColor,
                                IndexUsed = x.IndexUsed,
                            };
                            // The existing segment covers the new range on both sides, so two
                            // pieces with its colour and index replace it. For example, 100–300
                            // under a new 150–200 leaves 100–150 and 200–300 around the new
                            // segment.
                            cdsBelow = cdsFac.Create(cdsBelow);
                            modMain.MemoryManager.Add(cdsBelow, dynamicSegments);
                            ColorDynamicSegment cdsAbove = new ColorDynamicSegment
                            {
                                ColorUserSettingID = colorUserSetting.ColorUserSettingID,
                                ColorUserSetting = colorUserSetting,
                                StartMeasureDepth = colorDynamicSegment.EndMeasureDepth,
                                EndMeasureDepth = x.EndMeasureDepth,
                                LineColor = x.LineColor,
                                IndexUsed = x.IndexUsed,
                            };
                            cdsAbove = cdsFac.Create(cdsAbove);
                            modMain.MemoryManager.Add(cdsAbove, dynamicSegments);
                            deleted = true;
                            modMain.MemoryManager.Delete(x, dynamicSegments);
                        }
                    }

                    // A queue item is added only when a segment was deleted, whether whole or by
                    // splitting; trimmed segments are just flagged Modified.
                    if (deleted)
                    {
                        new DeleteQueueClientService().AddItemToDeleteQueue(
                            colorUserSetting.LateralID,
                            DeleteQueueItemType.ColorDynamicSegments,
                            colorUserSetting.ColorUserSettingID,
                            (DeleteQueueTable?)null, null);
                    }

                    // Added after the overlap pass, so the new segment itself is never trimmed.
                    modMain.MemoryManager.Add(colorDynamicSegment, dynamicSegments);
                }
                catch (Exception ex)
                {
                    // Inner failures are logged; a setting created above stays saved even when the
                    // segment is not added.
                    Logger.Error(ex);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Replaces the track's colour segments with those of the True Stick Plot report (the
        /// report whose name contains "true", the chart modMain.FrmChartsDisplayTop falls back
        /// to), then redraws and persists. Without such a report, or on the report itself, nothing
        /// changes.
        /// </summary>
        public static void CopyColorSegmentsFromTSPToReport(FormBase lockingForm, VisualizerReport report, Track track)
        {
            var tspReport = modMain.MemoryManager.VisualizerReports.FirstOrDefault(vr => vr.Report.Name.ToLower().Contains("true"));
            if (tspReport == null || tspReport.ReportID == report.ReportID)
                return;

            // Segments from every setting of that report, both track-level and report-wide, are
            // flattened and sorted by start depth. Where they overlap, RecordSegSave lets the
            // later-starting one override the earlier one.
            var segments = tspReport.Report.ColorUserSettings.SelectMany(cus => cus.ColorDynamicSegments)
                .OrderBy(cd => cd.StartMeasureDepth).ToList();

            // Clears this report's report-wide segments as well as the track's, so the track ends
            // up with just the copied segments. Every copy lands on the setting that RecordSegSave
            // finds or creates for the track.
            RemoveAllColorSegments(report, track);
            foreach (var cd in segments)
            {
                RecordSegSave(report, track, cd.StartMeasureDepth, cd.EndMeasureDepth, Color.FromArgb(cd.LineColor));
            }

            report.UpdateChartSegments();
            modMain.MemoryManager.Persist(lockingForm, true);
        }
    }
}
