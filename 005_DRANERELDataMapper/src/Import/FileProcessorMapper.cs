/*
 * Pairs FileProcessor with object as the rest type; Configure registers no maps.
 */
using AutoMapper;
using DRANEREL.DataMapper;
using DRANEREL.Import.Entity;

namespace DRANEREL.DataMapper.Import
{
    public class FileProcessorMapper : BaseMapper<FileProcessor, object>
    {
        public static void Configure(){}
    }
}
