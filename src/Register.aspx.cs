/*
 * Handles the registration form. RegButton_Click copies the fields into a BlogVO and inserts it
 * through BlogDAO. On success it logs the new blogger straight in, storing the object under
 * Session["Blog"] with a fresh Key token, and redirects to Success with flag=register. On failure
 * it redirects to Error with a message explaining why.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Blog;

namespace MelraTor.MyBlog
{
	public class Register : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox password;
		protected System.Web.UI.WebControls.TextBox password1;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.TextBox email;
		protected System.Web.UI.WebControls.TextBox subject;
		protected System.Web.UI.WebControls.TextBox description;
		protected System.Web.UI.WebControls.Button RegButton;
		protected System.Web.UI.WebControls.TextBox username;
		/// <summary>
		/// These validators feed Page.IsValid: required username, password, confirmation, name and
		/// email fields, a compare check on the passwords, and a pattern check on the email.
		/// </summary>
		protected System.Web.UI.WebControls.RequiredFieldValidator valUsername;
		protected System.Web.UI.WebControls.RequiredFieldValidator valPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator valPassword1;
		protected System.Web.UI.WebControls.CompareValidator valPassword2;
		protected System.Web.UI.WebControls.RequiredFieldValidator valName;
		protected System.Web.UI.WebControls.RequiredFieldValidator valEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator valMail1;
		protected MelraTor.MyBlog.Core.Blog.BlogDAO bDAO=new BlogDAO();

		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.RegButton.Click += new System.EventHandler(this.RegButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void RegButton_Click(object sender, System.EventArgs e)
		{
			// If any validator fails, the handler stops here with no insert and no redirect, so
			// the form is rendered again.
			if(!this.Page.IsValid) return;
			int  blogID=0;

			bool flag=false;

			string opStr=null;			

			// The DAO is given the physical path of the site root before Insert runs.
			this.bDAO.path=Server.MapPath("/");

			BlogVO bVO =new BlogVO();
			
			bVO.Username=this.username.Text;
			
			bVO.Password=this.password.Text;
			
			bVO.Name=this.name.Text;
			
			bVO.Email=this.email.Text;
			
			bVO.Subject=this.subject.Text;
			
			bVO.Description=this.description.Text;
			
			bVO.EntryNum=20;

			// Insert returns the new ID when the result is positive and -1 when the username is
			// taken; any other value is reported as a database failure.
			blogID=bDAO.Insert(bVO);

			if(blogID>0)
				flag=true;
			else if(blogID==-1)
				opStr="对不起，该帐号已被人占用，请重新输入新的帐号！";
			else
				opStr="博客注册失败！数据库操作失败！";

			if(flag)
			{
				// The new ID and the blogger role (1, as Insert stores it) are copied onto bVO
				// before it goes into the session, because Success and EnterMyBlog read them from
				// Session["Blog"].
				bVO.BlogID=blogID;
				bVO.Role=1;
				Session["Blog"]=bVO;		
				// As on Login, the timeout is in minutes, so the session lasts 8 idle hours.
				Session.Timeout = 480;			
				// 删除链接所带的口令，防止他站借用户的会话发起删除
				Session["Key"]=Guid.NewGuid().ToString("N");
				this.Page.Response.Redirect("/Success.aspx?flag=register");
			}
			else
				this.Page.Response.Redirect("/Error.aspx?flag=register&opStr="+opStr);

		}
	}
}
