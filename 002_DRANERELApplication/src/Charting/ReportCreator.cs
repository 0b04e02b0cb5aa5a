/*
 * Builds chart reports for one well and lateral from report templates, and copies colour user
 * settings onto matching reports. CreateReports opens one session and one transaction and hands
 * that transaction to every repository field. It then loads the lateral with its offsets and
 * formations and calls CreateReport for each template in ReportOrder. CreateReport writes a report
 * and then calls CreateTrack for each track template, which writes the track and its generic,
 * offset and formation graphs plus any formation labels. The lateral and formation list loaded in
 * CreateReports are instance state that the later steps read, so those methods only work once
 * CreateReports has loaded them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using DRANEREL.Application.Progress;
using DRANEREL.Application.Reports;
using DRANEREL.Application.Templates.Report;
using DRANEREL.Charting.Entity;
using DRANEREL.Infrastructure.Color;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Well;
using DRANEREL.Well.Entity;
using DRANEREL.Well.Repository;
using LinqKit;
using log4net;

namespace DRANEREL.Application.Charting {
    /// <summary>
    /// Creates multiple reports at once
    /// </summary>
    public class ReportCreator {
        private static readonly ILog Logger = LogManager.GetLogger(typeof (ReportCreator));
        /// <summary>
        /// These repositories are created with the instance but only join a transaction when
        /// CreateReports assigns it, so every write from one CreateReports call belongs to a single
        /// transaction.
        /// </summary>
        private readonly DranerelRepository<XAxis> _xAxisRepository = new DranerelRepository<XAxis>();
        private readonly DranerelRepository<YAxis> _yAxisRepository = new DranerelRepository<YAxis>();
        private readonly DranerelRepository<Report> _reportRepository = new DranerelRepository<Report>();
        private readonly DranerelRepository<TrackDefinition> _trackDefRepository = new DranerelRepository<TrackDefinition>();
        private readonly DranerelRepository<Track> _trackRepository = new DranerelRepository<Track>();
        private readonly DranerelRepository<ReportDefinition> _reportDefRepository = new DranerelRepository<ReportDefinition>();
        private readonly DranerelRepository<Curve> _curveRepository = new DranerelRepository<Curve>();
        private readonly ICurveDataRepository _curveDataRepository = CurveDataRepositoryHelper.Get();
        private readonly Guid _lateralID;
        private readonly Guid _wellID;
        private readonly ReportEditService _reportEditService = new ReportEditService();
        private readonly LabelEditService _labelEditService = new LabelEditService();
        /// <summary>
        /// Formations of the primary offset's first lateral, in measure-depth order. Set in
        /// CreateReports and read by CreateFormationGraphs, where the list position drives colour
        /// and z-order.
        /// </summary>
        private List<Formation> _formationCollection;
        /// <summary>
        /// Loaded in CreateReports with its well, offsets and formation penetrations.
        /// CreateOffsetGraphs and CalculateFormationColor read it afterwards.
        /// </summary>
        private Lateral _lateral;
        /// <summary>
        /// The largest integer value in the Color enum. It is the modulus for cycling the colours
        /// of non-primary offsets and formations.
        /// </summary>
        private readonly int _maxColorValue = ((IEnumerable) Enum.GetValues(typeof (DRANEREL.Infrastructure.Color.ColorEnum.Color))).Cast<int>().Max();
        private readonly IProgressReporter _progress;

        /// <summary>
        /// Create a ReportCreator
        /// </summary>
        /// <param name="wellID">wellID for new reports</param>
        /// <param name="lateralID">lateral ID for new reports</param>
        public ReportCreator(Guid wellID, Guid lateralID, IProgressReporter progress) {
            _lateralID = lateralID;
            _wellID = wellID;
            // The progress reporter may be null; every use of it below goes through a
            // null-conditional call.
            _progress = progress;
        }

        /// <summary>
        /// Creates the reports for the given templates
        /// </summary>
        public void CreateReports(IEnumerable<ReportTemplate> templates) {
            // Materialising once avoids enumerating the source twice, once for Any and Count and
            // again for the ordered loop.
            IList<ReportTemplate> templateList = templates as IList<ReportTemplate> ?? templates.ToList();
            if (!templateList.Any()) {
                // An empty template set returns before any progress is shown or any session is
                // opened.
                return;
            }
            _progress?.Show();
            // The range is the template count plus two: one step for each template and two fixed
            // steps after the transaction is assigned.
            _progress?.SetMinMax(0, templateList.Count + 2);
            _progress?.ReportProgress(0);
            // Create the context and start txn for this One big transaction
            DranerelRepository<Lateral> tempLateralRepo = new DranerelRepository<Lateral>();
            // Everything from here to Commit shares one session and transaction, so any exception
            // skips the commit. The exception is logged and rethrown.
            using (DranerelContext session = (DranerelContext)tempLateralRepo.CreateEntitySession())
            using (var txn = session.BeginTransaction()) {
                try {
                    // Assign the transaction to all local repos.
                    tempLateralRepo.DbContextTransaction = txn;
                    // First throws when no lateral has this ID. The Include loads the offsets'
                    // laterals and formations, which the formation query below walks in memory.
                    _lateral = tempLateralRepo.QueryAll(session).Where(l => l.LateralID == _lateralID).
                        Include(l1 => l1.Well.WellOffsets.Select(wo => wo.Offset.Laterals.Select(l2 => l2.FormationPenetrations.Select(fp => fp.Formation)))).First();
                    // The report repository gets the transaction first because the duplicate check
                    // below reads through it. If any report already exists for this well and
                    // lateral, nothing is created.
                    _reportRepository.DbContextTransaction = txn;
                    // make sure that we dont have this report already
                    if (_reportRepository.FindAllByPredicate(r => r.WellID == _wellID && r.LateralID == _lateralID).Any()) {
                        // if we have the report don't do anything.
                        return;
                    }
                    // The remaining repositories join the transaction only once it is known that
                    // reports will be created.
                    _xAxisRepository.DbContextTransaction = txn;
                    _yAxisRepository.DbContextTransaction = txn;
                    _trackDefRepository.DbContextTransaction = txn;
                    _trackRepository.DbContextTransaction = txn;
                    _reportDefRepository.DbContextTransaction = txn;
                    _curveRepository.DbContextTransaction = txn;
                    _curveDataRepository.DbContextTransaction = txn;
                    // This step and the next one are the two fixed steps reserved in SetMinMax.
                    _progress?.IncrementProgress();

                    _progress?.IncrementProgress();
                    // Get the WELL Formations
                    _formationCollection = (from fp in (from wo in _lateral.Well.WellOffsets where wo.IsPrimary select wo.Offset.Laterals.First()).First().FormationPenetrations orderby fp.MeasureDepth select fp.Formation).ToList();
                    // iterate over the report templates
                    foreach (ReportTemplate reportTemplate in templateList.OrderBy(rt => rt.ReportOrder)) {
                        // Each template adds one report. A template whose axes cannot be found
                        // adds nothing but still advances the progress.
                        CreateReport(reportTemplate, txn);
                        _progress?.IncrementProgress();
                    }
                    session.Commit();
                } catch (Exception ex) {
                    Logger.Error(ex);
                    throw;
                } finally {
                    // Hide runs on every exit path, including the early return when reports
                    // already exist.
                    _progress?.Hide();
                }
            }
        }

        /// <summary>
        /// Writes one report for the template and then its tracks in PositionOnReport order.
        /// </summary>
        private void CreateReport(ReportTemplate template, DbContextTransaction txn) {
            // Both axis IDs are looked up against XAxis records. A failed lookup leaves that ID
            // null. The report name falls back to the definition title.
            ReportOption reportOption = new ReportOption {
                XAxisID = _xAxisRepository.FindByPredicate(x => x.XAxisID == template.XAxisID)?.XAxisID,
                VerticalYAxisID = _xAxisRepository.FindByPredicate(x => x.XAxisID == template.VerticalYAxisID)?.XAxisID,
                IsVerticalLeft = template.IsVerticalLeft,
                IsOpenDefault = template.IsDefaultOpen,
                ReportOrder = template.ReportOrder,
                HorizontalProportion = template.HorizontalProportion,
                ReportName = template.ReportName ?? template.ReportDefTitle
            };
            // The report is skipped only when neither axis is found. If at least one is found, it
            // is written even if the other is null.
            if (!(reportOption.XAxisID ?? reportOption.VerticalYAxisID).HasValue) {
                Logger.ErrorFormat("Could not find x axis for guid {0} or v y axis for {1}.", template.XAxisID, template.VerticalYAxisID);
                return;
            }
            // The tracks are written against this report. A null TrackTemplates collection leaves
            // the report without tracks.
            Report report = _reportEditService.WriteToReports(_wellID, _lateralID, reportOption, txn);
            // iterate over the track templates
            template.TrackTemplates?.OrderBy(tt => tt.PositionOnReport).ForEach(tc => CreateTrack(template, report, tc, txn));
        }

        /// <summary>
        /// Writes one track, then adds graphs in three passes (generic, offset, formation), and
        /// finally adds formation labels if the template asks for them.
        /// </summary>
        private void CreateTrack(ReportTemplate reportTemplate, Report report, TrackTemplate trackTemplate, DbContextTransaction txn) {
            // we need to get the track def first
            TrackDefinition trackDef = _trackDefRepository.FindByPredicate(td => td.TrackDefinitionID == trackTemplate.TrackDefID);
            // A missing track definition is logged and the track is skipped. The rest of the
            // report continues.
            if (trackDef == null) {
                Logger.ErrorFormat("Could not find track def for guid {0}.", trackTemplate.TrackDefID);
                return;
            }
            TrackOption trackOption = new TrackOption {
                IsVertical = trackTemplate.IsVertical,
                Name = trackDef.TrackTitle,
                Percent = trackTemplate.SpacePropotion,
                TrackDefinition = trackDef,
                ShowLegend = trackTemplate.ShowLegend,
                PositionOnReport = trackTemplate.PositionOnReport
            };
            // Exactly one option is passed in, so First takes the track written for it.
            Track track = _reportEditService.WriteToTracks(report, new[] { trackOption }, txn).First();
            // A vertical track is plotted against the report's vertical axis, any other track
            // against its X axis. Guid.Empty is used when the report or the axis ID is null.
            Guid xAxisID = (track.IsVertical ? report?.VerticalYAxisID : report?.XAxisID) ?? Guid.Empty;
            // Create & add the generic graphs
            CreateGraphs(track, trackTemplate.GraphTemplates, xAxisID, track.EffectiveYAxisID, txn);
            // Create & add the offset graphs
            CreateOffsetGraphs(track, trackTemplate, xAxisID, track.EffectiveYAxisID, txn);
            // Create & add the formation graphs
            CreateFormationGraphs(track, reportTemplate, trackTemplate, xAxisID, track.EffectiveYAxisID, txn);
            // Should the track have a Formation Label?
            if (trackTemplate.FormationLabelYValue != null) {
                // Takes the labels returned for this track at the template's Y value. Each label
                // then gets the orientation and border set below.
                var formationLabels = _labelEditService.CreateOrGetFormationLabels(track.LateralID, track.TrackID, (trackTemplate.FormationLabelYValue).Value, txn);
                foreach (var label in formationLabels) {
                    // A null orientation or border in the template falls back to the enum value 0.
                    LabelLocation location = new LabelLocation(label) {
                        Orientation = (LabelOrientation) (short) (trackTemplate.FormationLabelOrientation ?? 0)
                    };
                    LabelAppearance appearance = new LabelAppearance(label) {
                        Border = (LabelBorderType)(short)(trackTemplate.FormationLabelBorder ?? 0)
                    };
                    _labelEditService.SetLabelAttributes(label, label.LabelText, location, appearance, txn);
                }
            }
        }

        /// <summary>
        /// Adds one formation graph for each formation in _formationCollection that the edit
        /// service offers for these axes.
        /// </summary>
        private void CreateFormationGraphs(Track track, ReportTemplate reportTemplate, TrackTemplate trackTemplate, Guid xAxisID, Guid yAxisID, DbContextTransaction txn) {
            if (!trackTemplate.IncludeFormations) {
                return;
            }
            List<GraphOption> graphCollection = new List<GraphOption>();
            List<GraphOption> availableFormations = _reportEditService.GetAvailableFormations(track.LateralID, xAxisID, yAxisID, txn).ToList();
            // The index is the formation's position in depth order. It is used both to pick the
            // colour and as the z-order.
            foreach (var f in _formationCollection.Select((f, i) => new { Formation = f, Index = i })) {
                // Formations with no available graph option are skipped, and their index position
                // is not reused.
                GraphOption graphOption = availableFormations.FirstOrDefault(fo => fo.Formation?.FormationID == f.Formation.FormationID);
                if (graphOption != null) {
                    // set the z index and graph styles
                    graphOption.Style = new GraphStyle {
                        Color = CalculateFormationColor(reportTemplate, f.Formation, f.Index),
                        LineStyle = 1,
                        LineWeight = 2,
                        UseDots = false
                    };
                    // The index is cast to short, so the z-order follows the depth order of the
                    // well's formations.
                    graphOption.ZIndex = (short)f.Index;
                    graphCollection.Add(graphOption);
                }
            }
            // write them to the db
            _reportEditService.WriteToGraphs(track, graphCollection, txn);
        }

        /// <summary>
        /// Adds one graph for each well offset that the edit service offers for these axes.
        /// </summary>
        private void CreateOffsetGraphs(Track track, TrackTemplate trackTemplate, Guid xAxisID, Guid yAxisID, DbContextTransaction txn) {
            if (!trackTemplate.IncludeOffsets) {
                return;
            }
            List<GraphOption> availableOffsets = _reportEditService.GetAvailableOffsets(track.LateralID, xAxisID, yAxisID, txn).ToList();
            List<GraphOption> graphCollection = new List<GraphOption>();
            // Ordering by IsPrimary puts non-primary offsets first, because false sorts before
            // true. Ties are broken by offset name and then by number, which fixes the index used
            // for colour cycling.
            foreach (var wo in _lateral.Well.WellOffsets.OrderBy(wo => wo.IsPrimary).ThenBy(wo => wo.Offset.Name).ThenBy(wo => wo.Offset.Number).Select((wo, i) => new { WellOffset = wo, Index = i })) {
                GraphOption graphOption = availableOffsets.FirstOrDefault(o => o.Offset.OffsetID == wo.WellOffset.OffsetID);
                // A primary offset gets PrimaryOffsetColor. Any other offset gets
                // NonPrimaryOffsetColor plus its index, modulo _maxColorValue; for example, with
                // 5, index 3 and a max of 20 the colour is 8. A null template colour gives black's
                // ARGB value.
                if (graphOption != null) {
                    // set the z index and graph styles
                    graphOption.Style = new GraphStyle {
                        Color = (wo.WellOffset.IsPrimary ? trackTemplate.PrimaryOffsetColor : (trackTemplate.NonPrimaryOffsetColor + wo.Index) % _maxColorValue) ?? System.Drawing.Color.Black.ToArgb(),
                        LineStyle = 1,
                        LineWeight = 1,
                        UseDots = false
                    };
                    graphCollection.Add(graphOption);
                }
            }
            _reportEditService.WriteToGraphs(track, graphCollection, txn);
        }

        /// <summary>
        /// A template colour wins when a formation template matches the formation by ID or by name.
        /// Otherwise the colour is computed from the formation's index.
        /// </summary>
        private int CalculateFormationColor(ReportTemplate reportTemplate, Formation formation, int formationIndex) {
            // A matching template that has no colour also falls through to the computed colour.
            if (reportTemplate.FormationTemplates != null && reportTemplate.FormationTemplates.Any()) {
                FormationTemplate f = reportTemplate.FormationTemplates.FirstOrDefault(ft => ft.FormationId == formation.FormationID || ft.FormationName == formation.Name);
                if (f != null && f.Color != null) {
                    return f.Color.Value;
                }
            }
            // When the template gives no colour, the lateral's stratigraphic datum formation
            // always gets colour 1 and the others cycle from 2. Example: with _maxColorValue 20 and
            // index 0, the colour is 2 + (9 + 0 + 1) % 19 = 12.
            return formation.FormationID == _lateral.StratigraphicDatumID
                ? 1
                : 2 + (9 + formationIndex + 1) % (_maxColorValue - 1);
        }

        /// <summary>
        /// Matches each graph template against the available curves and series data columns. The
        /// styled matches are written to the track in one call.
        /// </summary>
        private void CreateGraphs(Track track, IEnumerable<GraphTemplate> graphTemplates, Guid xAxisID, Guid yAxisID, DbContextTransaction txn = null) {
            // get the available curves and series data
            List<GraphOption> availableGraphs = _reportEditService.GetAvailableCurves(track.LateralID, xAxisID, yAxisID, txn).ToList();
            // Curves come first in the list, so a curve wins over a series column when both match
            // a template.
            availableGraphs.AddRange(_reportEditService.GetAvailableSeriesDataColumns(track.LateralID, xAxisID, yAxisID, txn).ToList());
            List<GraphOption> graphCollection = new List<GraphOption>();
            foreach (GraphTemplate gt in graphTemplates) {
                GraphOption graphOption;
                // When a Y curve name is given, the definition must match by title or ID and the
                // option's key must equal that name.
                if (!string.IsNullOrEmpty(gt.YCurveName)) {
                    List<GraphOption> gf = availableGraphs.Where(go => go.GraphDefinition.Title == gt.GraphDefTitle || go.GraphDefinition.GraphDefinitionID == gt.GraphDefID).ToList();
                    if (!gf.Any()) {
                        // No option matching the definition skips the template without logging. A
                        // definition match whose key differs reaches the null check and is logged.
                        continue;
                    }
                    graphOption = gf.FirstOrDefault(go => go.GraphKey?.Value == gt.YCurveName);
                } else if (!string.IsNullOrEmpty(gt.ExKeyName)) {
                    // When an external key name is given, it must match as well as the definition
                    // title or ID.
                    graphOption = availableGraphs.FirstOrDefault(go => (go.GraphDefinition.Title == gt.GraphDefTitle || go.GraphDefinition.GraphDefinitionID == gt.GraphDefID) && go.ExKeyName == gt.ExKeyName);
                } else {
                    // With neither name set, the first option whose definition matches by title or
                    // ID is used.
                    graphOption = availableGraphs.FirstOrDefault(go => go.GraphDefinition.Title == gt.GraphDefTitle || go.GraphDefinition.GraphDefinitionID == gt.GraphDefID);
                }
                if (graphOption == null) {
                    Logger.ErrorFormat("Could not find graph def for guid {0} and title {1}", gt.GraphDefID, gt.GraphDefTitle);
                    continue;
                }
                graphOption.Style = new GraphStyle {
                    Color = gt.Color,
                    LineStyle = gt.LineStyle,
                    LineWeight = gt.LineWeight,
                    UseDots = gt.UseDots
                };
                // The template's name replaces the option's name only when the template name is
                // not null.
                graphOption.Name = gt.Name ?? graphOption.Name;
                graphCollection.Add(graphOption);
            }
            _reportEditService.WriteToGraphs(track, graphCollection, txn);
        }

        /// <summary>
        /// For each setting, creates a copy on every report of the same lateral with the same X
        /// axis as the setting's report. The setting's colour segments are copied onto each new
        /// copy.
        /// </summary>
        public async Task AttachColorUserSettingsAsync(IEnumerable<ColorUserSetting> settings) {
            // All the repositories
            var reportRepository = new DranerelRepository<Report>();
            var trackRepository = new DranerelRepository<Track>();
            var cdsRepository = new DranerelRepository<ColorDynamicSegment>();
            var cusRepository = new DranerelRepository<ColorUserSetting>();

            var cusFactory = new DranerelFactory<ColorUserSetting>();
            var cdsFactory = new DranerelFactory<ColorDynamicSegment>();
            // All copies are saved in one transaction, and it is committed only after every
            // setting is processed.
            using (DranerelContext context = (DranerelContext)cusRepository.CreateEntitySession())
            using (var txn = context.BeginTransaction()) {
                cdsRepository.DbContextTransaction = txn;
                cusRepository.DbContextTransaction= txn;
                try {
                    foreach (var setting in settings) {
                        // The segments are copied to a list before the collection is cleared, so
                        // the copies below still have them.
                        var segments = setting.ColorDynamicSegments.ToList();
                        setting.ColorDynamicSegments.Clear();
                        // Reports are matched on lateral and on X axis, so setting.Report must be
                        // loaded.
                        IEnumerable<Report> rs =
                            reportRepository.FindAllByPredicate(
                                r => r.LateralID == setting.LateralID &&
                                     r.XAxisID == setting.Report.XAxisID);
                        foreach (Report report in rs) {
                            // The track is looked up only when the setting has a TrackID. It is
                            // matched by the setting's track definition, so setting.Track must be
                            // loaded. When nothing matches, the copy has no TrackID.
                            Track track = setting.TrackID == null
                                ? null
                                : trackRepository.FindByPredicate(t => t.LateralID == setting.LateralID &&
                                                                       t.ReportID == report.ReportID &&
                                                                       t.TrackDefinitionID ==
                                                                       setting.Track.TrackDefinitionID);
                            var newSetting = cusFactory.Create();
                            newSetting.LateralID = setting.LateralID;
                            newSetting.ReportID = report.ReportID;
                            if (track != null) {
                                newSetting.TrackID = track.TrackID;
                            }
                            // The setting is saved before its segments, whose ColorUserSettingID
                            // is read from it below.
                            await cusRepository.SaveAsync(newSetting);
                            // The start depth, end depth, index and line colour of each source
                            // segment are copied into a new segment.
                            foreach (var cds in segments) {
                                var newCds = cdsFactory.Create();
                                newCds.ColorUserSettingID = newSetting.ColorUserSettingID;
                                newCds.StartMeasureDepth = cds.StartMeasureDepth;
                                newCds.EndMeasureDepth = cds.EndMeasureDepth;
                                newCds.IndexUsed = cds.IndexUsed;
                                newCds.LineColor = cds.LineColor;
                                await cdsRepository.SaveAsync(newCds);
                            }
                        }
                    }
                    // An exception anywhere in the loop skips this commit. It is logged and
                    // rethrown.
                    context.Commit();
                } catch (Exception ex) {
                    Logger.Error(ex);
                    throw;
                }
            }
        }
    }
}
