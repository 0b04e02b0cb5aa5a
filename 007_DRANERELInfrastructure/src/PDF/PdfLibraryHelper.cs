/*
 * Reads a form field's position and size from the PDF library and rejects zero values as failures.
 */
using System;
using System.Drawing;
using DRANEREL.Infrastructure.Double;

namespace DRANEREL.Infrastructure.PDF
{
	public static class PdfLibraryHelper
	{
		private static readonly DoubleUtility DoubleUtility = new DoubleUtility();

		public static PointF GetFieldLocation(PDFLibrary library, int index, string title)
		{
			var rawLeft = library.GetFormFieldBound(index, 0);
			var rawTop = library.GetFormFieldBound(index, 1);

			//throw is impossible.
			var left = (float)rawLeft;
			var top = (float)rawTop;

			// A zero left or top is taken as a failed read, so a field placed exactly at zero also
			// throws.
			if(DoubleUtility.IsZero(left) || DoubleUtility.IsZero(top))
			{
				throw new Exception($"PDF Library could not get left or top of text field '{title}', left is {left}, top is {top}.");
			}

			return new PointF(left, top);
		}

		public static SizeF GetFieldSize(PDFLibrary library, int index, string title)
		{
			var rotation = library.GetFormFieldRotation(index);

			// Bound index 2 is the width and index 3 the height, after 0 for left and 1 for top.
			var rawWidth = library.GetFormFieldBound(index, 2);
			var rawHeight = library.GetFormFieldBound(index, 3);

			var width = (float) rawWidth;
			var height = (float) rawHeight;

			if (DoubleUtility.IsZero(width) || DoubleUtility.IsZero(height))
			{
				throw new Exception($"PDF Library could not get width or height of text field '{title}', width is {width}, height is {height}.");
			}
			
			// A rotation that is an odd multiple of 90 swaps width and height: 90 gives 1 and 270
			// gives 3, so both swap, while 180 gives 2 and keeps the order.
			if ((rotation / 90) % 2 != 0)
			{
				return new SizeF(height, width);
			}

			return new SizeF(width, height);
		}
	}
}
