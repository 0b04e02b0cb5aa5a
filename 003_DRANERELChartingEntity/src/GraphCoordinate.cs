/*
 * One plotted point with an ordinal and x and y values; Graph writes these into its PlotData XML
 * elements.
 */
using System.Xml.Serialization;

namespace DRANEREL.Charting.Entity
{
    public class GraphCoordinate
    {
        [XmlAttribute]
        public int Ordinal { get; set; }
        [XmlAttribute]
        public double XAxis { get; set; }
        [XmlAttribute]
        public double YAxis { get; set; }
    }
}
