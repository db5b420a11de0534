/*
 * Shows one picture from a blog gallery, using BlogID and PictureID from the query. The picture's
 * folder is built from the ImageWebPath app setting plus the blog and category IDs. The page
 * displays the "r_"-prefixed file and links to the "o_"-prefixed file in the same folder.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using MelraTor.MyBlog.Core.Picture;

namespace MelraTor.MyBlog.Blog
{
	/// <summary>
	/// View2 的摘要说明。
	/// </summary>
	public class View2 : System.Web.UI.Page
	{
		
		protected System.Web.UI.WebControls.Literal subject;
		protected System.Web.UI.WebControls.Image GalleryImage;
		protected System.Web.UI.WebControls.HyperLink ReturnUrl;
		protected System.Web.UI.WebControls.HyperLink OriginalImage;
		protected PictureDAO pDAO = new PictureDAO();

		private void Page_Load(object sender, System.EventArgs e)
		{
			int BlogID = Convert.ToInt32(this.Page.Request.QueryString["BlogID"]);
			int PictureID = Convert.ToInt32(this.Page.Request.QueryString["PictureID"]);
			PictureVO vo = pDAO.Load(PictureID);
			// With the setting "/img/", BlogID 3 and CategoryID 7, this gives "/img/3/7/". If the
			// setting is missing, ToString throws NullReferenceException.
			string WebPath = ConfigurationSettings.AppSettings["ImageWebPath"].ToString()
				+BlogID+"/"+vo.CategoryID+"/";
			// For a stored ImageUrl of "p.jpg", the page shows "/img/3/7/r_p.jpg" and links to
			// "/img/3/7/o_p.jpg".
			GalleryImage.ImageUrl = WebPath+"r_"+vo.ImageUrl;
			GalleryImage.AlternateText = vo.Subject;
			subject.Text = vo.Subject;
			OriginalImage.NavigateUrl = WebPath+"o_"+vo.ImageUrl;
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
