/*
 * Pairs FileSummary with object as the rest type; Configure registers no maps.
 */
using AutoMapper;
using DRANEREL.Import.Entity;

namespace DRANEREL.DataMapper.Import
{
    public class FileSummaryMapper : BaseMapper<DRANEREL.Import.Entity.FileSummary, object>
    {
        public static void Configure()
        {
        }
    }
}
