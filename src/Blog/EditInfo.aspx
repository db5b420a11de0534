<%@ Page language="c#" Codebehind="EditInfo.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.EditInfo" %>
<%@ Register TagPrefix="uc1" TagName="Header1" Src="/Controls/Blog/Header1.ascx" %>
<html>
<head><meta charset="utf-8"><title>修改账户信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:Header1 id="header" runat="server" />
<table align="center">
	<tr><td colspan="2"><h3>修改账户信息</h3></td></tr>
	<tr><td>帐号：</td><td><asp:TextBox id="username" runat="server" />
		<asp:RequiredFieldValidator id="valUsername" runat="server" ControlToValidate="username" ErrorMessage="请输入帐号" /></td></tr>
	<tr><td>昵称：</td><td><asp:TextBox id="name" runat="server" />
		<asp:RequiredFieldValidator id="valName" runat="server" ControlToValidate="name" ErrorMessage="请输入昵称" /></td></tr>
	<tr><td>电子邮件：</td><td><asp:TextBox id="email" runat="server" />
		<asp:RequiredFieldValidator id="valEmail" runat="server" ControlToValidate="email" ErrorMessage="请输入电子邮件" /></td></tr>
	<tr><td>博客标题：</td><td><asp:TextBox id="subject" runat="server" /></td></tr>
	<tr><td>博客描述：</td><td><asp:TextBox id="description" runat="server" TextMode="MultiLine" /></td></tr>
	<tr><td>首页随笔数：</td><td><asp:TextBox id="entryNum" runat="server" />
		<asp:RequiredFieldValidator id="valEntryNum1" runat="server" ControlToValidate="entryNum" ErrorMessage="请输入首页随笔数" />
		<asp:RegularExpressionValidator id="valEntryNum2" runat="server" ControlToValidate="entryNum" ValidationExpression="\d+" ErrorMessage="请输入数字" /></td></tr>
	<tr><td colspan="2"><asp:Button id="editButton" runat="server" Text="修改" /></td></tr>
</table>
</form>
</body>
</html>
