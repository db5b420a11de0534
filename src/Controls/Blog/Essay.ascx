<%@ Control Language="c#" AutoEventWireup="false" Codebehind="Essay.ascx.cs" Inherits="MelraTor.MyBlog.Controls.Blog.Essay" %>
<table>
	<tr><td><b>随笔分类</b></td></tr>
	<tr><td><asp:DataList id="essayCategory" runat="server">
		<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "CategoryStr") %></ItemTemplate>
	</asp:DataList>
	<table id="enoCount" runat="server"><tr><td>暂无分类</td></tr></table></td></tr>
	<tr><td><b>随笔档案</b></td></tr>
	<tr><td><asp:DataList id="essayDoc" runat="server">
		<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Doc") %></ItemTemplate>
	</asp:DataList>
	<table id="ednoCount" runat="server"><tr><td>暂无档案</td></tr></table></td></tr>
</table>
