/*
 * Sends each request to a page chosen from the session. Without a "Blog" entry the visitor goes to
 * the login page; otherwise the stored BlogVO's Role picks where they go.
 */
namespace MelraTor.MyBlog.Blog.Admin{
	using System;
	using Core.Blog;

	/// <summary>
	/// _Default 的摘要说明。
	/// </summary>
	public class _Default : System.Web.UI.Page
	{
		protected BlogDAO bDAO = new BlogDAO();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["Blog"]!=null)
			{
				BlogVO blogVO = (BlogVO)Session["Blog"];
				// Role 0 goes to the absolute admin blog page. Any other role goes to the essay
				// page, which is resolved relative to this page's folder.
				if(blogVO.Role==0)
					this.Page.Response.Redirect("/Admin/Blog.aspx");
				else
					this.Page.Response.Redirect("Essay/Essay.aspx");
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
