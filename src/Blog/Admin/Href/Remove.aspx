<%@ Page language="c#" Codebehind="Remove.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.Href.Remove" %>
<html>
<head><meta charset="utf-8"><title>删除链接</title></head>
<body></body>
</html>
