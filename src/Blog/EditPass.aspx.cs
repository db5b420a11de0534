/*
 * Changes the signed-in owner's password. Page_Load only redirects visitors without a session blog
 * to login. On click, after the validators pass, the typed old password is checked against the
 * password held in the session BlogVO, and only a match leads to UpdatePwd for that blog. Either
 * outcome ends in a redirect carrying the editpass flag.
 */
namespace MelraTor.MyBlog.Blog{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Core.Blog;
	using Core.Category;
	using FreeTextBoxControls;

	/// <summary>
	/// EditPass 的摘要说明。
	/// </summary>
	public class EditPass : System.Web.UI.Page
	{
		protected BlogDAO bDAO = new BlogDAO();
		protected System.Web.UI.WebControls.TextBox oldpassword;
		protected System.Web.UI.WebControls.TextBox password;
		protected System.Web.UI.WebControls.TextBox password1;
		protected System.Web.UI.WebControls.RequiredFieldValidator valOldPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator valPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator valPassword1;
		protected System.Web.UI.WebControls.CompareValidator valPassword2;
		protected System.Web.UI.WebControls.Button editButton;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["Blog"]==null)
			{
				this.Page.Response.Redirect("/Login.aspx");
			}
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
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void editButton_Click(object sender, System.EventArgs e)
		{
			// Any failed required-field or comparison validator ends the click with nothing
			// changed.
			if(!this.Page.IsValid) return;
			if(Session["Blog"]!=null)
			{
				int count = 0;
				bool isSuccess = false;
				string opStr = null;

				BlogVO blogVO = (BlogVO)Session["Blog"];
				// The check uses the Password on the session copy, not a fresh database read, so
				// it compares against whatever the session holds.
				if(!BlogDAO.CheckPassword(this.oldpassword.Text,blogVO.Password))
				{
					opStr = "修改密码失败！旧密码错误！";
				}
				else
				{
					// A positive row count means success; zero or less is reported as a database
					// failure.
					count = this.bDAO.UpdatePwd(this.password.Text,blogVO.BlogID);
					if(count>0)
						isSuccess = true;
					else
						opStr = "修改密码失败！数据库操作失败！";
				}
				if(isSuccess)
					this.Page.Response.Redirect("/Success.aspx?flag=editpass");
				else
					this.Page.Response.Redirect("/Error.aspx?flag=editpass&opStr="+opStr);
			}
			else
			{
				this.Page.Response.Redirect("/Login.aspx");
			}
		}//END Func:editButton_Click
	}
}
