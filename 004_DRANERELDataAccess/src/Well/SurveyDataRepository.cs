/*
 * Chooses the bulk update for survey data: on SQL Server, a SurveyDataBulkUpdate that merges
 * through a temp table; on any other database, the base repository's own bulk update.
 */
using System.Data.SqlClient;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Db;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;

namespace DRANEREL.DataAccess.Well
{
    public class SurveyDataRepository : DranerelRepository<SurveyDatum>
    {
        protected override IBulkTask<SurveyDatum> GetBulkUpdate()
        {
            if (!DbConnectionHelper.IsSqlServer())
                return base.GetBulkUpdate();
            IBulkTask<SurveyDatum> bulkUpdate = new SurveyDataBulkUpdate(this, new DranerelSqlBulkOperation<SurveyDatum>());
            return bulkUpdate;
        }
    }
}
