/*
 * Short-backed codes for import template kinds, starting at one.
 */
using Microsoft.Win32;

namespace DRANEREL.Import.Entity
{
	public enum TemplateType : short
	{
		StandardLAS = 1,
		/// <summary>
		/// Implicitly 2; the next two become 3 and 4.
		/// </summary>
		CustomLAS,
		SurveyTemplate,
		SurveyLASTemplate,
		PlanData = 5,
	}

}
