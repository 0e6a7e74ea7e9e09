<%@ Application Codebehind="Global.asax.cs" Inherits="MvcApplication2.MvcApplication" Language="C#" %>
