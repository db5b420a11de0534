<%@ Page language="c#" Codebehind="FeedBack.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.FeedBack.FeedBack" %>
<%@ Register TagPrefix="uc1" TagName="Header1" Src="/Controls/Blog/Header1.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><meta charset="utf-8"><title>评论管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:Header1 id="header" runat="server" />
<h3>评论</h3>
<asp:DataList id="feedbackList" runat="server">
	<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Subject") %> &nbsp; <%# DataBinder.Eval(Container.DataItem, "Category") %> &nbsp; <%# DataBinder.Eval(Container.DataItem, "Username") %> &nbsp; <%# DataBinder.Eval(Container.DataItem, "Time") %> &nbsp; <%# DataBinder.Eval(Container.DataItem, "Remove") %></ItemTemplate>
</asp:DataList>
<webdiyer:AspNetPager id="pager" runat="server" OnPageChanged="ChangePage" />
</form>
</body>
</html>
