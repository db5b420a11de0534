<%@ Page language="c#" Codebehind="Add.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.Picture.Category.Add" %>
<%@ Register TagPrefix="uc1" TagName="Header1" Src="/Controls/Blog/Header1.ascx" %>
<html>
<head><meta charset="utf-8"><title>添加相册</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:Header1 id="header" runat="server" />
<table>
	<tr><td colspan="2"><h3>添加相册</h3></td></tr>
	<tr><td>名称：</td><td><asp:TextBox id="name" runat="server" />
		<asp:RequiredFieldValidator id="valTitleRequired" runat="server" ControlToValidate="name" ErrorMessage="请输入名称" /></td></tr>
	<tr><td>描述：</td><td><asp:TextBox id="description" runat="server" TextMode="MultiLine" />
		<asp:RequiredFieldValidator id="valftbBodyRequired" runat="server" ControlToValidate="description" ErrorMessage="请输入描述" /></td></tr>
	<tr><td colspan="2"><asp:Button id="addButton" runat="server" Text="添加" /></td></tr>
</table>
</form>
</body>
</html>
