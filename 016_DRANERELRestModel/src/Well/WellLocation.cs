/*
 * Where a well sits: country, state, county, field, township, section and range. It also holds an
 * optional latitude, longitude, KB height and surface northing and easting, and a UsesFeet flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DRANEREL.Rest.Model.Well
{
    public class WellLocation
    {
        public Guid WellLocationID { get; set; }

        public string Country { get; set; }

        public string State { get; set; }

        public string County { get; set; }

        public string Field { get; set; }

        public string Township { get; set; }

        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        /// <summary>
        /// A plain bool that is false unless set, so a new location defaults to not using feet.
        /// </summary>
        public bool UsesFeet { get; set; }

        public string Section { get; set; }

        public string Range { get; set; }

        public double? KBHeight { get; set; }

        public double? SurfaceNorthing { get; set; }

        public double? SurfaceEasting { get; set; }

        public DateTime CreateDate { get; set; }

        public DateTime UpdateDate { get; set; }

        public bool Deleted { get; set; }
    }
}
