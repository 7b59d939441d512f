<%@ Application Codebehind="Global.asax.cs" Inherits="BelriTra.Web.MvcApplication" Language="C#" %>
