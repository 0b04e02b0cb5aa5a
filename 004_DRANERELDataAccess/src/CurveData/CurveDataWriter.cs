/*
 * Turns per-curve lists of depth/value points into a text table, compresses it with gzip when the
 * blob asks for that, and adds the result to the blob store under a new identifier. The table
 * starts with the curve IDs in sorted order, one per line, then a "~" line. After that comes one
 * row per distinct depth, in ascending order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Text;
using DRANEREL.Infrastructure.FileStore;
using DRANEREL.Well.Entity;

namespace DRANEREL.DataAccess.CurveData
{
    public class CurveDataWriter
    {
        private readonly IBlobStore _blobStore;

        public CurveDataWriter(IBlobStore blobStore)
        {
            _blobStore = blobStore;
        }

        public void WriteCurveData(Guid lateralID, IEnumerable<CurveDatum> curveData)
        {
            var cdBlob = new CurveDataBlob(lateralID);
            WriteCurveData(cdBlob, CurveDataBlob.OrganizeCurveData(curveData));
        }

        public void WriteCurveData(Stream stream, IEnumerable<CurveDatum> curveData)
        {
            WriteCurveDataToStream(stream, CurveDataBlob.OrganizeCurveData(curveData));
        }

        public void WriteCurveData(CurveDataBlob cdBlob, IDictionary<Guid, List<CurveDatum>> curveData)
        {
            using (var ms = new MemoryStream())
            {
                // leaveOpen is true so that closing the gzip stream doesn't close the memory
                // stream, which is uploaded afterwards.
                var gzip = new GZipStream(ms, CompressionMode.Compress, true);
                var s = cdBlob.Compress
                    ? (Stream)gzip
                    : ms;
                WriteCurveDataToStream(s, curveData);
                // Flush and Close push the remaining compressed bytes into the memory stream, and
                // Position is reset so the store reads from the start.
                gzip.Flush();
                gzip.Close();
                ms.Position = 0;
                var newBlobId = cdBlob.CreateBlobIdentifierForNewFile();
                _blobStore.AddBlobToStore(newBlobId, ms);
            }
        }

        private static void WriteCurveDataToStream(Stream stream, IDictionary<Guid, List<CurveDatum>> curveData)
        {
            // The writer leaves the caller's stream open, so a gzip stream can still be flushed
            // and closed once the table is written.
            using (var sw = new StreamWriter(stream, Encoding.UTF8, 1024, true))
            {
                var curveIDs = curveData.Keys.OrderBy(k => k);
                foreach (var id in curveIDs)
                    sw.WriteLine(id.ToString());
                sw.WriteLine("~");
                var allDepths = curveData.Values.SelectMany(l => l.Select(cd => cd.Depth)).Distinct()
                    .OrderBy(d => d);
                foreach (var depth in allDepths)
                {
                    // Slot 0 holds the depth, and the following slots hold each curve's value in
                    // header order. For example, curves A and B at depth 100, with A = 1.5 and no
                    // B point, give the row "100 1.5 n".
                    var values = new double?[curveData.Keys.Count + 1];
                    var j = 0;
                    values[j++] = depth;
                    var template = new CurveDatum{Depth = depth};
                    foreach (var id in curveIDs)
                    {
                        // BinarySearch finds a depth only if each list is sorted in
                        // CurveDatumSearchComparer's order. A negative result means the curve has
                        // no point at that depth.
                        var ddx = curveData[id].BinarySearch(template, CurveDataBlob.CurveDatumSearchComparer);
                        values[j++] = ddx < 0 ? null : curveData[id][ddx].Value;
                    }
                    // A null value is written as "n". Numbers use the invariant culture's round-trip format.
                    var line = string.Join(" ", values.Select(d => d == null ? "n" : d.Value.ToString("R", CultureInfo.InvariantCulture)));
                    sw.WriteLine(line);
                }
            }
        }
    }
}
