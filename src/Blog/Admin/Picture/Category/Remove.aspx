<%@ Page language="c#" Codebehind="Remove.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.Picture.Category.Remove" %>
<html>
<head><meta charset="utf-8"><title>删除相册</title></head>
<body></body>
</html>
