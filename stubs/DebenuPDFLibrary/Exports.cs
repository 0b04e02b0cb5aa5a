// Stand-in for the Debenu Quick PDF Library DLL (native, commercial, not served): only the entry
// points that DRANEREL's PDFLibrary wrapper calls, under the names the library exports, done with
// PDFsharp. Like the library without a licence key it stays locked: UnlockKey accepts no key, and
// while locked every other call fails with 0 (or ""). Only a test may unlock it (UnlockedForTests).
// Co-ordinates are points from the bottom-left corner of the page, the library's default; form
// fields are counted from 1.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace DebenuPDFLibrary
{
	internal static class Exports
	{
		/// <summary>Test-only: the one way to unlock the stand-in; no licence key does.</summary>
		internal static bool UnlockedForTests;

		private static readonly Dictionary<int, Instance> Instances = new Dictionary<int, Instance>();
		private static int _lastInstance;
		private static readonly string[] LineBreaks = { "\r\n", "\r", "\n" };

		static Exports()
		{
			GlobalFontSettings.FontResolver = new FontResolver();
		}

		private class Instance
		{
			public readonly Dictionary<int, PdfDocument> Documents = new Dictionary<int, PdfDocument>();
			public readonly Dictionary<int, XImage> Images = new Dictionary<int, XImage>();
			public int LastId, Document, Image;
			public XColor LineColor = XColors.Black;
			public double LineWidth = 1, TextSize = 12;
			public PdfDocument Doc => Documents[Document];
			public PdfPage Page => Doc.Pages[0];
		}

		/// <summary>
		/// Runs one call for an instance: locked, unknown instance or a failure give 0, as the
		/// library returns.
		/// </summary>
		private static T Run<T>(int instanceID, Func<Instance, T> call)
		{
			lock(Instances)
			{
				try
				{
					return UnlockedForTests ? call(Instances[instanceID]) : default(T);
				}
				catch(Exception)
				{
					return default(T);
				}
			}
		}

		public static int DebenuPDFLibraryCreateLibrary()
		{
			lock(Instances)
			{
				Instances[++_lastInstance] = new Instance();
				return _lastInstance;
			}
		}

		public static int DebenuPDFLibraryReleaseLibrary(int instanceID)
		{
			lock(Instances)
				return Instances.Remove(instanceID) ? 1 : 0;
		}

		public static int DebenuPDFLibraryUnlocked(int instanceID) => UnlockedForTests ? 1 : 0;

		public static int DebenuPDFLibraryUnlockKey(int instanceID, string licenseKey) => 0;

		// Documents: a loaded document becomes the selected one.

		public static int DebenuPDFLibraryLoadFromFile(int instanceID, string fileName, string password) => Run(instanceID, l =>
		{
			l.Documents[++l.LastId] = PdfReader.Open(fileName, password, PdfDocumentOpenMode.Modify);
			l.Document = l.LastId;
			return 1;
		});

		public static int DebenuPDFLibrarySelectedDocument(int instanceID) => Run(instanceID, l => l.Document);

		public static int DebenuPDFLibrarySelectDocument(int instanceID, int documentID) => Run(instanceID, l =>
		{
			if(!l.Documents.ContainsKey(documentID))
				return 0;
			l.Document = documentID;
			return 1;
		});

		/// <summary>
		/// Appends the pages of the given document to the selected one; the given document is then
		/// removed.
		/// </summary>
		public static int DebenuPDFLibraryMergeDocument(int instanceID, int documentID) => Run(instanceID, l =>
		{
			// PDFsharp copies pages only from a document opened for import.
			var stream = new MemoryStream();
			l.Documents[documentID].Save(stream, false);
			foreach(var page in PdfReader.Open(stream, PdfDocumentOpenMode.Import).Pages)
				l.Doc.AddPage(page);
			l.Documents.Remove(documentID);
			return 1;
		});

		public static int DebenuPDFLibraryRemoveDocument(int instanceID, int documentID) => Run(instanceID, l =>
		{
			if(!l.Documents.Remove(documentID))
				return 0;
			if(l.Document == documentID)
				l.Document = l.Documents.Keys.LastOrDefault();
			return 1;
		});

		public static int DebenuPDFLibrarySaveToFile(int instanceID, string fileName) => Run(instanceID, l =>
		{
			l.Doc.Save(fileName);
			return 1;
		});

		public static int DebenuPDFLibraryCompressContent(int instanceID) => Run(instanceID, l =>
		{
			l.Doc.Options.CompressContentStreams = true;
			return 1;
		});

		// PDFsharp compresses every image it adds and writes each font once per document, so these
		// two only need a selected document.
		public static int DebenuPDFLibraryCompressImages(int instanceID, int compress) => Run(instanceID, l => l.Doc != null ? 1 : 0);

		public static int DebenuPDFLibraryReplaceFonts(int instanceID, int options) => Run(instanceID, l => l.Doc != null ? 1 : 0);

		public static int DebenuPDFLibraryRotatePage(int instanceID, int angle) => Run(instanceID, l =>
		{
			l.Page.Rotate = angle;
			return 1;
		});

		// Form fields of the selected document.

		public static int DebenuPDFLibraryFormFieldCount(int instanceID) => Run(instanceID, l => Fields(l).Count);

		public static string DebenuPDFLibraryGetFormFieldTitle(int instanceID, int index) => Run(instanceID, l => Title(Field(l, index))) ?? "";

		public static int DebenuPDFLibraryFindFormFieldByTitle(int instanceID, string title) => Run(instanceID, l => Fields(l).FindIndex(f => Title(f) == title) + 1);

		public static int DebenuPDFLibrarySetNeedAppearances(int instanceID, int needAppearances) => Run(instanceID, l =>
		{
			l.Doc.AcroForm.Elements.SetBoolean("/NeedAppearances", needAppearances != 0);
			return 1;
		});

		public static int DebenuPDFLibrarySetFormFieldValue(int instanceID, int index, string value) => Run(instanceID, l =>
		{
			Field(l, index).Elements.SetString("/V", value);
			return 1;
		});

		/// <summary>
		/// 1 when the flag is set. Keys 1 to 7: multiline, password, file select, do not spell
		/// check, do not scroll, comb, rich text.
		/// </summary>
		public static int DebenuPDFLibraryGetFormFieldTextFlags(int instanceID, int index, int valueKey) => Run(instanceID, l =>
			(Field(l, index).Elements.GetInteger("/Ff") >> new[] { 12, 13, 20, 22, 23, 24, 25 }[valueKey - 1]) & 1);

		/// <summary>Edge 0 left, 1 top, 2 width, 3 height of the field's first widget.</summary>
		public static double DebenuPDFLibraryGetFormFieldBound(int instanceID, int index, int edge) => Run(instanceID, l =>
		{
			var rect = Widgets(Field(l, index)).First().Elements.GetRectangle("/Rect");
			return new[] { rect.X1, rect.Y2, rect.Width, rect.Height }[edge];
		});

		public static int DebenuPDFLibraryGetFormFieldRotation(int instanceID, int index) => Run(instanceID, l =>
			Widgets(Field(l, index)).First().Elements.GetDictionary("/MK")?.Elements.GetInteger("/R") ?? 0);

		public static double DebenuPDFLibraryGetFormFieldTextSize(int instanceID, int index) => Run(instanceID, l => TextSize(l, Field(l, index)));

		public static int DebenuPDFLibraryDeleteFormField(int instanceID, int index) => Run(instanceID, l => Delete(l, Field(l, index)));

		/// <summary>
		/// Draws the value where the field's widgets are, in the field's text size and alignment,
		/// and deletes the field. One line sits in the middle of the field, more start at its top.
		/// </summary>
		public static int DebenuPDFLibraryUpdateAndFlattenFormField(int instanceID, int index) => Run(instanceID, l =>
		{
			var field = Field(l, index);
			var value = field.Elements.GetString("/V");
			var lines = value.Split(LineBreaks, StringSplitOptions.None);
			var size = TextSize(l, field);
			var font = Font(size > 0 ? size : l.TextSize);
			var format = new[] { XStringFormats.TopLeft, XStringFormats.TopCenter, XStringFormats.TopRight }[field.Elements.GetInteger("/Q")];
			// An empty value draws nothing (PDFsharp would write an empty stream it cannot compress).
			foreach(var widget in value.Length > 0 ? Widgets(field) : new List<PdfDictionary>())
			{
				var rect = widget.Elements.GetRectangle("/Rect");
				var page = l.Doc.Pages.Cast<PdfPage>().First(p => IndexOf(p.Elements.GetArray("/Annots"), widget) >= 0);
				var top = page.Height.Point - rect.Y2 + (lines.Length == 1 ? (rect.Height - font.GetHeight()) / 2 : 2);
				using(var gfx = XGraphics.FromPdfPage(page))
					for(var i = 0; i < lines.Length; i++)
						if(lines[i].Length > 0)
							gfx.DrawString(lines[i], font, XBrushes.Black, new XRect(rect.X1 + 2, top + i * font.GetHeight(), rect.Width - 4, font.GetHeight()), format);
			}
			return Delete(l, field);
		});

		// Drawing on the first page of the selected document.

		public static int DebenuPDFLibrarySetLineColor(int instanceID, double red, double green, double blue) => Run(instanceID, l =>
		{
			l.LineColor = XColor.FromArgb((int)Math.Round(red * 255), (int)Math.Round(green * 255), (int)Math.Round(blue * 255));
			return 1;
		});

		public static int DebenuPDFLibrarySetLineWidth(int instanceID, double lineWidth) => Run(instanceID, l =>
		{
			l.LineWidth = lineWidth;
			return 1;
		});

		public static int DebenuPDFLibraryDrawLine(int instanceID, double startX, double startY, double endX, double endY) => Run(instanceID, l =>
			Draw(l, (gfx, height) => gfx.DrawLine(new XPen(l.LineColor, l.LineWidth), startX, height - startY, endX, height - endY)));

		public static int DebenuPDFLibraryAddImageFromFile(int instanceID, string fileName, int options) => Run(instanceID, l => AddImage(l, XImage.FromFile(fileName)));

		/// <summary>
		/// PDFsharp reads no metafiles, so System.Drawing draws the metafile into a bitmap first.
		/// </summary>
		public static int DebenuPDFLibraryImportEMFFromFile(int instanceID, string fileName, int fontOptions, int graphicsOptions) => Run(instanceID, l =>
		{
			var stream = new MemoryStream();
			using(var metafile = Image.FromFile(fileName))
			using(var bitmap = new Bitmap(metafile))
				bitmap.Save(stream, ImageFormat.Png);
			stream.Position = 0;
			return AddImage(l, XImage.FromStream(stream));
		});

		public static int DebenuPDFLibrarySelectImage(int instanceID, int imageID) => Run(instanceID, l =>
		{
			if(!l.Images.ContainsKey(imageID))
				return 0;
			l.Image = imageID;
			return 1;
		});

		public static int DebenuPDFLibraryReleaseImage(int instanceID, int imageID) => Run(instanceID, l => l.Images.Remove(imageID) ? 1 : 0);

		/// <summary>
		/// Puts the selected image's bottom-left corner at (left, top) and turns the image
		/// anticlockwise about that corner by angle degrees.
		/// </summary>
		public static int DebenuPDFLibraryDrawRotatedImage(int instanceID, double left, double top, double width, double height, double angle) => Run(instanceID, l =>
			Draw(l, (gfx, pageHeight) =>
			{
				gfx.RotateAtTransform(-angle, new XPoint(left, pageHeight - top));
				gfx.DrawImage(l.Images[l.Image], left, pageHeight - top - height, width, height);
			}));

		// Text, measured in the stand-in's one font at the size last set.

		public static int DebenuPDFLibrarySetTextSize(int instanceID, double textSize) => Run(instanceID, l =>
		{
			l.TextSize = textSize;
			return 1;
		});

		public static string DebenuPDFLibraryGetWrappedText(int instanceID, double width, string delimiter, string text) => Run(instanceID, l => string.Join(delimiter, Wrap(l, width, text))) ?? "";

		public static double DebenuPDFLibraryGetWrappedTextHeight(int instanceID, double width, string text) => Run(instanceID, l => Wrap(l, width, text).Count * Font(l.TextSize).GetHeight());

		public static int DebenuPDFLibraryGetWrappedTextLineCount(int instanceID, double width, string text) => Run(instanceID, l => Wrap(l, width, text).Count);

		/// <summary>
		/// Breaks the text at its own line breaks and at spaces, so that each line fits the width.
		/// </summary>
		private static List<string> Wrap(Instance l, double width, string text)
		{
			var font = Font(l.TextSize);
			var gfx = XGraphics.CreateMeasureContext(new XSize(width, width), XGraphicsUnit.Point, XPageDirection.Downwards);
			var lines = new List<string>();
			foreach(var paragraph in text.Split(LineBreaks, StringSplitOptions.None))
			{
				string line = null;
				foreach(var word in paragraph.Split(' '))
				{
					if(line != null && gfx.MeasureString(line + " " + word, font).Width > width)
					{
						lines.Add(line);
						line = word;
					}
					else
						line = line == null ? word : line + " " + word;
				}
				lines.Add(line);
			}
			return lines;
		}

		private static XFont Font(double size) => new XFont(FontResolver.Family, size, XFontStyleEx.Regular, new XPdfFontOptions(PdfFontEncoding.WinAnsi));

		private static int Draw(Instance l, Action<XGraphics, double> draw)
		{
			using(var gfx = XGraphics.FromPdfPage(l.Page))
				draw(gfx, l.Page.Height.Point);
			return 1;
		}

		private static int AddImage(Instance l, XImage image)
		{
			l.Images[++l.LastId] = image;
			return l.Image = l.LastId;
		}

		/// <summary>
		/// The terminal fields in order: a field whose kids have titles of their own is a parent.
		/// </summary>
		private static List<PdfDictionary> Fields(Instance l)
		{
			var fields = new List<PdfDictionary>();
			AddFields(l.Doc.AcroForm?.Elements.GetArray("/Fields"), fields);
			return fields;
		}

		private static void AddFields(PdfArray array, List<PdfDictionary> fields)
		{
			foreach(var field in Dictionaries(array))
			{
				var kids = field.Elements.GetArray("/Kids");
				if(Dictionaries(kids).Any(k => k.Elements.ContainsKey("/T")))
					AddFields(kids, fields);
				else
					fields.Add(field);
			}
		}

		private static IEnumerable<PdfDictionary> Dictionaries(PdfArray array) =>
			Enumerable.Range(0, array?.Elements.Count ?? 0).Select(i => array.Elements.GetDictionary(i));

		private static PdfDictionary Field(Instance l, int index) => Fields(l)[index - 1];

		/// <summary>A field without kids is its own widget.</summary>
		private static List<PdfDictionary> Widgets(PdfDictionary field)
		{
			var kids = field.Elements.GetArray("/Kids");
			return kids == null ? new List<PdfDictionary> { field } : Dictionaries(kids).ToList();
		}

		private static string Title(PdfDictionary field)
		{
			var parent = field.Elements.GetDictionary("/Parent");
			var title = field.Elements.GetString("/T");
			return parent == null ? title : Title(parent) + "." + title;
		}

		/// <summary>The size before "Tf" in the default appearance, e.g. "/Helv 10 Tf 0 g" gives 10.</summary>
		private static double TextSize(Instance l, PdfDictionary field)
		{
			var appearance = field.Elements.GetString("/DA");
			var parts = (appearance.Length > 0 ? appearance : l.Doc.AcroForm.Elements.GetString("/DA")).Split(' ');
			return double.Parse(parts[Array.IndexOf(parts, "Tf") - 1], CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Takes the field out of its parent's kids (or the form's fields) and its widgets off the
		/// pages.
		/// </summary>
		private static int Delete(Instance l, PdfDictionary field)
		{
			var parent = field.Elements.GetDictionary("/Parent");
			Remove(parent == null ? l.Doc.AcroForm.Elements.GetArray("/Fields") : parent.Elements.GetArray("/Kids"), field);
			foreach(var widget in Widgets(field))
				foreach(var page in l.Doc.Pages.Cast<PdfPage>())
					Remove(page.Elements.GetArray("/Annots"), widget);
			return 1;
		}

		private static void Remove(PdfArray array, PdfDictionary item)
		{
			for(var i = IndexOf(array, item); i >= 0; i = IndexOf(array, item))
				array.Elements.RemoveAt(i);
		}

		private static int IndexOf(PdfArray array, PdfDictionary item) => Dictionaries(array).ToList().IndexOf(item);
	}
}
