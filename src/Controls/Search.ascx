<%@ Control Language="c#" AutoEventWireup="false" Codebehind="Search.ascx.cs" Inherits="MelraTor.MyBlog.Controls.Search" %>
<asp:TextBox id="tbx_key" runat="server" /> <asp:Button id="btn_search" runat="server" Text="搜索" CausesValidation="false" />
