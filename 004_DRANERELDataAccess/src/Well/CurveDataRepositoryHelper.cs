/*
 * Chooses the curve-data repository: the file-backed one over AzureBlobStore when app settings
 * contain the AzureStorageContainer key, otherwise the database one, and hands either the optional
 * transaction.
 */
using System.Configuration;
using System.Linq;
using DRANEREL.DataAccess.CurveData;
using DRANEREL.Infrastructure.FileStore;
using DRANEREL.Well.Repository;
using System.Data.Entity;

namespace DRANEREL.DataAccess.Well
{
    public static class CurveDataRepositoryHelper
    {
        private static bool? _onServer;

        public static ICurveDataRepository Get(DbContextTransaction txn = null)
        {
            if (_onServer == null)
            {
                // The key is checked only on the first call and the result is cached for the
                // process, so later setting changes go unseen.
                _onServer = ConfigurationManager.AppSettings.AllKeys.Contains("AzureStorageContainer");
            }

            if (!_onServer.Value)
            {
                return new CurveDataRepositoryDb { DbContextTransaction = txn };
            }

            return new CurveDataRepositoryFile(new AzureBlobStore()) { DbContextTransaction = txn };
        }
    }
}
