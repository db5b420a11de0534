using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Blog;

namespace MelraTor.MyBlog
{
	/// <summary>
	/// Routes a signed-in blog user. The target depends on the session entry and on the numeric Act
	/// query value.
	/// </summary>
	public class EnterMyBlog : System.Web.UI.Page
	{

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Login keeps a blogger under "Blog" and an administrator under "Admin". With neither
			// the visitor goes to the login page.
			if(Session["Blog"]==null && Session["Admin"]==null)
				this.Page.Response.Redirect("/Login.aspx");
			else
			{
				BlogVO bVO=(BlogVO) (Session["Blog"] ?? Session["Admin"]);
				if(bVO.Role==0)//--增加：如果是管理员，跳转到管理页面，
					Response.Redirect("/Admin/Blog.aspx");
				else if( Page.Request.QueryString["Act"]==null )
					Response.Redirect("/Blog/Blog.aspx?BlogID="+bVO.BlogID);
				else
				{
					// A non-numeric Act makes Convert.ToInt32 throw FormatException. Numbers other
					// than 1 and 2 leave the page with no redirect.
					switch(Convert.ToInt32(this.Page.Request.QueryString["Act"]))
					{
						case 1:
							Response.Redirect("/Blog/Admin/Essay/Add.aspx");
							break;

						case 2:
							Response.Redirect("/Blog/Admin/Article/Add.aspx");
							break;

						default:
							return;
					}				
				}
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
