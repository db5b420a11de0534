<%@ Page language="c#" Codebehind="Remove.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.FeedBack.Remove" %>
<html>
<head><meta charset="utf-8"><title>删除评论</title></head>
<body></body>
</html>
