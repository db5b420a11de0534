<%@ Control Language="c#" AutoEventWireup="false" Codebehind="Search.ascx.cs" Inherits="MelraTor.MyBlog.Controls.Blog.Search" %>
<table>
	<tr><td><b>搜索</b></td></tr>
	<tr><td><asp:TextBox id="key" runat="server" /> <asp:Button id="searchbutton" runat="server" Text="搜索" CausesValidation="false" /></td></tr>
</table>
