/*
 * Plan-data repository that swaps in the temp-table MERGE bulk update when the database is SQL
 * Server, and otherwise keeps the inherited bulk update.
 */
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Db;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;

namespace DRANEREL.DataAccess.Well
{
    public class PlanDataRepository : DranerelRepository<PlanDatum>
    {
        protected override IBulkTask<PlanDatum> GetBulkUpdate()
        {
            if (!DbConnectionHelper.IsSqlServer())
                return base.GetBulkUpdate();

            var pdBulkUpdate = new PlanDataBulkUpdate(this, new DranerelSqlBulkOperation<PlanDatum>());
            return pdBulkUpdate;
        }
    }
}
