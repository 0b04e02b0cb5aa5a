/*
 * Lists the kinds of file the import tool can bring in.
 */
namespace FileImportTool
{
    public enum FileImportType
    {
        Survey,
        LAS
    }
}
