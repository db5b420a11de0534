/*
 * Shows the title of the blog held in Session["Blog"] as a link to that blog's home page, using
 * Name when Subject is empty. When there is no session blog, it redirects to /Login.aspx.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Blog;
namespace MelraTor.MyBlog.Controls.Blog
{
	/// <summary>
	///		Header1 的摘要说明。
	/// </summary>
	public class Header1 : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label subject;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Response.Redirect with a single argument ends the current response, so nothing after
			// the redirect runs.
			if(Session["Blog"]!=null)
			{
				BlogVO vo = (BlogVO)Session["Blog"];
				if(vo.Subject==null || vo.Subject=="")
					vo.Subject=vo.Name;
				subject.Text = "<a href=\"/Blog/Blog.aspx?BlogID="+vo.BlogID
					+"\">"+HttpUtility.HtmlEncode(vo.Subject)+"</a>";
			}
			else
				this.Page.Response.Redirect("/Login.aspx");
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
