/*
 * Tests the server's file parsers on small inputs written to a temporary folder: LAS files wrapped
 * and unwrapped, a formation tops list with good and bad lines, and an Excel workbook turned into
 * a tab-delimited table. xUnit makes a new instance for each test, so each test gets its own
 * folder, created in the constructor and deleted with its contents in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using General.Utilities;
using NPOI.XSSF.UserModel;
using ValvaVik.Server.Custom;
using ValvaVik.Server.FileParsers;
using Xunit;

namespace DRANEREL.Tests.Server
{
    public class FileParserTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "dranerel-test-" + Guid.NewGuid().ToString("N"));

        public FileParserTests() => Directory.CreateDirectory(_folder);

        public void Dispose() => Directory.Delete(_folder, true);

        /// <summary>
        /// With no text the path is only reserved, for files the test writes itself, such as the
        /// workbook.
        /// </summary>
        private string TempFile(string name, string text = null)
        {
            var path = Path.Combine(_folder, name);
            if (text != null) File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void LASFileInfo_ParsesAWrappedFile()
        {
            // With WRAP YES each depth sits on its own line and its curve values follow on the
            // next, so 200.0 followed by 61.5 2.45 makes one record of three values.
            var path = TempFile("wrapped.las",
                "~V\n VERS.  2.0 : CWLS LOG ASCII STANDARD\n WRAP.  YES : Several lines per depth step\n" +
                "~W\n STRT.M  200.0 : START\n STOP.M  200.5 : STOP\n STEP.M  0.5 : STEP\n NULL.  -999.25 : NULL VALUE\n" +
                "~C\n DEPT.M  : Depth\n GR  .GAPI 45 310 01 00 : Gamma ray\n RHOB.G/C3  : Bulk density\n" +
                "~A\n200.0\n 61.5 2.45\n200.5\n 63.0 2.47\n");

            var las = new LASFileInfo(path);
            las.Parse();

            // The unit is the text right after the dot, and whatever stands between it and the
            // colon becomes the curve's API code.
            Assert.Equal(new[] { "DEPT", "GR", "RHOB" }, las.Curves.Select(c => c.Name));
            Assert.Equal(new[] { "M", "GAPI", "G/C3" }, las.Curves.Select(c => c.Unit));
            Assert.Equal("45 310 01 00", las.Curves[1].ApiCode);
            Assert.Equal(0.5, las.Step);
            Assert.Equal(-999.25, las.Null);
            Assert.Equal(2, las.Data.Rows.Count);
            Assert.Equal(new object[] { 200.5, 63.0, 2.47 }, las.Data.Rows[1].ItemArray);
            // A step finer than the 2 decimals that depths are kept to is refused.
            Assert.StartsWith("Cannot resample to a step of 0.001.", Assert.Throws<Exception>(() => las.Resample(0.001)).Message);
        }

        [Fact]
        public void LASFileInfo_RefusesARecordWithTooFewValues()
        {
            // WRAP NO puts a whole record on one line; the second record gives only its depth, one
            // value where the two curves need two.
            var path = TempFile("short.las",
                "~V\n VERS.  2.0 : CWLS\n WRAP.  NO : One line\n~C\n DEPT.M  : Depth\n GR  .GAPI  : Gamma ray\n~A\n200.0 61.5\n200.5\n");

            var error = Assert.Throws<Exception>(() => new LASFileInfo(path).Parse());

            Assert.Equal("Curve record (200.5) does not have enough columns.  Expected 2, has 1.", error.Message);
        }

        [Fact]
        public void TopsFileParser_KeepsGoodLinesAndReportsBadOnes()
        {
            var result = new TopsFileParser().ParseFile(new[] { "Upper Bakken 10,250.5", "", "Three Forks", "Bakken 9000", "Lodgepole 9000" });

            Assert.Equal(new[] { "Upper Bakken", "Bakken" }, result.Results.Select(t => t.Name));
            Assert.Equal(10250.5, result.Results[0].TopDepth);
            Assert.Equal(new[] { 3, 5 }, result.Errors.Select(e => e.LineNumber));
            Assert.StartsWith("Expected file to contain unique formation depths.", result.Errors[1].Message);
        }

        [Fact]
        public void ExcelConverter_ConvertsTheActiveSheetToADelimitedTable()
        {
            var xlsx = TempFile("survey.xlsx");
            using (var workbook = new XSSFWorkbook())
            {
                // This first sheet is a decoy; SetActiveSheet(1) below makes Survey the active
                // sheet, which the converter's ActiveSheet choice picks.
                workbook.CreateSheet("Notes").CreateRow(0).CreateCell(0).SetCellValue("not this sheet");
                var sheet = workbook.CreateSheet("Survey");
                var header = sheet.CreateRow(0);
                header.CreateCell(0).SetCellValue("MD, ft");
                header.CreateCell(1).SetCellValue("Inc");
                // Row index 2 is Excel row 3, which leaves row 2 blank; the table still has only
                // two rows, so the blank row is left out.
                var row = sheet.CreateRow(2);
                row.CreateCell(0).SetCellValue(1234.56);
                var style = workbook.CreateCellStyle();
                style.DataFormat = workbook.CreateDataFormat().GetFormat("0.0");
                row.GetCell(0).CellStyle = style;
                // A3 is the cell just set, so the formula works out to 1234.56 / 100 = 12.3456,
                // and EvaluateAll stores that result in the workbook before it is written.
                row.CreateCell(1).SetCellFormula("A3/100");
                workbook.GetCreationHelper().CreateFormulaEvaluator().EvaluateAll();
                workbook.SetActiveSheet(1);
                using (var file = File.Create(xlsx)) workbook.Write(file);
            }

            // The output folder and name put the table beside the workbook as survey.xlsx.dat, the
            // file the reads below open.
            var converter = new ExcelConverter { InputFilePath = xlsx, OutputFilePath = Path.GetDirectoryName(xlsx), OutputFileName = "survey.xlsx.dat", SheetName = "ActiveSheet" };
            converter.SimpleConvert();
            var table = ExcelConverter.ConvertDelimFileToDataTable(xlsx + ".dat");

            Assert.Equal('\t', ExcelConverter.FindDelimiter(xlsx + ".dat", 3));
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal(new object[] { "MD, ft", "Inc" }, table.Rows[0].ItemArray);
            // The full value, not the one-decimal display, and a formula as its calculated value.
            Assert.Equal(new object[] { "1234.56", "12.3456" }, table.Rows[1].ItemArray);
        }
    }
}
