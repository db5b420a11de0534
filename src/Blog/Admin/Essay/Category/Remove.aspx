<%@ Page language="c#" Codebehind="Remove.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.Essay.Category.Remove" %>
