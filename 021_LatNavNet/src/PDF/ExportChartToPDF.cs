/*
 * Draws a report's chart tracks onto the "_charts" form field of a PDF template and saves the
 * result to a new file. Export builds the charts, loads the template into a PDFLibrary document,
 * measures the field and splits it between horizontal and vertical tracks. Each track chart is
 * resized to about three pixels per point and written to a PNG or EMF temp file. That file is
 * imported into the library, selected and drawn rotated 90 degrees. The library acts on a current
 * document and a selected image, so each draw relies on the select before it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Application.Charting;
using DRANEREL.Infrastructure.Image;
using DRANEREL.Infrastructure.PDF;
using LatNavNet.Custom.Classes;
using C1.Win.C1Chart;
using C1.Win.C1ChartBase;
using log4net;
using LinqKit;
using Label = C1.Win.C1Chart.Label;

namespace LatNavNet.PDF
{
    public class ExportChartToPDF
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ExportChartToPDF));
        private readonly bool _useVectorImages;
        /// <summary>
        /// Temp image files and library image ids made by AddImageToPDFFile. They are kept until
        /// Export's finally block deletes and releases them.
        /// </summary>
        private readonly List<FileInfo> _imgFiles = new List<FileInfo>();
        private readonly List<int> _imageIds = new List<int>();
        /// <summary>
        /// Gap in PDF points between adjacent tracks, and between the horizontal and vertical
        /// blocks.
        /// </summary>
        private const int Separator = 5;
        private readonly PDFLibrary _library = new PDFLibrary(PDFLibrary.GetDLLFileName());

        public ExportChartToPDF(bool useVectorImages = false)
        {
            _useVectorImages = useVectorImages;
        }

        /// <summary>
        /// A library call succeeds only when it returns 1, or a nonzero id for loads and lookups;
        /// any other result throws. The finally block removes the loaded document, deletes any
        /// image files that exist and releases each imported image. A failed release is logged, not
        /// thrown.
        /// </summary>
        public void Export(VisualizerReport report, string inFile, string outFile, bool rotate, bool showShading, Scale xScale = null)
        {
            var docID = 0;
            try
            {
                BuildCharts(report, new BuildChartOptions {ShowShading = showShading, ShowLabels = true}, xScale);
                docID = _library.LoadFromFile(inFile, "");
                if (docID == 0)
                {
                    throw new Exception($"PDF Library could not load file {inFile}, result is {docID}.");
                }

                var fieldId = _library.FindFormFieldByTitle("_charts");
                if (fieldId == 0)
                {
                    throw new Exception("Charts field not found on chart pdf.");
                }

                var result = _library.CompressImages(1);
                if (result != 1)
                {
                    throw new Exception($"PDF Library could not compress images, result is {result}.");
                }

                result = _library.CompressContent();
                if (result != 1)
                {
                    throw new Exception($"PDF Library could not compress content, result is {result}.");
                }

                var locationF = PdfLibraryHelper.GetFieldLocation(_library, fieldId, "_charts");
                var sizeF = PdfLibraryHelper.GetFieldSize(_library, fieldId, "_charts");

                // With both kinds of track the field is split by HorizontalProportion; with only
                // one kind, that kind takes the whole field.
                if (report.Report.HasHorizontalTracks && report.Report.HasVerticalTracks)
                {
                    var testSize = GetChartSizeAndLocations(report, sizeF, locationF);
                    DrawHorizontalCharts(report, testSize.Item1);
                    DrawVerticalCharts(report, testSize.Item2);
                }
                else if (report.Report.HasHorizontalTracks)
                {
                    DrawHorizontalCharts(report, new RectangleF(locationF, sizeF));
                }
                else
                {
                    DrawVerticalCharts(report, new RectangleF(locationF, sizeF));
                }

                if (rotate)
                {
                    result = _library.RotatePage(180);
                    if (result != 1)
                    {
                        throw new Exception($"PDF Library could not rotate page, result is {result}.");
                    }
                }

                result = _library.SaveToFile(outFile);
                if (result != 1)
                {
                    throw new Exception($"PDF Library could not save to file {outFile}, result is {result}.");
                }
            }
            finally
            {
                if (docID != 0)
                {
                    _library.RemoveDocument(docID);
                }
                foreach (var fileInfo in _imgFiles.Where(f => f.Exists))
                {
                    fileInfo.Delete();
                }
                foreach (var imageId in _imageIds)
                {
                    var result = _library.ReleaseImage(imageId);
                    if (result != 1)
                    {
                        Logger.ErrorFormat("PDF Library could not release image {0}, result is {1}.", imageId, result);
                    }
                }
            }
        }

        /// <summary>
        /// Splits the field width, less one Separator, by HorizontalProportion percent. Example:
        /// width 505 and proportion 60 leave 500, so horizontal gets 300 and vertical 200, both at
        /// full field height. With IsVerticalLeft the horizontal block starts at the field's Y and
        /// the vertical block at Y minus 300 minus 5. Otherwise the vertical block starts at Y and
        /// the horizontal one at Y minus 200 minus 5. The tuple is (horizontal, vertical).
        /// </summary>
        private Tuple<RectangleF, RectangleF> GetChartSizeAndLocations(VisualizerReport report, SizeF sizeF, PointF locationF)
        {
            var fullLength = sizeF.Width - Separator;
            var widthH = (float)(fullLength * report.Report.HorizontalProportion / 100.0);
            var widthV = fullLength - widthH;

            float hx, hy, vx, vy;
            if (report.Report.IsVerticalLeft)
            {
                hx = locationF.X;
                hy = locationF.Y - widthH - 5;
                vx = locationF.X;
                vy = locationF.Y;
            }
            else
            {
                hx = locationF.X;
                hy = locationF.Y;
                vx = locationF.X;
                vy = locationF.Y - widthV - 5;
            }

            var rectHorizontal = new RectangleF(new PointF(vx, vy), new SizeF(widthH, sizeF.Height));
            var rectVertical = new RectangleF(new PointF(hx, hy), new SizeF(widthV, sizeF.Height));

            return new Tuple<RectangleF, RectangleF>(rectHorizontal, rectVertical);
        }

        /// <summary>
        /// Every chart is resized before axis positions are adjusted, and only then is each one
        /// exported and drawn. Example: a 210-wide rect with 3 tracks leaves 200 after two
        /// separators, so a track with TrackPercentage 0.25 gets 50. Tracks go in descending
        /// PositionOnReport, each starting its width plus Separator lower in Y than the previous
        /// one.
        /// </summary>
        private void DrawVerticalCharts(VisualizerReport report, RectangleF rectF)
        {
            var newWidth = rectF.Width - (Separator * (report.VerticalTracks.Count - 1));
            var newHeight = rectF.Height;
            var increaseFactor = GetIncreaseFactor();
            var pixelsXPt = GetPixelsPerPt();
            foreach (var track in report.VerticalTracks)
            {
                var trackWidth = track.TrackPercentage * newWidth;
                AdjustChartSizeForExport(track.Chart, (int)(trackWidth * pixelsXPt), (int)(newHeight * pixelsXPt), increaseFactor);
            }

            report.AdjustAxisPositionsVertical();
            
            var startY = rectF.Y;
            foreach (var track in report.VerticalTracks.OrderByDescending(t => t.Track.PositionOnReport))
            {
                AddImageToPDFFile(track.Chart);
                var trackWidth = track.TrackPercentage * newWidth;
                var newRect = new RectangleF()
                {
                    X = rectF.X,
                    Y = startY,
                    Width = trackWidth,
                    Height = newHeight,
                };
                // DrawRotatedImage takes no image id; it draws the image just selected by
                // AddImageToPDFFile.
                var result = _library.DrawRotatedImage(newRect.X + newRect.Height, newRect.Y - newRect.Width, newRect.Width, newRect.Height, 90);
                if (result != 1)
                {
                    throw new Exception($"PDF Library could not draw rotated image, result is {result}.");
                }
                startY = newRect.Y - newRect.Width - Separator;
            }
        }

        /// <summary>
        /// Gives every track the full width and splits the height after removing one Separator per
        /// gap. All charts are resized before axis positions are adjusted, and they are drawn in
        /// ascending PositionOnReport. startX begins one Separator left, so the first track lands
        /// at rectF.X. Example: X 40 with heights 100 and 60 places the tracks at 40 and 145.
        /// </summary>
        private void DrawHorizontalCharts(VisualizerReport report, RectangleF rectF)
        {
            var newHeight = rectF.Height - (Separator * (report.HorizontalTracks.Count - 1));
            var newWidth = rectF.Width;
            var increaseFactor = GetIncreaseFactor();
            var pixelsXPt = GetPixelsPerPt();
            foreach (var track in report.HorizontalTracks)
            {
                var trackHeight = track.TrackPercentage * newHeight;
                AdjustChartSizeForExport(track.Chart, (int)(newWidth * pixelsXPt), (int)(trackHeight * pixelsXPt), increaseFactor);
            }

            report.AdjustAxisPositionsHorizontal();

            var startX = rectF.X - Separator;
            foreach (var track in report.HorizontalTracks.OrderBy(t => t.Track.PositionOnReport))
            {
                AddImageToPDFFile(track.Chart);
                var trackHeight = track.TrackPercentage * newHeight;
                var newRect = new RectangleF()
                {
                    X = startX + Separator,
                    Y = rectF.Y,
                    Width = newWidth,
                    Height = trackHeight,
                };
                var result = _library.DrawRotatedImage(newRect.X + newRect.Height, newRect.Y - newRect.Width, newRect.Width, newRect.Height, 90);
                if (result != 1)
                {
                    throw new Exception($"PDF Library could not draw rotated image, result is {result}.");
                }

                startX = newRect.X + newRect.Height;
            }
        }

        /// <summary>
        /// Example: at 96 DPI this gives 1.333 pixels per point.
        /// </summary>
        private static double GetPixelsPerPt()
        {
            // PDF uses 72 DPI, dpi is in x pixels per inch
            var pixelsXPt = modMain.FrmMainForm.DpiX / 72.0;
            return pixelsXPt;
        }

        /// <summary>
        /// Combined with GetPixelsPerPt, a size becomes pt × DpiX/72 × 216/DpiX = 3 pixels per
        /// point, apart from int truncation, whatever the screen DPI. At 96 DPI the factor is 2.25.
        /// </summary>
        private static float GetIncreaseFactor()
        {
            // This gets the increase for the DPI that we want to increase on the chart
            return 216f / modMain.FrmMainForm.DpiX;
        }

        /// <summary>
        /// When no image file was written, nothing is imported or selected. EMF files use
        /// ImportEMFFromFile and others use AddImageFromFile, and a zero id throws. The id is
        /// recorded before selection so Export's finally block still releases it if selection
        /// fails.
        /// </summary>
        private void AddImageToPDFFile(C1Chart chart)
        {
            var imgFile = ExportChartToImageFile(_useVectorImages, chart);
            if (imgFile.Exists == false)
                return;
            _imgFiles.Add(imgFile);
            var imageId = imgFile.FullName.ToLower().EndsWith("emf") ? 
                            _library.ImportEMFFromFile(imgFile.FullName, 1, 0) : _library.AddImageFromFile(imgFile.FullName, 0);
            if (imageId == 0)
            {
                throw new Exception($"PDF Library could not add or import image from file {imgFile.FullName}, result is {imageId}.");
            }

            _imageIds.Add(imageId);

            var result = _library.SelectImage(imageId);
            if (result != 1)
            {
                throw new Exception($"PDF Library could not select image {imageId}, result is {result}.");
            }
        }

        /// <summary>
        /// The optional X scale is applied to the freshly built charts, before labels are restored
        /// with the same options and the default appearance is set.
        /// </summary>
        public void BuildCharts(VisualizerReport report, BuildChartOptions options, Scale xScale = null)
        {
            report.BuildCharts(options);
            if (xScale != null)
                report.SetXScaleSettings(xScale);
            report.RestoreAllLabels(options, true);
            report.SetDefaultAppearance();
        }

        /// <summary>
        /// Scales the chart size and the axis and label fonts by increase, axis and grid
        /// thicknesses by half of it, and Group0 series lines by all of it. Example with increase
        /// 2.25: axis thickness 2 gives (int)(4.5 / 2) = 2, and line thickness 1 gives 2 with
        /// symbol size 3.
        /// </summary>
        public void AdjustChartSizeForExport(C1Chart chart, float width, float height, float increase)
        {
            chart.Size = new Size((int)Math.Round(width * increase), (int)Math.Round(height * increase));
            foreach (C1.Win.C1Chart.Axis axis in chart.ChartArea.Axes)
            {
                axis.Font = IncreaseFontSize(axis.Font, increase);
                axis.Thickness = (int)((axis.Thickness * increase) / 2);
                IncreaseGridThickness(axis.GridMajor, increase / 2);
                IncreaseGridThickness(axis.GridMinor, increase / 2);
            }

            foreach (var label in chart.ChartLabels.LabelsCollection.OfType<Label>())
            {
                label.Style.Font = IncreaseFontSize(label.Style.Font, increase);
            }

            var dataSeries = chart.ChartGroups.Group0.ChartData.SeriesList.OfType<ChartDataSeries>();
            foreach (var item in dataSeries)
            {
                item.LineStyle.Thickness = (int)(item.LineStyle.Thickness * increase);
                item.SymbolStyle.Size = item.LineStyle.Thickness + 1;
            }
        }

        private void IncreaseGridThickness(ChartGridStyle gridStyle, float increase)
        {
            // A zero thickness counts as 1, so with factor 1.125 it stays 1 after int truncation.
            var originalThickness = gridStyle.Thickness == 0 ? 1 : gridStyle.Thickness;
            gridStyle.Thickness = (int)(originalThickness * increase);
        }

        private Font IncreaseFontSize(Font font, float increase)
        {
            // Only the family and the scaled size carry over to the new font.
            return new Font(font.FontFamily, font.Size * increase);
        }

        /// <summary>
        /// Writes to a file with a new GUID name in the temp folder: EMF for vector images, PNG
        /// otherwise. For PNG, an empty chart area yields no bitmap. The returned FileInfo then
        /// names a file that was never written, which callers detect through Exists.
        /// </summary>
        public FileInfo ExportChartToImageFile(bool useVectorImages, C1Chart chart)
        {
            var imageExtension = useVectorImages ? "emf" : "png";
            var outFile = new FileInfo(Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.{imageExtension}"));
            if (useVectorImages)
            {
                var metafile = GetHighResMetafile(chart);
                new Emf2WmfConverter().SaveEmf(metafile, outFile);
            }
            else
            {
                const int borderWidth = 2;
                var bitmap = GetHighResImage(chart, borderWidth);
                if (bitmap == null)
                {
                    return outFile;
                }
                using (bitmap)
                {
                    bitmap.Save(outFile.FullName, ImageFormat.Png);
                }
            }

            return outFile;
        }

        /// <summary>
        /// Creates an EMF-only metafile from a screen device context and releases the handle once
        /// the metafile exists. It then draws the chart into the metafile at the chart's current
        /// width and height.
        /// </summary>
        private Metafile GetHighResMetafile(C1Chart chart)
        {
            Metafile returnMetafile;
            using (var graphics = Graphics.FromHwndInternal(IntPtr.Zero))
            {
                returnMetafile = new Metafile(graphics.GetHdc(), EmfType.EmfOnly);
                graphics.ReleaseHdc();
            }

            using (var graphics = Graphics.FromImage(returnMetafile))
            {
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                var rectangle = new Rectangle(0, 0, chart.Width, chart.Height);
                chart.Draw(graphics, rectangle);
            }

            return returnMetafile;
        }

        /// <summary>
        /// The bitmap is borderWidth - 1 pixels larger on each side and the chart is drawn offset
        /// by that margin. With borderWidth 2, a 600×400 chart goes into a 602×402 bitmap at (1,1).
        /// An empty client area returns null. An ArgumentException is logged with the target
        /// rectangle and rethrown.
        /// </summary>
        private Bitmap GetHighResImage(C1Chart chart, int borderWidth)
        {
            var diff = borderWidth - 1;
            var bitmap = new Bitmap(chart.Width + (diff * 2), chart.Height + (diff * 2));
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                var rect = chart.ClientRectangle;
                var drawRect = new Rectangle(rect.X + diff, rect.Y + diff, rect.Width, rect.Height);
                if (drawRect.Width == 0 || drawRect.Height == 0)
                {
                    return null;
                }
                try
                {
                    chart.DrawToBitmap(bitmap, drawRect);
                }
                catch (ArgumentException ex)
                {
                    Logger.Error($"Error when drawing bitmap to rectangle (x:{drawRect.X}, y:{drawRect.Y}, w:{drawRect.Width}, h:{drawRect.Height}) {drawRect}");
                    Logger.Error(ex);
                    throw;
                }
            }

            return bitmap;
        }
    }
}
