<%@ Page language="c#" Codebehind="Remove.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.Picture.Remove" %>
<html>
<head><meta charset="utf-8"><title>删除图片</title></head>
<body></body>
</html>
