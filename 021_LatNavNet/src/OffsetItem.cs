using System;

namespace LatNavNet
{
    /// <summary>
    /// One entry of frmOffsetManipDyna's offset combo box, bound through ValueMember and
    /// DisplayMember.
    /// </summary>
    public class OffsetItem
    {
        public Guid OffsetID { get; set; }
        public string Name { get; set; }
    }
}
