<%@ Control Language="c#" AutoEventWireup="false" Codebehind="Header1.ascx.cs" Inherits="MelraTor.MyBlog.Controls.Blog.Header1" %>
<table width="100%">
	<tr><td><h2><asp:Label id="subject" runat="server" /> 管理</h2></td></tr>
	<tr><td>
		<a href="/Blog/Admin/Essay/Essay.aspx">随笔管理</a>
		<a href="/EnterMyBlog.aspx?Act=1">添加随笔</a>
		<a href="/Blog/Admin/Essay/Category/Category.aspx">随笔分类管理</a>
		<a href="/Blog/Admin/Essay/Category/Add.aspx">添加随笔分类</a> |
		<a href="/Blog/Admin/Article/Article.aspx">文章管理</a>
		<a href="/EnterMyBlog.aspx?Act=2">添加文章</a>
		<a href="/Blog/Admin/Article/Category/Category.aspx">文章分类管理</a>
		<a href="/Blog/Admin/Article/Category/Add.aspx">添加文章分类</a> |
		<a href="/Blog/Admin/Href/Href.aspx">链接管理</a>
		<a href="/Blog/Admin/Href/Add.aspx">添加链接</a>
		<a href="/Blog/Admin/Href/Category/Category.aspx">链接分类管理</a>
		<a href="/Blog/Admin/Href/Category/Add.aspx">添加链接分类</a> |
		<a href="/Blog/Admin/Picture/Category/Category.aspx">相册管理</a>
		<a href="/Blog/Admin/Picture/Category/Add.aspx">添加相册</a> |
		<a href="/Blog/Admin/Picture/Picture.aspx">图片管理</a>
		<a href="/Blog/Admin/Picture/Add.aspx">添加图片</a> |
		<a href="/Blog/Admin/FeedBack/FeedBack.aspx">评论管理</a> |
		<a href="/Blog/EditInfo.aspx">修改账户信息</a>
		<a href="/Blog/EditPass.aspx">修改密码</a> |
		<a href="/Logout.aspx">退出</a>
	</td></tr>
</table>
