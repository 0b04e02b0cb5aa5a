/*
 * Reads a curve data file and turns it into CurveDatum rows joined with their Curve entities. The
 * text starts with one curve GUID per line up to a "~" line, then space-separated numeric rows
 * whose first column is depth and whose column i belongs to the curve at header position i.
 * GetCurveIds parses the header, GetCurves loads the selected curves with their laterals, and
 * ReadData reads the remaining rows; all three share one reader, so the header must be consumed
 * before the rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Data.Entity;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.FileStore;
using DRANEREL.Well.Entity;

namespace DRANEREL.DataAccess.CurveData
{
    public class CurveDataReader
    {
        private readonly IEntityRepository<Curve> _curveRepository;
        private readonly IBlobStore _blobStore;

        public CurveDataReader(IEntityRepository<Curve> curveRepository, IBlobStore blobStore) {
            _curveRepository = curveRepository;
            _blobStore = blobStore;
        }

        public IEnumerable<CurveDatum> GetCurveDataFromStream(CurveDataBlob cdBlob, IEnumerable<Guid> curveIdsToSelect = null) {
            // A missing identifier or blob handle yields an empty list instead of an error.
            if (cdBlob?.BlobIdentifier == null)
                return new List<CurveDatum>();

            var blob = _blobStore.GetBlobHandle(cdBlob.BlobIdentifier);
            if (blob == null)
                return new List<CurveDatum>();

            // Both handle and reader are disposed on exit; ReadData has already materialized its
            // result with ToList.
            using (blob)
            using (var reader = cdBlob.GetReader(blob)) {
                var curveIds = GetCurveIds(reader, curveIdsToSelect).ToList();
                var curves = GetCurves(curveIds);
                return ReadData(curveIds, curves, reader);
            }
        }

        public IEnumerable<CurveDatum> GetCurveDataFromStream(Stream stream) {
            using (var reader = new StreamReader(stream)) {
                var curveIds = GetCurveIds(reader).ToList();
                var curves = GetCurves(curveIds);
                return ReadData(curveIds, curves, reader);
            }
        }

        private IEnumerable<CurveDatum> ReadData(IList<Tuple<Guid, bool>> curveIds, IDictionary<Guid, Curve> curves, StreamReader reader) {
            var rows = new List<double?[]>();
            string nextRow;
            while ((nextRow = reader.ReadLine()) != null) {
                // Values have no group separators, so a comma can only be a decimal separator.
                rows.Add(nextRow.Split(' ').Select(s => s.Equals("n") ? null : (double?)Convert.ToDouble(s.Replace(',', '.'), CultureInfo.InvariantCulture)).ToArray());
            }

            // Every included curve found in the database is paired with every row, so output is
            // grouped by curve in header order, then by row order, each with a fresh CurveDataID.
            IEnumerable<CurveDatum> data = 
            (from cid in curveIds.Select((t, index) => new { Id = t.Item1, Include = t.Item2, Index = index })
                where cid.Include
                where curves.ContainsKey(cid.Id)
                let curve = curves[cid.Id]
                from row in rows
                select new {cid, curve, row})
                .Select(c => new {c, depth = c.row[0] ?? 0})
                .Select(dr => new CurveDatum {
                    CurveDataID = Guid.NewGuid(), 
                    CurveID = dr.c.cid.Id,
                    Curve = dr.c.curve, 
                    Depth = dr.depth,
                    Value = dr.c.row[dr.c.cid.Index],
                    UpdateDate = dr.c.curve.UpdateDate,
                    CreateDate = dr.c.curve.Lateral.CreateDate
                }).ToList();

            return data;
        }

        private IDictionary<Guid, Curve> GetCurves(IEnumerable<Tuple<Guid, bool>> curveIds) {
            using (var session = _curveRepository.CreateEntitySession(false, false)) {
                var ids = curveIds.Where(c => c.Item2).Select(c => c.Item1);
                // Lateral is loaded eagerly because ReadData reads Lateral.CreateDate after this
                // session is disposed.
                var curves = _curveRepository.QueryAll(session)
                                             .Include(c => c.Lateral)
                                             .Where(c => ids.Contains(c.CurveID))
                                             .ToDictionary(c => c.CurveID);
                return curves;
            }
        }

        private IEnumerable<Tuple<Guid, bool>> GetCurveIds(StreamReader reader, IEnumerable<Guid> curveIdsToSelect = null) {
            var row = reader.ReadLine();
            if (row == null)
                return Enumerable.Empty<Tuple<Guid, bool>>();

            var curveIds = new List<Guid>();
            while (true) {
                if (row == "~")
                    break;
                // A header line that is not a GUID makes Guid.Parse throw; reaching the end before
                // "~" just ends the header.
                curveIds.Add(Guid.Parse(row));
                row = reader.ReadLine();
                if (row == null)
                    break;
            }
            // With no selection, every header curve is selected.
            curveIdsToSelect = curveIdsToSelect ?? curveIds.ToList();
            // The placeholder at index 0 stands for the depth column, so each curve's list index
            // equals its column index in the rows.
            curveIds.Insert(0, default(Guid));
            // GroupJoin keeps header order and marks an id included when it appears in the
            // selection; the placeholder is included only if the selection holds an empty Guid.
            return curveIds.GroupJoin(curveIdsToSelect, g => g, g => g, (f, s) => new Tuple<Guid, bool>(f, s.Any()));
        }
    }
}
