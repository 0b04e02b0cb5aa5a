/*
 * Contract for readers that import a file and report the outcome.
 */
namespace ValvaVik.Server.Custom
{
    public interface IFitsReader
    {
        ImportResult ImportFile();
    }
}
