/*
 * Admin list of the signed-in blog's picture categories, paged with an AspNetPager. On the first
 * request Page_Load sets the pager's record count and BindData loads one page of categories,
 * adding Edit and Remove link columns to each row; ChangePage moves the pager and rebinds. Users
 * without a Session "Blog" entry are sent to the login page.
 */
using System;
using System.Data;
using System.Web.UI;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Category;
using MelraTor.MyBlog.Core.Picture;
using Wuqi.Webdiyer;

namespace MelraTor.MyBlog.Blog.Admin.Picture.Category
{
	/// <summary>
	/// Admin：图片（添加/删除/修改/查看）分类
	/// </summary>
	public class Category : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataList categoryList;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected CategoryDAO cDAO = new CategoryDAO();
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (Session["Blog"]!=null) 
			{
				BlogVO BlogEntity = (BlogVO)Session["Blog"];

				if (!Page.IsPostBack) 
				{
					// RecordCount is taken from LoadCount only on the first request; ChangePage
					// does not recompute it.
					pager.RecordCount = cDAO.LoadCount(BlogEntity.BlogID, "p");

					BindData(BlogEntity.BlogID);
				}
			}
			else Page.Response.Redirect("/Login.aspx");
		}

		private void BindData(int BlogID) 
		{
			// The offset is PageSize*(CurrentPageIndex-1): with a page size of 10, page 1 reads
			// from row 0 and page 3 from row 20, 10 rows each.
			DataSet ds = cDAO.LoadList(BlogID, "p", pager.PageSize*(pager.CurrentPageIndex-1), pager.PageSize);

			ds.Tables[0].Columns.Add("Edit");
			ds.Tables[0].Columns.Add("Remove");

			for (int i=0; i<ds.Tables[0].Rows.Count; i++) 
			{
				ds.Tables[0].Rows[i]["Edit"] = "<a href=\"Edit.aspx?CategoryID=" + ds.Tables[0].Rows[i]["CategoryID"].ToString() + "\">修改</a>";
				// The Remove link carries Session["Key"], which Category/Remove.aspx compares with
				// its Key parameter before deleting.
				ds.Tables[0].Rows[i]["Remove"] = "<a href=\"Remove.aspx?CategoryID=" + ds.Tables[0].Rows[i]["CategoryID"].ToString() + "&Key=" + Session["Key"] + "\">删除</a>";
			}

			categoryList.DataSource = ds.Tables[0].DefaultView;
			categoryList.DataBind();

			pager.CustomInfoText = "共" + pager.PageCount.ToString() + "页，当前为第" + pager.CurrentPageIndex.ToString() + "页";
		}

		protected void ChangePage(Object src, PageChangedEventArgs e) 
		{
			// Sets the new index before BindData, since the offset is computed from
			// CurrentPageIndex.
			pager.CurrentPageIndex = e.NewPageIndex;

			BindData(((BlogVO)Session["Blog"]).BlogID);
		}

		#region Web Form 设计器生成的代码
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
