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
				<HeaderTemplate><table><tr><th>名称</th><th>地址</th><th>分类</th><th></th><th></th></tr></HeaderTemplate>
				<ItemTemplate><tr><td><%# DataBinder.Eval(Container.DataItem, "Name") %></td><td><%# DataBinder.Eval(Container.DataItem, "Url") %></td><td><%# DataBinder.Eval(Container.DataItem, "Category") %></td><td><%# DataBinder.Eval(Container.DataItem, "Edit") %></td><td><%# DataBinder.Eval(Container.DataItem, "Remove") %></td></tr></ItemTemplate>
				<FooterTemplate></table></FooterTemplate>
			</asp:DataList>
			<webdiyer:AspNetPager id="pager" runat="server" OnPageChanged="ChangePage" />
		</td>
	</tr>
</table>
</form>
</body>
</html>
