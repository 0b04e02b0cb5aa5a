#region

using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using DRANEREL.Application;
using DRANEREL.Application.Organization.Service;
using DRANEREL.Application.Project.Service;
using DRANEREL.Application.Web;
using DRANEREL.Application.Workflow.Service;
using DRANEREL.Logging.Service;
using DRANEREL.Organization.Entity;
using DRANEREL.Rest.Model.Project;

#endregion

namespace ValvaVik.Server.Web
{
    /// <summary>
    /// Common basepage functionality.
    /// </summary>
    public class BasePage : Page
    {
        private string _currentPageName = string.Empty;
        private bool _isWorkflowCached;
        private WorkflowCustom _workflowCustom;

        public UserService UserService { get; set; }

        public ProjectService ProjectService { get; set; }

        public LogEntryService LogEntryService { get; set; }

        #region

        protected override void OnLoad(EventArgs e)
        {
            // Runs on every request, so the current user is fetched before the password check and
            // again through DranerelUser wherever a page asks for it.
            var currentUser = UserService.GetCurrentUser();
            // The reset page itself is excluded; without this a one-time-password user would be
            // redirected to ResetPassword.aspx over and over.
            if (!Request.Url.AbsolutePath.ToLower().Contains("resetpassword"))
                if (currentUser != null)
                {
                    var userStateFlag = currentUser.UserStateFlag;
                    // A user with no state flag set is let through; only an exact match on the
                    // one-time password state forces the change.
                    if (userStateFlag != null && userStateFlag.Value == (int)PasswordState.OneTime)
                    {
                        // This overload of Response.Redirect ends the response, so base.OnLoad and
                        // the page's own Load handlers do not run for a user who must change the
                        // password.
                        Response.Redirect("~/ResetPassword.aspx");
                    }
                }
            
            base.OnLoad(e);
        }

        /// <summary>
        /// Perform CSRF Attack Checks (See OWASP Guidelines)
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // This runs in OnInit because ViewStateUserKey must be set before view state is
            // loaded; setting it later in the page lifecycle throws.
            var userID = UserService.GetCurrentUserID();

            // Anonymous requests get no user key, so their view state is not tied to any user.
            if (userID != null)
            {
                // Ties the view state MAC to this user, so a posted form whose view state was
                // built for another user fails validation.
                ViewStateUserKey = userID.ToString();
            }

            // Pages that must be shown inside a frame override IsAddNoFrameHeader to return false.
            if (HttpContext.Current != null && IsAddNoFrameHeader())
            {
                HttpContext.Current.Response.AddHeader("x-frame-options", "DENY");
            }

            base.OnInit(e);
        }

        /// <summary>
        /// Returns true by default, so every page refuses framing unless it opts out.
        /// </summary>
        protected virtual bool IsAddNoFrameHeader()
        {
            return true;
        }

        #endregion

        #region

        public WorkflowCustom Workflow
        {
            get { return _workflowCustom; }
        }

        private string CurrentPageName
        {
            get
            {
                //Get the current page for later checking
                var arrPaths = (Request.Url.ToString().Contains("?")
                    ? Request.Url.ToString().Split('?')[0]
                    : Request.Url.ToString()).Split('/');
                _currentPageName = arrPaths[(arrPaths.Length) - 1];

                return _currentPageName;
            }
        }


        public bool IsSuperUser
        {
            get
            {
                return UserService.IsUserInRole(DefinedRole.SuperUser);
            }
        }

        /// <summary>
        /// Reading this property has side effects: it builds a new WorkflowCustom, and when the
        /// request is not a workflow entry it empties the user's workflow cache. Each step method
        /// reads it exactly once.
        /// </summary>
        public bool IsWorkflowCached
        {
            get
            {
                _workflowCustom = new WorkflowCustom(DranerelUser.EmailAddress);

                //set the property to false in case the workflow is cached
                _isWorkflowCached = false;
                var workFlow = Request.QueryString["WF"];
                var persist = Request.QueryString["WFPERSIST"];

                if (string.IsNullOrEmpty(workFlow))
                {
                    // Null query values become empty strings so the ToUpper and equality checks
                    // below cannot throw.
                    workFlow = "";
                }

                if (string.IsNullOrEmpty(persist))
                {
                    persist = "";
                }

                //if the workflow is cached and the user is entering this page through the workflow
                if (_workflowCustom.IsWorkflowCached & (workFlow.ToUpper() == "Y"))
                {
                    // Being inside a cached workflow is not enough; the page must also be the
                    // workflow's current step, or the request must carry WFPERSIST=Y. Otherwise
                    // the result stays false but the cache is kept.
                    if (_workflowCustom.CurrentWorkflowPage == CurrentPageName || persist == "Y")
                    {
                        _isWorkflowCached = _workflowCustom.IsWorkflowCached;
                    }
                }
                else
                {
                    _isWorkflowCached = false;
                    // Opening any page without WF=Y discards the user's cached workflow, so
                    // leaving the workflow resets it.
                    _workflowCustom.EmptyWorkflowCache(DranerelUser.EmailAddress);
                }
                
                return _isWorkflowCached;
            }
        }

        public User DranerelUser
        {
            get { return UserService.GetCurrentUser(); }
        }

