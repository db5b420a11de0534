<%@ Page language="c#" Codebehind="Login.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Login" %>
<html>
<head><meta charset="utf-8"><title>登录</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
	<tr><td colspan="2"><h3>登录</h3></td></tr>
	<tr><td>帐号：</td><td><asp:TextBox id="username" runat="server" /></td></tr>
	<tr><td>密码：</td><td><asp:TextBox id="password" runat="server" TextMode="Password" /></td></tr>
	<tr><td colspan="2"><asp:Button id="loginButton" runat="server" Text="登录" /></td></tr>
</table>
</form>
</body>
</html>
