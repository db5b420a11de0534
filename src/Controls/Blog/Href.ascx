<%@ Control Language="c#" AutoEventWireup="false" Codebehind="Href.ascx.cs" Inherits="MelraTor.MyBlog.Controls.Blog.Href" %>
<%@ Import Namespace="System.Data" %>
<asp:DataList id="LinkCategory" runat="server">
	<ItemTemplate>
		<b><%# HttpUtility.HtmlEncode(DataBinder.Eval(Container.DataItem, "Cname").ToString()) %></b>
		<asp:DataList id="LinkList" runat="server" DataSource='<%# ((DataRowView)Container.DataItem).CreateChildView("hrefRelation") %>'>
			<ItemTemplate><a href="http://<%# DataBinder.Eval(Container.DataItem, "Url") %>" target="_blank"><%# DataBinder.Eval(Container.DataItem, "Name") %></a></ItemTemplate>
		</asp:DataList>
	</ItemTemplate>
</asp:DataList>
