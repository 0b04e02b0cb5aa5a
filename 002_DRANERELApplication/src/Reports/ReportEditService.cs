/*
 * Builds the graph options a report editor can offer for a lateral and writes and deletes the
 * Report, Track and Graph records behind a report. Each option method finds the graph definitions
 * that match an X and Y axis pair and one set of multiple flags, then pairs those definitions with
 * the lateral's curves, formations, offsets or series data columns; GetAllAvailableOptions joins
 * the four lists. Records are written parent first: WriteToReports gives the ReportID that
 * WriteToTracks needs, and WriteToGraphs needs the saved tracks. Deletions go child first, and
 * each removed item is also queued through DeleteQueueClientService under its lateral id. A
 * DbContextTransaction is passed down so a caller can hold related writes in one transaction.
 */
using DRANEREL.Application.Transfer.Service;
using DRANEREL.Application.Well.Service;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using log4net;
using DRANEREL.Logging;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using DRANEREL.Infrastructure.Strings;

namespace DRANEREL.Application.Reports
{
    public class ReportEditService

    {
        #region private repositories

        /// <summary>
        /// The repositories and the graph factory are created when the service is built, so each
        /// instance owns its own set; other methods also create short-lived repositories bound to a
        /// given transaction.
        /// </summary>
        private readonly IEntityRepository<Report> _reportRepository = new DranerelRepository<Report>(); 


        private readonly IEntityRepository<GraphDefinition> _graphDefinitionRepository = new DranerelRepository<GraphDefinition>();
        private readonly IEntityRepository<Graph> _graphRepository = new DranerelRepository<Graph>();
        private readonly IEntityRepository<Track> _trackRepository = new DranerelRepository<Track>();


        #endregion

        #region private factories

        /// <summary>
        /// Creates the new Graph entities that both CreateWaypointGraph and CreateGraph fill in and
        /// save.
        /// </summary>
        private readonly IEntityFactory<Graph> _graphFactory = new DranerelFactory<Graph>();



        #endregion

        #region public methods

        /// <summary>
        /// returns all available graph options
        /// </summary>
        /// <param name="lateralID"></param>
        /// <param name="xAxisID"></param>
        /// <param name="yAxisID"></param>
        /// <param name="txn"></param>
        /// <returns></returns>
        public IEnumerable<GraphOption> GetAllAvailableOptions(Guid lateralID, Guid xAxisID, Guid yAxisID, DbContextTransaction txn = null)
        {
            // Results come in a fixed order: curves, then formations, offsets and series data
            // columns. The same transaction is passed to every query.
            var options = new List<GraphOption>();
            options.AddRange(GetAvailableCurves(lateralID, xAxisID, yAxisID, txn));
            options.AddRange(GetAvailableFormations(lateralID, xAxisID, yAxisID, txn));
            options.AddRange(GetAvailableOffsets(lateralID, xAxisID, yAxisID, txn));
            options.AddRange(GetAvailableSeriesDataColumns(lateralID, xAxisID, yAxisID, txn));

            return options;
        }

