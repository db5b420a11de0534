<%@ Control Language="c#" AutoEventWireup="false" Codebehind="TopBlog.ascx.cs" Inherits="MelraTor.MyBlog.Controls.TopBlog" %>
<b>博客排行</b>
<asp:DataList id="blogList" runat="server">
	<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "ID") %>. <%# DataBinder.Eval(Container.DataItem, "blogName") %> (<%# DataBinder.Eval(Container.DataItem, "EssayCount") %>)</ItemTemplate>
</asp:DataList>
