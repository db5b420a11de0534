<%@ Page language="c#" Codebehind="Essay.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.Essay.Essay" %>
<%@ Register TagPrefix="uc1" TagName="Header1" Src="/Controls/Blog/Header1.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><meta charset="utf-8"><title>随笔管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:Header1 id="header" runat="server" />
<table>
	<tr>
		<td valign="top">
			<asp:DataList id="essayCategory" runat="server">
				<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "CategoryStr") %></ItemTemplate>
			</asp:DataList>
		</td>
		<td valign="top">
			<asp:DataList id="essayList" runat="server">
				<HeaderTemplate>标题 | 分类 | 时间 | 浏览 | 评论</HeaderTemplate>
				<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Subject") %> | <%# DataBinder.Eval(Container.DataItem, "Category") %> | <%# DataBinder.Eval(Container.DataItem, "Time") %> | <%# DataBinder.Eval(Container.DataItem, "View") %> | <%# DataBinder.Eval(Container.DataItem, "FeedBack") %>
					<%# DataBinder.Eval(Container.DataItem, "Info") %> <%# DataBinder.Eval(Container.DataItem, "Edit") %> <%# DataBinder.Eval(Container.DataItem, "Remove") %></ItemTemplate>
			</asp:DataList>
			<webdiyer:AspNetPager id="pager" runat="server" OnPageChanged="ChangePage" />
		</td>
	</tr>
</table>
</form>
</body>
</html>
