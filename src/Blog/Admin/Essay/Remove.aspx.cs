/*
 * Deletes an essay directly from a link. Page_Load redirects visitors without a "Blog" session
 * entry to login. It deletes only when the essay belongs to the session's blog and the query's Key
 * equals the session's Key, then redirects to the success or error page depending on Delete's
 * result.
 */
namespace MelraTor.MyBlog.Blog.Admin.Essay
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using MelraTor.MyBlog.Core.Essay;
	using MelraTor.MyBlog.Core.Blog;
	
	///	<summary>
	///		Remove 的摘要说明。
	///	</summary>
	public class Remove : Page
	{
		protected EssayDAO eDAO = new EssayDAO() ;
		
		private void Page_Load(object sender, EventArgs e)
		{
			if (Session["Blog"] != null) 
			{
				BlogVO blogVO = (BlogVO) Session["Blog"] ;
				
				int EssayID = Convert.ToInt32(this.Request.QueryString["EssayID"]) ;
				// Both the ownership check and the Key match must pass. The Key is the one
				// Essay.aspx writes into each delete link.
				if(this.eDAO.Load(EssayID).BlogID != blogVO.BlogID || this.Request.QueryString["Key"] != (string)Session["Key"])
				{
					this.Response.Redirect("/Error.aspx?flag=delessay") ;
					return ;
				}
				// Only a return above zero counts as success.
				int res = this.eDAO.Delete(EssayID) ;
				
				if (res > 0)
				this.Response.Redirect("/Success.aspx?flag=delessay")	;
				else
				this.Response.Redirect("/Error.aspx?flag=delessay")	;
			} 
			else 
			{
				this.Response.Redirect("/Login.aspx") ;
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
