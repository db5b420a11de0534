<%@ Page language="c#" Codebehind="View2.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.View2" %>
<html>
<head><meta charset="utf-8"><title>查看图片</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3><asp:Literal id="subject" runat="server" /></h3>
<asp:Image id="GalleryImage" runat="server" /><br>
<asp:HyperLink id="OriginalImage" runat="server" Target="_blank" Text="查看原图" />
<asp:HyperLink id="ReturnUrl" runat="server" NavigateUrl="javascript:history.back()" Text="返回" />
</form>
</body>
</html>