        /// <summary>
        /// gets the available curves based on the X axis and Y axis as well as lateral curves
        /// </summary>
        /// <param name="lateralID"></param>
        /// <param name="xAxisID"></param>
        /// <param name="yAxisID"></param>
        /// <param name="txn"></param>
        /// <returns></returns>
        public IEnumerable<GraphOption> GetAvailableCurves(Guid lateralID, Guid xAxisID, Guid yAxisID, DbContextTransaction txn = null)
        {
            // Only definitions whose MultipleFlag is one of these three values become curve
            // options; the other option methods each select definitions with their own flag.
            var multiFlags = new[] { "N", "G", "W" };

            // Every matching definition first becomes one option with no Curve set. The result is
            // a List so RemoveAll and AddRange can change it below.
            var retval =
                _graphDefinitionRepository.FindAllByPredicate(
                    gd => gd.YAxisID == yAxisID && gd.XAxisID == xAxisID && multiFlags.Contains(gd.MultipleFlag),txn)
                    .Select(gd => {return new GraphOption { GraphDefinition = gd, Name = gd.Title }; }).ToList();
                    
            // The first user-defined definition serves as the template for every user-defined or
            // calibration curve on the lateral. With no such definition the method returns here,
            // and user-defined and slant cross plot definitions are left in the list.
            var udgd = retval.FirstOrDefault(reo => reo.GraphDefinition.YPlotCurveType == CurveType.USER_DEFINED)?.GraphDefinition;

            if (udgd == null)
            {
                return retval;
            }
            
            var cqrepo = new DranerelRepository<Curve>();
            // Each curve becomes its own option that shares the template definition. Its key value
            // is "UD_" plus the curve name; for example, a curve named "GammaAdj" gives
            // "UD_GammaAdj".
            var udc = cqrepo.FindAllByPredicate(
                c => c.LateralID == lateralID && (c.CurveType == CurveType.USER_DEFINED || c.CurveType == CurveType.Calibration), txn)
                .Select(c => { return new GraphOption() { GraphDefinition = udgd, Name = c.Name, Curve = c, GraphKey = new GraphKey() { KeyName = GraphKey.KeyYCurveName, KeyType = typeof(String), Value = String.Format("UD_{0}", c.Name) }, ExKeyName = c.Name }; });
            // Every option built from a definition has a null Curve, so this removes every
            // user-defined and slant cross plot definition option before the per-curve options are
            // appended.
            retval.RemoveAll(reo => (reo.GraphDefinition.YPlotCurveType == CurveType.USER_DEFINED || reo.GraphDefinition.YPlotCurveType == CurveType.SlantCrossPlot) && reo.Curve == null);
            retval.AddRange(udc);

            return retval;
        }

        /// <summary>
        /// Lists offset options for the offsets linked, through WellOffsets, to the well that owns
        /// the given lateral, one for each offset and offset definition pair.
        /// </summary>
        public IEnumerable<GraphOption> GetAvailableOffsets(Guid lateralID, Guid xAxisID, Guid yAxisID, DbContextTransaction txn = null)
        {
            var multiFlags = new[] { "O" };
            var graphDefs =
                _graphDefinitionRepository.FindAllByPredicate(
                    gd => gd.YAxisID == yAxisID && gd.XAxisID == xAxisID && multiFlags.Contains(gd.MultipleFlag), txn)
                    .ToList();
            // no graph definitions for offsets with the Xaxis and Yaxis, return empty list
            if (!graphDefs.Any())
            {
                // With no matching definition, the method returns before querying offsets.
                return new List<GraphOption>();
            }

            // get all the Offsets for this well first
            var offsetRepository = new DranerelRepository<Offset>();
            // Both join keys are the constant true, so the join is a cross product: each offset is
            // paired with every definition. For example, 3 offsets and 2 definitions give 6
            // options. The key stores the OffsetID as a string, tagged with the type Guid.
            return
                offsetRepository.FindAllByPredicate(o => o.WellOffsets.Any(wo => wo.Well.Laterals.Any(l => l.LateralID == lateralID)), txn)
                   .Join(
                        graphDefs, o => true, gd => true, (o, gd) =>
                        new GraphOption
                        {
                            GraphDefinition = gd,
                            Name = o.QualifiedName,
                            Offset = o,
                            GraphKey = new GraphKey()
                            {
                                KeyName = GraphKey.KeyOffsetID,
                                KeyType = typeof(Guid),
                                Value = o.OffsetID.ToString()
                            },
                            ExKeyName = o.QualifiedName
                        });

        }

        /// <summary>
        /// Lists formation options for the lateral, giving each formation one option per formation
        /// definition, with a depth-based draw order.
        /// </summary>
        public IEnumerable<GraphOption> GetAvailableFormations(Guid lateralID, Guid xAxisID, Guid yAxisID, DbContextTransaction txn = null)
        {
            var multiFlags = new[] { "F" };
            var graphDefs =
                _graphDefinitionRepository.FindAllByPredicate(
                    gd => gd.YAxisID == yAxisID && gd.XAxisID == xAxisID && multiFlags.Contains(gd.MultipleFlag),txn)
                    .ToList();

    
            // no graph definitions for formations with the Xaxis and Yaxis, return empty list
            if (!graphDefs.Any())
            {
                // With no matching definition, the method returns before the form pen lookup.
                return new List<GraphOption>();
            }

            // get all the Formations for this well first
          
            var fps = new FormPenService();
            // Primary form pens are sorted by measured depth and reduced to their distinct
            // formations. Each formation's Index is its position in that sequence, so the
            // shallowest formation gets 0.
            var formations =
                fps.GetPrimaryFormPensByLateral(lateralID, txn).OrderBy(fp => fp.MeasureDepth).Select(fp => fp.Formation)
                    .Distinct().Select((f, i) => new {Formation = f, Index = i});

            // combines all the formations and applies the graph definitions to them
            return
                formations.Join(
                               graphDefs, f => true, gd => true, (f, gd) =>
                                   new GraphOption
                                       {
                                           GraphDefinition = gd,
                                           Name = "Formation",
                                           Formation = f.Formation,
                                           GraphKey = new GraphKey()
                                           {
                                               KeyName = GraphKey.KeyFormationID,
                                               KeyType = typeof(Guid),
                                               Value = f.Formation.FormationID.ToString()
                                           },
                                           ExKeyName = f.Formation.Name,
                                           ZIndex = (short)f.Index
                                       });

        }

