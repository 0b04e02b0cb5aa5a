using DRANEREL.Well.Entity;
using System;
using System.Collections.Generic;
using System.Data.Entity;

namespace DRANEREL.Well.Repository
{
    /// <summary>
    /// Storage contract for depth-indexed curve readings. Bulk writes join the transaction handed
    /// in through DbContextTransaction, so set it before BulkInsert or BulkUpdate when they must
    /// commit or roll back with other work. InsertExistingIsOk is read-only here and fixes which
    /// bulk write the implementation accepts: BulkInsert needs it false, BulkUpdate needs it true,
    /// and the wrong pairing is reported as an error rather than quietly switching behaviour.
    /// BulkUpdate must also insert readings whose records do not exist yet. Depth ranges are not
    /// treated the same way everywhere: Delete by curve includes beginDepth and excludes endDepth,
    /// so deleting 100 to 200 keeps the reading at 200, and Delete by lateral removes every reading
    /// at or below startDepth onwards. The nullValue overloads take the value that marks a missing
    /// reading; GetCurveDataSummary leaves it unset by default. Delete by lateral belongs before
    /// Drill, and Purge before OnLast.
    /// </summary>
    public interface ICurveDataRepository
    {
        /// <summary>
        /// Set Unit of Work for communicate its transaction
        /// </summary>
        DbContextTransaction DbContextTransaction { set; }
        /// <summary>
        /// When insert existing data is ok, otherwise error.
        /// </summary>
        bool InsertExistingIsOk { get; }
        /// <summary>
        /// Get all CurveData by lateralID
        /// </summary>
        /// <param name="lateralID">lateralID</param>
        /// <returns>Returns IEnumerable of CurveData</returns>
        IEnumerable<CurveDatum> QueryAll(Guid lateralID);
        /// <summary>
        /// 获取横向主体的测量段数据
        /// </summary>
        IEnumerable<CurveDatum> QueryAll(Guid lateralID, double beginDepth, double endDepth);
        /// <summary>
        /// Get all CurveData identified by curveIDs
        /// </summary>
        /// <param name="curveIds">curve ID list</param>
        /// <returns>Returns IEnumerable of CurveData</returns>
        IEnumerable<CurveDatum> QueryAll(IEnumerable<Guid> curveIds);
        /// <summary>
        /// Get all CurveData identified by curveIDs and begin depth, end depth.
        /// </summary>
        /// <param name="curveIds">曲线Id</param>
        /// <param name="beginDepth">起始深度</param>
        /// <param name="endDepth">截止深度</param>
        IEnumerable<CurveDatum> QueryAll(IEnumerable<Guid> curveIds, double beginDepth, double endDepth);
        /// <summary>
        /// Get all curve max measurement depth.
        /// </summary>
        /// <param name="curveIds">Curve Id list</param>
        /// <returns>IEnumerable of curve Id and max measurement depth.</returns>
        IEnumerable<Tuple<Guid, double>> GetMaxMeasureDepths(IEnumerable<Guid> curveIds);
        /// <summary>
        /// Get all curve max measurement depth.
        /// </summary>
        /// <param name="curveIds">Curve Id list</param>
        /// <returns>IEnumerable of curve Id and max measurement depth.</returns>
        IEnumerable<Tuple<Guid, double>> GetMaxMeasureDepths(IEnumerable<Guid> curveIds, double nullValue);
        /// <summary>
        /// Get lateral curve measurement count, min measure depth, max measure depth.
        /// </summary>
        /// <param name="lateralID">Lateral Id</param>
        /// <param name="nullValue">Null value, default is null.</param>
        /// <returns>
        /// IEnumerable of curve count, min measure depth, max measure depth.
        /// </returns>
        IEnumerable<CurveDataSummary> GetCurveDataSummary(Guid lateralID, double? nullValue = null);
        /// <summary>
        /// Get lateral multiple curve measurement count, min measure depth, max measure depth.
        /// </summary>
        /// <param name="lateralID">Lateral Id</param>
        /// <param name="curveIds">Curve id</param>
        /// <returns>
        /// IEnumerable of curve count, min measure depth, max measure depth.
        /// </returns>
        IEnumerable<CurveDataSummary> GetMinMaxMeasureDepths(Guid lateralID, IEnumerable<Guid> curveIds);

        /// <summary>
        /// 批量插曲线数据, 必须确保insertExistingIsOk为false, 否则输出错误.
        /// </summary>
        void BulkInsert(Guid lateralID, IEnumerable<CurveDatum> curveData);
        /// <summary>
        /// 批量更新曲线数据, 必须确保insertExistingIsOk为true, 否则输出错误.
        /// </summary>
        /// <param name="curveData">如果记录不存在时,应补入记录</param>
        void BulkUpdate(Guid lateralID, IEnumerable<CurveDatum> curveData);
        /// <summary>
        /// Delete curve data
        /// </summary>
        /// <param name="beginDepth">起始作用深度, 包含在内</param>
        /// <param name="endDepth">截止作用深度, 不包含在内</param>
        void Delete(Guid curveId, double beginDepth, double endDepth);
        /// <summary>
        /// Drill之前使用.
        /// </summary>
        /// <param name="lateralId"><see cref="Lateral"/> ID</param>
        /// <param name="startDepth">开始深度, 大于等于</param>
        void Delete(Guid lateralId, double startDepth);
        /// <summary>
        /// OnLast之前使用.
        /// </summary>
        void Purge(Guid lateralId);
    }
}
