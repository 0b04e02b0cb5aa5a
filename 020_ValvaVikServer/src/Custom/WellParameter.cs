using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace ValvaVik.Server.Custom
{
    /// Bundles the information of one well parameter defined in an .omf file.
    [Serializable]
    public class WellParameter
    {
        /// @param line	the complete line from the .omf file.
        public WellParameter(string line)
        {
            //Name, Unit, Value and Description of a well parameter
            //are separated by ".", ":" and " " (whitespace).
            //Last three have to be parsed manually.

            int nameEnd = line.IndexOf('.');
            // The first ':' ends the value, so a ':' inside the value moves the split. If '.' or
            // ':' is missing, or ':' comes before '.', the Substring calls below throw.
            int valueEnd = line.IndexOf(':');

            Name = line.Substring(0, nameEnd).Trim();
            Description = line.Substring(valueEnd + 1).Trim();

            // For "STRT.M   1200.5 : start", rest is "M   1200.5 ". This gives Unit "M" and Value
            // "1200.5".
            string rest = line.Substring(nameEnd + 1, valueEnd - nameEnd - 1);

            // A unit must follow the '.' directly. An empty rest, as in "A.:x", throws
            // IndexOutOfRangeException here.
            if (rest[0] == ' ')
            {  //value has no unit
                Unit = String.Empty;
                Value = rest.Trim();
            }
            else
            {
                // If the unit has no following space, IndexOf returns -1. Unit then becomes
                // Substring(0, -1) and throws.
                int unitEnd = rest.IndexOf(' ');

                Unit = rest.Substring(0, unitEnd).Trim();
                Value = rest.Substring(unitEnd + 1).Trim();
            }
        }
        /// @return	the name.
        public string Name { get; set; }
        /// @returns	the unit.
        public string Unit { get; set; }
        /// @return	the value.
        public string Value { get; set; }
        /// @return	the description.
        public string Description { get; set; }
    }

    [Serializable]
    public class WellProperty
    {
        /// @param line the complete line from the .omf file.
        public WellProperty(string line)
        {
            //Name, Value and Description of a well property
            //are separated by ".", ":" and " " (whitespace).
            //Last three have to be parsed manually.

            int nameEnd = line.IndexOf('.');
            // This is parsed the same way as WellParameter, with the same failures on a missing or
            // misordered '.' or ':'.
            int valueEnd = line.IndexOf(':');

            Name = line.Substring(0, nameEnd).Trim();
            Description = line.Substring(valueEnd + 1).Trim();

            string rest = line.Substring(nameEnd + 1, valueEnd - nameEnd - 1);

            if (rest[0] == ' ')
            {  //value has no unit
                Unit = String.Empty;
                Value = rest.Trim();
            }
            else
            {
                int unitEnd = rest.IndexOf(' ');

                Unit = rest.Substring(0, unitEnd).Trim();
                Value = rest.Substring(unitEnd + 1).Trim();
            }

            //No invalid characters in Well
            if (!String.IsNullOrEmpty(Name) &&
                Name.ToUpper() == "WELL")
            {
                // The name check ignores case. Every character that is not allowed in a file name
                // is replaced by a space in the WELL value.
                Regex invalidFilenameChars = new Regex(string.Format(
                                      "[{0}]",
                                      Regex.Escape(new string(Path.GetInvalidFileNameChars()))), RegexOptions.IgnoreCase);

                Value = invalidFilenameChars.Replace(Value, " ");
            }
        }
        /// @return	the name
        public string Name { get; set; }
        /// @return	the unit.
        public string Unit { get; set; }
        /// @return	the value.
        public string Value { get; set; }
        /// @return	the description.
        public string Description { get; set; }
    }

    [Serializable]
    public class FormationTop
    {

        public string Name { get; set; }
        public double TopDepth { get; set; }
        public Guid? FormPenID { get; set; }
        public Guid? LateralID { get; set; }
        public bool IsStratDatum { get; set; }
        public string IsStratDatumChecked
        {
            // Yields the literal "checked" or an empty string.
            get { return IsStratDatum ? "checked" : String.Empty; }
        }

        public Guid? FormationID { get; set; }

        public FormationTop()
        {
        }

        public FormationTop(String line)
        {
            //Name, Unit, Value and Description of a well parameter
            //are separated by ".", ":" and " " (whitespace).
            //Last three have to be parsed manually.

            int nameEnd = line.IndexOf('.');
            int valueEnd = line.IndexOf(':');

            Name = line.Substring(0, nameEnd).Trim();
            string rest = line.Substring(nameEnd + 1, valueEnd - nameEnd - 1);

            if (rest[0] == ' ')
            {  //value has no unit
                // Double.Parse uses the invariant culture and throws on a non-numeric depth.
                TopDepth = Double.Parse(rest.Trim(), CultureInfo.InvariantCulture);
            }
            else
            {
                int unitEnd = rest.IndexOf(' ');
                // The unit is skipped and only the value after the first space becomes TopDepth.
                TopDepth = Double.Parse(rest.Substring(unitEnd + 1).Trim(), CultureInfo.InvariantCulture);
            }
        }

        public override String ToString()
        {
            return String.Format("[Name: {0}; TopDepth: {1}]", Name, TopDepth);
        }
    }
}
