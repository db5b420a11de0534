/*
 * Lists the session blog's articles one pager page at a time, next to links for the blog's article
 * categories. The CategoryID query value is passed to the DAO to select articles. The first
 * request sets the pager's RecordCount from LoadCount and then binds. ChangePage stores the new
 * page index and rebinds with the same query value. Each article row gains its category name plus
 * view, edit and remove links. The remove link carries Session["Key"], which Remove.aspx compares
 * before deleting.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Article;
using MelraTor.MyBlog.Core.Category;

namespace MelraTor.MyBlog.Blog.Admin.Article
{
	/// <summary>
	/// Article 的摘要说明。
	/// </summary>
	public class Article : Page
	{
		protected DataList articleCategory;
		protected DataList articleList;
		
		protected ArticleDAO aDAO = new ArticleDAO();
		protected CategoryDAO cDAO = new CategoryDAO();
		
		protected AspNetPager pager;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["Blog"]!=null)
			{				
				BlogVO blog = (BlogVO)Session["Blog"];
				if(!Page.IsPostBack)
				{
					string cid = Page.Request.QueryString["CategoryID"];
					// 0 is passed on when the query has no CategoryID. A non-numeric value makes
					// Convert.ToInt32 throw.
					int categoryID=0;
					if(cid!=null)
						categoryID = Convert.ToInt32(cid);
					// RecordCount is set before BindData so the pager can work out PageCount for
					// the paging math and the info text.
					pager.RecordCount = aDAO.LoadCount(blog.BlogID,categoryID,"","");					
					BindData(blog.BlogID,categoryID);
				}
				
			}
			else
				Page.Response.Redirect("/Login.aspx");
		}
		
		private void BindData(int BlogID,int CategoryID)
		{
			DataSet ds = cDAO.LoadList(BlogID,"a");
			ds.Tables[0].Columns.Add("CategoryStr");
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				ds.Tables[0].Rows[i]["CategoryStr"]="<a href=\"Article.aspx?CategoryID="+ds.Tables[0].Rows[i]["CategoryID"].ToString()+"\">"+HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Name"].ToString())+"</a>";

			}
			articleCategory.DataSource = ds.Tables[0].DefaultView;
			articleCategory.DataBind();
			
			// The skip count comes from the 1-based page index. With PageSize 10 on page 3, 20
			// rows are skipped and up to 10 are taken.
			DataSet dsArticle = aDAO.LoadList(BlogID,CategoryID,pager.PageSize*(pager.CurrentPageIndex-1),
																	pager.PageSize,"","");
			dsArticle.Tables[0].Columns.Add("Category");
			dsArticle.Tables[0].Columns.Add("Info");
			dsArticle.Tables[0].Columns.Add("Edit");
			dsArticle.Tables[0].Columns.Add("Remove");
			for(int i=0;i<dsArticle.Tables[0].Rows.Count;i++)
			{
				// Looks up each row's category by ID, one cDAO.Load per article, and HTML-encodes
				// its name.
				dsArticle.Tables[0].Rows[i]["Category"]=
						HttpUtility.HtmlEncode(cDAO.Load(Convert.ToInt32(dsArticle.Tables[0].Rows[i]["CategoryID"])).Name);
				dsArticle.Tables[0].Rows[i]["Info"]="<a href=\"View.aspx?ArticleID="+dsArticle.Tables[0].Rows[i]["ArticleID"].ToString()+"\">浏览</a>";
				dsArticle.Tables[0].Rows[i]["Edit"]="<a href=\"Edit.aspx?ArticleID="+dsArticle.Tables[0].Rows[i]["ArticleID"].ToString()+"\">修改</a>";
				// The session Key travels in the link so that Remove.aspx can compare it with
				// Session["Key"].
				dsArticle.Tables[0].Rows[i]["Remove"]="<a href=\"Remove.aspx?ArticleID="+dsArticle.Tables[0].Rows[i]["ArticleID"].ToString()+"&Key="+Session["Key"]+"\">删除</a>";
			}
			articleList.DataSource = dsArticle.Tables[0].DefaultView;
			articleList.DataBind();
			// Shows the total page count and the current page number.
			pager.CustomInfoText="共"+pager.PageCount+"页，当前为第"+pager.CurrentPageIndex+"页";
		}
		
		protected void ChangePage(object src,PageChangedEventArgs e)
		{
			string cid = Page.Request.QueryString["CategoryID"];
			int categoryID=0;
			if(cid!=null)
				categoryID = Convert.ToInt32(cid);
			// Must run before BindData, which reads CurrentPageIndex to compute the offset.
			pager.CurrentPageIndex = e.NewPageIndex;
			BindData(((BlogVO)Session["Blog"]).BlogID,categoryID);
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
