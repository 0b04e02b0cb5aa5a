/*
 * Keeps one chart label on a track's chart in step with a GraphLabel record, finding it by a label
 * Name that holds the GraphLabelID text. AddLabel builds location and appearance from the record
 * and passes them to AddOrChangeLabel, which reuses or adds the chart label and then sets its
 * text, border, rotation, alignment, anchoring and attach mode. MoveLabel, GetChartLabelLocation,
 * RemoveFromChart and ToggleVisible each look the label up again through GetChartLabel, and they
 * do nothing or return null when it is absent.
 */
using System;
using System.Drawing;
using System.Linq;
using C1.Win.C1Chart;
using DRANEREL.Application.Reports;
using DRANEREL.Charting.Entity;

namespace LatNavNet.Custom.Classes
{
    public class VisualizerLabel
    {
        /// <summary>
        /// Used only to pass label text through StampLabel before display.
        /// </summary>
        private readonly VisualizerReport _vreport;
        /// <summary>
        /// Supplies the chart whose label collection holds the label.
        /// </summary>
        private readonly VisualizerTrack _vtrack;

        /// <summary>
        /// Only stores its arguments; nothing reaches the chart until AddLabel or AddOrChangeLabel
        /// runs.
        /// </summary>
        public VisualizerLabel(GraphLabel graphLabel, VisualizerTrack vtrack, VisualizerReport vreport)
        {
            GraphLabel = graphLabel;
            _vreport = vreport;
            _vtrack = vtrack;
        }

        public GraphLabel GraphLabel { get; }

        public void AddLabel()
        {
            var location = new LabelLocation(GraphLabel);
            var appearance = new LabelAppearance(GraphLabel);
            AddOrChangeLabel(GraphLabel.LabelText, location, appearance);
        }

        public void AddOrChangeLabel(string text, LabelLocation location, LabelAppearance appearance)
        {
            var chartLabelX = _vtrack.Chart;

            // Reusing the label with the same ID means repeated calls restyle one label instead of
            // stacking duplicates.
            C1.Win.C1Chart.Label label = GetChartLabel() ?? chartLabelX.ChartLabels.LabelsCollection.AddNewLabel();

            label.Text = _vreport.StampLabel(text);
            // GetChartLabel parses this Name back into a Guid to find the label, so the name must
            // stay the plain ID text.
            label.Name = string.Format("{0}", GraphLabel.GraphLabelID);

            // Simple and Square both give a solid line; a border value not listed leaves a reused
            // label's previous border in place.
            switch (appearance.Border)
            {
                case LabelBorderType.None:
                    label.Style.Border.BorderStyle = BorderStyleEnum.None;
                    break;
                case LabelBorderType.Dash:
                    label.Style.Border.BorderStyle = BorderStyleEnum.DashLine;
                    break;
                case LabelBorderType.Simple:
                    label.Style.Border.BorderStyle = BorderStyleEnum.SolidLine;
                    break;
                case LabelBorderType.Round:
                    label.Style.Border.BorderStyle = BorderStyleEnum.RoundedCorners;
                    break;
                case LabelBorderType.Square:
                    label.Style.Border.BorderStyle = BorderStyleEnum.SolidLine;
                    break;
            }

            switch (location.Rotation)
            {
                case LabelRotation.NoRotate:
                    label.Style.Rotation = RotationEnum.RotNone;
                    break;
                case LabelRotation.OneEighty:
                    label.Style.Rotation = RotationEnum.Rot180;
                    break;
                case LabelRotation.TwoSeventy:
                    label.Style.Rotation = RotationEnum.Rot270;
                    break;
                case LabelRotation.Ninety:
                    label.Style.Rotation = RotationEnum.Rot90;
                    break;
                default:
                    label.Style.Rotation = RotationEnum.RotNone;
                    break;
            }

            // A label turned 90 or 270 degrees lies on its side, so Left and Right are set through
            // VerticalAlignment, with 270 swapping the ends: Left gives Top at Ninety and Bottom
            // at TwoSeventy.
            if (location.Rotation == LabelRotation.TwoSeventy || location.Rotation == LabelRotation.Ninety)
            {
                var flipEnums = location.Rotation == LabelRotation.TwoSeventy;

                switch (location.HorizontalAlignment)
                {
                    case LabelHorizontalAlignment.Left:
                        label.Style.VerticalAlignment = flipEnums ? AlignVertEnum.Bottom : AlignVertEnum.Top;
                        break;
                    case LabelHorizontalAlignment.Right:
                        label.Style.VerticalAlignment = flipEnums ? AlignVertEnum.Top : AlignVertEnum.Bottom;
                        break;
                    default:
                        label.Style.HorizontalAlignment = AlignHorzEnum.Center;
                        break;
                }
            }
            else
            {
                switch (location.HorizontalAlignment)
                {
                    case LabelHorizontalAlignment.Left:
                        label.Style.HorizontalAlignment = AlignHorzEnum.Near;
                        break;
                    case LabelHorizontalAlignment.Right:
                        label.Style.HorizontalAlignment = AlignHorzEnum.Far;
                        break;
                    default:
                        label.Style.HorizontalAlignment = AlignHorzEnum.Center;
                        break;
                }
            }

            // Offset and compass are written only for connected labels; an unconnected label keeps
            // whatever values it already had, and Default maps to Free.
            label.Connected = location.IsConnected;

            if (location.IsConnected)
            {
                label.Offset = location.Offset;
                switch (location.Orientation)
                {
                    case LabelOrientation.North:
                        label.Compass = LabelCompassEnum.N;
                        break;
                    case LabelOrientation.NorthEast:
                        label.Compass = LabelCompassEnum.NE;
                        break;
                    case LabelOrientation.East:
                        label.Compass = LabelCompassEnum.E;
                        break;
                    case LabelOrientation.SouthEast:
                        label.Compass = LabelCompassEnum.SE;
                        break;
                    case LabelOrientation.South:
                        label.Compass = LabelCompassEnum.S;
                        break;
                    case LabelOrientation.SouthWest:
                        label.Compass = LabelCompassEnum.SW;
                        break;
                    case LabelOrientation.West:
                        label.Compass = LabelCompassEnum.W;
                        break;
                    case LabelOrientation.NorthWest:
                        label.Compass = LabelCompassEnum.NW;
                        break;
                    case LabelOrientation.Default:
                        label.Compass = LabelCompassEnum.Free;
                        break;
                }
            }

            // IsXY anchors by data coordinates; otherwise X and Y are read as a data index within
            // group 0.
            if (location.IsXY)
            {
                label.AttachMethod = AttachMethodEnum.DataCoordinate;
            }
            else
            {
                label.AttachMethod = AttachMethodEnum.DataIndex;
                label.AttachMethodData.GroupIndex = 0;
            }

            label.AttachMethodData.X = location.X;
            label.AttachMethodData.Y = location.Y;
            label.Style.BackColor = Color.White;
            label.Style.Font = appearance.Font;
            label.Style.ForeColor = Color.Black;
            label.Visible = true;

            // Refresh makes the restyled label show at once.
            chartLabelX.Refresh();

        }

