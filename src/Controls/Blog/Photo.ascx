<%@ Control Language="c#" AutoEventWireup="false" Codebehind="Photo.ascx.cs" Inherits="MelraTor.MyBlog.Controls.Blog.Photo" %>
<table>
	<tr><td><b>相册</b></td></tr>
	<tr><td><asp:DataList id="PhotoCategory" runat="server">
		<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Category") %></ItemTemplate>
	</asp:DataList></td></tr>
</table>
