/*
 * Lets the logged-in admin edit the account fields of the BlogVO held in Session["Admin"]. On the
 * first request the text boxes are filled from that session object. On save, the record is
 * reloaded by BlogID, its five editable fields are overwritten and it is written back through
 * Update. A positive return replaces the session object, so later pages see the new values. Every
 * path ends in a redirect.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Blog;

namespace MelraTor.MyBlog.Admin
{
	/// <summary>
	/// EditInfo 的摘要说明。
	/// </summary>
	public class EditInfo : Page
	{
		protected TextBox username;
		protected TextBox name; 
		protected TextBox email;
		protected TextBox subject;
		protected TextBox description;
  
		protected Button editButton;
		
		protected RequiredFieldValidator valUsername;
		protected RequiredFieldValidator valName;
		protected RequiredFieldValidator valEmail;
		
		protected BlogDAO bDAO=new BlogDAO();
		protected int back=0;
		protected bool flag=false;
		protected string opStr=null;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["Admin"]!=null)
			{
				// The cast assumes the session entry is a BlogVO. Filling the boxes only when not
				// a postback keeps the user's typed values on submit.
				BlogVO vo=(BlogVO)Session["Admin"];
				if(!Page.IsPostBack)
				{	
					username.Text=vo.Username;
					name.Text=vo.Name;
					email.Text=vo.Email;
					subject.Text=vo.Subject;
					description.Text=vo.Description;
				}
			}
			else
				Page.Response.Redirect("/Login.aspx");				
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
			// Stops before any database work when a validator on the page has failed.
			if(!Page.IsValid) return;
			if(Session["Admin"]!=null)
			{			
				
				// The record is loaded fresh instead of taken from the session copy. Fields not on
				// this form, such as Password, are written back with their stored values.
				BlogVO vo=bDAO.Load(((BlogVO)Session["Admin"]).BlogID);
				vo.Username = username.Text;
				vo.Name = name.Text;
				vo.Email = email.Text;
				vo.Subject = subject.Text;
				vo.Description = description.Text;
				
								
				back=bDAO.Update(vo);
				if(back>0)
				{
					Session["Admin"]=vo;
					flag=true;
				}
				else
					opStr=back+"修改账户信息失败！数据库操作失败！";
			}
			else
				Page.Response.Redirect("/Login.aspx");
			if(flag)
				Page.Response.Redirect("/Success.aspx?flag=editinfo");
			else
				Page.Response.Redirect("/Error.aspx?flag=editinfo&opStr="+opStr);
			
		}

	}
}
