/*
 * Deletes the article named by ArticleID, directly from a GET request in Page_Load. A session blog
 * whose Role is 0 is redirected to /Admin/Blog.aspx. Otherwise Delete runs only when the article
 * belongs to the session blog and the query's Key equals Session["Key"], which Article.aspx
 * appends to each remove link. A positive return leads to the success page.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Article;

namespace MelraTor.MyBlog.Blog.Admin.Article
{
	/// <summary>
	/// Remove 的摘要说明。
	/// </summary>
	public class Remove : Page
	{
		protected ArticleDAO aDAO = new ArticleDAO();
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["Blog"]!=null)
			{
				BlogVO blog = (BlogVO)Session["Blog"];
				if(blog.Role==0)
				{
					Page.Response.Redirect("/Admin/Blog.aspx");
				}
				else
				{
					// Convert.ToInt32 gives 0 for a missing ArticleID and throws for non-numeric
					// text.
					int articleID = Convert.ToInt32(Page.Request.QueryString["ArticleID"]);
					ArticleVO avo = aDAO.Load(articleID);
					// Either failed condition redirects to the error page before anything is
					// deleted.
					if(avo.BlogID!=blog.BlogID || Page.Request.QueryString["Key"] != (string)Session["Key"])
					{
						Page.Response.Redirect("/Error.aspx?flag=delarticle");
						return;
					}
				
					int back = aDAO.Delete(articleID);
				
					if(back>0)
						Page.Response.Redirect("/Success.aspx?flag=delarticle");
					else
						Page.Response.Redirect("/Error.aspx?flag=delarticle");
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