        /// <summary>
        /// Lists series data column options for the lateral, keeping only the columns whose file's
        /// data type matches the X axis.
        /// </summary>
        public IEnumerable<GraphOption> GetAvailableSeriesDataColumns(Guid lateralID, Guid xAxisID, Guid yAxisID, DbContextTransaction txn = null)
        {
            var multiFlags = new[] { "S" };
            var graphDefs =
                _graphDefinitionRepository.FindAllByPredicate(
                    gd => gd.YAxisID == yAxisID && gd.XAxisID == xAxisID && multiFlags.Contains(gd.MultipleFlag), txn)
                    .ToList();
            // no graph definitions for series data with the Xaxis and Yaxis, return empty list
            if (!graphDefs.Any())
            {
                return new List<GraphOption>();
            }

            // get the type of series data from the xaxis
            var sdt = GetSeriesDataType(xAxisID);

            // get all the Series Data Columns for this lateral first
            var seriesDataColumnRepository = new DranerelRepository<SeriesDataColumn>();
            // ToList runs the query while the entity session is still open. The Join after it
            // works on that in-memory list and on graphDefs, so it does not touch the disposed
            // session.
            using (var seriesDataColumnEntitySession = seriesDataColumnRepository.CreateEntitySession(false, true, txn))
            {
                // Include loads each column's SeriesDataFile so the filter can read the file's
                // LateralID and SeriesDataType.
                return seriesDataColumnRepository.QueryAll(seriesDataColumnEntitySession).Include(sdc => sdc.SeriesDataFile)
                    .Where(sdc => sdc.SeriesDataFile.LateralID == lateralID && sdc.SeriesDataFile.SeriesDataType == sdt.Value).ToList()

                    .Join(
                        graphDefs, sdc => true, gd => true,
                        (sdc, gd) =>
                            new GraphOption
                            {
                                GraphDefinition = gd,
                                Name = sdc.Description,
                                SeriesDataColumn = sdc,
                                GraphKey = new GraphKey()
                                {
                                    KeyName = GraphKey.KeySeriesDataColumnID,
                                    KeyType = typeof(Guid),
                                    Value = sdc.SeriesDataColumnID.ToString()
                                },
                                ExKeyName = sdc.Description
                            }
                        );
            }
        }

        /// <summary>
        /// Returns the Graph records already saved for the lateral whose definition matches the
        /// axes and has this method's flag. It returns an empty list when no definition matches.
        /// </summary>
        public IEnumerable<Graph> GetWaypointGraphs(Guid lateralID, Guid xAxisID, Guid yAxisID, DbContextTransaction txn = null)
        {
            var multiFlags = new[] { "P" };
            var graphDefs =
                _graphDefinitionRepository.FindAllByPredicate(
                    gd => gd.YAxisID == yAxisID && gd.XAxisID == xAxisID && multiFlags.Contains(gd.MultipleFlag), txn)
                    .ToList();
            // no graph definitions for waypoints with the Xaxis and Yaxis, return empty list
            if (!graphDefs.Any())
            {
                return new List<Graph>();
            }

            // get all the Waypoint graphs for this lateral
            var gdIds = graphDefs.Select(gd => gd.GraphDefinitionID);
            // The ids of the matching definitions become a Contains filter in the graph predicate.
            return _graphRepository.FindAllByPredicate(g => g.LateralID == lateralID && gdIds.Contains(g.GraphDefinitionID) );


        }

