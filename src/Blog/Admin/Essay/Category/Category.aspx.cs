/*
 * Paged list of the logged-in blog's essay categories, each row with an edit link and a delete
 * link. On the first request Page_Load sets the pager's record total from LoadCount and binds the
 * current page. ChangePage moves the pager to the requested index and binds again. BindData
 * fetches only the rows for the pager's current page and adds the two link columns.
 */
namespace MelraTor.MyBlog.Blog.Admin.Essay.Category
{
	using System;
	using System.Data ;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using MelraTor.MyBlog.Core.Category;
	using MelraTor.MyBlog.Core.Blog;
	using Wuqi.Webdiyer;
	
	///	<summary>
	///		Category 的摘要说明。
	///	</summary>
	public class Category : Page
	{
		protected DataList categoryList;
		protected AspNetPager pager ;
		protected CategoryDAO cDAO = new CategoryDAO() ;
		
		
		private void Page_Load(object sender, EventArgs e)
		{
			if (Session["Blog"] != null) 
			{
                BlogVO blogVO = (BlogVO) Session["Blog"] ;

				if(!this.IsPostBack)
				{
					// RecordCount must be set before BindData runs, because the info text there
					// reads PageCount, which the pager derives from the record total.
					this.pager.RecordCount = this.cDAO.LoadCount(blogVO.BlogID,"e") ;
					
					this.BindData(blogVO.BlogID);
				}
			} 
			else 
			{
				this.Response.Redirect("/Login.aspx") ;
			}
		}
		
		private void BindData(int BlogID)
		{
			// CurrentPageIndex starts at 1, so the offset is PageSize × (index − 1). For example,
			// PageSize 10 on page 3 skips 20 rows and takes 10.
			DataSet ds = this.cDAO.LoadList(BlogID,"e",this.pager.PageSize*(this.pager.CurrentPageIndex - 1),this.pager.PageSize) ;
			ds.Tables[0].Columns.Add("Edit") ;
			ds.Tables[0].Columns.Add("Remove") ;
				
			for(int i = 0 ; i < ds.Tables[0].Rows.Count ; i++)
			{
				ds.Tables[0].Rows[i]["Edit"] = "<a href=\"Edit.aspx?CategoryID=" + ds.Tables[0].Rows[i]["CategoryID"].ToString() + "\">修改</a>" ;
				// The session's Key goes into each delete link. Remove.aspx deletes only when the
				// Key in the query equals the one in the session.
				ds.Tables[0].Rows[i]["Remove"] = "<a href=\"Remove.aspx?CategoryID=" + ds.Tables[0].Rows[i]["CategoryID"].ToString() + "&Key=" + Session["Key"] + "\">删除</a>" ;
			}
			this.categoryList.DataSource = ds.Tables[0].DefaultView ;
			this.categoryList.DataBind() ;
			
			// The info text shows the total page count and the current page number.
			this.pager.CustomInfoText = "共" + this.pager.PageCount.ToString() + "页，当前为第" + this.pager.CurrentPageIndex.ToString() +"页";
		}

		protected void ChangePage(Object src,PageChangedEventArgs e) 
		{
			this.pager.CurrentPageIndex = e.NewPageIndex ;
			this.BindData(((BlogVO) Session["Blog"]).BlogID);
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
