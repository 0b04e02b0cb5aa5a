/*
 * Reads an LAS well-log text file into memory and reshapes its data. Parse walks the file once and
 * dispatches on each '~' section header. The version and wrap settings, well properties, curve
 * definitions, parameters and formation tops fill fields and lists, and the ASCII section becomes
 * rows of a DataTable whose double columns follow the curve list. The well properties STRT, STOP,
 * STEP and NULL then drive Resample and ReverseStep, which rebuild Data and rewrite those
 * properties together. GetXmlTemplate and the GetFilteredData overloads turn curves marked for
 * import into an XML template and copy the matching columns out of Data, so Parse has to run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Import.Entity;
using DRANEREL.Well.Entity;
using log4net;
using Curve = DRANEREL.Well.Entity.Curve;

namespace ValvaVik.Server.Custom
{
    /// <summary>
    /// Holds one LAS file's parsed sections; the constructor leaves every list and the table empty,
    /// and Parse fills them.
    /// </summary>
    [Serializable]
    public class LASFileInfo
    {
        private readonly bool _isParsed;
        private readonly List<WellParameter> _parameters;
        /// <summary>
        /// Used only in Resample, to compare log values with the file's NULL value.
        /// </summary>
        private readonly DoubleUtility _doubleUtility = new DoubleUtility();
        private static readonly ILog Logger = LogManager.GetLogger(typeof(LASFileInfo));
        private string _version;
        /// <summary>
        /// Set from the WRAP line of ~V; when true, one ASCII record may span several lines.
        /// </summary>
        private bool _isWrapped;

        public LASFileInfo(string filePath, string origFileName = null)
        {
            FilePath = filePath;
            // Falls back to the path, so a display name exists even when none is given.
            OrigFileName = origFileName ?? filePath;
            _isParsed = false;
            _parameters = new List<WellParameter>();
            Properties = new List<WellProperty>();
            Curves = new List<Curve>();
            FormationTops = new List<FormationTop>();
            Data = new DataTable();
        }

        public string OrigFileName { get; private set; }

        public string FilePath { get; }

        /// <summary>
        /// Filled from the ~W section; the STRT, STOP, STEP and NULL entries are read by the typed
        /// properties below and rewritten by Resample and ReverseStep.
        /// </summary>
        private List<WellProperty> Properties { get; }

        /// <summary>
        /// Filled from ~C in file order; its count sets how many values each ASCII record must hold
        /// when wrapped.
        /// </summary>
        public List<Curve> Curves { get; }

        public List<FormationTop> FormationTops { get; }

        /// <summary>
        /// One double column per curve, in curve order; Resample and ReverseStep replace the whole
        /// table.
        /// </summary>
        public DataTable Data { get; private set; }

        private double GetPropertyDoubleValue(string key)
        {
            // The field is matched ignoring case, and its value is parsed with the invariant
            // culture.
            WellProperty prop = Properties.Find(p => p.Name.ToUpper().Equals(key.ToUpper()));

            // A missing field stops the caller with a message naming it; a field that exists but
            // is not numeric fails in double.Parse instead.
            if (prop == null)
            {
                throw new Exception(string.Format("Well information block field \"{0}\" not found in file.  Please check the LAS file header in the well information block to add or correct the \"{1}\" field.", key, key));
            }

            return double.Parse(prop.Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Each of these four properties looks up and parses its field on every access, so edits
        /// made by Resample or ReverseStep show at once.
        /// </summary>
        public double Start
        {
            get { return GetPropertyDoubleValue("STRT"); }
        }

        public double Stop
        {
            get { return GetPropertyDoubleValue("STOP"); }
        }

        public double Step
        {
            get { return GetPropertyDoubleValue("STEP"); }
        }

        public double Null
        {
            get { return GetPropertyDoubleValue("NULL"); }
        }

        /// <summary>
        /// Returns null instead of throwing: Find gives null for an unknown name, reading Value on
        /// it throws, and the catch turns that into null. Stored names are upper-cased before the
        /// comparison but the index is not, so it matches only when given in upper case.
        /// </summary>
        public string this[string index]
        {
            get
            {
                try
                {
                    return Properties.Find(p => p.Name.ToUpper().Equals(index)).Value;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The outer loop acts only on lines starting with '~'. Each section case consumes its own
        /// lines and stops just before the next header, so the read at the bottom of the loop picks
        /// that header up. Lines in sections it does not recognise are read and dropped.
        /// </summary>
        public void Parse()
        {
            // A null or empty path stops Parse before any file access.
            if (string.IsNullOrEmpty(FilePath) || _isParsed)
            {
                throw new Exception("Cannot process file. Check that the file path is set and that the file isn't already parsed.");
            }

            var fi = new FileInfo(FilePath);

            using (StreamReader reader = fi.OpenText())
            {
                string line = GetNextLine(reader);

                if (line == null)
                {
                    // An empty file leaves every list and the table empty.
                    return;
                }

                while (line != null)
                {
                    // Checks if line is a section header.  Section headers cannot be commented out.
                    if (!string.IsNullOrEmpty(line) && line[0] == '~')
                    {
                        // Only the second character picks the section, so "~Version" and "~V" are
                        // handled alike; any other letter is ignored and the outer loop skips its
                        // lines.
                        switch (line[1])
                        {
                            case 'V':
                                // The peek sees the raw character before trimming, so a '#' line
                                // is dropped here only when the '#' is in the first column; an
                                // indented comment reaches the StartsWith check below.
                                while (PeekNextChar(reader) != '~') // Exit when the end of the section has been reached.
                                {
                                    if (PeekNextChar(reader) == '#')
                                    {
                                        reader.ReadLine();
                                    }
                                    else
                                    {
                                        line = GetNextLine(reader);

                                        if (string.IsNullOrEmpty(line))
                                        {
                                            continue;
                                        }

                                        if (line.StartsWith("#"))
                                        {
                                            continue;
                                        }

                                        // Splits "MNEM.value : description": for "VERS. 2.0 :
                                        // CWLS" the mnemonic is "VERS" and the value "2.0". A line
                                        // without both a dot and a later colon makes Substring
                                        // throw.
                                        int dot = line.IndexOf('.');
                                        int colon = line.IndexOf(':');
                                        string mnemonic = line.Substring(0, dot).Trim();
                                        string value = line.Substring(dot + 1, colon - dot - 1).Trim();

                                        if (mnemonic.ToUpper() == "VERS")
                                        {
                                            _version = value.Trim();
                                        }

                                        if (mnemonic.ToUpper().Equals("WRAP"))
                                        {
                                            // Any value other than YES, in any letter case, leaves
                                            // records unwrapped.
                                            _isWrapped = value.Trim().ToUpper().Equals("YES");
                                        }
                                    }
                                }

                                break;
                            case 'W':
                                while (PeekNextChar(reader) != '~') // Exit when the end of the section has been reached.
                                {
                                    if (PeekNextChar(reader) == '#')
                                    {
                                        reader.ReadLine();
                                    }
                                    else
                                    {
                                        line = GetNextLine(reader);
                                        if (string.IsNullOrEmpty(line))
                                        {
                                            continue;
                                        }

                                        // A line WellProperty cannot parse is logged and skipped,
                                        // so one bad header field does not stop the import.
                                        try
                                        {
                                            var c = new WellProperty(line);
                                            Properties.Add(c);
                                        }
                                        catch (Exception)
                                        {
                                            Logger.InfoFormat("LAS File field skipped: {0}", line);
                                        }
                                    }
                                }

                                break;

                            case 'C':
                                // Counts every non-comment curve line, invalid ones included, so
                                // ordinals follow the column order of the ~A section.
                                var ordinal = 0;
                                while (PeekNextChar(reader) != '~') // Exit when the end of the section has been reached.
                                {
                                    if (PeekNextChar(reader) == '#')
                                    {
                                        reader.ReadLine();
                                    }
                                    else
                                    {
                                        line = GetNextLine(reader);
                                        if (string.IsNullOrEmpty(line))
                                        {
                                            continue;
                                        }

                                        if (line.StartsWith("#"))
                                        {
                                            continue;
                                        }

                                        // An invalid line still comes back as a curve named
                                        // "Invalid Curve", so it keeps its data column.
                                        Curve curve = CreateCurve(line, ordinal++);
                                        if (curve != null)
                                        {
                                            Curves.Add(curve);
                                        }
                                    }
                                }

                                break;

                            case 'P':
                                while (PeekNextChar(reader) != '~') // Exit when the end of the section has been reached.
                                {
                                    if (PeekNextChar(reader) == '#')
                                    {
                                        reader.ReadLine();
                                    }
                                    else
                                    {
                                        line = GetNextLine(reader);

                                        if (string.IsNullOrEmpty(line))
                                        {
                                            continue;
                                        }

                                        // Unlike ~W and ~T, a parameter line that fails to parse
                                        // is not caught and ends Parse with the exception.
                                        var p = new WellParameter(line);
                                        _parameters.Add(p);
                                    }
                                }

                                break;

                            // Parses out the formation tops section
                            case 'T':

                                while (PeekNextChar(reader) != '~')
                                {
                                    // Each formation top line has its own try, so a bad line is
                                    // logged and the rest of the section still loads.
                                    try
                                    {
                                        if (PeekNextChar(reader) == '#')
                                        {
                                            reader.ReadLine();
                                            continue;
                                        }

                                        line = GetNextLine(reader);
                                        if (string.IsNullOrEmpty(line))
                                        {
                                            continue;
                                        }

                                        var ft = new FormationTop(line);
                                        FormationTops.Add(ft);
                                    }
                                    catch (Exception e)
                                    {
                                        Logger.Error(e);
                                    }
                                }

                                break;

                            case 'A':
                                // Columns are built from the curves, so ~C must come before ~A;
                                // with no curves the table has no columns and the first record
                                // fails as having too many.
                                if (Data.Columns.Count == 0)
                                {
                                    foreach (Curve c in Curves)
                                    {
                                        try
                                        {
                                            Data.Columns.Add(new DataColumn(c.Name, typeof(double)));
                                        }
                                        catch (Exception)
                                        {
                                            // A second curve with an existing name is added with
                                            // "1" appended, since DataTable rejects duplicate
                                            // column names.
                                            Data.Columns.Add(new DataColumn(c.Name + "1", typeof(double)));
                                        }
                                    }
                                }

                                // The ASCII section ends at the first blank line or at end of
                                // file; the outer loop then reads on from there.
                                while (string.IsNullOrEmpty(line = GetNextLine(reader)) == false)
                                {
                                    if (line[0] == '#')
                                    {
                                        continue;
                                    }

                                    string lineMd = string.Empty;

                                    var dataList = new List<string>();
                                    // Builds one record. Unwrapped, one line is one record.
                                    // Wrapped, lines are appended until the value count reaches
                                    // the curve count: with three curves, "1000.0 12.5" gives two
                                    // values, the next line "0.33" makes three, and the row is
                                    // added.
                                    do
                                    {
                                        if (string.IsNullOrEmpty(line))
                                        {
                                            break;
                                        }

                                        List<string> dataElements = RemoveEmptyStrings(line.Split(new[] { ' ', '\t' })).ToList();
                                        if (!dataList.Any())
                                        {
                                            // The first value of the record, normally the depth,
                                            // names the record in error messages.
                                            lineMd = dataElements.First();
                                        }

                                        
                                        IEnumerable<double> doubleList = CheckForDoubles(dataElements, lineMd);

                                        dataList.AddRange(doubleList.Select(d => d.ToString(CultureInfo.InvariantCulture)));

                                        // Unwrapped lines are checked at once; wrapped ones only
                                        // after enough values have gathered, and an overshoot then
                                        // fails as too many columns.
                                        if (dataList.Count >= Curves.Count || !_isWrapped)
                                        {
                                            var columns = Data.Columns.Count;
                                            var values = dataList.Count;
                                            if (values > columns)
                                            {
                                                throw new Exception(string.Format("Curve record ({0}) has too many columns.  Expected {1}, has {2}.", lineMd, columns, values));
                                            }

                                            if (values < columns)
                                            {
                                                throw new Exception(string.Format("Curve record ({0}) does not have enough columns.  Expected {1}, has {2}.", lineMd, columns, values));
                                            }

                                            // The invariant-culture strings are parsed back to
                                            // doubles before they are added to the double columns.
                                            var rowValues = dataList.Select(d => (object)double.Parse(d, CultureInfo.InvariantCulture)).ToArray();
                                            Data.Rows.Add(rowValues);
                                        }
                                        else
                                        {
                                            line = GetNextLine(reader);
                                        }
                                    }
                                    while (_isWrapped && Curves.Count != dataList.Count);

                                    // Catches a wrapped record cut short by a blank line or end of
                                    // file, which breaks out of the loop above.
                                    if (dataList.Count < Curves.Count)
                                    {
                                        throw new Exception(string.Format("Curve record ({0}) does not match curve count.", lineMd));
                                    }


                                }

                                break;
                        }
                    }
                   
                    // After any section but ~A this reads the next '~' header.
                    line = GetNextLine(reader);
                }
            }
        }

        /// <summary>
        /// Converts each token of one line and fails the whole import on the first one that is not
        /// a number; lineMd only labels that message. AllowThousands lets "1,000.5" parse as
        /// 1000.5.
        /// </summary>
        private IEnumerable<double> CheckForDoubles(IEnumerable<string> dataElements, string lineMd)
        {
            var doubleList = new List<double>();
            foreach (string data in dataElements)
            {

                double parsedData;
                // The number is parsed with the invariant culture, so a dot is the decimal mark
                // under every locale.
                var isDouble = double.TryParse(data, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parsedData);
                if (!isDouble)
                {
                    throw new Exception(string.Format("ASCII value '{0}' on record ({1}) is not a number.  Values in ASCII section must be numeric.", data, lineMd));
                }

                doubleList.Add(parsedData);
            }

            return doubleList;
        }

        /// <summary>
        /// Returns null at end of stream; otherwise the line is trimmed with tabs turned into
        /// spaces, so later splits and first-character checks see plain text.
        /// </summary>
        private string GetNextLine(StreamReader reader)
        {
            string line = reader.ReadLine();
            string ret = line?.Trim().Replace("\t", " ");
            return ret;
        }

        /// <summary>
        /// Keeps only characters U+0020 to U+007F, dropping control characters and anything outside
        /// ASCII; "GR°" becomes "GR".
        /// </summary>
        private string ClearInvalidChars(string s)
        {
            return Regex.Replace(s, @"[^\u0020-\u007F]", string.Empty);
        }

        /// <summary>
        /// Reads a ~C line shaped "NAME.UNIT API CODE : description". Example: "DEPT.M 0 00 001 00
        /// : Depth" gives name DEPT, unit M, API code "0 00 001 00" and description "Depth".
        /// </summary>
        private Curve CreateCurve(string line, int ordinal)
        {
            int dot = line.IndexOf('.');
            int colon = line.IndexOf(':');
            // A dot at position 0, no dot, or no colon after the dot makes the line invalid.
            bool valid = dot > 0 && colon > dot;

            var curveName = valid ? line.Substring(0, dot).Trim() : "Invalid Curve";
            var curveDesc = valid ? line.Substring(colon + 1).Trim() : string.Format("Information block not valid for curve {0}", ordinal + 1);

            curveName = ClearInvalidChars(curveName);

            var curve = new Curve { Name = curveName, Description = curveDesc };
            

            if (!valid)
            {
                // Invalid curves return before Ordinal and IsMarkedForImport are set.
                return curve;
            }

            string unit = line.Substring(dot + 1, colon - dot - 1);

            // A space straight after the dot means no unit, so the whole segment is taken as the
            // API code.
            if (unit[0] == ' ')
            {
                curve.Unit = null;
                curve.ApiCode = unit.Trim();
            }
            else
            {
                int space = unit.IndexOf(' ');

                // With no space in the segment, as in "DEPT.M: Depth", neither Unit nor ApiCode is
                // assigned here.
                if (space >= 0)
                {
                    string u = unit.Substring(0, space).Trim();
                    u = ClearInvalidChars(u);
                    curve.Unit = u;
                    curve.ApiCode = unit.Substring(space + 1).Trim();
                }
            }

            // An empty API code is stored as null.
            if (string.IsNullOrEmpty(curve.ApiCode))
            {
                curve.ApiCode = null;
            }

            curve.Ordinal = ordinal;
            curve.IsMarkedForImport = false;

            return curve;
        }

        /// <summary>
        /// This function gets the file headers: every line of the file before the first line that contains "~A".
        /// </summary>
        public string FileHeaders()
        {
            // Reads the file on disk rather than parsed state, so it does not need Parse; with no
            // path it returns an empty string, and a file with no "~A" line comes back whole.
            if (!string.IsNullOrEmpty(FilePath))
            {
                var headers = new StringBuilder();
                using (StreamReader reader = File.OpenText(FilePath))
                {

                    string line = string.Empty;
                    while (line != null && !line.Contains("~A"))
                    {
                        line = reader.ReadLine();
                        if (line != null && !line.Contains("~A"))
                        {
                            headers.AppendLine(line);
                        }
                    }
                }

                return headers.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Resamples the LAS file contents, adjusting both the properties' STEP and STOP values as well as removing the null values caused by the step change.
        /// </summary>
        /// <param name="newStep">The step (increments) to increase the LAS file's STEP value to, ie 0.5 feet.</param>
        public void Resample(double newStep)
        {
            // Depths are kept to 2 decimals below, so a finer step would never move the depth on.
            if (newStep < 0.01)
            {
                throw new Exception(string.Format(CultureInfo.InvariantCulture, "Cannot resample to a step of {0}.  Depths are kept to 2 decimals, so the step must be at least 0.01.", newStep));
            }
            // STRT, STOP and NULL must all be in the well block; a missing one throws before
            // anything is changed.
            var start = Start;
            var stop = Stop;
            var nullValue = Null;
            // The new stop is the last whole step from start that fits: start 1000, stop 1010.3
            // and step 0.5 give floor(20.6) = 20 steps and a stop of 1010.
            double newStop = start + newStep * Math.Floor(Math.Abs(stop - start) / newStep);

            Properties.Find(p => p.Name.ToUpper().Equals("STOP")).Value = newStop.ToString(CultureInfo.InvariantCulture);
            Properties.Find(p => p.Name.ToUpper().Equals("STEP")).Value = newStep.ToString(CultureInfo.InvariantCulture);

            var newData = new DataTable();


            foreach (DataColumn c in Data.Columns)
            {
                newData.Columns.Add(c.ColumnName, c.DataType);
            }

            // Each depth is rounded to 2 decimals so repeated addition does not drift. Only the
            // depth column is filled here, and the curve columns are set in the next loop.
            for (var i = start; i <= newStop; i = Math.Round(i + newStep, 2))
            {
                var dr = newData.NewRow();
                dr[0] = i;
                newData.Rows.Add(dr);
            }

            // xl indexes the pair of old rows (xl, xl+1) that brackets the new depth; column 0 is
            // taken as the depth and must increase down the table.
            var xl = 0;
            for (var i = 0; i < newData.Rows.Count; i++)
            {
                var newMd = double.Parse(newData.Rows[i][0].ToString());

                var depthH = double.Parse(Data.Rows[xl][0].ToString());
                var depthL = double.Parse(Data.Rows[xl + 1][0].ToString());

                // When the new depth lies past the lower old row, the pair moves down one and the
                // same new row is tried again, so xl only moves forward.
                if (newMd > depthL)
                {
                    xl++;
                    i--;
                    continue;
                }
                for (int j = 1; j < newData.Columns.Count; j++)
                {
                    double logValueH = double.Parse(Data.Rows[xl][j].ToString());
                    double logValueL = double.Parse(Data.Rows[xl + 1][j].ToString());

                    double newValue;

                    // NULL readings are not interpolated: two NULLs stay NULL, one NULL takes the
                    // other row's value, and only two real values are interpolated.
                    if (_doubleUtility.Equals(logValueH, nullValue) && _doubleUtility.Equals(logValueL, nullValue))
                    {
                        newValue = nullValue;
                    }
                    else if (!_doubleUtility.Equals(logValueH, nullValue) && _doubleUtility.Equals(logValueL, nullValue))
                    {
                        newValue = logValueH;
                    }
                    else if (_doubleUtility.Equals(logValueH, nullValue) && !_doubleUtility.Equals(logValueL, nullValue))
                    {
                        newValue = logValueL;
                    }
                    else
                    {
                        newValue = LinearInterpolation(depthH, logValueH, depthL, logValueL, newMd);
                    }

                    newData.Rows[i][j] = newValue;
                }
            }

            Data.Dispose();
            // Later calls such as GetFilteredData see the resampled rows.
            Data = newData;
        }

        /// <summary>
        /// Reverses the step of the LAS file.  Since this library assumes that the STRT value will be the top of the well, and the STOP value the bottom, to change a file from going bottom to top (or vice versa), the file must be sorted backwards (from last row to first), and the STEP value switched to a negative value to allow resampling in the oppisite direction.
        /// </summary>
        public void ReverseStep()
        {
            // Clone copies the columns without rows, so the rows are added below from last to
            // first.
            var reverseData = Data.Clone();
            // STEP is negated and STRT/STOP are swapped, so STRT is again the first row.
            double newStep = -Step;

            for (var i = Data.Rows.Count - 1; i >= 0; i--)
            {
                reverseData.Rows.Add(Data.Rows[i].ItemArray);
            }

            // With STRT 1000, STOP 2000 and STEP 0.5 the result is STRT 2000, STOP 1000 and STEP
            // -0.5.
            Properties.Find(p => p.Name.ToUpper().Equals("STEP")).Value = newStep.ToString(CultureInfo.InvariantCulture);
            var strt = Properties.Find(p => p.Name.ToUpper().Equals("STRT"));
            var stop = Properties.Find(p => p.Name.ToUpper().Equals("STOP"));
            var top = stop.Value;
            stop.Value = strt.Value;
            strt.Value = top;

            Data.Dispose();

            Data = reverseData;
        }

        public string GetXmlStringTemplate()
        {
            // XDocument.ToString leaves out the XML declaration.
            return GetXmlTemplate().ToString();
        }

        /// <summary>
        /// The data range and delimiter attributes are left empty. One DataElement is added per
        /// curve marked for import, with the curve name as fieldName and its CurveType name as
        /// fieldID. Valid curves leave CreateCurve unmarked, so they appear only after
        /// IsMarkedForImport is set true.
        /// </summary>
        public XDocument GetXmlTemplate()
        {
            var xdoc =
                new XDocument(
                    new XDeclaration("1.0", "utf-8", "yes"),
                    new XElement("FileTemplate",
                        new XAttribute("fileType", "ASCIIReader"),
                        new XElement("DataTemplate",
                                        new XAttribute("dataStart", ""),
                                        new XAttribute("dataEnd", ""),
                                        new XAttribute("dataDelimiter", ""),
                                     new XElement("RowDefinition", new XAttribute("hasDelimiter", "false")))));

            var rowDefinition = xdoc.Element("FileTemplate").Element("DataTemplate").Element("RowDefinition");
            foreach (Curve curve in Curves.Where(c => c.IsMarkedForImport))
            {
                rowDefinition.Add(new XElement("DataElement",
                                               new XAttribute("fieldName", curve.Name),
                                               new XAttribute("fieldID",
                                                              Enum.GetName(typeof(CurveType), curve.CurveType))));
            }

            return xdoc;
        }

        /// <summary>
        /// Builds a double table with one column per DataElement fieldName in the template's XML
        /// and copies those columns from every row of Data by name; a fieldName that is not a Data
        /// column makes the copy throw.
        /// </summary>
        public DataTable GetFilteredData(Template template)
        {
            var ret = new DataTable();
            foreach (XElement c in new DRANEREL.Application.Template.TemplateHelper(template).GetXmlDocumentFromTemplate().Descendants("DataElement"))
            {
                ret.Columns.Add(c.Attribute("fieldName").Value, typeof(double));
            }

            for (var i = 0; i < Data.Rows.Count; i++)
            {
                DataRow newRow = ret.NewRow();
                foreach (DataColumn c in ret.Columns)
                {
                    newRow[c.ColumnName] = Data.Rows[i][c.ColumnName];
                }

                ret.Rows.Add(newRow);    
            }

            return ret;
        }

        /// <summary>
        /// Same copy driven by an XDocument such as GetXmlTemplate returns, but the columns are
        /// added without a type, so they default to string and the values are stored as text.
        /// </summary>
        public DataTable GetFilteredData(XDocument xml)
        {
            var ret = new DataTable();
            foreach (XElement c in xml.Descendants("DataElement"))
            {
                ret.Columns.Add(c.Attribute("fieldName").Value);
            }

            for (var i = 0; i < Data.Rows.Count; i++)
            {
                DataRow newRow = ret.NewRow();
                foreach (DataColumn c in ret.Columns)
                {
                    newRow[c.ColumnName] = Data.Rows[i][c.ColumnName];
                }

                ret.Rows.Add(newRow);
            }

            return ret;
        }

        /// <summary>
        /// Splitting on single separators leaves empty strings between repeated spaces; these are
        /// dropped so only values remain.
        /// </summary>
        private static IEnumerable<string> RemoveEmptyStrings(IEnumerable<string> args)
        {
            var ret = from t in args where t != string.Empty select t;
            return ret.ToArray();
        }

        /// <summary>
        /// Peek returns -1 at end of stream, which Convert.ToChar rejects with an exception, so the
        /// section loops need a later '~' line to stop on.
        /// </summary>
        private char PeekNextChar(StreamReader reader)
        {
            return Convert.ToChar(reader.Peek());
        }

        /// <summary>
        /// Straight-line value between (x0, y0) and (x1, y1), rounded to 4 decimals: depths 1000
        /// and 1001 with values 10 and 20 give 15 at 1000.5.
        /// </summary>
        private double LinearInterpolation(double x0, double y0, double x1, double y1, double x)
        {
            double interpolatedValue = y0 + (x - x0) * ((y1 - y0) / (x1 - x0));
            return Math.Round(interpolatedValue, 4);
        }
    }
}
