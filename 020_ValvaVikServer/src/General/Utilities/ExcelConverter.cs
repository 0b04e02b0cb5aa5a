using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace General.Utilities
{
    /// <summary>
    /// Turns one sheet of an Excel workbook (.xls or .xlsx) into a tab-delimited text file, and
    /// reads a delimited text file into a DataTable of untyped columns, one row per non-blank line.
    /// </summary>
    public class ExcelConverter
    {
        private static readonly char[] Delimiters = { '\t', ',', ';', '|' };

        public string InputFilePath { get; set; }
        public string OutputFilePath { get; set; }
        public string OutputFileName { get; set; }

        /// <summary>
        /// The sheet to convert by name; "ActiveSheet" or none takes the sheet the workbook opens on.
        /// </summary>
        public string SheetName { get; set; }

        /// <summary>
        /// Writes the sheet of InputFilePath to OutputFilePath/OutputFileName, creating the folder.
        /// </summary>
        public void SimpleConvert()
        {
            Directory.CreateDirectory(OutputFilePath);
            using (var input = File.OpenRead(InputFilePath))
            using (var output = File.Create(Path.Combine(OutputFilePath, OutputFileName)))
            {
                Convert(InputFilePath, input, output, SheetName);
            }
        }

        /// <summary>
        /// Writes the active sheet of the workbook in input to output, which is left open; the file
        /// name tells .xls from .xlsx.
        /// </summary>
        public static void SimpleConvertStream(string fileName, Stream input, Stream output)
        {
            Convert(fileName, input, output, null);
        }

        /// <summary>
        /// The tab, comma, semicolon or pipe found on most of the last lineCount non-blank lines,
        /// where a survey file's data rows are (its header lines come first); ' ' when none is.
        /// </summary>
        public static char FindDelimiter(string path, int lineCount)
        {
            return FindDelimiter(ReadNonBlankLines(path), lineCount);
        }

        private static List<string> ReadNonBlankLines(string path)
        {
            return File.ReadLines(path).Where(l => l.Trim().Length > 0).ToList();
        }

        /// <summary>
        /// FindDelimiter on a file's non-blank lines, already read.
        /// </summary>
        private static char FindDelimiter(List<string> lines, int lineCount)
        {
            var sample = lines.Skip(Math.Max(0, lines.Count - lineCount)).ToList();
            var best = Delimiters
                .Select(d => new { Delimiter = d, Lines = sample.Count(l => l.IndexOf(d) >= 0), Total = sample.Sum(l => l.Count(c => c == d)) })
                .OrderByDescending(d => d.Lines).ThenByDescending(d => d.Total).First();
            return best.Lines > 0 ? best.Delimiter : ' ';
        }

        /// <summary>
        /// Splits each non-blank line at the file's delimiter (runs of spaces count as one) into
        /// trimmed text fields; there are as many columns as the longest line has fields.
        /// </summary>
        public static DataTable ConvertDelimFileToDataTable(string path)
        {
            var lines = ReadNonBlankLines(path);
            var delimiter = FindDelimiter(lines, 3);
            var rows = lines
                .Select(l => delimiter == ' '
                    ? l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    : l.Split(delimiter).Select(f => f.Trim()).ToArray())
                .ToList();

            var table = new DataTable();
            var columnCount = rows.Select(r => r.Length).DefaultIfEmpty(0).Max();
            for (var i = 0; i < columnCount; i++)
            {
                table.Columns.Add();
            }
            foreach (var row in rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }

        private static void Convert(string fileName, Stream input, Stream output, string sheetName)
        {
            IWorkbook workbook = fileName.EndsWith(".xls", StringComparison.OrdinalIgnoreCase)
                ? (IWorkbook)new HSSFWorkbook(input)
                : new XSSFWorkbook(input);
            var sheet = string.IsNullOrEmpty(sheetName) || sheetName == "ActiveSheet"
                ? workbook.GetSheetAt(workbook.ActiveSheetIndex)
                : workbook.GetSheet(sheetName);

            var writer = new StreamWriter(output, new UTF8Encoding(false), 4096, true);
            for (var r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                var row = sheet.GetRow(r);
                if (row == null)
                {
                    continue;
                }
                writer.WriteLine(string.Join("\t", Enumerable.Range(0, Math.Max((int)row.LastCellNum, 0)).Select(c => CellText(row.GetCell(c)))));
            }
            writer.Flush();
        }

        /// <summary>
        /// A number as its full value, not as the sheet displays it, so rounding formats lose
        /// nothing; a formula as its last calculated value.
        /// </summary>
        private static string CellText(ICell cell)
        {
            if (cell == null)
            {
                return "";
            }
            var type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return DateUtil.IsCellDateFormatted(cell) ? cell.DateCellValue.ToString() : cell.NumericCellValue.ToString();
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue.ToString();
                default:
                    return "";
            }
        }
    }
}