        /// <summary>
        /// Creates and saves one waypoint graph from the first matching definition, drawn with dots
        /// and using the definition's initial line style, color and weight. First throws
        /// InvalidOperationException when no definition matches.
        /// </summary>
        public Graph CreateWaypointGraph(Guid lateralID, Guid trackID, Guid xAxisID, Guid yAxisID, string name, DbContextTransaction txn = null)
        {
            var multiFlags = new[] { "P" };
            var gd =
                _graphDefinitionRepository.FindAllByPredicate(
                    g => g.YAxisID == yAxisID && g.XAxisID == xAxisID && multiFlags.Contains(g.MultipleFlag), txn)
                    .ToList().First();

            var newGraph = _graphFactory.Create();
            newGraph.Name = name;
            newGraph.GraphDefinitionID = gd.GraphDefinitionID;
            newGraph.TrackID = trackID;
            newGraph.LateralID = lateralID;
            newGraph.UseDots = true;
            newGraph.LineStyle = gd.InitialCurveLineStyle;
            newGraph.Color = gd.InitialCurveColor;
            newGraph.LineWeight = gd.InitialCurveLineWeight;
            _graphRepository.Save(newGraph, txn);
            return newGraph;
        }

        /// <summary>
        /// Chooses which type of series data file belongs to an X axis.
        /// </summary>
        private SeriesDataType? GetSeriesDataType(Guid reportTypexAxisID)
        {
            // Only the measured depth axis id gives Measure_Depth; any other id, Guid.Empty
            // included, gives Vertical_Section. The cast gives both branches a nullable type, and
            // neither branch returns null.
            return reportTypexAxisID == XAxis.XAxisMeasureDepthID ? SeriesDataType.Measure_Depth : (SeriesDataType?)SeriesDataType.Vertical_Section;
        }


        /// <summary>
        /// writes the graphs for the selected options
        /// </summary>
        /// <param name="track"></param>
        /// <param name="graphDefs"></param>
        /// <param name="txn"></param>
        public void WriteToGraphs(Track track, IEnumerable<GraphOption> graphDefs, DbContextTransaction txn = null)
        {
            // The track's lateral is loaded once and used by every formation and offset style
            // lookup in the loop.
            var lateral = (new DranerelRepository<Lateral> {DbContextTransaction = txn}).FindById(track.LateralID);

            foreach (var rgo in graphDefs)
            {
                var formationName = rgo.ExKeyName;
                // Style precedence: a style set on the option is used as it is. Otherwise the
                // definition's initial style applies, and a formation or offset lookup may replace
                // it.
                var useDefaultStyle = rgo.Style == null;

                // style overrides needed for formations, default style override for offsets

                var style = rgo.Style ?? new GraphStyle
                {
                    Color = rgo.GraphDefinition.InitialCurveColor,
                    LineStyle = rgo.GraphDefinition.InitialCurveLineStyle,
                    LineWeight = rgo.GraphDefinition.InitialCurveLineWeight,
                    UseDots = false
                };
                if (useDefaultStyle && rgo.Formation != null)
                {
                    // If the lookup returns null, the definition's default style is kept.
                    style = GetGraphStyleForFormation(lateral, formationName, rgo, txn) ?? style;
                }
                else if (useDefaultStyle && rgo.Offset != null)
                {
                    // get the style of an existing offset graph on this lateral
                    style = GetGraphStyleForOffset(lateral.LateralID, txn) ?? style;
                }


                // get z index from option
                var zindex = rgo.ZIndex;

                // Each option is saved as its own Graph record through a separate Save call.
                CreateGraph(track, rgo, style, zindex, txn);
            }

            

        }

        // create the Graph record
        private void CreateGraph(Track track, GraphOption rgo, GraphStyle style, int zindex, DbContextTransaction txn = null)
        {
            // This maps one option onto a new Graph. The identity and plot types come from the
            // option's definition, the appearance comes from the resolved style, and the graph
            // belongs to the given track and its lateral.
            var g = _graphFactory.Create();
            g.TrackID = track.TrackID;
            g.GraphDefinitionID = rgo.GraphDefinition.GraphDefinitionID;
            g.LateralID = track.LateralID;
            g.Name = rgo.Name.MaxLength(60);
            g.XPlotCurveType = rgo.GraphDefinition.XPlotCurveType;
            
            g.YPlotCurveType = rgo.GraphDefinition.YPlotCurveType;
            // style can have some overrides - such as offsets and formations
            g.Color = style.Color;
            g.LineStyle = style.LineStyle;
            g.LineWeight = style.LineWeight;
            g.UseDots = style.UseDots;
            // for ordering the formation areas so that the thicker areas
            // are below the thinner areas - helps show overlaps correctly
            g.ZIndex = zindex;
            g.ExKeyName = rgo.ExKeyName;

            // Options without a key, such as plain curve definition options, get no graph key.
            if (rgo.GraphKey != null)
                g.AddGraphKey(rgo.GraphKey);

            _graphRepository.Save(g, txn);
        }



