<%@ Application Codebehind="Global.asax.cs" Inherits="legalForum.MvcApplication" Language="C#" %>
