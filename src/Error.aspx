<%@ Page language="c#" Codebehind="Error.aspx.cs" AutoEventWireup="false" ValidateRequest="false" Inherits="MelraTor.MyBlog.Error" %>
<html>
<head><meta charset="utf-8"><title>操作失败</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
	<tr><td><h3><asp:Label id="flagstr" runat="server" /></h3></td></tr>
	<tr><td><asp:Label id="OpStr" runat="server" /></td></tr>
	<tr><td><asp:HyperLink id="back" runat="server">返回</asp:HyperLink></td></tr>
</table>
</form>
</body>
</html>
