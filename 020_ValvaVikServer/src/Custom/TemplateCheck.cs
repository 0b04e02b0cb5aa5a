/*
 * Validates an uploaded file's data table against the template attached to the file, before
 * import. For survey templates it finds the deepest stored survey station for the file's lateral,
 * positions the schema on the data row holding that depth, and requires measure depth, inclination
 * and azimuth there to equal the stored values; CheckForMatch and GetDoubleValue turn a mismatch
 * or unreadable cell into SurveyTemplateException. For both LAS template types it deserializes the
 * template XML and requires every named curve to exist as a data column. Plan data passes
 * unchecked.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DRANEREL.Application.Template;
using DRANEREL.DataAccess.Base;
using DRANEREL.Import.Entity;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.Logging;
using DRANEREL.Well.Entity;
using log4net;

namespace ValvaVik.Server.Custom
{
    /// <summary>
    /// Raised by the survey branch and its helpers; messages name the failing field and, where
    /// known, a one-based row and column.
    /// </summary>
    public class SurveyTemplateException : Exception
    {
        public SurveyTemplateException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Raised only by the LAS branch, when a curve named in the template has no matching data
    /// column.
    /// </summary>
    public class LASTemplateException : Exception
    {
        public LASTemplateException(string message) : base(message)
        {
        }
    }

    public static class TemplateCheck
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(TemplateCheck));

        /// <summary>
        /// One instance shared by every CheckForMatch call to compare file values with stored
        /// survey values.
        /// </summary>
        private static readonly DoubleUtility DoubleUtility = new DoubleUtility();

        /// <summary>
        /// Checks data integrity of input data in relation to defined template.
        /// </summary>
        /// <param name="file"></param>
        /// <param name="data"></param>
        public static void CheckDataIntegrity(FileProcessor file, DataTable data)
        {
            switch (file.Template.TemplateType)
            {
                case TemplateType.SurveyTemplate:
                    var lateralID = file.LateralID;
                    var schema = SurveyFileSchema.CreateSchemaFromTemplate(file.Template);

                    var repo = new DranerelRepository<SurveyDatum>();

                    using (var session = repo.CreateEntitySession(false, true, null))
                    {
                        // Ordering by depth descending and taking the first yields the deepest
                        // stored station for this lateral, or null when the lateral has none.
                        var latestSurvey =
                            repo.QueryAll(session)
                                .Where(sd => sd.LateralID == lateralID)
                                .OrderByDescending(sd => sd.MeasureDepth)
                                .FirstOrDefault();

                        // Without a stored station there is nothing to line the file up against,
                        // so the check fails instead of accepting the file.
                        if (latestSurvey == null)
                        {
                            throw new SurveyTemplateException("No survey records exist, please create template.");
                        }

                        var deepestMD = latestSurvey.MeasureDepth;

                        // Replaces whatever offset the template gave, so comparison happens at the
                        // row matching the deepest stored depth rather than a fixed row.
                        schema.DataRowOffset = schema.GetDataRowOffsetByMD(data, deepestMD);

                        // Each column index must be set because its Value is read in the
                        // comparisons below.
                        if (!schema.MeasureDepthColumn.HasValue)
                        {
                            throw new SurveyTemplateException("Measure depth column is not set on schema, please create new template.");
                        }

                        if (!schema.InclinationColumn.HasValue)
                        {
                            throw new SurveyTemplateException("Inclination column is not set on schema, please create new template.");
                        }

                        if (!schema.AzimuthColumn.HasValue)
                        {
                            throw new SurveyTemplateException("Azimuth column is not set on schema, please create new template.");
                        }

                        // All three values come from the same row. Example: stored station MD
                        // 2500, inclination 90, azimuth 180; the located row must hold those three
                        // numbers, and the first mismatch throws, so later fields go unchecked.
                        CheckForMatch(data, schema.DataRowOffset.Value, schema.MeasureDepthColumn.Value, "Measure Depth", latestSurvey.MeasureDepth);
                        CheckForMatch(data, schema.DataRowOffset.Value, schema.InclinationColumn.Value, "Inclination", latestSurvey.Inclination);
                        CheckForMatch(data, schema.DataRowOffset.Value, schema.AzimuthColumn.Value, "Azimuth", latestSurvey.Azimuth);
                    }
                    break;
                case TemplateType.StandardLAS:
                case TemplateType.CustomLAS:

                    // The template XML is parsed on every call.
                    var template = GetFileTemplate(file.Template);

                    var curves =
                        template.DataTemplate.SelectMany(dt => dt.RowDefinition.SelectMany(r => r.DataElement));
                    foreach (var curve in curves)
                    {
                        var name = curve.fieldName;

                        // Elements without a field name are skipped. DataColumnCollection.Contains
                        // matches column names without regard to case.
                        if (!string.IsNullOrEmpty(name) && !data.Columns.Contains(name))
                        {
                            throw new LASTemplateException(
                                $"File does not contain curve {name}.  Please try different file, or create new template.");
                        }

                    }
                    break;
                case TemplateType.PlanData:
                    // Well plan files do not check for integrity.
                    break;
            }
        }

        /// <summary>
        /// Verifies that the data stored in the database matches the data read from file.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="desc"></param>
        /// <param name="lastSurveyValue"></param>
        private static void CheckForMatch(DataTable data, int row, int column, string desc, double lastSurveyValue)
        {
            var dataValue = GetDoubleValue(data, row, column, desc);

            if (!DoubleUtility.AreEqual(dataValue, lastSurveyValue))
            {
                // Indexes are zero-based, so one is added for display: offset 4 and column 0 are
                // reported as row 5, column 1.
                throw new SurveyTemplateException($"Last imported {desc} value does not match file, row: {row + 1}, column: {column + 1}, file value: {dataValue}, previous value: {lastSurveyValue}.");
            }
        }

        /// <summary>
        /// Gets a double value.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="desc"></param>
        /// <returns></returns>
        private static double GetDoubleValue(DataTable data, int row, int column, string desc)
        {
            try
            {
                return Convert.ToDouble(data.Rows[row][column]);
            }
            catch (Exception ex)
            {
                // The underlying exception is only logged; callers receive a
                // SurveyTemplateException naming the field and one-based position.
                Logger.Error(ex);
                throw new SurveyTemplateException($"An error occured reading {desc} at row {row + 1} and column {column + 1}.");
            }
        }

        /// <summary>
        /// Gets a Fits template from a DRANEREL template.
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        private static FileTemplate GetFileTemplate(Template template)
        {
            // TemplateHelper renders the stored template as XML, which is deserialized into
            // FileTemplate; XML that does not fit FileTemplate makes Deserialize throw.
            var deserializer = new XmlSerializer(typeof(FileTemplate));
            var templateHelper = new TemplateHelper(template);
            var xmlString = templateHelper.GetXmlStringFromTemplate();
            var fileTemplate = (FileTemplate)deserializer.Deserialize(new StringReader(xmlString));
            return fileTemplate;
        }
    }
}
