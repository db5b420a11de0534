/*
 * Handles the login form. loginButton_Click checks the name and password through BlogDAO and
 * stores the loaded account in the session, under Admin for role 0 and under Blog otherwise. It
 * then adds a Key token and redirects with flag=login, to Success or to Error.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Blog;

namespace MelraTor.MyBlog
{
	public class Login : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox username;
		protected System.Web.UI.WebControls.Button loginButton;
		protected System.Web.UI.WebControls.TextBox password;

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
			this.loginButton.Click += new System.EventHandler(this.loginButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void loginButton_Click(object sender, System.EventArgs e)
		{
			int blogID=0;
			bool flag=false;
			string opStr=null;

			// Check yields the blog ID for a matching pair; any result of zero or less counts as a
			// failed login.
			blogID=bDAO.Check(this.username.Text,this.password.Text);

			if(blogID>0)
				flag=true;
			else
				opStr="登录失败！账户名或密码错误！";

			if(flag)
			{
				// Role picks the session key, which Success and EnterMyBlog later test to choose
				// between the administration pages and the user's own blog.
				if(bDAO.Load(blogID).Role==0)
					Session["Admin"]=bDAO.Load(blogID);
				else
					Session["Blog"]=bDAO.Load(blogID);		

				// Timeout is in minutes, so 480 keeps the session for 8 idle hours.
				Session.Timeout = 480;			
				// 删除链接所带的口令，防止他站借用户的会话发起删除
				Session["Key"]=Guid.NewGuid().ToString("N");
				this.Page.Response.Redirect("/Success.aspx?flag=login");
			}
			else
				this.Page.Response.Redirect("/Error.aspx?flag=login&opStr="+opStr);		
		}
	}
}
