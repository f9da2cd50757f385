<%@ Application Codebehind="Global.asax.cs" Inherits="PelviRenFrame.WebUI.MvcApplication" Language="C#" %>
