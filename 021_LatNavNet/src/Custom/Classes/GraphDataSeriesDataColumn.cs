using System;
using System.Linq;
using C1.Win.C1Chart;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using log4net;
using System.Data;
using System.Data.Entity;

namespace LatNavNet.Custom.Classes
{
    /// <summary>
    /// Plots X and Y arrays stored in a series-data column, with no fit line. The constructor takes
    /// the column id from the graph's key collection. First throws if that key is absent, and the
    /// Guid constructor throws on a malformed value. GetSeriesDataColumn looks the column up by
    /// that id. If none matches, it takes the first column in the graph's lateral whose Description
    /// equals the graph's ExKeyName. CheckForErrors and BuildData both use this lookup. BuildData
    /// then loads the arrays from the blob repository.
    /// </summary>
    public class GraphDataSeriesDataColumn : GraphDataBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(GraphDataSeriesDataColumn));
        private readonly IEntityRepository<SeriesDataColumn> _sdcRepository = new DranerelRepository<SeriesDataColumn>();
        private readonly DRANEREL.Application.SeriesData.SeriesDataBlobRepository _sdbRepository;
        private readonly Guid _sdcID;

        public override FitTypeEnum FitType => FitTypeEnum.None;

        public GraphDataSeriesDataColumn(Graph graph) : base(graph)
        {
            _sdbRepository = new DRANEREL.Application.SeriesData.SeriesDataBlobRepository(modMain.BlobStore, _sdcRepository);
            _sdcID = new Guid(graph.GetGraphKeyCollection().First(ext => ext.KeyName == GraphKey.KeySeriesDataColumnID).Value);
        }

        public override string CheckForErrors()
        {
            if (GetSeriesDataColumn() != null) { return null; }
            return $"Series column is not found for {Graph.ExKeyName}";
        }

        protected override void BuildData()
        {
            // One-element arrays hold zeros. A missing column therefore leaves a single (0, 0)
            // point, and the getters do not retry.
            X = new double[1];
            Y = new double[1];
            var sdc = GetSeriesDataColumn();
            if (sdc == null)
            {
                Logger.Error($"Series Data Column not found for {_sdcID}");
                return;
            }

            var xyvals = _sdbRepository.GetData(sdc);
            X = xyvals.Item1;
            Y = xyvals.Item2;
        }

        private SeriesDataColumn GetSeriesDataColumn()
        {
            using (var session = _sdcRepository.CreateEntitySession(false, true))
            {
                // Each call opens its own session, so CheckForErrors followed by BuildData queries
                // the database twice.
                var sdc = _sdcRepository.QueryAll(session).Include(c => c.SeriesDataFile).FirstOrDefault(c => c.SeriesDataColumnID == _sdcID);
                if (sdc == null)
                {
                    // The lateral filter runs in the query. The Description match runs in memory
                    // after ToList.
                    sdc = _sdcRepository.QueryAll(session).Include(c => c.SeriesDataFile)
                        .Where(c => c.SeriesDataFile.LateralID == Graph.LateralID).ToList()
                        .FirstOrDefault(c => c.Description == Graph.ExKeyName);
                }
                return sdc;
            }
        }
    }
}
