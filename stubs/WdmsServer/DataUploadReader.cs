// Stand-in for the WDMS web server's data upload (not in this repository): an uploaded file is read
// with the project's own readers in folder 020 (LASFileInfo for LAS files, ExcelConverter for
// delimited and Excel survey files) and what they read is added to the lateral's JSON lists.
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using General.Utilities;
using Newtonsoft.Json.Linq;
using ValvaVik.Server.Custom;

namespace WdmsServer
{
    /// <summary>
    /// Reads a file posted to laterals/{id}/dataupload. The file is already kept under
    /// laterals/{lateralID}/uploads/ when this runs. The stand-in has no import templates: a LAS
    /// file's curves are matched to the lateral's curves by name (a new name becomes a user-defined
    /// curve), and a survey file's columns are taken as MD, inclination, azimuth, TVD, N/S, E/W, the
    /// order the server exports them in. As in 020's readers, only depths past what is stored are
    /// added.
    /// </summary>
    public static class DataUploadReader
    {
        private static readonly string[] SurveyColumns = { "MeasureDepth", "Inclination", "Azimuth", "TrueVerticalDepth", "NorthSouth", "EastWest" };

        /// <summary>
        /// Answers in the shape LatNavNet reads as DRANEREL.Rest.Model.Upload.DataUpload
        /// (frmMain.RibbonCommands.cs): Success, Count, FileType, Duration (ms), Errors. The file type follows
        /// 020's FileImporter: .las is curve data, .txt/.csv/.xls/.xlsx survey data.
        /// </summary>
        public static JObject Read(JsonStore store, Guid lateralID, string fileName, string keptPath)
        {
            var watch = Stopwatch.StartNew();
            var errors = new JArray();
            var count = 0;
            var fileType = "Other";
            try
            {
                switch (Path.GetExtension(fileName ?? "").ToLowerInvariant())
                {
                    case ".las":
                        fileType = "CurveData";
                        count = ReadLas(store, lateralID, keptPath);
                        break;
                    case ".txt":
                    case ".csv":
                    case ".xls":
                    case ".xlsx":
                        fileType = "SurveyData";
                        count = ReadSurvey(store, lateralID, fileName, keptPath);
                        break;
                }
            }
            catch (Exception e)
            {
                errors.Add(e.Message);
            }

            watch.Stop();
            return new JObject
            {
                ["Success"] = errors.Count == 0,
                ["Count"] = count,
                ["FileType"] = fileType,
                ["Duration"] = watch.ElapsedMilliseconds,
                ["Errors"] = errors
            };
        }

        private static int ReadLas(JsonStore store, Guid lateralID, string path)
        {
            var las = new LASFileInfo(path);
            las.Parse();
            var curvesPath = WdmsRoutes.LateralPath(lateralID, "curves");
            var curves = store.ReadList(curvesPath);
            var count = 0;
            // The first column is the depth.
            foreach (var curve in las.Curves.Skip(1))
            {
                var record = curves.OfType<JObject>().FirstOrDefault(c => (string)c["Name"] == curve.Name);
                if (record == null)
                {
                    record = new JObject
                    {
                        ["CurveID"] = Guid.NewGuid(), ["LateralID"] = lateralID, ["CurveType"] = 1, ["Name"] = curve.Name,
                        ["Unit"] = curve.Unit, ["Description"] = curve.Description, ["ApiCode"] = curve.ApiCode, ["Ordinal"] = curve.Ordinal,
                        ["CreateDate"] = Now(), ["UpdateDate"] = Now(), ["Deleted"] = false, ["IsCalculated"] = false, ["Expression"] = null
                    };
                    curves.Add(record);
                }
                var dataPath = WdmsRoutes.CurveDataPath((Guid)record["CurveID"]);
                var stored = store.ReadList(dataPath);
                var deepest = stored.Select(d => (double)d["Depth"]).DefaultIfEmpty(double.MinValue).Max();
                var added = new JArray(las.Data.Rows.Cast<DataRow>().Where(r => (double)r[0] > deepest).Select(r => new JObject
                {
                    ["CurveDataID"] = Guid.NewGuid(), ["CurveID"] = record["CurveID"], ["FileProcessorID"] = null, ["Depth"] = (double)r[0],
                    ["Value"] = (double)r[curve.Ordinal], ["CreateDate"] = Now(), ["UpdateDate"] = Now(), ["Deleted"] = false
                }));
                store.UpsertInto(dataPath, stored, added, "CurveDataID");
                count += added.Count;
            }
            store.Write(curvesPath, curves);
            return count;
        }

        private static int ReadSurvey(JsonStore store, Guid lateralID, string fileName, string path)
        {
            if (fileName.EndsWith(".xls", StringComparison.OrdinalIgnoreCase) || fileName.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase))
            {
                var converted = path + ".txt";
                using (var input = File.OpenRead(path))
                using (var output = File.Create(converted))
                {
                    ExcelConverter.SimpleConvertStream(fileName, input, output);
                }
                path = converted;
            }

            var surveysPath = WdmsRoutes.LateralPath(lateralID, "surveydatum");
            var stored = store.ReadList(surveysPath);
            var deepest = stored.Select(s => (double)s["MeasureDepth"]).DefaultIfEmpty(double.MinValue).Max();
            var added = new JArray();
            foreach (DataRow row in ExcelConverter.ConvertDelimFileToDataTable(path).Rows)
            {
                var values = SurveyColumns.Select((name, i) => i < row.ItemArray.Length && double.TryParse(row[i].ToString(), out var v) ? v : (double?)null).ToList();
                // Header and text rows drop out: the depth, inclination and azimuth must be numbers.
                if (values.Take(3).Any(v => v == null) || values[0] <= deepest)
                    continue;
                var record = new JObject { ["SurveyDataID"] = Guid.NewGuid(), ["LateralID"] = lateralID, ["FileProcessorID"] = null };
                for (var i = 0; i < SurveyColumns.Length; i++)
                    record[SurveyColumns[i]] = values[i];
                record["CreateDate"] = Now();
                record["UpdateDate"] = Now();
                record["Deleted"] = false;
                added.Add(record);
            }
            store.UpsertInto(surveysPath, stored, added, "SurveyDataID");
            return added.Count;
        }

        private static string Now() => DateTime.Now.ToString("s");
    }
}
