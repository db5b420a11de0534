<%@ Page language="c#" Codebehind="TopList.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Main.TopList" %>
<%@ Register TagPrefix="uc1" TagName="MainHeader" Src="/Controls/MainHeader.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Statistic" Src="/Controls/Statistic.ascx" %>
<%@ Register TagPrefix="uc1" TagName="TopBlog" Src="/Controls/TopBlog.ascx" %>
<html>
<head><meta charset="utf-8"><title>排行</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:MainHeader id="header" runat="server" />
<table width="100%">
	<tr>
		<td valign="top">
			<h3><asp:Label id="lbl_title" runat="server" /></h3>
			<asp:DataList id="EssayList" runat="server">
				<ItemTemplate><a href="/Main/View.aspx?essayID=<%# DataBinder.Eval(Container.DataItem, "EssayID") %>"><%# DataBinder.Eval(Container.DataItem, "Subject") %></a>
					<a href="/Blog/Blog.aspx?BlogID=<%# DataBinder.Eval(Container.DataItem, "BlogID") %>"><%# DataBinder.Eval(Container.DataItem, "Username") %></a>
					阅读(<%# DataBinder.Eval(Container.DataItem, "View") %>) 评论(<%# DataBinder.Eval(Container.DataItem, "FeedBack") %>)</ItemTemplate>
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
