/*
 * Opens the site data at start-up, from the host's data folder or else App_Data, and seeds it only
 * when opening reports true. A request with a Basic Authorization header is checked against the
 * membership provider and, if valid, runs as that user with no roles. Any 401 response gets a
 * Basic challenge added. Before a BasePage handler runs, it receives new user, project and log
 * entry services built on new repositories.
 */
using System;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.Security;
using DRANEREL.Application.Organization.Service;
using DRANEREL.Application.Project.Service;
using DRANEREL.DataAccess.Base;
using DRANEREL.Logging.Entity;
using DRANEREL.Logging.Service;
using DRANEREL.Project.Entity;
using DRANEREL.Well.Entity;
using ValvaVik.Server.Web;

namespace ServerSite
{
    /// <summary>
    /// The site's application: opens its databases, logs the user in (HTTP Basic against the
    /// membership provider) and gives each BasePage the services it reads.
    /// </summary>
    public class Global : HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            if (SiteData.Open(SiteHost.DataFolder ?? Server.MapPath("~/App_Data")))
            {
                SiteData.Seed();
            }
        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {
            var header = Request.Headers["Authorization"];
            // Without a Basic header the request simply stays anonymous; nothing is rejected here.
            if (header == null || !header.StartsWith("Basic "))
            {
                return;
            }

            // The text after "Basic " is the base64 of user:password. Splitting into at most two
            // parts keeps any colons in the password, so "user:pa:ss" gives "user" and "pa:ss".
            var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(new[] { ':' }, 2);
            if (pair.Length == 2 && Membership.ValidateUser(pair[0], pair[1]))
            {
                Context.User = new GenericPrincipal(new GenericIdentity(pair[0], "Basic"), new string[0]);
            }
        }

        protected void Application_EndRequest(object sender, EventArgs e)
        {
            if (Response.StatusCode == 401)
            {
                // The challenge tells a client that received a 401 to retry with Basic
                // credentials.
                Response.AddHeader("WWW-Authenticate", "Basic realm=\"ServerSite\"");
            }
        }

        protected void Application_PreRequestHandlerExecute(object sender, EventArgs e)
        {
            var page = Context.Handler as BasePage;
            if (page == null)
            {
                return;
            }

            page.UserService = new UserService();
            page.ProjectService = new ProjectService(new DranerelRepository<Project>(), new DranerelRepository<ProjectUser>(), page.UserService,
                new DranerelRepository<ProjectWell>(), new DranerelRepository<Lateral>(), new DranerelRepository<ProjectOffset>(),
                new DranerelRepository<Clone>(), new DranerelRepository<WellOffset>());
            page.LogEntryService = new LogEntryService(new LnnRepository<LogEntry>(), new LnnFactory<LogEntry>());
        }
    }
}