        public CurrentProject CurrentProject
        {
            get { return UserService.GetCurrentProject(false); }
        }

        /// <summary>
        /// Gets a local copy of the cache manager.
        /// </summary>
        /// <returns></returns>
        protected WdmsCache GetCacheManager()
        {
            return WdmsCache.GetCacheManager();
        }

        /// <summary>
        /// Forwards the page to the step specified
        /// </summary>
        /// <param name="step">The step number</param>
        /// <param name="queryStringValues">a querystring with values to append to the url</param>
        protected void GetSpecificWorkflowStep(int step, string queryStringValues)
        {
            // nextPage stays null when no workflow is cached, and then no redirect happens and the
            // caller continues normally.
            string nextPage = null;

            if (IsWorkflowCached)
            {
                // The null check below covers only queryStringValues; nextPage is used directly,
                // so the step URL is expected to be non-null.
                nextPage = _workflowCustom.GetStepUrl(step);

                if (queryStringValues == null)
                {
                    queryStringValues = "";
                }

                // "&" is added only when the step URL already has a query. Otherwise the values
                // are appended as given, so the caller must supply any leading "?", e.g.
                // "Step3.aspx" + "?id=5".
                nextPage = nextPage.Contains("?") && !string.IsNullOrEmpty(queryStringValues) ? nextPage + "&" + queryStringValues : nextPage + queryStringValues;
            }

            //if the workflow is cached and there is a next page set, redirect
            if (nextPage != null)
            {
                Response.Redirect(nextPage);
            }
        }


        /// <summary>
        /// Forwards to the previous page in the workflow
        /// </summary>
        /// <param name="queryStringValues">a querystring with values to append to the url</param>
        protected void GetPreviousWorkflowStep(string queryStringValues)
        {
            string nextPage = null;

            if (IsWorkflowCached)
            {
                // Same rules as in GetSpecificWorkflowStep for joining the query string and for
                // skipping the redirect.
                nextPage = _workflowCustom.GetPreviousStepUrl();

                if (queryStringValues == null)
                {
                    queryStringValues = "";
                }

                nextPage = nextPage.Contains("?") && !string.IsNullOrEmpty(queryStringValues) ? nextPage + "&" + queryStringValues : nextPage + queryStringValues;
            }

            //if the workflow is cached and there is a next page set, redirect
            if (nextPage != null)
            {
                Response.Redirect(nextPage);
            }
        }

        /// <summary>
        /// Forwards to the next page in the workflow
        /// </summary>
        /// <param name="queryStringValues">a querystring with values to append to the url</param>
        protected void GetNextWorkflowStep(string queryStringValues)
        {
            string nextPage = null;

            if (IsWorkflowCached)
            {
                // Same rules as in GetSpecificWorkflowStep for joining the query string and for
                // skipping the redirect.
                nextPage = _workflowCustom.GetNextStepUrl();

                if (queryStringValues == null)
                {
                    queryStringValues = "";
                }

                nextPage = nextPage.Contains("?") && !string.IsNullOrEmpty(queryStringValues) ? nextPage + "&" + queryStringValues : nextPage + queryStringValues;
            }

            //if the workflow is cached and there is a next page set, redirect
            if (nextPage != null)
            {
                Response.Redirect(nextPage);
            }
        }

        /// <summary>
        /// Finds controls by their Id value.
        /// </summary>
        /// <param name="root"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public Control FindControlRecursive(Control root, string id)
        {
            // Depth-first search that returns the first match in control-tree order, or null if
            // nothing matches. IDs are compared case-sensitively, and a null id matches the first
            // control that has no ID.
            if (root.ID == id) 
            {
                return root;
            }

            // FirstOrDefault stops the lazy Select, so siblings after the first match are not
            // searched.
            return root.Controls.Cast<Control>()
                .Select(c => FindControlRecursive(c, id))
                .FirstOrDefault(t => t != null);
        }
        #endregion

        #region Utlity Functions

        /// <summary>
        /// This function uses a javascript function to obtain focus
        /// for a particular control. See http://www.codeproject.com/aspnet/focus.asp.
        /// </summary>
        /// <param name="control"></param>
        protected void SetControlFocus(Control control)
        {
            if (control != null)
            {
                var focusScript = new System.Text.StringBuilder();

                focusScript.Append("<script language='javascript'>");
                focusScript.Append("function setFocus() {");
                // The script returns early if the element is missing, so calling this for a
                // control that is not rendered does nothing on the client.
                focusScript.Append("if (!document.getElementById('" + control.ClientID + "')) return;");
                focusScript.Append("var vF = document.getElementById('" + control.ClientID + "');");
                focusScript.Append("try {vF.focus();vF.select();}catch(err){}}");
                // The 500 ms delay lets the rest of the page render before focus is set; select()
                // is wrapped in try because not every element supports it.
                focusScript.Append("setTimeout('setFocus()',500);");
                focusScript.Append("</script>");

                // The fixed key "Focus" means only the first registration on a page is kept, so a
                // second call targeting another control is ignored.
                ClientScript.RegisterStartupScript(typeof(Page), "Focus", focusScript.ToString());
            }
        }

        #endregion
    }
}
