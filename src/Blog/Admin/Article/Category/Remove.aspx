<%@ Page language="c#" Codebehind="Remove.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.Article.Category.Remove" %>
