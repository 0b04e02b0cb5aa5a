/*
 * Stores one text label on a track, optionally tied to a graph, with position, border, connection,
 * offset, orientation, font, rotation and alignment settings, plus links to formation
 * penetrations, audit dates and a soft-delete flag.
 */
using DRANEREL.Infrastructure.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRANEREL.Charting.Entity
{
    public class GraphLabel : IEntityState, ICloneable
    {
        #region Entity Properties

        public virtual Guid GraphLabelID { get; set; }

        public virtual Guid TrackID { get; set; }

        public virtual Track Track { get; set; }

        /// <summary>
        /// GraphID is nullable, so a label can belong to its track without any graph.
        /// </summary>
        public virtual Guid? GraphID { get; set; }

        public virtual Graph Graph { get; set; }

        public virtual bool IsXY { get; set; }

        public virtual double XValue { get; set; }

        public virtual double YValue { get; set; }

        public virtual string LabelText { get; set; }

        public virtual short BorderType { get; set; }

        public virtual bool IsConnected { get; set; }

        public virtual short Offset { get; set; }

        public virtual short Orientation { get; set; }

        public virtual string FontName { get; set; }

        public virtual short FontSize { get; set; }

        public virtual bool FontBold { get; set; }

        public virtual bool FontItalic { get; set; }

        public virtual short Rotate { get; set; }

        public virtual short HorizontalAlignment { get; set; }

        public virtual ICollection<GraphLabelFormationPenetration> GraphLabelFormationPenetrations { get; set; }
        
        public virtual DateTime CreateDate { get; set; }

        public virtual DateTime UpdateDate { get; set; }

        public virtual bool Deleted { get; set; }

        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
        #endregion

        /// <summary>
        /// Prefixes the track name when Track is set: Track.Name "Track 2" and LabelText "Top" give
        /// "Track 2 - Top". With Track null only LabelText is returned, so a null LabelText then
        /// yields null.
        /// </summary>
        [NotMapped]
        public virtual string Description
        {
            get
            {
                return Track != null
                    ? $"{Track.Name} - {LabelText}"
                    : LabelText;
            }
        }

        /// <summary>
        /// The shallow copy shares Track, Graph and the penetration link collection with the
        /// original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
