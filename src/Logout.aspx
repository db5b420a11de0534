<%@ Page language="c#" Codebehind="Logout.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Logout" %>
