<%@ Page language="c#" Codebehind="Essay.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Essay" %>
<%@ Register TagPrefix="uc1" TagName="Header" Src="/Controls/Blog/Header.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Calendar" Src="/Controls/Blog/Calendar.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Essay" Src="/Controls/Blog/Essay.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Article" Src="/Controls/Blog/Article.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Photo" Src="/Controls/Blog/Photo.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Href" Src="/Controls/Blog/Href.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Search" Src="/Controls/Blog/Search.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><meta charset="utf-8"><title><asp:Literal id="pageTitle" runat="server" /></title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:Header id="header" runat="server" />
<table width="100%">
	<tr>
		<td valign="top" width="200">
			<uc1:Calendar id="calendar" runat="server" />
			<uc1:Search id="search" runat="server" />
			<uc1:Essay id="essay" runat="server" />
			<uc1:Article id="article" runat="server" />
			<uc1:Photo id="photo" runat="server" />
			<uc1:Href id="href" runat="server" />
		</td>
		<td valign="top">
			<h3><asp:Label id="title" runat="server" /></h3>
			<asp:DataList id="EssayList" runat="server">
				<ItemTemplate>
					<h4><a href="View.aspx?BlogID=<%# DataBinder.Eval(Container.DataItem, "BlogID") %>&amp;essayID=<%# DataBinder.Eval(Container.DataItem, "EssayID") %>"><%# DataBinder.Eval(Container.DataItem, "Subject") %></a></h4>
					<div><%# DataBinder.Eval(Container.DataItem, "Content") %></div>
					<p>posted @ <%# DataBinder.Eval(Container.DataItem, "Time") %> <%# DataBinder.Eval(Container.DataItem, "Username") %> 阅读(<%# DataBinder.Eval(Container.DataItem, "View") %>) 评论(<%# DataBinder.Eval(Container.DataItem, "FeedBack") %>)</p>
				</ItemTemplate>
			</asp:DataList>
			<webdiyer:AspNetPager id="pager" runat="server" OnPageChanged="ChangePage" />
		</td>
	</tr>
</table>
</form>
</body>
</html>
