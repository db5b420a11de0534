/*
 * Search results page. The query-string key drives a count that sets up the AspNetPager, then
 * loads a page of essays from EssayDAO and adds each row's blog username, HTML-encoded. Paging
 * posts back to ChangePage, which rebinds the requested page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace MelraTor.MyBlog.Main
{
	/// <summary>
	/// Result 的摘要说明。
	/// </summary>
	public class Result : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lbl_result;
		protected System.Web.UI.WebControls.DataList EssayList;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected MelraTor.MyBlog.Core.Essay.EssayDAO eDAO = new MelraTor.MyBlog.Core.Essay.EssayDAO();
		protected MelraTor.MyBlog.Core.Blog.BlogDAO bDAO = new MelraTor.MyBlog.Core.Blog.BlogDAO();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			string key = this.Page.Request.QueryString["key"];
			if(!this.Page.IsPostBack)
			{
				// RecordCount is set before BindData, so the pager's PageCount, shown in
				// CustomInfoText, reflects this search.
				pager.RecordCount	= eDAO.LoadCount(0,0,key,"");
				lbl_result.Text		= "共有" + pager.RecordCount + " 项查询结果。";
				BindData(key);
			}
		}

		private void BindData(string key)
		{
			// The offset treats CurrentPageIndex as 1-based: PageSize 10 on page 3 skips 20
			// records.
			DataSet ds	 = eDAO.LoadList(0,0,pager.PageSize * (pager.CurrentPageIndex - 1),pager.PageSize,key,"");
			ds.Tables[0].Columns.Add("Username");

			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
				ds.Tables[0].Rows[i]["Username"] = HttpUtility.HtmlEncode(bDAO.Load(Convert.ToInt32(ds.Tables[0].Rows[i]["BlogID"])).Username);

			EssayList.DataSource = ds.Tables[0].DefaultView;
			EssayList.DataBind();

			pager.CustomInfoText = "共" + pager.PageCount + "页，当前为第" + pager.CurrentPageIndex + "页";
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
		protected void ChangePage(Object src,Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// The key is read again from the query string, because the page keeps no copy of it.
			// The new index is set before BindData so the offset uses it.
			string key	 = this.Page.Request.QueryString["key"];
			pager.CurrentPageIndex = e.NewPageIndex;
			this.BindData(key);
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
