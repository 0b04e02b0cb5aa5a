<%@ Page Language="C#" Inherits="ValvaVik.Server.Web.BasePage" %>
<%@ Register Assembly="ValvaVik.Server" Namespace="ValvaVik.Server.Web.ServerControls" TagPrefix="vv" %>
<script runat="server">
    // In a workflow (WF=Y) this page's step hands on to the next one.
    protected void Next_Click(object sender, EventArgs e)
    {
        GetNextWorkflowStep(null);
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Contacts</title><link rel="stylesheet" href="site.css" /></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="Scripts" runat="server" />
    <h2>Contacts of <%= DranerelUser.FullName %></h2>
    <p>Recipients (drop contacts and lists here):<br />
        <asp:TextBox ID="Recipients" runat="server" TextMode="MultiLine" Columns="70" Rows="2" /></p>
    <vv:ContactsControl ID="Contacts" runat="server" DragItemTarget="Recipients" />
    <asp:Button ID="Next" runat="server" Text="Next" OnClick="Next_Click" />
</form>
</body>
</html>
