/*
 * Holds one dip value for a measured-depth range, plus a transparency flag.
 */
namespace LatNavNet
{
    public class LastDip
    {
        public double StartMD { get; set; }
        public double EndMD { get; set; }
        public double Dip { get; set; }
        public bool UseTransparency { get; set; }
    }
}
