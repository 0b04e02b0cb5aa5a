using DRANEREL.Well.Entity;

namespace LatNavNet
{
    /// <summary>
    /// Reads the interpreted dip of the open lateral from the memory manager's curve data.
    /// </summary>
    internal static class DipHelper
    {
        /// <summary>
        /// The dip stored at exactly this MD, or null when the lateral has no dip curve, no row is
        /// at this MD, or the row holds no dip.
        /// </summary>
        public static double? GetDip(double md)
        {
            return modMain.MemoryManager.GetCurveDataRowFromCache(md, CurveType.Dip)?.Value;
        }
    }
}
