/*
 * Holds a label's font and border type, either set directly or built from a stored GraphLabel's
 * font name, size, bold and italic flags and border code.
 */
using System.Drawing;
using DRANEREL.Charting.Entity;

namespace DRANEREL.Application.Reports
{
    public class LabelAppearance
    {
        public LabelAppearance() { }

        public LabelAppearance(GraphLabel gl)
        {
            Font = new Font(gl.FontName, gl.FontSize, GetFontStyle(gl.FontBold, gl.FontItalic));
            // The stored short code is cast straight to the enum without a range check.
            Border = (LabelBorderType)gl.BorderType;
        }

        public static FontStyle GetFontStyle(bool isBold, bool isItalic)
        {
            // The & on two bools is true only when both are set; this test has to come first, or
            // bold-italic would fall through to italic alone.
            if (isBold & isItalic)
                return FontStyle.Bold | FontStyle.Italic;
            if (isItalic)
                return FontStyle.Italic;
            if (isBold)
                return FontStyle.Bold;
            return FontStyle.Regular;
        }

        public Font Font { get; set; }
        public LabelBorderType Border { get; set; }
    }
}
