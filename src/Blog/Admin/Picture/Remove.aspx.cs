/*
 * Deletes one picture named by the PictureID query parameter: its three image files first, then
 * its database record, ending with a redirect to the success or error page. Blogs with Role 0 are
 * sent to /Admin/Blog.aspx, and the delete goes ahead only when the picture belongs to the
 * session's blog and the Key parameter equals Session["Key"], which Picture.aspx puts into its
 * Remove links.
 */
using System;
using System.Configuration;
using System.IO;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Picture;

namespace MelraTor.MyBlog.Blog.Admin.Picture
{
	/// <summary>
	/// Admin：图片的删除
	/// </summary>
	public class Remove : System.Web.UI.Page
	{
		protected PictureDAO pDAO = new PictureDAO();
	
		private void Page_Load(object sender, System.EventArgs e)
		{		
			if (Session["Blog"]!=null) 
			{
				BlogVO BlogEntity = (BlogVO)Session["Blog"];

				if (BlogEntity.Role==0) Page.Response.Redirect("/Admin/Blog.aspx");
				else 
				{
					int PictureID = Convert.ToInt32(Page.Request.QueryString["PictureID"]);

					PictureVO PictureEntity = pDAO.Load(PictureID);
					if (PictureEntity.BlogID != BlogEntity.BlogID || Page.Request.QueryString["Key"] != (string)Session["Key"]) 
					{
						Page.Response.Redirect("/Error.aspx?flag=delpicture");
						return;
					}

					//图像路径
					string imageSaveFolder = Server.MapPath("/") + ConfigurationSettings.AppSettings["ImageSavePath"].ToString() + BlogEntity.BlogID + "\\" + PictureEntity.CategoryID + "\\";

					//删除原始图片
					File.Delete(imageSaveFolder + "o_" + PictureEntity.ImageUrl);
					// The thumbnail and resized copies are removed the same way; File.Delete
					// raises no error when a file is already absent.
					File.Delete(imageSaveFolder + "t_" + PictureEntity.ImageUrl);
					File.Delete(imageSaveFolder + "r_" + PictureEntity.ImageUrl);

					//删除数据库表
					int back = pDAO.Delete(PictureID);

					// Only a return value above 0 counts as success.
					if (back > 0) Page.Response.Redirect("/Success.aspx?flag=delpicture");
					else Page.Response.Redirect("/Error.aspx?flag=delpicture");
				}
			}
			else Page.Response.Redirect("/Login.aspx");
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
