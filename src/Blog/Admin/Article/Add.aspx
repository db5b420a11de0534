<%@ Page language="c#" Codebehind="Add.aspx.cs" AutoEventWireup="false" ValidateRequest="false" Inherits="MelraTor.MyBlog.Blog.Admin.Article.Add" %>
<%@ Register TagPrefix="uc1" TagName="Header1" Src="/Controls/Blog/Header1.ascx" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="FreeTextBox" %>
<html>
<head><meta charset="utf-8"><title>添加文章</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:Header1 id="header" runat="server" />
<table>
	<tr>
		<td valign="top">
			<asp:DataList id="articleCategory" runat="server">
				<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "CategoryStr") %></ItemTemplate>
			</asp:DataList>
		</td>
		<td>
			<table>
				<tr><td colspan="2"><h3>添加文章</h3></td></tr>
				<tr><td>标题：</td><td><asp:TextBox id="subject" runat="server" />
					<asp:RequiredFieldValidator id="valTitleRequired" runat="server" ControlToValidate="subject" ErrorMessage="请输入标题" /></td></tr>
				<tr><td>分类：</td><td><asp:DropDownList id="categoryID" runat="server" DataTextField="Name" DataValueField="CategoryID" /></td></tr>
				<tr><td>内容：</td><td><FTB:FreeTextBox id="content" runat="server" Rows="15" Columns="80" />
					<asp:RequiredFieldValidator id="valftbBodyRequired" runat="server" ControlToValidate="content" ErrorMessage="请输入内容" /></td></tr>
				<tr><td colspan="2"><asp:Button id="addButton" runat="server" Text="添加" /></td></tr>
			</table>
		</td>
	</tr>
</table>
</form>
</body>
</html>
