<%@ Application Codebehind="Global.asax.cs" Inherits="WebMarketing.Global" Language="C#" %>