        /// <summary>
        /// Finds a graph on any track of the lateral whose definition id is in
        /// GraphDefinition.OffsetIDs and whose Color is greater than -1, and copies its four style
        /// values. It returns null when no such graph exists, and the caller then keeps its
        /// default.
        /// </summary>
        private GraphStyle GetGraphStyleForOffset(Guid lateralID, DbContextTransaction transaction)
        {
            var graphRepository = new DranerelRepository<Graph>() {DbContextTransaction = transaction};

            // FindByPredicate returns a single graph; when several match, whichever one the
            // repository yields sets the style.
            var og = graphRepository.FindByPredicate(g => g.Track.LateralID == lateralID &&
                                                          GraphDefinition.OffsetIDs.Contains(
                                                              g.GraphDefinitionID) && g.Color > -1);
            if (og == null)
            {
                return null;
            }
            return new GraphStyle
            {
                Color = og.Color,
                LineWeight = og.LineWeight,
                LineStyle = og.LineStyle,
                UseDots = og.UseDots
            };
        }

        /// <summary>
        /// Resolves a formation's style in three layers: the definition's initial style, then a
        /// fixed color for the lateral's stratigraphic datum formation, then the full style of any
        /// graph on the lateral with the same ExKeyName. It never returns null.
        /// </summary>
        private GraphStyle GetGraphStyleForFormation(Lateral lateral, string formationName, GraphOption go, DbContextTransaction txn)
        {
            var gd = go.GraphDefinition;
            var style = new GraphStyle
            {
                Color = gd.InitialCurveColor,
                LineStyle = gd.InitialCurveLineStyle,
                LineWeight = gd.InitialCurveLineWeight,
                UseDots = false
            };
            if (go.Formation.FormationID == lateral.StratigraphicDatumID)
            {
                // The datum color set here survives only when no existing graph is found below.
                style.Color = 1;
            }

            var graphRepository = new DranerelRepository<Graph>{DbContextTransaction= txn};
            // The match is by ExKeyName alone, so any graph on the lateral with that name,
            // whatever its definition, supplies the style.
            var existingGraph = graphRepository.FindByPredicate(g => g.LateralID == lateral.LateralID &&
                                                            g.ExKeyName == formationName);
            if (existingGraph == null)
            {
                return style;
            }
            // An existing graph replaces all four values, including the datum color override.
            style.Color = existingGraph.Color;
            style.LineStyle = existingGraph.LineStyle;
            style.LineWeight = existingGraph.LineWeight;
            style.UseDots = existingGraph.UseDots;

            return style;
        }


        /// <summary>
        /// creates and saves a new report from the report option
        /// </summary>
        /// <param name="wellId"></param>
        /// <param name="lateralId"></param>
        /// <param name="ro"></param>
        /// <param name="txn"></param>
        /// <returns></returns>
        public Report WriteToReports(Guid wellId, Guid lateralId, ReportOption ro, DbContextTransaction txn)
        {
            // Builds the report from the option and fixes SchemeOverride and ReportFrequency to
            // constant values. The report must be saved before WriteToTracks, because tracks take
            // its ReportID.
            var rfactory = new DranerelFactory<Report>();


            var r = rfactory.Create();
            r.LateralID = lateralId;
            r.WellID = wellId;
            r.Name = ro.ReportName;
            r.XAxisID = ro.XAxisID;
            r.VerticalYAxisID = ro.VerticalYAxisID;
            r.IsVerticalLeft = ro.IsVerticalLeft;
            r.HorizontalProportion = ro.HorizontalProportion;
            r.IsDefaultOpen = ro.IsOpenDefault;
            r.ReportOrder = ro.ReportOrder;
            r.SchemeOverride = "E";
            r.ReportFrequency = "F";

            
           // The report is saved inside the caller's transaction and returned, so the caller can
           // pass it to WriteToTracks.
           _reportRepository.Save(r, txn);

            return r;
        }


