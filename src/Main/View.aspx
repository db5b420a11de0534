<%@ Page language="c#" Codebehind="View.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Main.View" %>
<%@ Register TagPrefix="uc1" TagName="MainHeader" Src="/Controls/MainHeader.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Statistic" Src="/Controls/Statistic.ascx" %>
<%@ Register TagPrefix="uc1" TagName="TopBlog" Src="/Controls/TopBlog.ascx" %>
<html>
<head><meta charset="utf-8"><title><%= eVO.Subject %></title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:MainHeader id="header" runat="server" />
<table width="100%">
	<tr>
		<td valign="top">
			<h3><%= eVO.Subject %></h3>
			<div><%= eVO.Content %></div>
			<p><%= eVO.Time %> 阅读(<%= eVO.View %>) 评论(<%= eVO.FeedBack %>)</p>
		</td>
		<td valign="top" width="200">
			<uc1:Statistic id="statistic" runat="server" />
			<uc1:TopBlog id="topBlog" runat="server" />
		</td>
	</tr>
</table>
</form>
</body>
</html>
