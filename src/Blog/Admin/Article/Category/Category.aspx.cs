/*
 * Pages through the session blog's article categories (kind "a") and adds edit and remove links to
 * each row. The first request sets the pager's RecordCount from LoadCount and binds. ChangePage
 * stores the new index and rebinds. Both paths go through BindData, which computes the DAO offset
 * from the pager.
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
using MelraTor.MyBlog.Core.Category;

namespace MelraTor.MyBlog.Blog.Admin.Article.Category
{
	/// <summary>
	/// Category 的摘要说明。
	/// </summary>
	public class Category : Page
	{
		protected DataList categoryList;
 
		protected CategoryDAO cDAO = new CategoryDAO();
		
		protected AspNetPager pager;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["Blog"]!=null)
			{
				BlogVO blog = (BlogVO)Session["Blog"];
				if(!Page.IsPostBack)
				{
					// RecordCount is set before the first bind so that PageCount is correct in the
					// info text.
					pager.RecordCount = cDAO.LoadCount(blog.BlogID,"a");
					BindData(blog.BlogID);
				}
				
			}
			else
				Page.Response.Redirect("/Login.aspx");
		}
		private void BindData(int BlogID)
		{
			// Offset example: with PageSize 15 on page 2, 15 rows are skipped and the next 15 are
			// loaded.
			DataSet ds = cDAO.LoadList(BlogID,"a",pager.PageSize*(pager.CurrentPageIndex-1),
										pager.PageSize);
			ds.Tables[0].Columns.Add("Edit");
			ds.Tables[0].Columns.Add("Remove");
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				ds.Tables[0].Rows[i]["Edit"]="<a href=\"Edit.aspx?CategoryID="+ds.Tables[0].Rows[i]["CategoryID"].ToString()+"\">修改</a>";
				// Category/Remove.aspx deletes only when this Key matches Session["Key"] and the
				// category belongs to the session blog.
				ds.Tables[0].Rows[i]["Remove"]="<a href=\"Remove.aspx?CategoryID="+ds.Tables[0].Rows[i]["CategoryID"].ToString()+"&Key="+Session["Key"]+"\">删除</a>";
			}
			categoryList.DataSource = ds.Tables[0].DefaultView;
			categoryList.DataBind();
			pager.CustomInfoText="共"+pager.PageCount+"页，当前为第"+pager.CurrentPageIndex+"页";	
		}
		
		protected void ChangePage(object src,PageChangedEventArgs e)
		{
			// Set before BindData, which reads it for the offset.
			pager.CurrentPageIndex = e.NewPageIndex;
			BindData(((BlogVO)Session["Blog"]).BlogID);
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
