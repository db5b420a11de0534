<%@ Page language="c#" Codebehind="Success.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Success" %>
<html>
<head><meta charset="utf-8"><title>操作成功</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table align="center">
	<tr><td><h3><asp:Label id="flagstr" runat="server" /></h3></td></tr>
	<tr><td><asp:Label id="redirect" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
