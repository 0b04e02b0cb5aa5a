/*
 * Stores the curve data of each lateral as one text blob and keeps a CurveDataFile record per
 * lateral that points at that blob. Reads look up the lateral's record, wrap it in a CurveDataBlob
 * and let CurveDataReader parse the stored data. Every change reads the lateral's whole data set,
 * changes it in memory, writes it as a new blob through CurveDataWriter, then saves the record's
 * FilePath. Depth-range filters run in memory after the full read.
 */
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Infrastructure.FileStore;
using DRANEREL.Well.Entity;
using DRANEREL.Well.Repository;
using LinqKit;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace DRANEREL.DataAccess.CurveData
{
    public class CurveDataRepositoryFile : ICurveDataRepository
    {
        private readonly DranerelRepository<Curve> _curveRepository = new DranerelRepository<Curve>();
        private readonly DranerelRepository<CurveDataFile> _curveDataFileRepository = new DranerelRepository<CurveDataFile>();
        private readonly DranerelFactory<CurveDataFile> _curveDataFileFactory = new DranerelFactory<CurveDataFile>();
        private readonly CurveDataReader _reader;
        private readonly CurveDataWriter _writer;

        /// <summary>
        /// Gives the curve repository and the file repository the same transaction, so curve
        /// lookups and record saves run inside one transaction.
        /// </summary>
        public DbContextTransaction DbContextTransaction
        {
            set
            {
                _curveRepository.DbContextTransaction = value;
                _curveDataFileRepository.DbContextTransaction = value;
            }
        }

        public CurveDataRepositoryFile(IBlobStore blobStore)
        {
            _reader = new CurveDataReader(_curveRepository, blobStore);
            _writer = new CurveDataWriter(blobStore);
        }

        public IEnumerable<CurveDatum> QueryAll(Guid lateralID)
        {
            // A lateral with no CurveDataFile record has no stored data, so the caller gets an
            // empty list.
            var curveDataFile = _curveDataFileRepository.FindByPredicate(df => df.LateralID == lateralID);

            if (curveDataFile == null)
                return new List<CurveDatum>();

            var cdBlob = new CurveDataBlob(curveDataFile);
            return QueryAll(cdBlob);
        }

        public IEnumerable<CurveDatum> QueryAll(Guid lateralID, double beginDepth, double endDepth)
        {
            // Both depth bounds are inclusive. The whole lateral is read first and then filtered,
            // so a narrow range costs as much as a full read.
            return QueryAll(lateralID).Where(cd => cd.Depth >= beginDepth && cd.Depth <= endDepth);
        }

        private IEnumerable<CurveDatum> QueryAll(CurveDataBlob cdBlob)
        {
            return _reader.GetCurveDataFromStream(cdBlob);
        }

        public IEnumerable<CurveDatum> QueryAll(IEnumerable<Guid> curveIDs)
        {
            // The IDs are copied to a list so the Any and First calls below don't enumerate the
            // caller's sequence twice.
            var curveIDList = curveIDs.ToList();
            if (!curveIDList.Any())
                return new List<CurveDatum>();

            // Only the first ID picks the lateral whose file is read. The reader is then given
            // every ID, so all of them are expected to belong to that same lateral.
            var lateralID = _curveRepository.FindById(curveIDList.First())?.LateralID;
            var curveDataFile = _curveDataFileRepository.FindByPredicate(df => df.LateralID == lateralID);
            if (curveDataFile == null)
                return new List<CurveDatum>();

            var cdBlob = new CurveDataBlob(curveDataFile);
            return _reader.GetCurveDataFromStream(cdBlob, curveIDList);
        }

        public IEnumerable<CurveDatum> QueryAll(IEnumerable<Guid> curveIDs, double beginDepth, double endDepth)
        {
            return QueryAll(curveIDs).Where(cd => cd.Depth >= beginDepth && cd.Depth <= endDepth);
        }

        public IEnumerable<Tuple<Guid, double>> GetMaxMeasureDepths(IEnumerable<Guid> curveIds)
        {
            // A curve whose values are all null gets no tuple at all.
            return QueryAll(curveIds).ToList().Where(cd => cd.Value != null).GroupBy(cd => cd.CurveID)
                .Select(g => new Tuple<Guid, double>(g.Key, g.Where(cd => cd.Value != null).Max(cd => cd.Depth)));
        }

        /// <summary>
        /// For example, a curve with values at depths 100 and 400 and a null value at 500 gives
        /// MinDepth 100 and MaxDepth 400.
        /// </summary>
        public IEnumerable<CurveDataSummary> GetMinMaxMeasureDepths(Guid lateralID, IEnumerable<Guid> curveIds)
        {
            return QueryAll(curveIds).ToList().Where(cd => cd.Value != null).GroupBy(cd => cd.CurveID)
                .Select(g => new CurveDataSummary
                {
                    LateralID = lateralID,
                    CurveID = g.Key,
                    MaxDepth = g.Where(cd => cd.Value != null).Max(cd => cd.Depth),
                    MinDepth = g.Where(cd => cd.Value != null).Min(cd => cd.Depth)
                });
        }

        /// <summary>
        /// Only non-null values for which DoubleUtility.IsHoleValue returns true when compared with
        /// nullValue count toward a curve's maximum depth.
        /// </summary>
        public IEnumerable<Tuple<Guid, double>> GetMaxMeasureDepths(IEnumerable<Guid> curveIds, double nullValue)
        {
            var du = new DoubleUtility();

            return QueryAll(curveIds).ToList().Where(cd => cd.Value != null && du.IsHoleValue(cd.Value, nullValue)).GroupBy(cd => cd.CurveID)
                .Select(g => new Tuple<Guid, double>(g.Key, g.Where(cd => cd.Value != null).Max(cd => cd.Depth)));
        }

        /// <summary>
        /// MinDepth and MaxDepth cover every row, even rows with null values. For example, with
        /// values 5.0 at 100, -999.25 at 200 and null at 300, and nullValue -999.25, the result is
        /// MinDepth 100, MaxDepth 300 and MaxDepthNonNull 100. If no row qualifies, DefaultIfEmpty
        /// makes MaxDepthNonNull 0.
        /// </summary>
        public IEnumerable<CurveDataSummary> GetCurveDataSummary(Guid lateralID, double? nullValue)
        {
            var curveData = QueryAll(lateralID).ToList();
            var du = new DoubleUtility();

            return curveData.GroupBy(cd => cd.CurveID).Where(g => g.Any())
                .Select(group => new CurveDataSummary
                {
                    LateralID = lateralID,
                    CurveID = group.Key,
                    MinDepth = group.Min(cd => cd.Depth),
                    MaxDepth = group.Max(cd => cd.Depth),
                    MaxDepthNonNull = group.Where(cd => nullValue == null || (cd.Value != null && !du.AreEqual(cd.Value, nullValue))).DefaultIfEmpty().Max(cd => cd == null ? 0 : cd.Depth)
                });
        }

        public void BulkInsert(Guid lateralID, IEnumerable<CurveDatum> curveData)
        {
            // Inserting takes the same merge path as updating, which is why InsertExistingIsOk is
            // true.
            BulkUpdate(lateralID, curveData);
        }

        public void BulkUpdate(Guid lateralID, IEnumerable<CurveDatum> curveData)
        {
            var curveDataFile = _curveDataFileRepository.FindByPredicate(df => df.LateralID == lateralID);
            var cdBlob = curveDataFile == null
                ? new CurveDataBlob(lateralID)
                : new CurveDataBlob(curveDataFile);
            // When the lateral has no record yet, the blob is built from the lateral ID alone. The
            // existing data is read in full so UpdateOrInsertData can merge the incoming data with
            // it before the rewrite.
            var oldData = QueryAll(cdBlob);
            var dict = cdBlob.UpdateOrInsertData(oldData, curveData);
            // The blob is written before the record is saved, so the saved FilePath refers to a
            // blob that has already been stored.
            _writer.WriteCurveData(cdBlob, dict);
            InsertOrUpdateCurveDataFile(cdBlob);
        }

        public bool InsertExistingIsOk => true;

        private void InsertOrUpdateCurveDataFile(CurveDataBlob cdBlob)
        {
            var cdf = cdBlob.CurveDataFile;
            // A blob without a record gets a new record from the factory. An existing record is
            // marked Modified so Save updates it instead of inserting it.
            if (cdf == null)
            {
                cdf = _curveDataFileFactory.Create();
                cdf.LateralID = cdBlob.LateralId;
            }
            else
                cdBlob.CurveDataFile.ChangeState = Infrastructure.Entity.ChangeState.Modified;

            // FilePath holds the blob's identifier serialized as JSON, and that identifier is what
            // ties the record to the stored data.
            cdf.FilePath = cdBlob.BlobIdentifier.ToJson();
            _curveDataFileRepository.Save(cdf);
        }
        
        public void Delete(Guid curveID, double beginDepth, double endDepth)
        {
            var curve = _curveRepository.FindById(curveID);
            if (curve == null)
                return;

            var lateralID = curve.LateralID;
            var curveDataFile = _curveDataFileRepository.FindByPredicate(df => df.LateralID == lateralID);
            if (curveDataFile == null)
                return;

            var cdBlob = new CurveDataBlob(curveDataFile);
            var updateValues = QueryAll(cdBlob).ToList();
            // Matching values are set to null, not removed, so the depth rows stay. For example,
            // deleting 150–250 from a curve with values at 100, 200 and 300 leaves 200 as null.
            updateValues.Where(cd => cd.CurveID == curveID && cd.Depth >= beginDepth && cd.Depth <= endDepth).ForEach(cd => cd.Value = null);
            _writer.WriteCurveData(cdBlob, CurveDataBlob.OrganizeCurveData(updateValues));
            InsertOrUpdateCurveDataFile(cdBlob);
        }

        public void Delete(Guid lateralID, double beginDepth)
        {
            var curveDataFile = _curveDataFileRepository.FindByPredicate(df => df.LateralID == lateralID);
            if (curveDataFile == null)
                return;

            var cdBlob = new CurveDataBlob(curveDataFile);
            var updateValues = QueryAll(cdBlob).ToList();
            // Rows at or below beginDepth are removed for every curve of the lateral, not only for
            // one curve.
            updateValues.RemoveAll(cd => cd.Depth >= beginDepth);
            _writer.WriteCurveData(cdBlob, CurveDataBlob.OrganizeCurveData(updateValues));
            InsertOrUpdateCurveDataFile(cdBlob);
        }

        public void Purge(Guid lateralId)
        {
            var curveDataFile = _curveDataFileRepository.FindByPredicate(df => df.LateralID == lateralId);
            if (curveDataFile == null)
                return;

            // Only the lateral's CurveDataFile record is deleted here.
            _curveDataFileRepository.Delete(curveDataFile);
        }
    }
}
