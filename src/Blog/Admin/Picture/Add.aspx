<%@ Page language="c#" Codebehind="Add.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.Picture.Add" %>
<%@ Register TagPrefix="uc1" TagName="Header1" Src="/Controls/Blog/Header1.ascx" %>
<html>
<head><meta charset="utf-8"><title>添加图片</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<uc1:Header1 id="header" runat="server" />
<table>
	<tr>
		<td valign="top">
			<asp:DataList id="pictureCategory" runat="server">
				<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "CategoryStr") %></ItemTemplate>
			</asp:DataList>
		</td>
		<td>
			<table>
				<tr><td colspan="2"><h3>添加图片</h3></td></tr>
				<tr><td>标题：</td><td><asp:TextBox id="subject" runat="server" />
					<asp:RequiredFieldValidator id="valTitleRequired" runat="server" ControlToValidate="subject" ErrorMessage="请输入标题" /></td></tr>
				<tr><td>相册：</td><td><asp:DropDownList id="categoryID" runat="server" DataTextField="Name" DataValueField="CategoryID" /></td></tr>
				<tr><td>图片：</td><td><input id="image" type="file" runat="server" /> (.jpg .gif .png)
					<asp:RequiredFieldValidator id="valftbBodyRequired" runat="server" ControlToValidate="image" ErrorMessage="请选择图片" /></td></tr>
				<tr><td colspan="2"><asp:Button id="addButton" runat="server" Text="添加" /></td></tr>
			</table>
		</td>
	</tr>
</table>
</form>
</body>
</html>
