/*
 * Changes the password of the admin held in Session["Admin"]. The click runs only when the page's
 * validators pass. It then checks the old password against the stored one with
 * BlogDAO.CheckPassword, writes the new one with UpdatePwd and refreshes the session's copy. flag
 * and opStr carry the outcome to a single redirect at the end.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Blog;

namespace MelraTor.MyBlog.Admin
{
	/// <summary>
	/// EditPass 的摘要说明。
	/// </summary>
	public class EditPass : Page
	{
		protected TextBox oldpassword;
		protected TextBox password1;
		protected Button editButton;
 
		protected TextBox password;
		
		protected RequiredFieldValidator valOldPassword;
		protected RequiredFieldValidator valPassword;
		protected RequiredFieldValidator valPassword1;
		protected CompareValidator valPassword2;
		
		protected BlogDAO bDAO = new BlogDAO();
		
		protected int back = 0;
		protected bool flag = false;
		protected string opStr = null;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["Admin"]==null)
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
			editButton.Click+=new EventHandler(editButton_Click);
			Load+=new EventHandler(Page_Load);
		}
		#endregion

		private void editButton_Click(object sender, System.EventArgs e)
		{      
			if(!Page.IsValid) return;
			if(Session["Admin"]!=null)
			{      
				// vo is the object stored in the session, so assigning its Password below changes
				// the session entry without reassigning it.
				BlogVO vo=(BlogVO)Session["Admin"];
				
				// On a mismatch, flag stays false and the user goes to the error page with the
				// old-password message.
				if(!BlogDAO.CheckPassword(oldpassword.Text,vo.Password))
					opStr="修改密码失败！旧密码错误！";
				else
				{	
					back=bDAO.UpdatePwd(password.Text,vo.BlogID);
					if(back>0)
					{
						// The password is reread from the database rather than copied from the
						// text box. The session then holds whatever form UpdatePwd stored, which
						// the next CheckPassword compares against.
						vo.Password=bDAO.Load(vo.BlogID).Password;
						flag=true;
					}

					else
						opStr="修改密码失败！数据库操作失败！";
			
				}		
				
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
