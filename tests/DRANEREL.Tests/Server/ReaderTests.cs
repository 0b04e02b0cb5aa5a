/*
 * Exercises the server-side file import in a fresh data folder. Each test makes a well database
 * and lateral and writes a LAS or tab-separated survey file. It runs FileInterpreter.ImportFile
 * with a template deserialized from XML, then reads the stored curves, curve data, surveys and
 * lateral back through the repositories. The first test also checks that a refused import leaves
 * the stored curves unchanged and that an upward log lands like the downward one. The last test
 * calls TemplateCheck.CheckDataIntegrity directly on an in-memory DataTable.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DRANEREL.Application.Well;
using DRANEREL.Application.Client.Db;
using DRANEREL.DataAccess.Base;
using DRANEREL.Import.Entity;
using DRANEREL.Well.Entity;
using ValvaVik.Server.Custom;
using Xunit;

namespace DRANEREL.Tests.Server
{
    /// <summary>
    /// 020's file readers against an upgraded well file in a fresh data folder.
    /// </summary>
    [Collection("Database")]
    public class ReaderTests
    {
        /// <summary>
        /// A LAS 2.0 log of one gamma curve over four depth steps, 1000 to 1001.5 ft at 0.5 ft,
        /// whose last row holds only the declared null value -999.25; the other files of the first
        /// test are made from it by exact text replacement.
        /// </summary>
        private const string Las =
            "~Version Information\n VERS.  2.0 : CWLS LOG ASCII STANDARD\n WRAP.  NO  : One line per depth step\n" +
            "~Well Information\n STRT.FT  1000.0 : START DEPTH\n STOP.FT  1001.5 : STOP DEPTH\n STEP.FT  0.5 : STEP\n NULL.  -999.25 : NULL VALUE\n" +
            "~Curve Information\n DEPT.FT  : Measured depth\n GR  .API  : Gamma ray\n" +
            "~A\n1000.0 45.5\n1000.5 0\n1001.0 50.25\n1001.5 -999.25\n";

        /// <summary>
        /// Attaches a well database under a new random WellID and saves one named lateral into it,
        /// returning only its ID; every call attaches another database.
        /// </summary>
        private static Guid NewLateral()
        {
            new WellRepository().AttachDatabase(new WellDatabase { WellID = Guid.NewGuid() }, true);
            var lateral = new DranerelFactory<Lateral>().Create();
            lateral.Name = "Test 1H";
            new DranerelRepository<Lateral>().Save(lateral);
            return lateral.LateralID;
        }

        /// <summary>
        /// NorthSouth is left as the factory sets it, which the survey test reads back as null for
        /// this stored station.
        /// </summary>
        private static void AddSurvey(Guid lateralID, double md, double inc, double azi)
        {
            var survey = new DranerelFactory<SurveyDatum>().Create();
            survey.LateralID = lateralID;
            survey.MeasureDepth = md;
            survey.Inclination = inc;
            survey.Azimuth = azi;
            new DranerelRepository<SurveyDatum>().Save(survey);
        }

        /// <summary>
        /// XmlSerializer throws on malformed XML, so a bad template string fails the test before
        /// any import runs.
        /// </summary>
        private static FileTemplate Template(string xml) =>
            (FileTemplate)new XmlSerializer(typeof(FileTemplate)).Deserialize(new StringReader(xml));

        /// <summary>
        /// File.WriteAllText overwrites a file of the same name; the FileInfo is what ImportFile
        /// takes.
        /// </summary>
        private static FileInfo WriteFile(DataFolder folder, string name, string text)
        {
            var path = Path.Combine(folder.Path, name);
            File.WriteAllText(path, text);
            return new FileInfo(path);
        }

        [Fact]
        public void LASReader_WritesTheTemplateCurvesIntoTheWellFile()
        {
            using (var folder = new DataFolder())
            {
                var lateralID = NewLateral();
                // Only GR is mapped, to GAMMA_RAY; the DEPT column is not named in the template.
                var template = Template("<FileTemplate><DataTemplate><RowDefinition><DataElement fieldName=\"GR\" fieldID=\"GAMMA_RAY\"/></RowDefinition></DataTemplate></FileTemplate>");

                var result = new FileInterpreter(lateralID, FileInterpreter.Filetype.LASFile).ImportFile(template, WriteFile(folder, "gr.las", Las));

                // Single fails the test if the import saved no curve or more than one for the
                // lateral.
                var curve = new DranerelRepository<Curve>().FindAllByPredicate(c => c.LateralID == lateralID).Single();
                // ToList reads the rows now, so the upward lateral's data is later compared
                // against these values as first stored.
                var data = new DranerelRepository<CurveDatum>().FindAllByPredicate(cd => cd.CurveID == curve.CurveID).OrderBy(cd => cd.Depth).ToList();
                var lateral = new DranerelRepository<Lateral>().FindById(lateralID);
                Assert.Equal(3, result.RecordsProcessed);
                Assert.Equal(CurveType.GAMMA_RAY, curve.CurveType);
                // The trailing null row is trimmed and a zero is kept as the file's null value.
                Assert.Equal(new[] { 1000.0, 1000.5, 1001.0 }, data.Select(cd => cd.Depth));
                Assert.Equal(new double?[] { 45.5, -999.25, 50.25 }, data.Select(cd => cd.Value));
                Assert.Equal(0.5, lateral.Step);
                Assert.Equal(-999.25, lateral.NullValue);

                // A second file that adds only a new curve of null values is refused, and nothing
                // of it is kept.
                var withGas = Las.Replace(" GR  .API  : Gamma ray\n", " GR  .API  : Gamma ray\n GAS .UNIT  : Gas\n")
                    .Replace("1000.0 45.5\n1000.5 0\n1001.0 50.25\n1001.5 -999.25\n", "1000.0 45.5 -999.25\n1000.5 0 -999.25\n1001.0 50.25 -999.25\n1001.5 -999.25 -999.25\n");
                var gasTemplate = Template("<FileTemplate><DataTemplate><RowDefinition><DataElement fieldName=\"GR\" fieldID=\"GAMMA_RAY\"/><DataElement fieldName=\"GAS\" fieldID=\"GAS_DETECTOR\"/></RowDefinition></DataTemplate></FileTemplate>");
                // ThrowsAny accepts any exception type, so the message prefix is what ties the
                // failure to an empty import and not to some other error.
                var refused = Assert.ThrowsAny<Exception>(() => new FileInterpreter(lateralID, FileInterpreter.Filetype.LASFile).ImportFile(gasTemplate, WriteFile(folder, "gas.las", withGas)));
                Assert.StartsWith("There are no records to import from this file.", refused.Message);
                // The lateral must still hold exactly the first import's curve, so no GAS curve
                // survives the refusal.
                Assert.Equal(new[] { curve.CurveID }, new DranerelRepository<Curve>().FindAllByPredicate(c => c.LateralID == lateralID).Select(c => c.CurveID));

                // A file logged upward, with a negative step, is read as the same data.
                var upward = NewLateral();
                // Each Replace needs its search text to appear in Las verbatim; string.Replace
                // returns the text unchanged when it does not, and the file would then be logged
                // downward like the first.
                var reversed = Las.Replace("STRT.FT  1000.0", "STRT.FT  1001.5").Replace("STOP.FT  1001.5", "STOP.FT  1000.0").Replace("STEP.FT  0.5", "STEP.FT  -0.5")
                    .Replace("1000.0 45.5\n1000.5 0\n1001.0 50.25\n1001.5 -999.25\n", "1001.5 -999.25\n1001.0 50.25\n1000.5 0\n1000.0 45.5\n");
                new FileInterpreter(upward, FileInterpreter.Filetype.LASFile).ImportFile(template, WriteFile(folder, "up.las", reversed));
                // CurveData is matched through the Curve navigation, since this lateral's curve ID
                // is not known here.
                var upwardData = new DranerelRepository<CurveDatum>().FindAllByPredicate(cd => cd.Curve.LateralID == upward).OrderBy(cd => cd.Depth).ToList();
                // In the reversed file the all-null row at 1001.5 comes first, so it must be
                // trimmed from the start as it was from the end.
                Assert.Equal(data.Select(cd => cd.Depth), upwardData.Select(cd => cd.Depth));
                Assert.Equal(data.Select(cd => cd.Value), upwardData.Select(cd => cd.Value));
                Assert.Equal(0.5, new DranerelRepository<Lateral>().FindById(upward).Step);
            }
        }

        [Fact]
        public void SurveyReader_AddsOnlyRowsPastTheStoredSurveysAndSignsSouth()
        {
            using (var folder = new DataFolder())
            {
                var lateralID = NewLateral();
                // The stored station at 1000 ft, inclination 10 and azimuth 20, matches the file's
                // first row, which is the tie-in and is not imported again.
                AddSurvey(lateralID, 1000, 10, 20);
                // Column indexes are zero-based into each tab-split row; no column is named for
                // the N or S letter that follows each northing.
                var schema = new SurveyFileSchema { MeasureDepthColumn = 0, InclinationColumn = 1, AzimuthColumn = 2, NorthSouthColumn = 3 };
                // The header's trailing tab gives it five fields, as many as each data row.
                var file = WriteFile(folder, "survey.txt", "MD\tINC\tAZI\tNS\t\n1000\t10\t20\t5\tN\n1100\t12\t21\t15\tS\n1200\t14\t22\t30\tN\n");

                var result = new FileInterpreter(lateralID, FileInterpreter.Filetype.SurveyFile).ImportFile(Template(schema.GetXmlStringTemplate()), file);

                var surveys = new DranerelRepository<SurveyDatum>().FindAllByPredicate(sd => sd.LateralID == lateralID).OrderBy(sd => sd.MeasureDepth).ToList();
                // Only the 1100 and 1200 rows count; the S row's 15 is stored as -15, the N row's
                // 30 as it stands, and the stored station's NorthSouth stays null.
                Assert.Equal(2, result.RecordsProcessed);
                Assert.Equal(new[] { 1000.0, 1100.0, 1200.0 }, surveys.Select(sd => sd.MeasureDepth));
                Assert.Equal(new double?[] { null, -15, 30 }, surveys.Select(sd => sd.NorthSouth));
            }
        }

        [Fact]
        public void TemplateCheck_RefusesASurveyFileThatDoesNotMatchTheStoredTieIn()
        {
            using (new DataFolder())
            {
                var lateralID = NewLateral();
                AddSurvey(lateralID, 1000, 10, 20);
                // No NorthSouth column here, so the three DataTable columns are MD, inclination
                // and azimuth in order.
                var schema = new SurveyFileSchema { MeasureDepthColumn = 0, InclinationColumn = 1, AzimuthColumn = 2 };
                var file = new FileProcessor
                {
                    LateralID = lateralID,
                    Template = new Template { TemplateType = TemplateType.SurveyTemplate, TemplateXml = schema.GetXmlStringTemplate() }
                };
                var data = new DataTable();
                // Add with no arguments gives the default names Column1 to Column3.
                data.Columns.Add(); data.Columns.Add(); data.Columns.Add();
                data.Rows.Add("900", "9", "20");
                data.Rows.Add("1000", "11", "20");

                // Assert.Throws requires exactly SurveyTemplateException, not a subclass.
                var error = Assert.Throws<SurveyTemplateException>(() => TemplateCheck.CheckDataIntegrity(file, data));

                // The 1000 ft row is the table's second and carries inclination 11 against the
                // stored 10, hence row 2 in the message.
                Assert.StartsWith("Last imported Inclination value does not match file, row: 2", error.Message);
            }
        }
    }
}
