<%@ Control Language="c#" AutoEventWireup="false" Codebehind="Calendar.ascx.cs" Inherits="MelraTor.MyBlog.Controls.Blog.Calendar" %>
<asp:Calendar id="entryCal" runat="server" SelectionMode="None" DayNameFormat="Full" />
