using System;

namespace DRANEREL.Infrastructure.PDF
{
	public class PdfMergerIndexCalculator
	{
		public int CalculateIndex(int length, int page)
		{
			// For example, length 5: page 1 gives 0, page 9 is clamped to 4, and page -1 gives 5 +
			// (-1) = 4, and page -2 gives 3.
			return InRange(0, length - 1, page < 0 ? length + page : page - 1);
		}

		private int InRange(int min, int max, int value)
		{
			return Math.Max(Math.Min(max, value), min);
		}
	}
}
