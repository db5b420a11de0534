<%@ Page language="c#" Codebehind="Register.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Register" %>
<html>
<head><meta charset="utf-8"><title>博客注册</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
	<tr><td colspan="2"><h3>博客注册</h3></td></tr>
	<tr><td>帐号：</td><td><asp:TextBox id="username" runat="server" />
		<asp:RequiredFieldValidator id="valUsername" runat="server" ControlToValidate="username" ErrorMessage="请输入帐号" /></td></tr>
	<tr><td>密码：</td><td><asp:TextBox id="password" runat="server" TextMode="Password" />
		<asp:RequiredFieldValidator id="valPassword" runat="server" ControlToValidate="password" ErrorMessage="请输入密码" /></td></tr>
	<tr><td>确认密码：</td><td><asp:TextBox id="password1" runat="server" TextMode="Password" />
		<asp:RequiredFieldValidator id="valPassword1" runat="server" ControlToValidate="password1" ErrorMessage="请再次输入密码" />
		<asp:CompareValidator id="valPassword2" runat="server" ControlToValidate="password1" ControlToCompare="password" ErrorMessage="两次输入的密码不一致" /></td></tr>
	<tr><td>昵称：</td><td><asp:TextBox id="name" runat="server" />
		<asp:RequiredFieldValidator id="valName" runat="server" ControlToValidate="name" ErrorMessage="请输入昵称" /></td></tr>
	<tr><td>电子邮件：</td><td><asp:TextBox id="email" runat="server" />
		<asp:RequiredFieldValidator id="valEmail" runat="server" ControlToValidate="email" ErrorMessage="请输入电子邮件" />
		<asp:RegularExpressionValidator id="valMail1" runat="server" ControlToValidate="email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮件格式不正确" /></td></tr>
	<tr><td>博客标题：</td><td><asp:TextBox id="subject" runat="server" /></td></tr>
	<tr><td>博客描述：</td><td><asp:TextBox id="description" runat="server" TextMode="MultiLine" /></td></tr>
	<tr><td colspan="2"><asp:Button id="RegButton" runat="server" Text="注册" /></td></tr>
</table>
</form>
</body>
</html>
