<%@ Page language="c#" Codebehind="View.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.Picture.View" %>
<%@ Register TagPrefix="uc1" TagName="Header1" Src="/Controls/Blog/Header1.ascx" %>
<html>
<head><meta charset="utf-8"><title>查看图片</title></head>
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
			<h3><asp:Label id="subject" runat="server" /></h3>
			<asp:Image id="image" runat="server" /><br>
			<asp:HyperLink id="openButton" runat="server" Target="_blank" Text="查看原图" />
		</td>
	</tr>
</table>
</form>
</body>
</html>
