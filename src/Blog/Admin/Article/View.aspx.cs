/*
 * Shows one article in the admin area with a sidebar of category links. Page_Load sends visitors
 * without a "Blog" session entry to the login page. On the first request it loads the article
 * named by the ArticleID query value, copies its subject and content into the controls, and then
 * calls BindData to build the category links.
 */
namespace MelraTor.MyBlog.Blog.Admin.Article 
{
	using System;
	using System.Data ;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using MelraTor.MyBlog.Core.Article;
	using MelraTor.MyBlog.Core.Category;
	using MelraTor.MyBlog.Core.Blog;
	
	///	<summary>
	///		View 的摘要说明。
	///	</summary>
	public class View : Page
	{
		protected DataList articleCategory ;
		protected Literal title;
		protected Label subject;
		protected ArticleDAO aDAO = new ArticleDAO() ;
		protected CategoryDAO cDAO = new CategoryDAO() ;
		protected Label content;
		
		private void Page_Load(object sender, EventArgs e)
		{
			if (Session["Blog"] != null) 
			{
				BlogVO blogVO = (BlogVO) Session["Blog"] ;
				if(!this.IsPostBack)
				{
					// Convert.ToInt32 turns a missing ArticleID into 0 and throws FormatException
					// on non-numeric text; what Load returns for such an ID is up to ArticleDAO.
					int ArticleID = Convert.ToInt32(this.Request.QueryString["ArticleID"]) ;
					ArticleVO articleVO = aDAO.Load(ArticleID) ;
					
					this.title.Text = articleVO.Subject ;
					this.subject.Text = articleVO.Subject ;
					// A Label writes its Text unencoded, so HTML stored in the article body
					// renders as markup.
					this.content.Text = articleVO.Content ;
					
					this.BindData(blogVO.BlogID,articleVO.CategoryID) ;
				}
			} 
			else 
			{
				this.Response.Redirect("/Login.aspx") ;
			}
		}
		
		private void BindData(int BlogID,int CategoryID)
		{
			DataSet ds = cDAO.LoadList(BlogID,"a") ;
			// Each row gets its link markup in an added column that the DataList displays. The
			// category name is HTML-encoded so that characters such as < show as text.
			ds.Tables[0].Columns.Add("CategoryStr") ;
			for(int i = 0 ; i < ds.Tables[0].Rows.Count ; i++)
			{
				ds.Tables[0].Rows[i]["CategoryStr"] = 
								"<a href=\"Article.aspx?CategoryID=" + ds.Tables[0].Rows[i]["CategoryID"].ToString() + "\">" +
								HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Name"].ToString()) + "</a>" ;
			}
			this.articleCategory.DataSource = ds.Tables[0].DefaultView ;
			this.articleCategory.DataBind() ;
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
