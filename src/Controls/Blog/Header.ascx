<%@ Control Language="c#" AutoEventWireup="false" Codebehind="Header.ascx.cs" Inherits="MelraTor.MyBlog.Controls.Blog.Header" %>
<table width="100%">
	<tr><td><h2><asp:Label id="subject" runat="server" /></h2><asp:Label id="description" runat="server" /></td>
		<td align="right"><asp:Label id="myIndex" runat="server" /> <asp:Label id="power" runat="server" /></td></tr>
	<tr><td colspan="2">随笔：<asp:Label id="essayCount" runat="server" /> 文章：<asp:Label id="articleCount" runat="server" /> 评论：<asp:Label id="feedBackCount" runat="server" /></td></tr>
</table>
