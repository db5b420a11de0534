/*
 * Lets the signed-in blog owner edit account details. Page_Load fills the form from the session
 * BlogVO on first load and sends visitors without a session to login. editButton_Click reloads the
 * blog from the database, copies the form values onto it and saves it. It then redirects to a
 * success or error page depending on the DAO's result code.
 */
namespace MelraTor.MyBlog.Blog{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Core.Blog;
	using Core.Category;
	using FreeTextBoxControls;


	/// <summary>
	/// EditInfo 的摘要说明。
	/// </summary>
	public class EditInfo : System.Web.UI.Page
	{
		protected BlogDAO bDAO = new BlogDAO();
		protected System.Web.UI.WebControls.TextBox username;
		protected System.Web.UI.WebControls.RequiredFieldValidator valUsername;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.RequiredFieldValidator valName;
		protected System.Web.UI.WebControls.TextBox email;
		protected System.Web.UI.WebControls.RequiredFieldValidator valEmail;
		protected System.Web.UI.WebControls.TextBox subject;
		protected System.Web.UI.WebControls.TextBox description;
		protected System.Web.UI.WebControls.TextBox entryNum;
		protected System.Web.UI.WebControls.Button editButton;
		protected System.Web.UI.WebControls.RequiredFieldValidator valEntryNum1;
		protected System.Web.UI.WebControls.RegularExpressionValidator valEntryNum2;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["Blog"]!=null)
			{
				BlogVO blogVO = (BlogVO)Session["Blog"];
				// Filling only when not a postback keeps the user's edits from being overwritten
				// before the click handler reads them.
				if(!this.Page.IsPostBack)
				{
					username.Text = blogVO.Username;
					name.Text = blogVO.Name;
					email.Text = blogVO.Email;
					subject.Text = blogVO.Subject;
					description.Text = blogVO.Description;
					entryNum.Text = blogVO.EntryNum.ToString();
				}
			}
			else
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
			// Stops when any validator fails, such as an empty required field or an entry count
			// rejected by the regular expression.
			if(!this.Page.IsValid) return;
			if(Session["Blog"]!=null)
			{
				int count = 0;
				bool isSuccess = false;
				string opStr = null;

				// A fresh copy is loaded by the session blog's ID, so fields not on this form come
				// from the database. The session object itself is not modified here.
				BlogVO blogVO = this.bDAO.Load(((BlogVO)Session["Blog"]).BlogID);
				blogVO.Username = this.username.Text;
				blogVO.Name = this.name.Text;
				blogVO.Email = this.email.Text;
				blogVO.Subject = this.subject.Text;
				blogVO.Description = this.description.Text;
				// Convert.ToInt32 throws if the text is not a valid int, so this relies on the
				// entry-count validators having passed.
				blogVO.EntryNum = Convert.ToInt32(this.entryNum.Text);
				count = this.bDAO.Update(blogVO);
				// A positive result means saved and -1 means the account name is taken. Zero or
				// any other value is reported as a database failure.
				if(count>0)
					isSuccess = true;
				else if(count==-1)
					opStr = "修改账户信息失败！该帐户已被占用！";
				else
					opStr = "修改账户信息失败！数据库操作失败！";
				// The failure message travels to the error page in the opStr query parameter.
				if(isSuccess)
					this.Page.Response.Redirect("/Success.aspx?flag=editinfo");
				else
					this.Page.Response.Redirect("/Error.aspx?flag=editinfo&opStr="+opStr);
			}
			else
			{
				this.Page.Response.Redirect("/Login.aspx");
			}
		}//END Func:editButton_Click
	}
}