        private C1.Win.C1Chart.Label GetChartLabel()
        {
            // The null-conditional chain returns null when the track, chart or label collection is
            // missing.
            return _vtrack?.Chart?.ChartLabels?.LabelsCollection?.Cast<C1.Win.C1Chart.Label>().FirstOrDefault(l => new Guid(l.Name) == GraphLabel.GraphLabelID);
        }

        /// <summary>
        /// The choice follows the GraphLabel record's IsConnected, not the chart label's Connected
        /// flag; xyChange and dataChange serve only unconnected labels, and xyPoint serves only
        /// connected ones.
        /// </summary>
        public void MoveLabel(Point xyChange, Point xyPoint, PointD dataChange)
        {
            C1.Win.C1Chart.Label chartLabel = GetChartLabel();
            if (chartLabel == null)
            {
                return;
            }

            if (GraphLabel.IsConnected == false)
            {
                MoveLabelNotConnected(xyChange, dataChange, chartLabel);
            }
            else
            {
                MoveLabelConnected(xyPoint, chartLabel);
            }
        }

        /// <summary>
        /// Picks the compass direction and offset from the vector between the anchor's screen
        /// position and the mouse.
        /// </summary>
        private void MoveLabelConnected(Point xyPoint, C1.Win.C1Chart.Label chartLabel)
        {
            // Connected to a Point
            // We need to create a vector from the Arrow to the mouse point
            // If the Label is in the 2nd Quadrant the angles are opposite than
            // the other 3rds quadrants.
            float x1 = 0;
            float y1 = 0;

            // Turns the anchor's data coordinates into pixel coordinates so that they can be
            // compared with the mouse position.
            _vtrack.Chart.ChartGroups.Group0.DataCoordToCoord(chartLabel.AttachMethodData.X, chartLabel.AttachMethodData.Y, ref x1, ref y1);

            // Now get the difference between the 2.
            int x2 = xyPoint.X;
            int y2 = xyPoint.Y;

            // Now point1 is generally the Arrow Point
            // Point2 is the Label Location.
            var point1 = new PointD(x1, y1);
            // point2 takes the anchor's x and the mouse's y, which puts the right angle there.
            var point2 = new PointD(x1, y2);
            var point3 = new PointD(x2, y2);

            // Use the 3 PointDs to create a triangle, with the right angle at Point2, and the hypotenuse between Point1 and Point3

            double dy1 = point2.Y - point1.Y;
            double dx2 = point3.X - point1.X;

            // Calculate the Angle of the Hypotenuse
            double angle = Math.Atan(dx2 / dy1) * 180 / Math.PI;

            // Screen y grows downward, so Y below the anchor's means the mouse is above it: 1 is
            // above-right, 2 is above-left, 3 is left and not above, and 4 is every other case.
            int quad = point3.X > point1.X && point3.Y < point1.Y ? 1 : point3.X < point1.X && point3.Y < point1.Y ? 2 : point1.X > point3.X ? 3 : 4;
            // Sectors are 45 degrees wide and split at 22.5 and 67.5. For example, a mouse 10 px
            // right and 10 px above gives dy1 = -10 and dx2 = 10, so the angle is atan(-1) = -45
            // in quadrant 1, which is NE. When the mouse is level with the anchor, dy1 is 0 and
            // the angle becomes +90 or -90, which is E or W. An angle exactly on a boundary
            // matches no branch and keeps the old compass.
            if (quad == 1 && angle < -67.5 || quad == 4 && angle > 67.5)
            {
                // East
                chartLabel.Compass = LabelCompassEnum.E;
            }
            else if (quad == 4 && angle < 67.5 && angle > 22.5)
            {
                // Southeast
                chartLabel.Compass = LabelCompassEnum.SE;
            }
            else if (quad == 4 && angle < 22.5 || quad == 3 && angle > -22.5)
            {
                chartLabel.Compass = LabelCompassEnum.S;
            }
            else if (quad == 3 && angle < -22.5 && angle > -67.5)
            {
                chartLabel.Compass = LabelCompassEnum.SW;
            }
            else if (quad == 3 && angle < -67.5 || quad == 2 && angle > 67.5)
            {
                chartLabel.Compass = LabelCompassEnum.W;
            }
            else if (quad == 2 && angle > 22.5 && angle < 67.5)
            {
                chartLabel.Compass = LabelCompassEnum.NW;
            }
            else if (quad == 2 && angle < 22.5 || quad == 1 && angle > -22.5)
            {
                chartLabel.Compass = LabelCompassEnum.N;
            }
            else if (quad == 1 && angle < -22.5 && angle > -67.5)
            {
                chartLabel.Compass = LabelCompassEnum.NE;
            }

            // Offset is the pixel length of the hypotenuse; the 10, 10 example gives 14.14,
            // truncated to 14.
            chartLabel.Offset = (int)Math.Sqrt(Math.Pow(Math.Abs(dy1), 2) + Math.Pow(Math.Abs(dx2), 2));
        }

