<%@ Page Language="C#" Inherits="ValvaVik.Server.Web.BasePage" %>
<%@ Register Assembly="ValvaVik.Server" Namespace="ValvaVik.Server.Web.ServerControls" TagPrefix="vv" %>
<script runat="server">
    // The well manager shows the wells of the user's current project.
    protected void Page_Load(object sender, EventArgs e)
    {
        Wells.CurrentProject = new DRANEREL.Project.Entity.Project { ProjectID = CurrentProject.ProjectID, Name = CurrentProject.Name };
    }

    // In a workflow (WF=Y) this page's step goes back to the previous one.
    protected void Back_Click(object sender, EventArgs e)
    {
        GetPreviousWorkflowStep(null);
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Wells</title><link rel="stylesheet" href="site.css" /></head>
<body>
<form id="form1" runat="server">
    <h2>Wells of project <%= CurrentProject.Name %></h2>
    <vv:WellManagerServerControl ID="Wells" runat="server" />
    <asp:Button ID="Back" runat="server" Text="Back" OnClick="Back_Click" />
</form>
</body>
</html>
