/*
 * Fills a PDF form from one or more data objects and saves a flattened copy. FillForm loads the
 * form, then walks the fields from the highest index down, asking StamperFieldHelper for a value
 * by field title. Fields with no value are deleted; Color values draw a vertical line; text either
 * fills the field directly or, for multiline fields that have an overflow property, keeps what
 * fits and writes the rest back into the data objects. Every filled field is flattened, then the
 * document is compressed, fonts replaced, saved, and removed from the library in the finally
 * block.
 */
using System;
using System.IO;
using System.Linq;
using DRANEREL.Infrastructure.Double;
using log4net;

namespace DRANEREL.Infrastructure.PDF
{
	public class PdfStamper
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(PdfStamper));

		private readonly object[] _data;
		private readonly FileInfo _formFile;
		private readonly FileInfo _outFile;
		private readonly PDFLibrary _library = new PDFLibrary(PDFLibrary.GetDLLFileName());
		private readonly DoubleUtility _doubleUtility = new DoubleUtility();
		private readonly StamperFieldHelper _fieldHelper;

		public PdfStamper(FileInfo formFile, FileInfo outFile, StamperFieldHelper fieldHelper, params object[] data)
		{
			_data = data;
			_formFile = formFile;
			_outFile = outFile;
			_fieldHelper = fieldHelper;
		}

		public void FillForm()
		{
			int doc = 0;

			try
			{
				var result = _library.LoadFromFile(_formFile.FullName, "");
				if (result != 1)
				{
					throw new Exception($"PDF Library could not load {_formFile.FullName}, result is {result}");
				}

				// After LoadFromFile the new document is the selected one, so its ID is captured
				// here for the explicit select and the final cleanup.
				doc = _library.SelectedDocument();

				if (doc == 0)
				{
					throw new Exception($"PDF Library could not select document, result is {doc}");
				}

				result = _library.SelectDocument(doc);
				if (result != 1)
				{
					throw new Exception($"PDF Library could not select document, result is {result}");
				}

				result = _library.SetNeedAppearances(0);
				if (result != 1)
				{
					throw new Exception($"PDF Library could not set need appearances, result is {result}");
				}

				var count = _library.FormFieldCount();

				// Walks from the last field to the first; if deleting or flattening a field shifts
				// the indices of later fields, only fields already visited are affected.
				foreach (var i in Enumerable.Range(1, count).Reverse())
				{
					var title = _library.GetFormFieldTitle(i);

					//sigs on the form
					if (title.ToLower().StartsWith("_image"))
						continue;

					// Titles starting with an underscore, other than the skipped "_image" fields,
					// never get a value and so are deleted below, as is any field the helper
					// cannot resolve.
					var value = title.StartsWith("_") ? null : _fieldHelper.GetValue(title, _data);
					
					if (value == null)
					{
						result = _library.DeleteFormField(i);
						if (result != 1)
						{
							throw new Exception($"PDF Library could not delete form field {title}, result is {result}");
						}
					}
					else
					{
						if (value is System.Drawing.Color)
						{
							StampColorLine(i, (System.Drawing.Color)value, title);
						}
						else
						{
							var valueAsString = value.ToString();

							// The multiline path is taken only when text flag 1 reports 1 and some
							// data object has a property named after the title plus "Overflow".
							if (_library.GetFormFieldTextFlags(i, 1) == 1 && _fieldHelper.HasOverFlow(title, _data))
							{
								StampMultilineText(i, title, valueAsString, _data);
							}
							else
							{
								result = _library.SetFormFieldValue(i, valueAsString);
								if (result != 1)
								{
									throw new Exception($"PDF Library could not set for field value {title}, result is {result}");
								}
							}
						}

						// Flattening runs after a value or line is stamped, so deleted fields are
						// never flattened.
						result = _library.UpdateAndFlattenFormField(i);
						if (result != 1)
						{
							throw new Exception($"PDF Library could not update and flatten form field {title}, result is {result}");
						}
					}
				}

				// Compression and font replacement failures are only logged; the save still goes
				// ahead.
				result = _library.CompressContent();
				if (result != 1)
				{
					Logger.InfoFormat("PDF Library could not compress content, result is {0}", result);
				}

				result = _library.ReplaceFonts(0);
				if (result != 1)
				{
					Logger.InfoFormat("PDF Library could not replace fonts, result is {0}", result);
				}

				result = _library.SaveToFile(_outFile.FullName);

				if (result != 1)
				{
					throw new Exception($"PDF Library could not save to file {_outFile.FullName}, result is {result}");
				}
			}
			finally
			{
				// A doc of 0 means loading or selection never succeeded, so there is nothing to
				// remove.
				if(doc != 0)
				{
					var result = _library.RemoveDocument(doc);
					if (result != 1)
					{
						Logger.ErrorFormat("PDF Library could not remove document {0}, result is {1}", doc, result);
					}
				}
			}
		}

		private void StampColorLine(int index, System.Drawing.Color color, string title)
		{
			// With location (100, 500) and size (200, 10), middle is 100 + 5 - 1.5 = 103.5, and
			// the line runs from (103.5, 500) down to (103.5, 300). Size comes from GetFieldSize,
			// so rotated fields have width and height already swapped.
			var location = PdfLibraryHelper.GetFieldLocation(_library, index, title);
			var size = PdfLibraryHelper.GetFieldSize(_library, index, title);

			//the width is less than the hieght for the color lines.
			var middle = location.X + (size.Height/2d) - 1.5;

			// The 1.5 taken off middle is half of this width.
			const double lineWidth = 3d;

			// Color channels are scaled from 0 to 255 into 0 to 1; for example R 255 gives 1.0 and
			// R 128 gives about 0.502.
			var r = (double) color.R/255;
			var g = (double)color.G / 255;
			var b = (double)color.B / 255;

			var result = _library.SetLineColor(r, g, b);

			if (result != 1)
			{
				throw new Exception($"PDF Library could not set line color, result is {result}, r is {r}, g is {g}, b is {b}");
			}

			result = _library.SetLineWidth(lineWidth);

			if (result != 1)
			{
				throw new Exception($"PDF Library could not set line width, result is {result}, width is {lineWidth}");
			}

			var startX = middle;
			var endX = middle;
			var startY = location.Y;
			// The line runs downward from the field's top for a length equal to the size's width.
			var endY = location.Y - size.Width;

			result = _library.DrawLine(startX, startY, endX, endY);

			if (result != 1)
			{
				throw new Exception($"PDF Library could not draw line, result is {result}, startX is {startX}, startY is {startY}, endX is {endX}, endY is {endY}");
			}
		}

		/// <summary>
		/// Fills the field with only as many wrapped lines as fit its height and hands the
		/// remainder to the field helper as the overflow value. An empty value leaves the field
		/// untouched.
		/// </summary>
		private void StampMultilineText(int index, string title, string value, params object[] data)
		{
			if (string.IsNullOrEmpty(value))
				return;

			var size = PdfLibraryHelper.GetFieldSize(_library, index, title);

			var rawTextSize = _library.GetFormFieldTextSize(index);

			//throw is impossible.
			var textSize = (float) rawTextSize;

			if (_doubleUtility.IsZero(textSize))
			{
				throw new Exception($"PDF Library could not get text size, result is {textSize}");
			}

			// The field's own text size is set on the library before wrapping, so that wrapped
			// widths and heights are measured at that size.
			var result = _library.SetTextSize(textSize);

			if (result != 1)
			{
				throw new Exception($"PDF Library could not set text size, result is {result}");
			}

			//this way it's not to close to the border, making the pdf look like it's overflowing.
			double width = size.Width * .95;

			var height = size.Height;
			// Wrapping inserts CRLF separators, so a result shorter than the input is treated as a
			// failure.
			var wrapped = _library.GetWrappedText(width, "\r\n", value);

			if (wrapped.Length < value.Length)
			{
				throw new Exception($"PDF Library could not wrap text, wrapped length is {wrapped.Length}, original length is {value.Length}.");
			}

			var textHeight = _library.GetWrappedTextHeight(width, value);

			if (_doubleUtility.IsZero(textHeight))
			{
				throw new Exception($"PDF Library could not get wrapped text height, result is {textHeight}.");
			}

			var lineCount = _library.GetWrappedTextLineCount(width, value);

			if (_doubleUtility.IsZero(lineCount))
			{
				throw new Exception($"PDF Library could not get wrapped line count, result is {lineCount}.");
			}

			var lineHeight = textHeight/lineCount;
			var numberOfLines = (int)Math.Floor(height/lineHeight);

			var lines = wrapped.Split(new[] {"\r\n"}, StringSplitOptions.None);

			// Kept lines are trimmed and joined with a bare carriage return for the field value,
			// while the overflow keeps CRLF separators.
			var newValue = string.Join("\r", lines.Take(numberOfLines).Select(l => l.Trim()))
				.Trim();
			var restLines = string.Join("\r\n", lines.Skip(numberOfLines))
				.Trim();

			result = _library.SetFormFieldValue(index, newValue);

			if (result != 1)
			{
				throw new Exception($"PDF Library could not set form field value, result is {result}");
			}

			// The remainder is written into the first data object that has the matching Overflow
			// property, where a later lookup by that name can read it.
			_fieldHelper.SetOverflowValue(title, restLines, data);
		}
	}
}
