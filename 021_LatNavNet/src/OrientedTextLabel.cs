using System.Drawing;
using System.Windows.Forms;

namespace LatNavNet
{
    /// <summary>
    /// A label whose text can be drawn turned by RotationAngle degrees about the label's centre,
    /// as the chart header draws its side texts. With Horizontal orientation it paints as a plain
    /// label.
    /// </summary>
    public class OrientedTextLabel : Label
    {
        public General.Utilities.Orientation TextOrientation { get; set; }
        public General.Utilities.Direction TextDirection { get; set; }
        /// <summary>
        /// Clockwise degrees; 270 makes the text read from the bottom up.
        /// </summary>
        public float RotationAngle { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (TextOrientation == General.Utilities.Orientation.Horizontal)
            {
                base.OnPaint(e);
                return;
            }

            // The text is centred on the label's centre and turned there, so a 270 degree label
            // sized text-height wide and text-width high holds the whole text.
            var size = e.Graphics.MeasureString(Text, Font);
            e.Graphics.TranslateTransform(Width / 2f, Height / 2f);
            e.Graphics.RotateTransform(RotationAngle);
            using (var brush = new SolidBrush(ForeColor))
            {
                e.Graphics.DrawString(Text, Font, brush, -size.Width / 2, -size.Height / 2);
            }
            e.Graphics.ResetTransform();
        }
    }
}

namespace General.Utilities
{
    /// <summary>
    /// How an OrientedTextLabel lays its text: as is, or turned by its rotation angle.
    /// </summary>
    public enum Orientation
    {
        Horizontal = 0,
        VerticalDown = 1,
    }

    /// <summary>
    /// Direction of the characters along the text line.
    /// </summary>
    public enum Direction
    {
        Horizontal = 0,
    }
}
