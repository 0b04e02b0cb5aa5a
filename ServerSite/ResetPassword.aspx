<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><title>Reset password</title></head>
<body>
    <h2>Reset password</h2>
    <p><%= HttpUtility.HtmlEncode(User.Identity.Name) %> logged in with a one-time password: choose a new one.</p>
</body>
</html>
