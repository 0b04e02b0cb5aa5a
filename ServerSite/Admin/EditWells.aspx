<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><title>Edit well</title></head>
<body>
    <h2>Edit well</h2>
    <p><%= HttpUtility.HtmlEncode(Request.QueryString["action"]) %> of well <%= HttpUtility.HtmlEncode(Request.QueryString["WID"]) %></p>
</body>
</html>
