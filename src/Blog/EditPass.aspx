<%@ Page language="c#" Codebehind="EditPass.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.EditPass" %>
<%@ Register TagPrefix="uc1" TagName="Header1" Src="/Controls/Blog/Header1.ascx" %>
<html>
<head><meta charset="utf-8"><title>修改密码</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:Header1 id="header" runat="server" />
<table align="center">
	<tr><td colspan="2"><h3>修改密码</h3></td></tr>
	<tr><td>旧密码：</td><td><asp:TextBox id="oldpassword" runat="server" TextMode="Password" />
		<asp:RequiredFieldValidator id="valOldPassword" runat="server" ControlToValidate="oldpassword" ErrorMessage="请输入旧密码" /></td></tr>
	<tr><td>新密码：</td><td><asp:TextBox id="password" runat="server" TextMode="Password" />
		<asp:RequiredFieldValidator id="valPassword" runat="server" ControlToValidate="password" ErrorMessage="请输入新密码" /></td></tr>
	<tr><td>确认新密码：</td><td><asp:TextBox id="password1" runat="server" TextMode="Password" />
		<asp:RequiredFieldValidator id="valPassword1" runat="server" ControlToValidate="password1" ErrorMessage="请再次输入新密码" />
		<asp:CompareValidator id="valPassword2" runat="server" ControlToValidate="password1" ControlToCompare="password" ErrorMessage="两次输入的密码不一致" /></td></tr>
	<tr><td colspan="2"><asp:Button id="editButton" runat="server" Text="修改" /></td></tr>
</table>
</form>
</body>
</html>
