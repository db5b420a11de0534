<%@ Page language="c#" Codebehind="Href.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.Href.Href" %>
<%@ Register TagPrefix="uc1" TagName="Header1" Src="/Controls/Blog/Header1.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><meta charset="utf-8"><title>链接管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:Header1 id="header" runat="server" />
<table>
	<tr>
		<td valign="top">
			<asp:DataList id="hrefCategory" runat="server">
				<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "CategoryStr") %></ItemTemplate>
			</asp:DataList>
		</td>
		<td valign="top">
			<h3>链接</h3>
			<asp:DataList id="hrefList" runat="server">
				<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Name") %> &nbsp; <%# DataBinder.Eval(Container.DataItem, "Url") %> &nbsp; <%# DataBinder.Eval(Container.DataItem, "Category") %> &nbsp; <%# DataBinder.Eval(Container.DataItem, "Edit") %> &nbsp; <%# DataBinder.Eval(Container.DataItem, "Remove") %></ItemTemplate>
			</asp:DataList>
			<webdiyer:AspNetPager id="pager" runat="server" OnPageChanged="ChangePage" />
		</td>
	</tr>
</table>
</form>
</body>
</html>
