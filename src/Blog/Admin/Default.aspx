<%@ Page language="c#" Codebehind="Default.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin._Default" %>