        /// <summary>
        /// writes to tracks
        /// </summary>
        /// <param name="report"></param>
        /// <param name="selectedTracks"></param>
        /// <param name="txn"></param>
        /// <returns></returns>
        public IEnumerable<Track> WriteToTracks(Report report, IEnumerable<TrackOption> selectedTracks, DbContextTransaction txn)
        {
            // One Track is built for each selected option, in order, and all of them are saved
            // together at the end.
            var trackRepository = new DranerelRepository<Track>() {DbContextTransaction = txn};
            var trfactory = new DranerelFactory<Track>();
            var newTracks = new List<Track>();
            // The counter advances only when an option has no PositionOnReport. For example,
            // options with positions null, 5 and null get 1, 5 and 2.
            var trackCount = 1;
            foreach (var to in selectedTracks)
            {
                var t = trfactory.Create();
                t.ReportID = report.ReportID;
                t.TrackDefinitionID = to.TrackDefinition.TrackDefinitionID;
                t.LateralID = report.LateralID;
                t.Name = to.Name;
                t.ShowLegend = to.ShowLegend;
                t.PositionOnReport = to.PositionOnReport ?? (short)trackCount++;
                t.BackgroundColor = 0;
                // The definition's YAxisID goes into YAxisID for a horizontal track and into
                // VerticalXAxisID for a vertical one; the other field is left null.
                t.YAxisID = to.IsVertical ? (Guid?)null : to.TrackDefinition.YAxisID;
                t.VerticalXAxisID = !to.IsVertical ? (Guid?)null : to.TrackDefinition.YAxisID;
                t.SpaceProportion = (short)to.Percent;
                newTracks.Add(t);
            }

            // The tracks are returned in option order, ready for WriteToGraphs.
            trackRepository.SaveAll(newTracks);
            return newTracks;

        }


        /// <summary>
        /// Deletes a report's dependents from the bottom up: labels, graphs, color dynamic
        /// segments, color user settings, tracks, last survey texts, and then the report itself.
        /// The report must exist, because the next line reads its LateralID.
        /// </summary>
        public void DeleteReport(Guid reportID, DbContextTransaction txn = null)
        {
            var report = _reportRepository.FindById(reportID, txn);
            var lateralId = report.LateralID;
            // delete the tracks
            var trackRepository = new DranerelRepository<Track>() {DbContextTransaction = txn};
            var allTracks = trackRepository.FindAllByPredicate(t => t.ReportID == reportID).ToList();

            // The track ids are kept as a list so the graph query below can filter on them.
            var trackIds = allTracks.Select(t => t.TrackID).ToList();

            // delete the lables with this track

            var l = new LabelEditService();
            // Labels are removed within the transaction passed in, so they are restored if
            // the rest of the report deletion is rolled back.
            l.DeleteLabels(report.LateralID, reportID, txn);
            // labels are gone
            var graphRepository = new DranerelRepository<Graph>() {DbContextTransaction = txn};
            var graphs = graphRepository.FindAllByPredicate(g => trackIds.Contains(g.TrackID)).ToList();
            // One queue client records every deleted item under the report's lateral. These queue
            // calls are given no transaction argument.
            var deleteService = new DeleteQueueClientService();
            foreach (var graph in graphs)
            {
                deleteService.AddItemToDeleteQueue(lateralId, DeleteQueueItemType.Graphs, graph.GraphID);
            }
            // graphs are gone
            graphRepository.DeleteAll(graphs);

            // delete the color user settings and the associated dynamic color segments for the report
            var colorUserSettingRepository = new DranerelRepository<ColorUserSetting>() {DbContextTransaction = txn};
            var listColorSettings = colorUserSettingRepository.FindAllByPredicate(cus => cus.ReportID == reportID).ToList();
            // Setting ids are read from the loaded list, so the segment query sees exactly the
            // settings about to be deleted.
            var settingsIds = listColorSettings.Select(cus => cus.ColorUserSettingID);
            var colorDynamicSegmentRepository = new DranerelRepository<ColorDynamicSegment>();
            var dynamicSegments =
                colorDynamicSegmentRepository.FindAllByPredicate(cds => settingsIds.Contains(cds.ColorUserSettingID), txn);
            // Dynamic segments refer to color user settings by ColorUserSettingID, so they are
            // deleted before the settings.
            colorDynamicSegmentRepository.DeleteAll(dynamicSegments, txn);
            foreach (var cds in listColorSettings)
            {
                // Both queue entries carry the ColorUserSettingID, one typed as dynamic segments
                // and one as settings.
                deleteService.AddItemToDeleteQueue(lateralId, DeleteQueueItemType.ColorDynamicSegments, cds.ColorUserSettingID);
                deleteService.AddItemToDeleteQueue(lateralId, DeleteQueueItemType.ColorUserSettings, cds.ColorUserSettingID);
            }
            colorUserSettingRepository.DeleteAll(listColorSettings);

            //color user setttings gone

            foreach (var track in allTracks)
            {
                // Each track is queued twice, once tagged with the ColorUserSettings table and
                // once plain.
                deleteService.AddItemToDeleteQueue(lateralId, DeleteQueueItemType.Tracks, track.TrackID, DeleteQueueTable.ColorUserSettings);
                deleteService.AddItemToDeleteQueue(lateralId, DeleteQueueItemType.Tracks, track.TrackID);
            }

            trackRepository.DeleteAll(allTracks);


            var reportLastSurveyTextRepository = new DranerelRepository<ReportLastSurveyText>() {DbContextTransaction = txn};
            var lastSurveyTexts = reportLastSurveyTextRepository.FindAllByPredicate(rlst => rlst.ReportID == reportID);
            // Last survey texts are deleted but not queued.
            reportLastSurveyTextRepository.DeleteAll(lastSurveyTexts);


            // The report is queued and deleted last, after everything that refers to it.
            deleteService.AddItemToDeleteQueue(lateralId, DeleteQueueItemType.Reports, reportID);
            _reportRepository.Delete(report, txn);
        }

