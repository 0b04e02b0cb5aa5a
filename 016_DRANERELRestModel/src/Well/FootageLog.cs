/*
 * Pairs a user and a lateral with a depth range from MinDepth to MaxDepth. All four fields are
 * marked [Required].
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DRANEREL.Rest.Model.Well
{
    public class FootageLog
    {
        [Required]
        public Guid UserID { get; set; }
        [Required]
        public Guid LateralID { get; set; }
        [Required]
        public double MinDepth { get; set; }
        [Required]
        public double MaxDepth { get; set; }
    }
}
