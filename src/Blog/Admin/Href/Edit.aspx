<%@ Page language="c#" Codebehind="Edit.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.Href.Edit" %>
<%@ Register TagPrefix="uc1" TagName="Header1" Src="/Controls/Blog/Header1.ascx" %>
<html>
<head><meta charset="utf-8"><title>修改链接</title></head>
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
		<td>
			<table>
				<tr><td colspan="2"><h3>修改链接</h3></td></tr>
				<tr><td>名称：</td><td><asp:TextBox id="name" runat="server" />
					<asp:RequiredFieldValidator id="valTitleRequired" runat="server" ControlToValidate="name" ErrorMessage="请输入名称" /></td></tr>
				<tr><td>地址：</td><td>http://<asp:TextBox id="url" runat="server" />
					<asp:RequiredFieldValidator id="valftbBodyRequired" runat="server" ControlToValidate="url" ErrorMessage="请输入地址" /></td></tr>
				<tr><td>分类：</td><td><asp:DropDownList id="categoryID" runat="server" DataTextField="Name" DataValueField="CategoryID" /></td></tr>
				<tr><td colspan="2"><asp:Button id="editButton" runat="server" Text="修改" /></td></tr>
			</table>
		</td>
	</tr>
</table>
</form>
</body>
</html>
