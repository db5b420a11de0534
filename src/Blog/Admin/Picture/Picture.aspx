<%@ Page language="c#" Codebehind="Picture.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.Picture.Picture" %>
<%@ Register TagPrefix="uc1" TagName="Header1" Src="/Controls/Blog/Header1.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><meta charset="utf-8"><title>图片管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:Header1 id="header" runat="server" />
<table>
	<tr>
		<td valign="top">
			<asp:DataList id="pictureCategory" runat="server">
				<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "CategoryStr") %></ItemTemplate>
			</asp:DataList>
		</td>
		<td valign="top">
			<h3>图片</h3>
			<asp:DataList id="pictureList" runat="server" RepeatColumns="4">
				<ItemTemplate><a href="<%# DataBinder.Eval(Container.DataItem, "ImageUrl") %>"><img src="<%# DataBinder.Eval(Container.DataItem, "Image") %>" alt="" /></a><br><%# DataBinder.Eval(Container.DataItem, "Subject") %><br><%# DataBinder.Eval(Container.DataItem, "Edit") %> <%# DataBinder.Eval(Container.DataItem, "Remove") %></ItemTemplate>
			</asp:DataList>
			<webdiyer:AspNetPager id="pager" runat="server" PageSize="8" OnPageChanged="ChangePage" />
		</td>
	</tr>
</table>
</form>
</body>
</html>
