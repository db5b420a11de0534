<%@ Control Language="c#" AutoEventWireup="false" Codebehind="Statistic.ascx.cs" Inherits="MelraTor.MyBlog.Controls.Statistic" %>
<table>
	<tr><td colspan="2"><b>站点统计</b></td></tr>
	<tr><td>博客：</td><td><asp:Label id="blogCount" runat="server" /></td></tr>
	<tr><td>随笔：</td><td><asp:Label id="essayCount" runat="server" /></td></tr>
	<tr><td>文章：</td><td><asp:Label id="articleCount" runat="server" /></td></tr>
	<tr><td>评论：</td><td><asp:Label id="feedBackCount" runat="server" /></td></tr>
</table>
