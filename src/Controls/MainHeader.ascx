<%@ Control Language="c#" AutoEventWireup="false" Codebehind="MainHeader.cs" Inherits="MelraTor.MyBlog.Controls.MainHeader" %>
<%@ Register TagPrefix="uc1" TagName="Search" Src="/Controls/Search.ascx" %>
<table width="100%">
	<tr><td><h2>博客</h2></td><td align="right"><uc1:Search id="search" runat="server" /></td></tr>
	<tr><td colspan="2">
		<a href="/Home.aspx">首页</a> |
		<a href="/Main/TopList.aspx">阅读排行</a> |
		<a href="/Main/TopList.aspx?id=1">评论排行</a> |
		<a href="/Register.aspx">注册</a> |
		<a href="/Login.aspx">登录</a> |
		<a href="/EnterMyBlog.aspx">我的博客</a> |
		<a href="/Logout.aspx">退出</a>
	</td></tr>
</table>