        /// <summary>
        /// Deletes a graph and its labels, using two transactions: txn covers the label and graph
        /// deletes, and txndq covers the delete queue entries, which are written only after the
        /// deletes.
        /// </summary>
        public void DeleteGraph(Guid lateralID, Guid graphID, DbContextTransaction txn = null, DbContextTransaction txndq = null)
        {
            var graphLabelRepository = new DranerelRepository<GraphLabel>() { DbContextTransaction = txn };
            // The label ids are read into a list before deletion, so they are still there to be
            // queued after the labels are gone.
            var glabels = graphLabelRepository.FindAllByPredicate(gl => gl.GraphID == graphID).ToList();

            var ls = new LabelEditService();
            foreach (var labelid in glabels.Select(l => l.GraphLabelID))
            {
                ls.DeleteLabel(lateralID, labelid, txn);
            }
            
            var graphRepository = new DranerelRepository<Graph>() {DbContextTransaction = txn};
            graphRepository.Delete(graphID);

            var deleteService = new DeleteQueueClientService();
            deleteService.AddItemsToDeleteQueue(lateralID, DeleteQueueItemType.GraphLabels, glabels.Select(gl => gl.GraphLabelID), txndq);
            deleteService.AddItemToDeleteQueue(lateralID, DeleteQueueItemType.Graphs, graphID, null, txndq);

        }

        /// <summary>
        /// Updates only a track's space proportion and legend flag. It returns silently when the
        /// track does not exist, and the Modified state makes Save write an update.
        /// </summary>
        public void SaveTrackChanges(Guid trackId, short spaceProportion, bool showLegend, DbContextTransaction txn = null)
        {

            // get the track and update the relevant properities and save it

            var track = (new DranerelRepository<Track>()).FindById(trackId);

            if (track == null)
            {
                return;
            }

            track.SpaceProportion = spaceProportion;
            track.ShowLegend = showLegend;
            track.ChangeState = ChangeState.Modified;

            var trackRepository = new DranerelRepository<Track>() {DbContextTransaction = txn};
            trackRepository.Save(track);

        }

        // full graph list with definitions included
        public IEnumerable<Graph> GetGraphs(Guid trackID)
        {
            // ToList runs inside the using block, so the graphs and their included definitions are
            // loaded before the session is disposed.
            using (var graphEntitySession = _graphRepository.CreateEntitySession(false, true))
            {
                return _graphRepository.QueryAll(graphEntitySession).Include(g => g.GraphDefinition)
                    .Where(g => g.TrackID == trackID).ToList();
            }

        }

