<%@ Page language="c#" Codebehind="Category.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.Essay.Category.Category" %>
<%@ Register TagPrefix="uc1" TagName="Header1" Src="/Controls/Blog/Header1.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><meta charset="utf-8"><title>随笔分类管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:Header1 id="header" runat="server" />
<asp:DataList id="categoryList" runat="server">
	<HeaderTemplate>名称 | 描述</HeaderTemplate>
	<ItemTemplate><%# HttpUtility.HtmlEncode(DataBinder.Eval(Container.DataItem, "Name").ToString()) %> | <%# HttpUtility.HtmlEncode(DataBinder.Eval(Container.DataItem, "Description").ToString()) %>
		<%# DataBinder.Eval(Container.DataItem, "Edit") %> <%# DataBinder.Eval(Container.DataItem, "Remove") %></ItemTemplate>
</asp:DataList>
<webdiyer:AspNetPager id="pager" runat="server" OnPageChanged="ChangePage" />
</form>
</body>
</html>
