/*
 * Locates, names and opens the blob holding one lateral's curve data, and merges curve readings
 * into per-curve lists sorted by depth. The blob identifier is either parsed from the wrapped
 * CurveDataFile's FilePath or created for a new file, and is cached in _bid in both cases. That
 * identifier's key decides whether reads are gzip-decompressed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.FileStore;
using DRANEREL.Well.Entity;

namespace DRANEREL.DataAccess.CurveData
{
    public class CurveDataBlob
    {
        private BlobIdentifier _bid;
        private static readonly bool UseCompression = true;
        private static readonly string CompressFileExt = "gz";
        private static readonly string NormalFileExt = "cdf";
        public Guid LateralId { get; }
        public CurveDataFile CurveDataFile { get; }

        public bool Compress => UseCompression;

        /// <summary>
        /// True when the key ends in "gz"; with no identifier yet, it falls back to UseCompression.
        /// </summary>
        private bool Compressed => BlobIdentifier?.Key.EndsWith(CompressFileExt) ?? UseCompression;

        public CurveDataBlob(CurveDataFile file)
            : this(file.LateralID) { CurveDataFile = file; }

        public CurveDataBlob(Guid lateralId) { LateralId = lateralId; }

        public BlobIdentifier BlobIdentifier
        {
            get
            {
                // Null when there is no file or FilePath; nothing is cached then, so a later read
                // tries again.
                return _bid
                    ?? (CurveDataFile?.FilePath != null
                        ? (_bid = BlobIdentifier.FromJson(CurveDataFile.FilePath))
                        : null);
            }
        }

        public BlobIdentifier CreateBlobIdentifierForNewFile()
        {
            var ext = UseCompression ? string.Format("{0}.{1}", NormalFileExt, CompressFileExt) : NormalFileExt;
            // Names look like "<yyyyMMddHHmmss>_<new guid>.cdf.gz" under
            // lateral/<LateralId>/CurveData; the random guid keeps names made in the same second
            // apart.
            var fileName = string.Format("{0:yyyyMMddHHmmss}_{1}.{2}", DateTime.Now, Guid.NewGuid(), ext);
            // Assigning _bid makes later BlobIdentifier reads return this identifier instead of
            // parsing the file path.
            return _bid = new BlobIdentifier {Folders = new[] {"lateral", LateralId.ToString(), "CurveData"}, Key = fileName};
        }

        public static Dictionary<Guid, List<CurveDatum>> OrganizeCurveData(IEnumerable<CurveDatum> curveData)
        {
            // Each list is sorted ascending by Depth, which the BinarySearch in UpdateOrInsertData
            // relies on.
            return curveData.GroupBy(cd => cd.CurveID).ToDictionary(g => g.Key, g => g.OrderBy(cd => cd.Depth).ToList());
        }

        public static readonly ProjectionComparer<CurveDatum, double> CurveDatumSearchComparer =
            new ProjectionComparer<CurveDatum, double>(cd => cd.Depth, new DoubleComparer(4));

        public IDictionary<Guid, List<CurveDatum>> UpdateOrInsertData(IEnumerable<CurveDatum> currentData,
            IEnumerable<CurveDatum> newData)
        {
            Dictionary<Guid, List<CurveDatum>> data = OrganizeCurveData(currentData);
            foreach (CurveDatum n in newData)
            {
                if (!data.ContainsKey(n.CurveID))
                    data.Add(n.CurveID, new List<CurveDatum>());

                // A miss returns the complement of the insertion point: depths 100 and 200 with a
                // new 150 give ~1, so it is inserted at index 1 and order holds.
                var idx = data[n.CurveID].BinarySearch(n, CurveDatumSearchComparer);
                if (idx < 0)
                    data[n.CurveID].Insert(~idx, n);
                else
                    data[n.CurveID][idx].Value = n.Value;
            }
            return data;
        }

        public StreamReader GetReader(IBlobHandle blob) {
            return new StreamReader(Compressed
                ? new GZipStream(blob.GetBlobStream(), CompressionMode.Decompress)
                : blob.GetBlobStream());
        }
    }
}
