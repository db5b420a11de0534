/*
 * Deletes an essay category directly from a link, with no form. Page_Load redirects visitors
 * without a session to login and Role 0 users to /Admin/Blog.aspx. It deletes only when the
 * category belongs to the session's blog and the query's Key equals the session's Key, then
 * redirects to the success or error page.
 */
namespace MelraTor.MyBlog.Blog.Admin.Essay.Category
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using MelraTor.MyBlog.Core.Category;
	using MelraTor.MyBlog.Core.Blog;
	
	///	<summary>
	///		Remove 的摘要说明。
	///	</summary>
	public class Remove : Page
	{
		protected CategoryDAO cDAO = new CategoryDAO() ;
		
		private void Page_Load(object sender, EventArgs e)
		{
			if (Session["Blog"] != null) 
			{
				BlogVO blogVO = (BlogVO) Session["Blog"] ;
				
				if(blogVO.Role == 0)
				{
					this.Response.Redirect("/Admin/Blog.aspx") ;
				}
				else
				{
					int CategoryID = Convert.ToInt32(this.Request.QueryString["CategoryID"]) ;
					// Both conditions must hold. The Key is the one Category.aspx puts into each
					// delete link.
					if(cDAO.Load(CategoryID).BlogID != blogVO.BlogID || this.Request.QueryString["Key"] != (string)Session["Key"])
					{
						this.Response.Redirect("/Error.aspx?flag=delessaycategory") ;
						return ;
					}
					// Only a return from Delete above zero counts as success.
					int res = cDAO.Delete(CategoryID) ;
					
					if (res > 0)
					this.Response.Redirect("/Success.aspx?flag=delessaycategory")	;
					else
					this.Response.Redirect("/Error.aspx?flag=delessaycategory")	;
				}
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
