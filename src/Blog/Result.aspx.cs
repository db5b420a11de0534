/*
 * Shows paged search results for a keyword within one blog. Page_Load sets the title and, on first
 * load, counts matches for the key from the query string, writes a heading with the encoded key
 * and the count, and binds page one. ChangePage rereads the key and rebinds the page the pager
 * selected. Category and time are passed as 0 and empty, so only the key narrows the essays.
 */
namespace MelraTor.MyBlog.Blog{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Core.Blog;
	using Core.Category;
	using Core.Essay;
	using Core.Picture;
	using Core.Href;
	using Wuqi.Webdiyer;

	/// <summary>
	/// Result 的摘要说明。
	/// </summary>
	public class Result : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label title;
		protected System.Web.UI.WebControls.DataList EssayList;
		protected EssayDAO eDAO = new EssayDAO();
		protected BlogDAO bDAO = new BlogDAO();
		protected System.Web.UI.WebControls.Literal pageTitle;
		protected Wuqi.Webdiyer.AspNetPager pager;


		private void Page_Load(object sender, System.EventArgs e)
		{
			int BlogID = Convert.ToInt32(this.Page.Request.QueryString["BlogID"]);
			BlogVO blogVO = bDAO.Load(BlogID);
			if(blogVO.Subject==null||blogVO.Subject=="")blogVO.Subject=blogVO.Name;
			pageTitle.Text = HttpUtility.HtmlEncode(blogVO.Subject);
			string key = this.Page.Request.QueryString["key"];
			if(!this.Page.IsPostBack)
			{
				// The count must be set before the heading, which reports pager.RecordCount as the
				// number of results.
				this.pager.RecordCount = this.eDAO.LoadCount(BlogID,0,key,"");
				// Only the key is encoded; the surrounding div and font tags are meant to render
				// as markup.
				title.Text = "搜索结果<div style=\"font-size:14px;font-weight:normal;line-height:150%\">&nbsp;查询关键词：<font color=\"red\">"+HttpUtility.HtmlEncode(key)+"</font>&nbsp;共有"+pager.RecordCount+" 项查询结果。</div>";
				BindData(BlogID,key);
			}
		}

		private void BindData(int BlogID,string key)
		{
			//绑定数据
			DataSet dSet = eDAO.LoadList(BlogID,0,pager.PageSize*(pager.CurrentPageIndex-1),pager.PageSize,key,"");
			dSet.Tables[0].Columns.Add("Username");
			for(int i=0;i<dSet.Tables[0].Rows.Count;i++)
			{
				// The owner is reloaded for each row, and every row gets the same encoded
				// Username.
				dSet.Tables[0].Rows[i]["Username"] = HttpUtility.HtmlEncode(bDAO.Load(BlogID).Username);
			}
			EssayList.DataSource = dSet.Tables[0].DefaultView;
			EssayList.DataBind();
			pager.CustomInfoText = "共"+pager.PageCount.ToString()+"页，当前为第"+pager.CurrentPageIndex.ToString()+"页";	
		}

		protected void ChangePage(Object src, Wuqi.Webdiyer.PageChangedEventArgs e) 
		{
			int BlogID = Convert.ToInt32(this.Page.Request.QueryString["BlogID"]);
			// The key is reread from the query string on each page change, so it must stay in the
			// URL across postbacks.
			string key = this.Page.Request.QueryString["key"];
			// Set CurrentPageIndex to the page the user selected. 
			pager.CurrentPageIndex = e.NewPageIndex;
			// Rebind data.
			BindData(BlogID,key);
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
