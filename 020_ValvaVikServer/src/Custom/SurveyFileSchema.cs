/*
 * Maps the columns of a delimited survey file to survey fields and converts that mapping to and
 * from an XML file template. GetXmlStringTemplate writes the zero-based column indexes, the
 * delimiter and the ignore-last-row flag as a FileTemplate, DataTemplate, RowDefinition and
 * DataElement tree. Its attribute names match the XmlSerializer classes in this namespace.
 * CreateSchemaFromTemplate reads the same fieldName and fieldID pairs back into a new schema. The
 * two offset methods scan a DataTable of survey rows through MeasureDepthColumn to pick a starting
 * row index.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;

using DRANEREL.Application.File;
using DRANEREL.Application.Template;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Well;
using DRANEREL.Import.Entity;
using DRANEREL.Well.Entity;
using DRANEREL.Well.Service;

namespace ValvaVik.Server.Custom
{
    [Serializable]
    public class SurveyFileSchema
    {
        public Guid? SurveyFileSchemaID { get; set; }
        public int? DataRowOffset { get; set; }
        /// <summary>
        /// Column properties are zero-based indexes into a DataRow, as the offset methods use
        /// MeasureDepthColumn. The value -1 marks a field with no column, and it is written into
        /// the template unchanged.
        /// </summary>
        public int? MeasureDepthColumn { get; set; }
        public int? InclinationColumn { get; set; }
        public int? AzimuthColumn { get; set; }
        public int? TrueVerticalDepthColumn { get; set; }
        public int? NorthSouthColumn { get; set; }
        public int? EastWestColumn { get; set; }
        public int? VerticalSectionColumn { get; set; }
        public int? DogLegSeverityColumn { get; set; }
        public int? BuildUpRateColumn { get; set; }
        public int? ClosureDistanceColumn { get; set; }
        public int? ClosureDirectionColumn { get; set; }
        public bool IgnoreLastRow { get; set; }
        /// <summary>
        /// A char defaults to '\0', which here means no delimiter was chosen.
        /// </summary>
        public char Delimiter { get; set; }

        /// <summary>
        /// Sets all eleven column properties to -1, while SurveyFileSchemaID and DataRowOffset stay
        /// null. A fresh schema can therefore go straight to GetXmlStringTemplate without any
        /// column's .Value throwing InvalidOperationException.
        /// </summary>
        public SurveyFileSchema()
        {
            MeasureDepthColumn = -1;
            InclinationColumn = -1;
            AzimuthColumn = -1;
            TrueVerticalDepthColumn = -1;
            NorthSouthColumn = -1;
            EastWestColumn = -1;
            BuildUpRateColumn = -1;
            ClosureDirectionColumn = -1;
            ClosureDistanceColumn = -1;
            VerticalSectionColumn = -1;
            DogLegSeverityColumn = -1;
        }

        public string GetXmlStringTemplate()
        {
            // This assignment changes the schema itself, so later reads of Delimiter also see the
            // tab.
            if(Delimiter == '\0')
                Delimiter = '\t';
            // The delimiter is stored as its character code, so a tab becomes "9" and a comma
            // "44". A bool XAttribute is written as "true" or "false". Each fieldID is the column
            // index as text, so an unmapped field gives "-1". Any column set to null makes its
            // .Value throw here.
            return new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                new XElement("FileTemplate",
                    new XAttribute("fileType", "ASCIIReader"),
                    new XElement("DataTemplate",
                        new XAttribute("dataStart", ""),
                        new XAttribute("dataEnd", ""),
                        new XAttribute("dataDelimiter", (int)Delimiter),
                        new XAttribute("ignoreLastRow", IgnoreLastRow),
                        new XElement("RowDefinition",
                            new XAttribute("hasDelimiter", "false"),
                            new XElement("DataElement",
                                new XAttribute("fieldName", "MeasureDepth"),
                                new XAttribute("fieldID", MeasureDepthColumn.Value.ToString())),
                            new XElement("DataElement",
                                new XAttribute("fieldName", "Inclination"),
                                new XAttribute("fieldID", InclinationColumn.Value.ToString())),
                            new XElement("DataElement",
                                new XAttribute("fieldName", "Azimuth"),
                                new XAttribute("fieldID", AzimuthColumn.Value.ToString())),
                            new XElement("DataElement",
                                new XAttribute("fieldName", "TrueVerticalDepth"),
                                new XAttribute("fieldID", TrueVerticalDepthColumn.Value.ToString())),
                            new XElement("DataElement",
                                new XAttribute("fieldName", "NorthSouth"),
                                new XAttribute("fieldID", NorthSouthColumn.Value.ToString())),
                            new XElement("DataElement",
                                new XAttribute("fieldName", "EastWest"),
                                new XAttribute("fieldID", EastWestColumn.Value.ToString())),
                            new XElement("DataElement",
                                new XAttribute("fieldName", "VerticalSection"),
                                new XAttribute("fieldID", VerticalSectionColumn.Value.ToString())),
                            new XElement("DataElement",
                                new XAttribute("fieldName", "DogLegSeverity"),
                                new XAttribute("fieldID", DogLegSeverityColumn.Value.ToString())),
                            new XElement("DataElement",
                                new XAttribute("fieldName", "BuildUpRate"),
                                new XAttribute("fieldID", BuildUpRateColumn.Value.ToString())),
                            new XElement("DataElement",
                                new XAttribute("fieldName", "ClosureDistance"),
                                new XAttribute("fieldID", ClosureDistanceColumn.Value.ToString())),
                            new XElement("DataElement",
                                new XAttribute("fieldName", "ClosureDirection"),
                                new XAttribute("fieldID", ClosureDirectionColumn.Value.ToString()))))))
                .ToString();
        }

        /// <summary>
        /// Check the MD in the survey with the plan to find the proper data row offset.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="lateral"></param>
        /// <returns></returns>
        public int CalculateDataRowOffset(DataTable data, Lateral lateral)
        {
            // The comparison limit is the maximum measured depth that LateralQueryService reports
            // for this lateral. The service and its repositories are built anew on every call.
            double maxMd = new LateralQueryService(new DranerelRepository<Lateral>(), CurveDataRepositoryHelper.Get(), new DranerelRepository<SurveyDatum>(), new DranerelRepository<Curve>()).QueryMaxMeasureDepth(lateral);
            double md = 0;

            for (int i = 0; i < data.Rows.Count; i++)
            {
                // The try also covers the row and column lookup. A row whose cell fails to parse,
                // a -1 column or a null column is swallowed and keeps the previous row's md, which
                // starts at 0. Double.Parse without a culture uses the current culture.
                try { md = Double.Parse(data.Rows[i][MeasureDepthColumn.Value].ToString());
                }
                catch (Exception)
                { }
                // The test is strictly greater. With maxMd 1000 and rows whose MDs are 950, 1000
                // and 1050, the result is 2, the first row past the stored depth.
                if (md > maxMd)
                    return i;
            }
            // When no row is deeper, the result is one past the last index; an empty table gives
            // 0.
            return data.Rows.Count;
        }

        public int GetDataRowOffsetByMD(DataTable data, double measureDepth)
        {
            double md = 0;

            for (int i = 0; i < data.Rows.Count; i++)
            {
                try
                {
                    md = Double.Parse(data.Rows[i][MeasureDepthColumn.Value].ToString());
                }
                catch (Exception)
                { }
                // This is exact double equality, so 1000.0 matches but 1000.0001 does not. An
                // unparsable first row keeps md at 0, so a request for depth 0 returns index 0 for
                // that row.
                if (md == measureDepth)
                    return i;
            }
            // With no match, the result is the index of the last row; an empty table gives -1.
            return data.Rows.Count - 1;
        }

        /// <summary>
        /// Starts from a fresh schema, so fields the template does not name keep -1. Every
        /// DataElement in the document is visited whatever its parent. Unknown fieldNames are
        /// skipped, and a repeated fieldName is won by the later element. Int32.Parse throws
        /// FormatException on a non-integer fieldID.
        /// </summary>
        public static SurveyFileSchema CreateSchemaFromTemplate(Template template)
        {
            SurveyFileSchema result = new SurveyFileSchema();

            var xmlDocumentFromTemplate = new TemplateHelper(template).GetXmlDocumentFromTemplate();
            foreach (XElement element in xmlDocumentFromTemplate.Descendants("DataElement"))
            {
                switch (element.Attribute("fieldName").Value)
                {
                    case "MeasureDepth":
                        result.MeasureDepthColumn = Int32.Parse(element.Attribute("fieldID").Value);
                        break;
                    case "Inclination":
                        result.InclinationColumn = Int32.Parse(element.Attribute("fieldID").Value);
                        break;
                    case "Azimuth":
                        result.AzimuthColumn = Int32.Parse(element.Attribute("fieldID").Value);
                        break;
                    case "TrueVerticalDepth":
                        result.TrueVerticalDepthColumn = Int32.Parse(element.Attribute("fieldID").Value);
                        break;
                    case "NorthSouth":
                        result.NorthSouthColumn = Int32.Parse(element.Attribute("fieldID").Value);
                        break;
                    case "EastWest":
                        result.EastWestColumn = Int32.Parse(element.Attribute("fieldID").Value);
                        break;
                    case "VerticalSection":
                        result.VerticalSectionColumn = Int32.Parse(element.Attribute("fieldID").Value);
                        break;
                    case "DogLegSeverity":
                        result.DogLegSeverityColumn = Int32.Parse(element.Attribute("fieldID").Value);
                        break;
                    case "BuildUpRate":
                        result.BuildUpRateColumn = Int32.Parse(element.Attribute("fieldID").Value);
                        break;
                    case "ClosureDistance":
                        result.ClosureDistanceColumn = Int32.Parse(element.Attribute("fieldID").Value);
                        break;
                    case "ClosureDirection":
                        result.ClosureDirectionColumn = Int32.Parse(element.Attribute("fieldID").Value);
                        break;
                }
            }
            // Only the first DataTemplate that has ignoreLastRow is used. Delimiter is read back
            // from dataDelimiter as a character code; if absent it stays '\0' until
            // GetXmlStringTemplate turns it into a tab.
            var dataTemplates = xmlDocumentFromTemplate.Descendants("DataTemplate").Where(c => c.Attribute("ignoreLastRow") != null);
            if (dataTemplates.Count() > 0)
                result.IgnoreLastRow = Convert.ToBoolean(dataTemplates.First().Attribute("ignoreLastRow").Value);
            var delimiterElement = xmlDocumentFromTemplate.Descendants("DataTemplate").FirstOrDefault(c => c.Attribute("dataDelimiter") != null);
            int delimiterCode;
            // A code such as "44" becomes ','. A non-numeric value fails TryParse and leaves
            // Delimiter at '\0'.
            if (delimiterElement != null && Int32.TryParse(delimiterElement.Attribute("dataDelimiter").Value, out delimiterCode))
                result.Delimiter = (char)delimiterCode;

            // SurveyFileSchemaID and DataRowOffset are not read from the template and stay null.
            return result;
        }
    }
}
