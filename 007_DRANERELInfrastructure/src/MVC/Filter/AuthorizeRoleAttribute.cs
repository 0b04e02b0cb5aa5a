/*
 * MVC authorize attribute whose roles come from any objects, joined with ", " through their string
 * forms.
 */
using System.Web.Mvc;

namespace DRANEREL.Infrastructure.MVC.Filter
{
	public class AuthorizeRoleAttribute : AuthorizeAttribute
	{
		public AuthorizeRoleAttribute(params object[] roles)
		{
			Roles = string.Join(", ", roles);
		}
	}
}
