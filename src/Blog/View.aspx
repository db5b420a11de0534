<%@ Page language="c#" Codebehind="View.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.View" %>
<%@ Register TagPrefix="uc1" TagName="Header" Src="/Controls/Blog/Header.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Calendar" Src="/Controls/Blog/Calendar.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Essay" Src="/Controls/Blog/Essay.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Article" Src="/Controls/Blog/Article.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Photo" Src="/Controls/Blog/Photo.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Href" Src="/Controls/Blog/Href.ascx" %>
<%@ Register TagPrefix="uc1" TagName="Search" Src="/Controls/Blog/Search.ascx" %>
<html>
<head><meta charset="utf-8"><title><asp:Literal id="title" runat="server" /></title></head>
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
			<h3><asp:Label id="lbl_title" runat="server" /></h3>
			<div><asp:Literal id="PostText" runat="server" /></div>
			<p>posted @ <asp:Label id="lbl_time" runat="server" /> <asp:Label id="lbl_username" runat="server" />
				阅读(<asp:Label id="lbl_view" runat="server" />) 评论(<asp:Label id="lbl_feedback" runat="server" />)</p>
			<h4>评论</h4>
			<asp:DataList id="feedbackList" runat="server">
				<ItemTemplate>
					<b><%# HttpUtility.HtmlEncode(DataBinder.Eval(Container.DataItem, "Subject").ToString()) %></b>
					<%# DataBinder.Eval(Container.DataItem, "Time") %> <%# DataBinder.Eval(Container.DataItem, "Username") %>
					<div><%# HttpUtility.HtmlEncode(DataBinder.Eval(Container.DataItem, "Content").ToString()) %></div>
				</ItemTemplate>
			</asp:DataList>
			<h4>发表评论</h4>
			<table>
				<tr><td>标题：</td><td><asp:TextBox id="subject" runat="server" />
					<asp:RequiredFieldValidator id="valSubject" runat="server" ControlToValidate="subject" ErrorMessage="请输入标题" /></td></tr>
				<tr><td>姓名：</td><td><asp:TextBox id="username" runat="server" />
					<asp:RequiredFieldValidator id="valUsername" runat="server" ControlToValidate="username" ErrorMessage="请输入姓名" /></td></tr>
				<tr><td>主页：</td><td><asp:TextBox id="url" runat="server" />
					<asp:RequiredFieldValidator id="valUrl" runat="server" ControlToValidate="url" ErrorMessage="请输入主页" /></td></tr>
				<tr><td>内容：</td><td><asp:TextBox id="content" runat="server" TextMode="MultiLine" Rows="8" Columns="60" />
					<asp:RequiredFieldValidator id="valContent" runat="server" ControlToValidate="content" ErrorMessage="请输入内容" /></td></tr>
				<tr><td colspan="2"><asp:Button id="addButton" runat="server" Text="提交" /></td></tr>
			</table>
		</td>
	</tr>
</table>
</form>
</body>
</html>
