/*
 * Paged admin list of the logged-in blog's essays, optionally filtered by the CategoryID query
 * value, with a sidebar of category links. On the first request Page_Load sets the pager's total
 * from EssayDAO.LoadCount and calls BindData. BindData rebuilds the sidebar, fetches the current
 * page of essays, and adds category-name, view, edit and delete columns to each row. ChangePage
 * reads the same filter again, moves the pager and binds once more.
 */
namespace MelraTor.MyBlog.Blog.Admin.Essay
{
	using System;
	using System.Data ;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using MelraTor.MyBlog.Core.Essay;
	using MelraTor.MyBlog.Core.Category;
	using MelraTor.MyBlog.Core.Blog;
	using Wuqi.Webdiyer;
	
	///	<summary>
	///		Essay 的摘要说明。
	///	</summary>
	public class Essay : Page
	{
		protected DataList essayCategory ;
		protected DataList essayList;
		protected AspNetPager pager ;
		protected EssayDAO eDAO = new EssayDAO() ;
		protected CategoryDAO cDAO = new CategoryDAO() ;
		
		private void Page_Load(object sender, EventArgs e)
		{
			if (Session["Blog"] != null) 
			{
				BlogVO blogVO = (BlogVO) Session["Blog"] ;

				if(!this.IsPostBack)
				{
					// A missing CategoryID leaves the filter at 0, which is passed unchanged to
					// LoadCount and LoadList.
					string CategoryIDStr = this.Request.QueryString["CategoryID"] ;
					int CategoryID = 0 ;
					if(CategoryIDStr != null)
					{
						CategoryID = Convert.ToInt32(CategoryIDStr) ;
					}
					
					// The total must be set before BindData so that PageCount in the info text is
					// correct.
					this.pager.RecordCount = this.eDAO.LoadCount(blogVO.BlogID,CategoryID,"","") ;

					this.BindData(blogVO.BlogID,CategoryID);
				}
			} 
			else 
			{
				this.Response.Redirect("/Login.aspx") ;
			}
		}
		
		private void BindData(int BlogID,int CategoryID)
		{
			DataSet ds = cDAO.LoadList(BlogID,"e") ;
			ds.Tables[0].Columns.Add("CategoryStr") ;
			for(int i = 0 ; i < ds.Tables[0].Rows.Count ; i++)
			{
				ds.Tables[0].Rows[i]["CategoryStr"] = 
								"<a href=\"Essay.aspx?CategoryID=" + ds.Tables[0].Rows[i]["CategoryID"].ToString() + "\">" +
								HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Name"].ToString()) + "</a>" ;
			}
			this.essayCategory.DataSource = ds.Tables[0].DefaultView ;
			this.essayCategory.DataBind() ;
			
			
			
			// The offset is PageSize × (CurrentPageIndex − 1); for example, PageSize 10 on page 2
			// skips 10 rows. The filter matches the one used for the total.
			DataSet ds2 = this.eDAO.LoadList(BlogID,CategoryID,this.pager.PageSize*(this.pager.CurrentPageIndex - 1),this.pager.PageSize,"","") ;
			ds2.Tables[0].Columns.Add("Category") ;
			ds2.Tables[0].Columns.Add("Info");
			ds2.Tables[0].Columns.Add("Edit") ;
			ds2.Tables[0].Columns.Add("Remove") ;
				
			for(int i = 0 ; i < ds2.Tables[0].Rows.Count ; i++)
			{
				// Each row loads its category separately, so a page of 10 essays means 10 calls to
				// cDAO.Load. The name is HTML-encoded before display.
				ds2.Tables[0].Rows[i]["Category"] = HttpUtility.HtmlEncode(cDAO.Load(Convert.ToInt32(ds2.Tables[0].Rows[i]["CategoryID"])).Name);
				ds2.Tables[0].Rows[i]["Info"] = "<a href=\"View.aspx?EssayID=" + ds2.Tables[0].Rows[i]["EssayID"].ToString() + "\">浏览</a>" ;
				ds2.Tables[0].Rows[i]["Edit"] = "<a href=\"Edit.aspx?EssayID=" + ds2.Tables[0].Rows[i]["EssayID"].ToString() + "\">修改</a>" ;
				// The session's Key travels in the delete link; Remove.aspx compares it with the
				// session before deleting.
				ds2.Tables[0].Rows[i]["Remove"] = "<a href=\"Remove.aspx?EssayID=" + ds2.Tables[0].Rows[i]["EssayID"].ToString() + "&Key=" + Session["Key"] + "\">删除</a>" ;
			}
			this.essayList.DataSource = ds2.Tables[0].DefaultView ;
			this.essayList.DataBind() ;
			
			this.pager.CustomInfoText = "共" + this.pager.PageCount.ToString() + "页，当前为第" + this.pager.CurrentPageIndex.ToString() +"页";
		}

		protected void ChangePage(Object src,PageChangedEventArgs e) 
		{
			// The filter is read again from the query string, so paging stays within the same
			// category, with the same 0 default as Page_Load.
			string CategoryIDStr = this.Request.QueryString["CategoryID"] ;
			int CategoryID = 0 ;
			if(CategoryIDStr != null)
			{
				CategoryID = Convert.ToInt32(CategoryIDStr) ;
			}
			
			this.pager.CurrentPageIndex = e.NewPageIndex ;
			this.BindData(((BlogVO) Session["Blog"]).BlogID,CategoryID);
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
