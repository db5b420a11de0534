<%@ Control Language="c#" AutoEventWireup="false" Codebehind="Header1.ascx.cs" Inherits="MelraTor.MyBlog.Controls.Blog.Header1" %>
<table width="100%">
	<tr><td><h2><asp:Label id="subject" runat="server" /> 管理</h2></td></tr>
</table>
