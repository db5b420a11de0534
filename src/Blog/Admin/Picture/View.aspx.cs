/*
 * Admin page showing one picture: the resized r_ copy in the Image control with the subject as
 * alternate text and label, and a link that opens the original o_ copy. Both URLs are built from
 * ImageWebPath, the session blog's ID and the picture's CategoryID; BindData adds the blog's
 * category links beside it. Only the first request loads data, and users without a Session "Blog"
 * entry go to the login page.
 */
using System;
using System.Web;
using System.Configuration;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Category;
using MelraTor.MyBlog.Core.Picture;

namespace MelraTor.MyBlog.Blog.Admin.Picture
{
	/// <summary>
	/// Admin：图片的查看
	/// </summary>
	public class View : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataList pictureCategory;
		protected PictureDAO pDAO = new PictureDAO();
		protected CategoryDAO cDAO = new CategoryDAO();
		protected System.Web.UI.WebControls.Image image;
		protected System.Web.UI.WebControls.Label subject;
		protected System.Web.UI.WebControls.HyperLink openButton;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (Session["Blog"]!=null) 
			{
				BlogVO BlogEntity = (BlogVO)Session["Blog"];

				if (!Page.IsPostBack) 
				{
					//接受PictureID参数
					int PictureID = Convert.ToInt32(Page.Request.QueryString["PictureID"]);

					PictureVO PictureEntity = pDAO.Load(PictureID);

					//设置显示图像和超级连接
					string imageSaveFolderSrc = ConfigurationSettings.AppSettings["ImageWebPath"].ToString() + BlogEntity.BlogID + "/" + PictureEntity.CategoryID + "/";

					// r_ is the mid-size copy sized by ImageResizeWidth when the picture was
					// saved.
					image.ImageUrl = imageSaveFolderSrc + "r_" + PictureEntity.ImageUrl;
					image.AlternateText = PictureEntity.Subject;
					subject.Text = PictureEntity.Subject;

					// The button opens the full original, saved unchanged as the o_ copy.
					openButton.NavigateUrl = imageSaveFolderSrc + "o_" + PictureEntity.ImageUrl;

					BindData(BlogEntity.BlogID);
				}
			}
			else Page.Response.Redirect("/Login.aspx");
		}

		private void BindData(int BlogID) 
		{
			DataSet ds = cDAO.LoadList(BlogID, "p");

			ds.Tables[0].Columns.Add("CategoryStr");

			for (int i=0; i<ds.Tables[0].Rows.Count; i++) 
			{
				// Each category links back to the gallery filtered by its ID; the name is
				// HTML-encoded because the column is emitted as markup.
				ds.Tables[0].Rows[i]["CategoryStr"] = "<a href=\"Picture.aspx?CategoryID=" + ds.Tables[0].Rows[i]["CategoryID"].ToString() + "\">" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[i]["Name"].ToString()) + "</a>";
			}

			pictureCategory.DataSource = ds.Tables[0].DefaultView;
			pictureCategory.DataBind();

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
