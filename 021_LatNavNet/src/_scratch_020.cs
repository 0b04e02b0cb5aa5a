// TEMPORARY placeholders for folder 020's General.Utilities.ExcelConverter and FileNameHelper (branch s020); deleted when 020 lands.
namespace General.Utilities { public class ExcelConverter { } public class FileNameHelper { } }
