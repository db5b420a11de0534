<%@ Page language="c#" Codebehind="Home.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog._Default" %>
<%@ Register TagPrefix="uc1" TagName="MainHeader" Src="/Controls/MainHeader.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Statistic" Src="/Controls/Statistic.ascx" %>
<%@ Register TagPrefix="uc1" TagName="TopBlog" Src="/Controls/TopBlog.ascx" %>
<html>
<head><meta charset="utf-8"><title>首页</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:MainHeader id="header" runat="server" />
<table width="100%">
	<tr>
		<td valign="top">
			<h3>最新随笔</h3>
			<asp:DataList id="EssayList" runat="server">
				<ItemTemplate><a href="/Main/View.aspx?essayID=<%# DataBinder.Eval(Container.DataItem, "EssayID") %>"><%# DataBinder.Eval(Container.DataItem, "Subject") %></a>
					<a href="/Blog/Blog.aspx?BlogID=<%# DataBinder.Eval(Container.DataItem, "BlogID") %>"><%# DataBinder.Eval(Container.DataItem, "Username") %></a>
					<%# DataBinder.Eval(Container.DataItem, "Time") %></ItemTemplate>
			</asp:DataList>
			<table id="noCount" runat="server"><tr><td>暂无随笔</td></tr></table>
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
