<%@ Page Language="C#" Inherits="ValvaVik.Server.Web.BasePage" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="DRANEREL.DataAccess.Base" %>
<%@ Import Namespace="DRANEREL.Workflow.Entity" %>
<script runat="server">
    // Starts the workflow ID of the query for the user: its first step becomes the user's step in
    // the server's cache, where WorkflowCustom keeps it, and the user is sent there.
    protected void Page_Load(object sender, EventArgs e)
    {
        var workflowID = new Guid(Request.QueryString["ID"]);
        var first = new DranerelRepository<UserWorkflowDefinition>().FindAllByPredicate(s => s.WorkflowID == workflowID && !s.Deleted)
            .OrderBy(s => s.UserWorkflowStep).First();
        GetCacheManager().Set("Workflow_" + DranerelUser.EmailAddress, first);
        Response.Redirect(first.UserWorkflowStepLink);
    }
</script>
