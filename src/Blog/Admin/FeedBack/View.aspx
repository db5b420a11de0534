<%@ Page language="c#" Codebehind="View.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.FeedBack.View" %>
<%@ Register TagPrefix="uc1" TagName="Header1" Src="/Controls/Blog/Header1.ascx" %>
<html>
<head><meta charset="utf-8"><title>查看评论</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:Header1 id="header" runat="server" />
<h3><asp:Label id="subject" runat="server" /></h3>
<div><asp:Label id="content" runat="server" /></div>
<h4>评论</h4>
<asp:DataList id="feedbackList" runat="server">
	<ItemTemplate><b><%# DataBinder.Eval(Container.DataItem, "Subject") %></b> <%# DataBinder.Eval(Container.DataItem, "Username") %> <%# DataBinder.Eval(Container.DataItem, "Time") %><br><%# HttpUtility.HtmlEncode(DataBinder.Eval(Container.DataItem, "Content").ToString()) %></ItemTemplate>
</asp:DataList>
</form>
</body>
</html>
