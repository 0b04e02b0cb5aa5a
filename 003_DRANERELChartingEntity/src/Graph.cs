/*
 * Represents one graph on a track, tying a graph definition and a lateral to curve types, a name,
 * a line style, a stacking order and an XML document kept as text in Extensions. The Add methods
 * go through SetGraphExtension. It builds a fresh GraphExtension document when Extensions is null;
 * otherwise it reparses the stored text, appends a Key under ForeignKeys or a PlotData under
 * Coordinates, and writes the whole tree back. GetGraphKeyCollection and GetGraphCoordinates
 * reparse that same text on each call, so Extensions is the only state the XML members share. The
 * Is flags test GraphDefinitionID against static ID lists on GraphDefinition.
 */
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace DRANEREL.Charting.Entity
{
    public class Graph : IEntityState, ICloneable
    {
        #region Entity Properties

        public virtual Guid GraphID { get; set; }
        
        public virtual Guid GraphDefinitionID { get; set; }
        
        public virtual GraphDefinition GraphDefinition { get; set; }
        
        public virtual Guid TrackID { get; set; }
        
        public virtual Track Track { get; set; }
        
        public virtual Guid LateralID { get; set; }
        
        public virtual Lateral Lateral { get; set; }
        
        public virtual CurveType? XPlotCurveType { get; set; }
        
        public virtual CurveType? YPlotCurveType { get; set; }
        
        public virtual string Name { get; set; }
        
        public virtual int Color { get; set; }
        
        public virtual short LineStyle { get; set; }
        
        public virtual short LineWeight { get; set; }
        
        /// <summary>
        /// Used to identify the foreign table id.   The value could represent Dip ID, OffsetID or something else.
        /// </summary>
        public virtual string ExKeyName { get; set; }
        
        /// <summary>
        /// XML representation of the foreign entity related to this graph.   That could be a Dip, Formation, Fault or Offset
        /// </summary>
        public virtual string Extensions { get; set; }
        
        /// <summary>
        /// Used to define from back to front stacking order.
        /// </summary>
        public virtual int? ZIndex { get; set; }

        /// <summary>
        /// If set to True we will show small dots on the points on the graph.
        /// </summary>
        public virtual bool UseDots { get; set; }

        public virtual DateTime CreateDate { get; set; }

        public virtual DateTime UpdateDate { get; set; }

        public virtual bool Deleted { get; set; }
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
        #endregion

        /// <summary>
        /// Joins Name and ExKeyName only when they differ: Name "Gamma" with ExKeyName "Offset1"
        /// gives "Gamma - Offset1", equal values give "Gamma", and a null or empty ExKeyName gives
        /// Name alone.
        /// </summary>
        [NotMapped]
        public string Description
        {
            get
            {
                return !string.IsNullOrEmpty(ExKeyName)
                    ? (Name == ExKeyName ? Name : string.Format("{0} - {1}", Name, ExKeyName))
                    : Name;
            }
        }

        /// <summary>
        /// FormationIDs is static, so GraphDefinition here resolves to the type rather than the
        /// navigation property, and these flags work even when that property is not loaded. The
        /// lists overlap: both DipIDs entries also sit in DynamicIDs, so IsDipGraph and
        /// IsDynamicGraph can both be true.
        /// </summary>
        [NotMapped]
        public bool IsFormationGraph
        {
            get
            {
                return GraphDefinition.FormationIDs.Contains(GraphDefinitionID);
            }
        }
        [NotMapped]
        public bool IsOffsetGraph
        {
            get
            {
                return GraphDefinition.OffsetIDs.Contains(GraphDefinitionID);
            }
        }
        [NotMapped]
        public bool IsDynamicGraph
        {
            get
            {
                return GraphDefinition.DynamicIDs.Contains(GraphDefinitionID);
            }
        }
        [NotMapped]
        public bool IsDipGraph
        {
            get
            {
                return GraphDefinition.DipIDs.Contains(GraphDefinitionID);
            }
        }
        [NotMapped]
        public bool IsFaultGraph
        {
            get
            {
                return GraphDefinition.FaultIDs.Contains(GraphDefinitionID);
            }
        }

        /// <summary>
        /// Adds one Key element under ForeignKeys; key and key.KeyType must be non-null, or
        /// building the attributes throws.
        /// </summary>
        public void AddGraphKey(GraphKey key)
        {
            SetGraphExtension(@"GraphKey",key,null);
        }

        /// <summary>
        /// Setting Extensions to null drops the stored foreign keys along with the coordinates;
        /// ClearGraphExtensions does exactly the same.
        /// </summary>
        public void ClearGraphCoordinates()
        {
            Extensions = null;
        }

        public void AddGraphCoordinate(GraphCoordinate coordinate)
        {
            SetGraphExtension(@"GraphCoordinate", null, coordinate);
        }

        public void ClearGraphExtensions()
        {
            Extensions = null;
        }

        /// <summary>
        /// root is used as built only in the two "when Extensions == null" cases; the other cases
        /// replace it with the parsed document's root.
        /// </summary>
        private void SetGraphExtension(string graphExtensionType, GraphKey key, GraphCoordinate coordinate)
        {
            var root = new XElement("GraphExtension");
            switch (graphExtensionType)
            {
                // With no stored text, this builds GraphExtension/ForeignKeys/Key from scratch.
                // KeyType.ToString() writes the type's full name, such as System.Guid, which
                // GetGraphKeyCollection later passes to Type.GetType.
                case "GraphKey" when Extensions == null:
                    {
                        var foreignKey = new XElement("ForeignKeys");
                        root.Add(foreignKey);
                        foreignKey.Add(new XElement("Key",
                                            new XAttribute("KeyName", key.KeyName),
                                            new XAttribute("KeyType", key.KeyType.ToString()),
                                            key.Value));
                        Extensions = root.ToString();
                        break;
                    }
                // Reparses the stored text and appends. If there is no ForeignKeys element, one
                // is added first. Malformed or empty text makes XDocument.Load throw.
                case "GraphKey":
                    {
                        var sri = new StringReader(Extensions);
                        root = XDocument.Load(sri).Element("GraphExtension");
                        var foreignKeys = root?.Element("ForeignKeys");
                        // A root element other than GraphExtension makes root null, so the key is
                        // not added and Extensions keeps its old text.
                        if (root != null && foreignKeys == null)
                        {
                            foreignKeys = new XElement("ForeignKeys");
                            root.Add(foreignKeys);
                        }
                        foreignKeys?.Add(new XElement("Key",
                                        new XAttribute("KeyName", key.KeyName),
                                        new XAttribute("KeyType", key.KeyType.ToString()),
                                        key.Value));
                        if (root != null)
                        {
                            // ToString writes the whole reparsed tree back, so earlier keys and
                            // coordinates stay beside the new one.
                            Extensions = root.ToString();
                        }
                        break;
                    }
                // Numbers are written with the invariant culture, so 1234.5 is stored as "1234.5"
                // on any machine, and GetGraphCoordinates parses it back with the same culture.
                case "GraphCoordinate" when Extensions == null:
                    {
                        var coordinates = new XElement("Coordinates");
                        root.Add(coordinates);
                        coordinates.Add(new XElement("PlotData",
                                                    new XAttribute("ordinal", coordinate.Ordinal.ToString(CultureInfo.InvariantCulture)),
                                                    new XAttribute("xAxis", coordinate.XAxis.ToString(CultureInfo.InvariantCulture)),
                                                    new XAttribute("yAxis", coordinate.YAxis.ToString(CultureInfo.InvariantCulture))));
                        Extensions = root.ToString();
                        break;
                    }
                // Same as the key case but under Coordinates. A document holding only ForeignKeys
                // gets a Coordinates element added first.
                case "GraphCoordinate":
                    {
                        var sri = new StringReader(Extensions);
                        root = XDocument.Load(sri).Element("GraphExtension");
                        var coordinates = root?.Element("Coordinates");
                        // Same rule as for keys: a root that is not GraphExtension leaves the
                        // point unadded and Extensions unchanged.
                        if (root != null && coordinates == null)
                        {
                            coordinates = new XElement("Coordinates");
                            root.Add(coordinates);
                        }
                        coordinates?.Add(new XElement("PlotData",
                                        new XAttribute("ordinal", coordinate.Ordinal.ToString(CultureInfo.InvariantCulture)),
                                        new XAttribute("xAxis", coordinate.XAxis.ToString(CultureInfo.InvariantCulture)),
                                        new XAttribute("yAxis", coordinate.YAxis.ToString(CultureInfo.InvariantCulture))));
                        if (root != null)
                        {
                            Extensions = root.ToString();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Reparses Extensions on each call, and null gives an empty list. Keys from every
        /// ForeignKeys element come back in document order; a Key missing KeyName or KeyType
        /// throws.
        /// </summary>
        public System.Collections.Generic.IEnumerable<GraphKey> GetGraphKeyCollection()
        {
            System.Collections.Generic.IList<GraphKey> keys = new System.Collections.Generic.List<GraphKey>();
            if (Extensions == null)
            {
                return keys;
            }
            var sri = new StringReader(Extensions);
            var root = XDocument.Load(sri).Element("GraphExtension");
            if (root?.Element("ForeignKeys") != null)
            {
                // Type.GetType given a name without an assembly resolves only types in the core
                // library or the calling assembly; for any other type, KeyType comes back null.
                keys = root.Elements("ForeignKeys").Elements("Key").Select(e => new GraphKey
                {
                    KeyName = e.Attribute("KeyName").Value,
                    KeyType = Type.GetType(e.Attribute("KeyType").Value),
                    Value = e.Value
                }).ToList();
            }
            return keys;
        }

        /// <summary>
        /// Parses each PlotData element in document order, so the list is not sorted by Ordinal; a
        /// missing or non-numeric attribute throws.
        /// </summary>
        public System.Collections.Generic.IEnumerable<GraphCoordinate> GetGraphCoordinates()
        {
            System.Collections.Generic.IList<GraphCoordinate> coordinates = new System.Collections.Generic.List<GraphCoordinate>();
            if (Extensions == null)
            {
                return coordinates;
            }
            var sri = new StringReader(Extensions);
            var root = XDocument.Load(sri).Element("GraphExtension");
            if (root?.Element("Coordinates") != null)
            {
                coordinates = root.Elements("Coordinates").Elements("PlotData").Select(e => new GraphCoordinate
                {
                    XAxis = double.Parse(e.Attribute("xAxis").Value, CultureInfo.InvariantCulture),
                    YAxis = double.Parse(e.Attribute("yAxis").Value, CultureInfo.InvariantCulture),
                    Ordinal = int.Parse(e.Attribute("ordinal").Value, CultureInfo.InvariantCulture)
                }).ToList();
            }
            return coordinates;
        }

        /// <summary>
        /// The copy shares navigation objects. Extensions is an immutable string and each Add
        /// assigns a new one, so extension edits on the copy leave the original's text as it was.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
