<%@ Control Language="c#" AutoEventWireup="false" Codebehind="Article.ascx.cs" Inherits="MelraTor.MyBlog.Controls.Blog.Article" %>
<table>
	<tr><td><b>文章分类</b></td></tr>
	<tr><td><asp:DataList id="articleCategory" runat="server">
		<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "CategoryStr") %></ItemTemplate>
	</asp:DataList>
	<table id="anoCount" runat="server"><tr><td>暂无分类</td></tr></table></td></tr>
	<tr><td><b>文章档案</b></td></tr>
	<tr><td><asp:DataList id="articleDoc" runat="server">
		<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Doc") %></ItemTemplate>
	</asp:DataList>
	<table id="adnoCount" runat="server"><tr><td>暂无档案</td></tr></table></td></tr>
</table>
