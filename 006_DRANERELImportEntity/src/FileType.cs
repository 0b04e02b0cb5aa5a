/*
 * Short-backed codes for import file kinds, starting at one.
 */
using Microsoft.Win32;

namespace DRANEREL.Import.Entity
{
	public enum FileType : short
	{
		SurveyData = 1,
		/// <summary>
		/// Implicitly 2; Other becomes 3.
		/// </summary>
		CurveData,
		Other,
		Reports = 4,
		SurveyAndCurveData = 5,
		Offsets = 6,
		Formation = 7,
		Plan = 8,
	}

}
