<%@ Page language="c#" Codebehind="Photo.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Photo" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><meta charset="utf-8"><title><asp:Literal id="pageTitle" runat="server" /></title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3><asp:Label id="title" runat="server" /></h3>
<asp:DataList id="pictureList" runat="server" RepeatColumns="4">
	<ItemTemplate><a href="<%# DataBinder.Eval(Container.DataItem, "ImageUrl") %>"><img src="<%# DataBinder.Eval(Container.DataItem, "Image") %>" alt="" /></a><br><%# DataBinder.Eval(Container.DataItem, "Subject") %></ItemTemplate>
</asp:DataList>
<webdiyer:AspNetPager id="pager" runat="server" PageSize="8" OnPageChanged="ChangePage" />
</form>
</body>
</html>
