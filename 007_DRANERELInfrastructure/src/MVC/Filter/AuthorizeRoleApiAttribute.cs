/*
 * Web API authorize attribute whose roles come from any objects, joined with ", " through their
 * string forms.
 */
using System.Web.Http;

namespace DRANEREL.Infrastructure.MVC.Filter
{
	public class AuthorizeRoleApiAttribute : AuthorizeAttribute
	{
		public AuthorizeRoleApiAttribute(params object[] roles)
		{
			Roles = string.Join(", ", roles);
		}
	}
}
