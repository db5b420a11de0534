<%@ Page language="c#" Codebehind="Edit.aspx.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.Blog.Admin.Picture.Edit" %>
<%@ Register TagPrefix="uc1" TagName="Header1" Src="/Controls/Blog/Header1.ascx" %>
<html>
<head><meta charset="utf-8"><title>修改图片</title></head>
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
				<tr><td colspan="2"><h3>修改图片</h3></td></tr>
				<tr><td>标题：</td><td><asp:TextBox id="subject" runat="server" />
					<asp:RequiredFieldValidator id="valTitleRequired" runat="server" ControlToValidate="subject" ErrorMessage="请输入标题" /></td></tr>
				<tr><td>相册：</td><td><asp:DropDownList id="categoryID" runat="server" DataTextField="Name" DataValueField="CategoryID" /></td></tr>
				<tr><td>图片：</td><td><input id="image" type="file" runat="server" /> (.jpg .gif .png)</td></tr>
				<tr><td colspan="2"><asp:Button id="editButton" runat="server" Text="修改" /></td></tr>
			</table>
		</td>
	</tr>
</table>
</form>
</body>
</html>