        private void MoveLabelNotConnected(Point xyChange, PointD dataChange, C1.Win.C1Chart.Label chartLabel)
        {
            // We are not connected to anything
            // We need to move track XY or Data Coords based on where the Label was Set
            PointD change = GraphLabel.IsXY ? new PointD(xyChange.X, xyChange.Y) : dataChange;

            // The change is added to the current anchor, so successive moves accumulate; no
            // Refresh is done here.
            chartLabel.AttachMethodData.X += change.X;
            chartLabel.AttachMethodData.Y += change.Y;
        }

        /// <summary>
        /// Returns null when the chart label is gone. The offset is narrowed to short, and a
        /// compass value not listed leaves Orientation as the LabelLocation constructor set it.
        /// </summary>
        public LabelLocation GetChartLabelLocation()
        {
            C1.Win.C1Chart.Label chartLabel = GetChartLabel();
            if (chartLabel == null)
            {
                return null;
            }
            var label = new LabelLocation(GraphLabel)
            {
                X = chartLabel.AttachMethodData.X,
                Y = chartLabel.AttachMethodData.Y,
                Offset = (short)chartLabel.Offset
            };

            switch (chartLabel.Compass)
            {
                case LabelCompassEnum.N:
                    label.Orientation = LabelOrientation.North;
                    break;
                case LabelCompassEnum.NE:
                    label.Orientation = LabelOrientation.NorthEast;
                    break;
                case LabelCompassEnum.E:
                    label.Orientation = LabelOrientation.East;
                    break;
                case LabelCompassEnum.SE:
                    label.Orientation = LabelOrientation.SouthEast;
                    break;
                case LabelCompassEnum.S:
                    label.Orientation = LabelOrientation.South;
                    break;
                case LabelCompassEnum.SW:
                    label.Orientation = LabelOrientation.SouthWest;
                    break;
                case LabelCompassEnum.W:
                    label.Orientation = LabelOrientation.West;
                    break;
                case LabelCompassEnum.NW:
                    label.Orientation = LabelOrientation.NorthWest;
                    break;
                case LabelCompassEnum.Free:
                    label.Orientation = LabelOrientation.Default;
                    break;
            }
            return label;
        }

        /// <summary>
        /// Removes only the chart label; the GraphLabel record is untouched and the chart is not
        /// refreshed.
        /// </summary>
        public void RemoveFromChart()
        {
            C1.Win.C1Chart.Label chartLabel = GetChartLabel();
            if (chartLabel != null)
            {
                _vtrack.Chart.ChartLabels.LabelsCollection.Remove(chartLabel);
            }
        }

        /// <summary>
        /// Flips only the chart label's Visible flag; the GraphLabel record keeps its state.
        /// </summary>
        public void ToggleVisible()
        {
            C1.Win.C1Chart.Label chartLabel = GetChartLabel();
            if (chartLabel == null)
            {
                return;
            }
            chartLabel.Visible = !chartLabel.Visible;
        }
    }
}
