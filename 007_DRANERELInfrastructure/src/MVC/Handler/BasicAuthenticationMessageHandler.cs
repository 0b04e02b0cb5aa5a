/*
 * Web API message handler that reads HTTP Basic credentials and, if membership validates them,
 * attaches a principal with the user's roles to the thread and the current HTTP context. Requests
 * with no header, another scheme or failed validation pass on with no principal set here; this
 * handler never rejects a request itself. Validated principals are cached per username for 60
 * seconds and reused only while the encoded header matches the cached one exactly.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Caching;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Security;

namespace DRANEREL.Infrastructure.MVC.Handler
{
	internal class CachedUser
	{
		public IPrincipal Principal { get; set; }
		public string AuthHeader { get; set; }
	}

	public class BasicAuthenticationMessageHandler : DelegatingHandler
	{
		private const int CacheSeconds = 60;
		static readonly MemoryCache MemoryCache = new MemoryCache("BasicAuthCache");

		protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			var authHeader = request.Headers.Authorization;

			if (authHeader == null)
			{
				return base.SendAsync(request, cancellationToken);
			}

			if (authHeader.Scheme != "Basic")
			{
				return base.SendAsync(request, cancellationToken);
			}

			//Extract credentials
			var encodedCredentials = authHeader.Parameter.Trim();

			// The decoded text is split at the first colon only, so "alice:pa:ss" gives username
			// "alice" and password "pa:ss".
			var credentials =
				Encoding.ASCII
					.GetString(Convert.FromBase64String(encodedCredentials))
					.Split(new[] { ':' }, 2);

			var username = credentials[0];
			var password = credentials[1];

			IPrincipal principal = null;

			var user = MemoryCache.Get(username) as CachedUser;

			// A cached entry is used only when the whole encoded credential string matches, so a
			// changed password for the same username falls through to full validation.
			if (user != null)
			{
				//Auth headers are the same, do same check
				if (user.AuthHeader.Equals(encodedCredentials))
				{
					principal = user.Principal;
				}
			}

			if (principal == null)
			{
				if (!Membership.ValidateUser(username, password))
				{
					// Invalid credentials are not rejected here; the request continues
					// unauthenticated and authorization is left to later stages.
					return base.SendAsync(request, cancellationToken);
				}

				//Create a new generic principle and identity
				var identity = new GenericIdentity(username, "Basic");
				var roles = Roles.Provider.GetRolesForUser(username);

				principal = new GenericPrincipal(identity, roles);

				var cacheUser = new CachedUser
				{
					AuthHeader = encodedCredentials,
					Principal = principal,
				};

				// The entry expires at an absolute time 60 seconds from now, after which the next
				// request validates again through membership.
				MemoryCache.Add(username, cacheUser, new DateTimeOffset(DateTime.Now.AddSeconds(CacheSeconds)));
			}

			Thread.CurrentPrincipal = principal;

			if (HttpContext.Current != null)
			{
				HttpContext.Current.User = principal;
			}

			return base.SendAsync(request, cancellationToken);
		}
	}
}
