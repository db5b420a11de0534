<%@ Page language="c#" Codebehind="Remove.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.Href.Category.Remove" %>
<html>
<head><meta charset="utf-8"><title>删除链接分类</title></head>
<body></body>
</html>
