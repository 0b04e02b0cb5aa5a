<%@ Application Language="C#" Inherits="ServerSite.Global" %>
