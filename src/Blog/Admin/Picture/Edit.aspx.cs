/*
 * Admin form that changes a picture's subject and, optionally, replaces its image file. On the
 * first request Page_Load fills the subject and BindData lists the blog's picture categories,
 * selects the picture's own one and locks the drop-down. On the edit button the picture is loaded
 * and checked against the session's blog; if a new .jpg, .gif or .png is uploaded, three copies
 * are written under a new timestamp name and the old three files are deleted before the record is
 * updated. Without a new file only the subject changes.
 */
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.UI;
using MelraTor.MyBlog.Core.Blog;
using MelraTor.MyBlog.Core.Category;
using MelraTor.MyBlog.Core.Picture;

namespace MelraTor.MyBlog.Blog.Admin.Picture
{
	/// <summary>
	/// Admin：图片的修改
	/// </summary>
	public class Edit : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataList pictureCategory;
		protected System.Web.UI.WebControls.RequiredFieldValidator valTitleRequired;
		protected System.Web.UI.WebControls.TextBox subject;
		protected System.Web.UI.WebControls.DropDownList categoryID;
		protected System.Web.UI.WebControls.Button editButton;
		protected System.Web.UI.HtmlControls.HtmlInputFile image;
		protected PictureDAO pDAO = new PictureDAO();
		protected CategoryDAO cDAO = new CategoryDAO();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (Session["Blog"]!=null) 
			{
				BlogVO BlogEntity = (BlogVO)Session["Blog"];

				if (!Page.IsPostBack) 
				{
					//接受PictureID参数
					int PictureID = Convert.ToInt32(Page.Request.QueryString["PictureID"]);

					//加载表中数据
					PictureVO PictureEntity = pDAO.Load(PictureID);

					//输出表中数据
					subject.Text = PictureEntity.Subject;
					
					BindData(BlogEntity.BlogID, PictureEntity.CategoryID);
				}
			}
			else Page.Response.Redirect("/Login.aspx");
		}

		private void BindData(int BlogID, int CategoryID) 
		{
			DataSet ds = cDAO.LoadList(BlogID, "p");

			//列出图片分类
			categoryID.DataSource = ds.Tables[0].DefaultView;
			categoryID.DataBind();

			//选择图片分类
			for (int i=0; i<categoryID.Items.Count; i++) 
			{
				// Items are matched by string value against the picture's CategoryID; the loop
				// stops at the first match, and with no match nothing is selected.
				if (categoryID.Items[i].Value == CategoryID.ToString()) 
				{
					categoryID.Items[i].Selected = true;
					break;
				}
			}
			// The category is shown but cannot be picked; the update keeps the CategoryID loaded
			// from the record.
			categoryID.Enabled = false;

			ds.Tables[0].Columns.Add("CategoryStr");

			for (int i=0; i<ds.Tables[0].Rows.Count; i++) 
			{
				// Same category link as on the other picture pages, with the name HTML-encoded.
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
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void editButton_Click(object sender, System.EventArgs e)
		{
			if (Session["Blog"]!=null) 
			{
				BlogVO BlogEntity = (BlogVO)Session["Blog"];

				//接受PictureID参数
				int PictureID = Convert.ToInt32(Page.Request.QueryString["PictureID"]);

				//加载表中数据
				PictureVO PictureEntity = pDAO.Load(PictureID);
				// A picture owned by another blog ends on the error page before any file is
				// touched.
				if (PictureEntity.BlogID != BlogEntity.BlogID) 
				{
					Page.Response.Redirect("/Error.aspx?flag=editpicture");
					return;
				}

				//图像路径
				string imageSaveFolder = Server.MapPath("/") + ConfigurationSettings.AppSettings["ImageSavePath"].ToString() + BlogEntity.BlogID + "/" + categoryID.SelectedValue + "/";
			
				// Parsed outside the try block, so a missing or non-numeric setting throws here.
				int imageThumbWidth = int.Parse(ConfigurationSettings.AppSettings["ImageThumbWidth"]);
				int imageResizeWidth = int.Parse(ConfigurationSettings.AppSettings["ImageResizeWidth"]);
				int imageThumbHeight = 0;
				int imageResizeHeight = 0;

				//计算图片保存名
				string currentTime = DateTime.Now.ToString("yyyyMMddHHmmss");
				
				//判断文件
				int back = 0;

				// Set only after the extension check passes; it decides whether ImageUrl is
				// replaced below.
				bool imageChanged = false;
				
				try 
				{
					// Unlike the add page, a missing file leaves back at 0, so the update still
					// runs with the new subject only.
					if (Page.IsValid && image.Value!="") 
					{
						//处理文件
						HttpPostedFile imageUpload = image.PostedFile;

						//判断文件
						string extension = Path.GetExtension(imageUpload.FileName).ToLower();

						// -2 marks a rejected extension; the update is then skipped and the
						// redirect carries back=-2.
						if (extension != ".jpg" && extension != ".gif" && extension != ".png") back = -2;
						else 
						{
							imageChanged = true;

							currentTime += extension;

							Image imageOld = System.Drawing.Image.FromStream(imageUpload.InputStream);
							// Same fitting as the add page: with a setting of 150, a 300x1200
							// image becomes 37x150 (150*300/1200 = 37.5, truncated), a 1200x300
							// one 150x37, and a 140x90 one stays 140x90.
							if (imageOld.Width < imageThumbWidth && imageOld.Height < imageThumbWidth) 
							{
								imageThumbHeight = imageOld.Height;
								imageThumbWidth = imageOld.Width;
							}
							else if (imageOld.Width < imageOld.Height) 
							{
								imageThumbHeight = imageThumbWidth;
								imageThumbWidth = imageThumbHeight * imageOld.Width / imageOld.Height;
							}
							else if (imageOld.Width > imageOld.Height) imageThumbHeight = imageThumbWidth * imageOld.Height / imageOld.Width;
							else imageThumbHeight = imageThumbWidth;

							Image imageThumb = imageOld.GetThumbnailImage(imageThumbWidth, imageThumbHeight, null, IntPtr.Zero);
						
							// Same rule with imageResizeWidth for the mid-size r_ copy.
							if (imageOld.Width < imageResizeWidth && imageOld.Height < imageResizeWidth) 
							{
								imageResizeHeight = imageOld.Height;
								imageResizeWidth = imageOld.Width;
							}
							else if (imageOld.Width < imageOld.Height) 
							{
								imageResizeHeight = imageResizeWidth;
								imageResizeWidth = imageResizeHeight * imageOld.Width / imageOld.Height;
							}
							else if (imageOld.Width > imageOld.Height) imageResizeHeight = imageResizeWidth * imageOld.Height / imageOld.Width;
							else imageResizeHeight = imageResizeWidth;

							Image imageResize = imageOld.GetThumbnailImage(imageResizeWidth, imageResizeHeight, null, IntPtr.Zero);

							// Saves in the format matching the accepted extension.
							switch (extension) 
							{
								case ".jpg" :
									imageOld.Save(imageSaveFolder + "o_" + currentTime, ImageFormat.Jpeg);
									imageThumb.Save(imageSaveFolder + "t_" + currentTime, ImageFormat.Jpeg);
									imageResize.Save(imageSaveFolder + "r_" + currentTime, ImageFormat.Jpeg);
									break;

								case ".gif" :
									imageOld.Save(imageSaveFolder + "o_" + currentTime, ImageFormat.Gif);
									imageThumb.Save(imageSaveFolder + "t_" + currentTime, ImageFormat.Gif);
									imageResize.Save(imageSaveFolder + "r_" + currentTime, ImageFormat.Gif);
									break;

								case ".png" :
									imageOld.Save(imageSaveFolder + "o_" + currentTime, ImageFormat.Png);
									imageThumb.Save(imageSaveFolder + "t_" + currentTime, ImageFormat.Png);
									imageResize.Save(imageSaveFolder + "r_" + currentTime, ImageFormat.Png);
									break;
							}
						
							// After the new copies are saved and released, the three files named
							// by the record's previous ImageUrl are deleted; File.Delete raises no
							// error for a file that does not exist.
							imageOld.Dispose();
							imageThumb.Dispose();
							imageResize.Dispose();

							//删除原始图片
							File.Delete(imageSaveFolder + "o_" + PictureEntity.ImageUrl);
							File.Delete(imageSaveFolder + "t_" + PictureEntity.ImageUrl);
							File.Delete(imageSaveFolder + "r_" + PictureEntity.ImageUrl);
						}
					}
				}
				catch (Exception err) 
				{
					// A decode or save failure ends on the error page with the exception message,
					// so the update is not reached.
					Page.Response.Redirect("/Error.aspx?flag=editpicture&opStr=" + err.Message);
				}

				//执行修改操作
				PictureEntity.Subject = subject.Text;
				// ImageUrl changes only when a new file was saved, so an edit without upload keeps
				// pointing at the existing files.
				if (imageChanged) PictureEntity.ImageUrl = currentTime;

				// back is 0 unless the extension was rejected, so back += Update leaves Update's
				// own result in back.
				if (back == 0) back += pDAO.Update(PictureEntity);
			
				//判断是否修改成功
				if (back > 0) Page.Response.Redirect("/Success.aspx?flag=editpicture");
				else Page.Response.Redirect("/Error.aspx?flag=editpicture&back=" + back);
			}
			else Page.Response.Redirect("/Login.aspx");
		}
	}
}