        // full report list with definitions included
        public IEnumerable<Track> GetTracks(Guid reportId)
        {
            // Tracks are loaded with their Report while the session is still open, so callers can
            // read Report afterwards.
            using (var trackEntitySession = _trackRepository.CreateEntitySession(false, true))
            {
                return _trackRepository.QueryAll(trackEntitySession).Include(t => t.Report)
                            .Where(t => t.ReportID == reportId).ToList();
            }

        }

        // full track list with report details included
        public IEnumerable<Track> GetTracks(Guid lateralID, Guid[] xAxisIds, Guid[] trackDefIds)
        {
            using (var trackEntitySession = _trackRepository.CreateEntitySession(false, true))
            {
                // Only the lateral filter runs in the query; the axis and definition filters run
                // in memory on the loaded tracks and their reports.
                return _trackRepository.QueryAll(trackEntitySession).Include(t => t.Report)
                            .Where(t => t.LateralID == lateralID).ToList()
                            .Where(t =>
                            {
                                // A null xAxisIds skips the axis check. Otherwise a track stays
                                // when its report's XAxisID or VerticalYAxisID is in the array,
                                // with a null id compared as Guid.Empty. For example, xAxisIds {A}
                                // keeps a report with XAxisID null and VerticalYAxisID A.
                                if (xAxisIds != null
                                    &&
                                    !xAxisIds.Contains(t.Report.XAxisID ?? Guid.Empty) && !xAxisIds.Contains(t.Report.VerticalYAxisID ?? Guid.Empty))
                                {
                                    return false;
                                }
                                // A null trackDefIds keeps every track that passed the axis check.
                                if (trackDefIds != null)
                                {
                                    return trackDefIds.Contains(t.TrackDefinitionID);
                                }
                                return true;
                            }).ToList();
            }

        }

        /// <summary>
        /// Removes the graphs on a lateral whose Extensions contains the string form of extId. wtxn
        /// covers the label and graph deletes, ltxn covers the graph queue entries, and label queue
        /// entries are given a null transaction.
        /// </summary>
        public void RemoveAttachedGraphs(Guid lateralId, Guid extId, DbContextTransaction wtxn = null, DbContextTransaction ltxn = null)
        {
            var graphRepository = new DranerelRepository<Graph>() { DbContextTransaction = wtxn };
            var graphLabelRepository = new DranerelRepository<GraphLabel>() { DbContextTransaction = wtxn };
            var deletableGraphRecords = graphRepository.FindAllByPredicate(g => g.LateralID == lateralId && g.Extensions.Contains(extId.ToString()));
            
            var deleteService = new DeleteQueueClientService();
            foreach (var graph in deletableGraphRecords)
            {
                var labels = graphLabelRepository.FindAllByPredicate(gl => gl.GraphID == graph.GraphID).ToList();
                // Labels are deleted before their graph, and only when the graph has any.
                if (labels.Any())
                {
                    graphLabelRepository.DeleteAll(labels, wtxn);
                    deleteService.AddItemsToDeleteQueue(graph.LateralID, DeleteQueueItemType.GraphLabels, labels.Select(l => l.GraphLabelID), null);
                }
                
                graphRepository.Delete(graph, wtxn);
                new DeleteQueueClientService().AddItemToDeleteQueue(graph.LateralID, DeleteQueueItemType.Graphs, graph.GraphID, null, ltxn);
            }
        }

        /// <summary>
        /// Renumbers ReportOrder from 0 in sequence order, so three reports get 0, 1 and 2. Each
        /// report is saved as it is numbered, and then the whole list is saved again under txn.
        /// </summary>
        public void ReIndexReportOrder(IEnumerable<Report> reports, DbContextTransaction txn = null)
        {
            // A list is reused as it is; any other sequence is copied once, so it is not
            // enumerated twice.
            IList<Report> rl = reports as IList<Report> ?? reports.ToList();
            foreach (var rio in rl.Select((r, i) => new {Report = r, Index = (short) i}))
            {
                rio.Report.ReportOrder = rio.Index;
                rio.Report.ChangeState = ChangeState.Modified;
                _reportRepository.Save(rio.Report);

            }
            _reportRepository.SaveAll(rl, txn);
        }

        #endregion
    }
}
