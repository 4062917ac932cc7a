<%@ Application Codebehind="Global.asax.cs" Inherits="DrameNo.MvcApplication" Language="C#" %>
