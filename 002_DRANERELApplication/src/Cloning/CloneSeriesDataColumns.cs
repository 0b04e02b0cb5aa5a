/*
 * Copies every series data column of one series data file, pointing each copy at the file id the
 * shared CloneContext maps the source file to. It must run after that mapping is registered, as
 * CloneSeriesDataFile does. Each copy is cloned, stripped of its file navigation property, passed
 * through the factory and saved in the context's transaction.
 */
using System;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using DRANEREL.Well.Repository;
namespace DRANEREL.Application.Cloning
{
    public class CloneSeriesDataColumns
    {
        private readonly CloneContext _context;
        private readonly Guid _sdfId;
        private readonly IEntityRepository<SeriesDataColumn> _sdcRepository;
        private readonly IEntityFactory<SeriesDataColumn> _sdcFactory = new DranerelFactory<SeriesDataColumn>();

        public CloneSeriesDataColumns(CloneContext context, Guid sdfId)
        {
            _context = context;
            _sdfId = sdfId;
            _sdcRepository = new DranerelRepository<SeriesDataColumn> {DbContextTransaction = _context.DbContextTransaction};
        }

        /// <summary>
        /// Adds new Series Data Columns for the cloned Points.
        /// </summary>
        public void Execute()
        {
            foreach (var sdc in _sdcRepository.FindAllByPredicate(sdc => sdc.SeriesDataFileID == _sdfId))
            {
                var newSdc = (SeriesDataColumn)sdc.Clone();
                ResetValuesForCloning(newSdc);
                newSdc = _sdcFactory.Create(newSdc);
                _sdcRepository.Save(newSdc);
            }
        }

        private void ResetValuesForCloning(SeriesDataColumn newSdc)
        {
            // CloneSeriesDataFile registers this file's mapping before it creates this class.
            newSdc.SeriesDataFileID = _context.GetNewIdOrOriginalId(newSdc.SeriesDataFileID);
            newSdc.SeriesDataFile = null;
        }
    }
}
