/*
 * Names one foreign key kept in a graph's extension XML: the key name, the value's type and the
 * value as text; the static strings are ready-made key names.
 */
using System;
using System.Xml.Serialization;

namespace DRANEREL.Charting.Entity
{
    public class GraphKey
    {
        public static string KeyOffsetID = "OffsetID";
        public static string KeyFormationID = "FormationID";
        public static string KeySeriesDataColumnID = "SeriesDataColumnID";
        public static string KeyYCurveName = "yCurveName";


        [XmlAttribute]
        public string KeyName { get; set; }
        [XmlAttribute]
        public Type KeyType { get; set; }
        [XmlText]
        public string Value { get; set; }
    }
}
