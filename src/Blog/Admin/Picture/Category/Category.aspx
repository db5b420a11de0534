<%@ Page language="c#" Codebehind="Category.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.Picture.Category.Category" %>
<%@ Register TagPrefix="uc1" TagName="Header1" Src="/Controls/Blog/Header1.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><meta charset="utf-8"><title>相册管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:Header1 id="header" runat="server" />
<h3>相册</h3>
<asp:DataList id="categoryList" runat="server">
	<ItemTemplate><%# HttpUtility.HtmlEncode(DataBinder.Eval(Container.DataItem, "Name").ToString()) %> &nbsp; <%# HttpUtility.HtmlEncode(DataBinder.Eval(Container.DataItem, "Description").ToString()) %> &nbsp; <%# DataBinder.Eval(Container.DataItem, "Edit") %> &nbsp; <%# DataBinder.Eval(Container.DataItem, "Remove") %></ItemTemplate>
</asp:DataList>
<webdiyer:AspNetPager id="pager" runat="server" OnPageChanged="ChangePage" />
</form>
</body>
</html>
