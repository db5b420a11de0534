/*
 * Admin gallery of the signed-in blog's pictures, optionally limited to one category by the
 * CategoryID query parameter. BindData first lists the blog's picture categories as links back to
 * this page, then loads one pager page of pictures and rewrites each row for display: thumbnail
 * path, link to View.aspx, shortened subject, and Edit and Remove links. Page_Load sets the
 * pager's record count on the first request and ChangePage rebinds with the same category when the
 * page changes.
 */
using System;
using System.Web;
using System.Configuration;
using System.Data;
using System.Web.UI;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Category;
using MelraTor.MyBlog.Core.Picture;
using Wuqi.Webdiyer;

namespace MelraTor.MyBlog.Blog.Admin.Picture
{
	/// <summary>
	/// Admin：图片（添加/删除/修改/查看）
	/// </summary>
	public class Picture : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataList pictureCategory;
		protected CategoryDAO cDAO = new CategoryDAO();
		protected PictureDAO pDAO = new PictureDAO();
		protected System.Web.UI.WebControls.DataList pictureList;
		protected Wuqi.Webdiyer.AspNetPager pager;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (Session["Blog"]!=null) 
			{
				BlogVO BlogEntity = (BlogVO)Session["Blog"];
				
				if (!Page.IsPostBack) 
				{
					//接受类别参数
					string CategoryIDStr = Page.Request.QueryString["CategoryID"];
					// CategoryID stays 0 when the parameter is absent and is passed as is to
					// LoadCount and LoadList.
					int CategoryID = 0;
					if (CategoryIDStr!=null) CategoryID = Convert.ToInt32(CategoryIDStr);

					pager.RecordCount = pDAO.LoadCount(BlogEntity.BlogID, CategoryID);

					BindData(BlogEntity.BlogID, CategoryID);
				}
			}
			else Page.Response.Redirect("/Login.aspx");
		}

		private void BindData(int BlogID, int CategoryID) 
		{
			//制作图片分类列队
			DataSet ds = cDAO.LoadList(BlogID, "p");

			ds.Tables[0].Columns.Add("CategoryStr");

			for (int i=0; i<ds.Tables[0].Rows.Count; i++) 
			{
				ds.Tables[0].Rows[i]["CategoryStr"] = "<a href=\"Picture.aspx?CategoryID=" + ds.Tables[0].Rows[i]["CategoryID"].ToString() + "\">" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Name"].ToString()) + "</a>";
			}

			pictureCategory.DataSource = ds.Tables[0].DefaultView;
			pictureCategory.DataBind();

			//显示图片列队
			DataSet ds2 = pDAO.LoadList(BlogID, CategoryID, pager.PageSize*(pager.CurrentPageIndex-1), pager.PageSize);

			// These columns are filled per row below; the rows come from the offset
			// PageSize*(CurrentPageIndex-1), e.g. page 2 of 12 starts at row 12.
			ds2.Tables[0].Columns.Add("Image");
			ds2.Tables[0].Columns.Add("Edit");
			ds2.Tables[0].Columns.Add("Remove");

			for (int i=0; i<ds2.Tables[0].Rows.Count; i++) 
			{
				// The thumbnail URL is ImageWebPath + BlogID + "/" + CategoryID + "/t_" +
				// ImageUrl, matching the t_ copy written by Add.aspx and Edit.aspx.
				string imageSaveFolderSrc = ConfigurationSettings.AppSettings["ImageWebPath"].ToString() + ds2.Tables[0].Rows[i]["BlogID"].ToString() + "/" + ds2.Tables[0].Rows[i]["CategoryID"].ToString();
				ds2.Tables[0].Rows[i]["Image"] = imageSaveFolderSrc + "/t_" + ds2.Tables[0].Rows[i]["ImageUrl"].ToString();
				// ImageUrl is overwritten with the View.aspx link only after the thumbnail path
				// was built from its old value; swapping these lines would break the thumbnail.
				ds2.Tables[0].Rows[i]["ImageUrl"] = "View.aspx?PictureID=" + ds2.Tables[0].Rows[i]["PictureID"].ToString();

				// Subjects over 8 characters are cut to the first 8 plus "…", so a 12-character
				// subject shows as 9 characters.
				if (ds2.Tables[0].Rows[i]["Subject"].ToString().Length>8) ds2.Tables[0].Rows[i]["Subject"] = ds2.Tables[0].Rows[i]["Subject"].ToString().Substring(0, 8) + "…";

				ds2.Tables[0].Rows[i]["Edit"] = "<a href=\"Edit.aspx?PictureID=" + ds2.Tables[0].Rows[i]["PictureID"].ToString() + "\">修改</a>";
				// The Remove link carries Session["Key"], which Remove.aspx checks against its Key
				// parameter.
				ds2.Tables[0].Rows[i]["Remove"] = "<a href=\"Remove.aspx?PictureID=" + ds2.Tables[0].Rows[i]["PictureID"].ToString() + "&Key=" + Session["Key"] + "\">删除</a>";
			}

			pictureList.DataSource = ds2.Tables[0].DefaultView;
			pictureList.DataBind();

			pager.CustomInfoText = "共" + pager.PageCount.ToString() + "页，当前为第" + pager.CurrentPageIndex.ToString() + "页";
		}

		protected void ChangePage(Object src, PageChangedEventArgs e) 
		{
			// CategoryID is read again from the query string so the new page stays within the same
			// category.
			string CategoryIDStr = Page.Request.QueryString["CategoryID"];
			int CategoryID = 0;
			if (CategoryIDStr!=null) CategoryID = Convert.ToInt32(CategoryIDStr);

			pager.CurrentPageIndex = e.NewPageIndex;

			BindData(((BlogVO)Session["Blog"]).BlogID, CategoryID);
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
