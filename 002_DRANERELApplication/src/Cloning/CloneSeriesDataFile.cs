/*
 * Copies each series data file record of a lateral along with its stored blob, then its columns.
 * For each file, the copy is moved to the context's mapped lateral id, given a new blob identifier
 * as its FilePath, saved, and the source blob is copied to that identifier. The file id mapping is
 * registered before CloneSeriesDataColumns runs, since that class reads it.
 */
using System;
using DRANEREL.Application.SeriesData;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.FileStore;
using DRANEREL.Well.Entity;

namespace DRANEREL.Application.Cloning
{
    public class CloneSeriesDataFile
    {
        private readonly IEntityFactory<SeriesDataFile> _sdfFactory = new DranerelFactory<SeriesDataFile>();
        private readonly IEntityRepository<SeriesDataFile> _sdfRepository;
        private readonly CloneContext _context;
        private readonly Guid _lateralId;
        private readonly IBlobStore _blobStore;
        private readonly SeriesDataBlobRepository _sdbRepository;

        public CloneSeriesDataFile(CloneContext context, Guid lateralId)
        {
            _context = context;
            _lateralId = lateralId;
            _sdfRepository = new DranerelRepository<SeriesDataFile> { DbContextTransaction = _context.DbContextTransaction };
            var sdcRepository = new DranerelRepository<SeriesDataColumn> { DbContextTransaction = _context.DbContextTransaction };
            _blobStore = context.BlobStore;
            _sdbRepository = new SeriesDataBlobRepository(_blobStore, sdcRepository);
        }

        /// <summary>
        /// If the cloned point exists as blob in the BlobStore, copy it.  Create
        /// copy of Series Data File record.  
        /// </summary>
        public void Execute()
        {
            // Without a blob store no series data file records are cloned at all.
            if (_context.BlobStore == null) return;
            foreach (var sdf in _sdfRepository.FindAllByPredicate(c => c.LateralID == _lateralId))
            {
                var newSdf = (SeriesDataFile)sdf.Clone();
                ResetValuesForCloning(newSdf);
                newSdf = _sdfFactory.Create(newSdf);
                _sdfRepository.Save(newSdf);

                // Create new blob with new identifier
                CopySeriesDataBlob(sdf, newSdf);

                // Must precede the column copy below, which maps each column's file id through
                // this entry.
                _context.AddNewId(sdf.SeriesDataFileID, newSdf.SeriesDataFileID);
                var cloneSdc = new CloneSeriesDataColumns(_context, sdf.SeriesDataFileID);
                cloneSdc.Execute();
            }
        }

        private void CopySeriesDataBlob(SeriesDataFile sourceSdf, SeriesDataFile destSdf)
        {
            // FilePath holds a blob identifier as JSON; the destination one was written by
            // ResetValuesForCloning.
            var sourceBlobId = BlobIdentifier.FromJson(sourceSdf.FilePath);
            var destBlobId = BlobIdentifier.FromJson(destSdf.FilePath);
            _blobStore.CopyBlob(sourceBlobId, destBlobId);
        }


        private void ResetValuesForCloning(SeriesDataFile newSdf)
        {
            newSdf.LateralID = _context.GetNewIdOrOriginalId(newSdf.LateralID);
            newSdf.Lateral = null;
            newSdf.SeriesDataColumns?.Clear();
            // Built from the mapped LateralID, so it must follow that assignment.
            newSdf.FilePath = _sdbRepository.CreateBlobIdentifier(newSdf.LateralID).ToJson();
        }
    }
}
