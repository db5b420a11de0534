/*
 * Shows one photo category of a blog as a paged thumbnail list. Page_Load sets the blog title and
 * category heading on every request, and on first load sets the pager's record count and binds
 * page one. ChangePage moves the pager and rebinds. BindData rewrites each picture row for
 * display: it builds a thumbnail path, repoints ImageUrl at the picture's view page and shortens
 * long subjects.
 */
namespace MelraTor.MyBlog.Blog{
	using System;
	using System.Configuration;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Core.Category;
	using Core.Picture;
	using Core.Blog;
	using Wuqi.Webdiyer;

	/// <summary>
	/// Photo 的摘要说明。
	/// </summary>
	public class Photo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Literal pageTitle;
		protected System.Web.UI.WebControls.Label title;
		protected System.Web.UI.WebControls.DataList pictureList;
		protected CategoryDAO cDAO = new CategoryDAO();
		protected PictureDAO pDAO = new PictureDAO();
		protected BlogDAO bDAO = new BlogDAO();
		protected Wuqi.Webdiyer.AspNetPager pager;

		private void Page_Load(object sender, System.EventArgs e)
		{
			int BlogID = Convert.ToInt32(this.Page.Request.QueryString["BlogID"]);
			// A missing CategoryID converts to 0 and is still passed to cDAO.Load and the picture
			// queries.
			int CategoryID = Convert.ToInt32(this.Page.Request.QueryString["CategoryID"]);
			BlogVO blogVO = bDAO.Load(BlogID);
			if(blogVO.Subject==null||blogVO.Subject=="")blogVO.Subject=blogVO.Name;
			pageTitle.Text = HttpUtility.HtmlEncode(blogVO.Subject);
			CategoryVO categoryVO = cDAO.Load(CategoryID);
			// Name and description are encoded separately so the br between them renders as a line
			// break.
			title.Text = HttpUtility.HtmlEncode(categoryVO.Name)+"<br>"+HttpUtility.HtmlEncode(categoryVO.Description);
			if(!this.Page.IsPostBack)
			{
				this.pager.RecordCount = this.pDAO.LoadCount(BlogID,CategoryID);
				BindData(BlogID,CategoryID);
			}
		}

		private void BindData(int BlogID,int CategoryID)
		{
			//绑定数据
			DataSet dSet = pDAO.LoadList(BlogID,CategoryID,pager.PageSize*(pager.CurrentPageIndex-1),pager.PageSize);
			dSet.Tables[0].Columns.Add("Image");
			for(int i=0;i<dSet.Tables[0].Rows.Count;i++)
			{
				// The image folder is the ImageWebPath setting followed by the row's BlogID, a
				// slash and its CategoryID, e.g. the setting plus "7/3". A missing setting makes
				// ToString throw.
				string imgpath = ConfigurationSettings.AppSettings["ImageWebPath"].ToString()+dSet.Tables[0].Rows[i]["BlogID"].ToString()+"/"+dSet.Tables[0].Rows[i]["CategoryID"].ToString();
				// The thumbnail is the stored file name prefixed with "t_" inside that folder.
				// This must run before the next line overwrites ImageUrl.
				dSet.Tables[0].Rows[i]["Image"] = imgpath+"/t_"+dSet.Tables[0].Rows[i]["ImageUrl"].ToString();
				// From here on, ImageUrl holds a View2.aspx link for the picture instead of the
				// file name.
				dSet.Tables[0].Rows[i]["ImageUrl"] = "View2.aspx?PictureID="+dSet.Tables[0].Rows[i]["PictureID"].ToString()+"&BlogID="+BlogID;
				// Subjects longer than 8 characters keep the first 8 plus an ellipsis, so a
				// 10-character subject shows 8 characters and "…".
				if(dSet.Tables[0].Rows[i]["Subject"].ToString().Length>8)
					dSet.Tables[0].Rows[i]["Subject"] = dSet.Tables[0].Rows[i]["Subject"].ToString().Substring(0,8)+"…";
			}
			pictureList.DataSource = dSet.Tables[0].DefaultView;
			pictureList.DataBind();
			// Built after the page index is set, so the caption names the total pages and the page
			// just shown.
			pager.CustomInfoText = "共"+pager.PageCount.ToString()+"页，当前为第"+pager.CurrentPageIndex.ToString()+"页";	
		}

		protected void ChangePage(Object src, Wuqi.Webdiyer.PageChangedEventArgs e) 
		{
			int BlogID = Convert.ToInt32(this.Page.Request.QueryString["BlogID"]);
			int CategoryID = Convert.ToInt32(this.Page.Request.QueryString["CategoryID"]);
			// Set CurrentPageIndex to the page the user selected. 
			pager.CurrentPageIndex = e.NewPageIndex;
			// Rebind data.
			BindData(BlogID,CategoryID);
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
