<%@ Page language="c#" Codebehind="Blog.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Blog" %>
<%@ Register TagPrefix="uc1" TagName="Header" Src="/Controls/Blog/Header.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Calendar" Src="/Controls/Blog/Calendar.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Essay" Src="/Controls/Blog/Essay.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Article" Src="/Controls/Blog/Article.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Photo" Src="/Controls/Blog/Photo.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Href" Src="/Controls/Blog/Href.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Search" Src="/Controls/Blog/Search.ascx" %>
<%@ Import Namespace="System.Data" %>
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
			<asp:DataList id="EssayDate" runat="server">
				<ItemTemplate>
					<h3><asp:HyperLink id="times" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "Times") %>' /></h3>
					<asp:DataList id="EssayList" runat="server" DataSource='<%# ((DataRowView)Container.DataItem).CreateChildView("myRelation") %>'>
						<ItemTemplate>
							<h4><a href="View.aspx?BlogID=<%# DataBinder.Eval(Container.DataItem, "BlogID") %>&amp;essayID=<%# DataBinder.Eval(Container.DataItem, "EssayID") %>"><%# DataBinder.Eval(Container.DataItem, "Subject") %></a></h4>
							<div><%# DataBinder.Eval(Container.DataItem, "Content") %></div>
							<p>posted @ <%# DataBinder.Eval(Container.DataItem, "Time") %> <%# DataBinder.Eval(Container.DataItem, "Username") %> 阅读(<%# DataBinder.Eval(Container.DataItem, "View") %>) 评论(<%# DataBinder.Eval(Container.DataItem, "FeedBack") %>)</p>
						</ItemTemplate>
					</asp:DataList>
				</ItemTemplate>
			</asp:DataList>
		</td>
	</tr>
</table>
</form>
</body>
</html>
