<%@ Page language="c#" Codebehind="Blog.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Admin.Blog" %>
<html>
<head><meta charset="utf-8"><title>博客管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>博客管理</h3>
<a href="EditInfo.aspx">修改账户信息</a> | <a href="EditPass.aspx">修改密码</a> | <a href="/Logout.aspx">退出</a>
<asp:DataGrid id="BlogList" runat="server" DataKeyField="BlogID" AutoGenerateColumns="false" OnDeleteCommand="Delete">
	<Columns>
		<asp:BoundColumn DataField="BlogID" HeaderText="编号" />
		<asp:TemplateColumn HeaderText="博客"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Name") %></ItemTemplate></asp:TemplateColumn>
		<asp:BoundColumn DataField="Username" HeaderText="帐号" />
		<asp:BoundColumn DataField="EssayCount" HeaderText="随笔" />
		<asp:BoundColumn DataField="ArticleCount" HeaderText="文章" />
		<asp:BoundColumn DataField="FeedBackCount" HeaderText="评论" />
		<asp:ButtonColumn CommandName="Delete" Text="删除" />
	</Columns>
</asp:DataGrid>
</form>
</body>
</html>
