<%@ Application Codebehind="Global.asax.cs" Inherits="MelraTor.MyBlog.Global" %>
